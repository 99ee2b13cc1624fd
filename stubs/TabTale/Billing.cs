// Stand-in for the publisher SDK's billing (unpaid: every purchase ends cancelled, restore restores nothing).
namespace TabTale
{
	using System;
	using UnityEngine;

	public enum BillerInitState
	{
		Success,
		Success_With_Errors
	}

	public class InAppPurchasableItem
	{
		public string id;
	}

	public interface IBillingService
	{
		event Action<InAppPurchasableItem> OnPurchasedEvent;
		event Action<InAppPurchasableItem> OnPurchaseFailedEvent;
		event Action<InAppPurchasableItem> OnPurchaseCancelledEvent;
		event Action<bool> OnTransactionsRestoredEvent;
		event Action<BillerInitState> OnBillerReadyEvent;

		bool IsConsumable(string iapConfigId);
		string GetLocalizedPriceString(string iapConfigId);
	}

	public class BillingService : IBillingService
	{
#pragma warning disable 67
		public event Action<InAppPurchasableItem> OnPurchasedEvent;
		public event Action<InAppPurchasableItem> OnPurchaseFailedEvent;
		public event Action<InAppPurchasableItem> OnPurchaseCancelledEvent;
		public event Action<bool> OnTransactionsRestoredEvent;
		public event Action<BillerInitState> OnBillerReadyEvent;
#pragma warning restore 67

		public bool IsConsumable(string iapConfigId)
		{
			return false;
		}

		/// <summary>
		/// No store is reached, so no price is known: the button keeps its label.
		/// </summary>
		public string GetLocalizedPriceString(string iapConfigId)
		{
			return string.Empty;
		}

		/// <summary>
		/// No payment can be made, so the purchase ends cancelled.
		/// </summary>
		public void Purchase(string iapConfigId)
		{
			Debug.Log("[billing] purchase " + iapConfigId + ": cancelled (unpaid)");
			if (OnPurchaseCancelledEvent != null)
			{
				OnPurchaseCancelledEvent(new InAppPurchasableItem { id = iapConfigId });
			}
		}

		public void RestoreTransactions()
		{
			Debug.Log("[billing] restore: nothing to restore");
			if (OnTransactionsRestoredEvent != null)
			{
				OnTransactionsRestoredEvent(true);
			}
		}

		/// <summary>
		/// For tests only: reports a purchase as paid, as the store would after a payment.
		/// </summary>
		public void CompleteTestPurchase(string iapConfigId)
		{
			Debug.Log("[billing] test purchase " + iapConfigId + ": paid");
			if (OnPurchasedEvent != null)
			{
				OnPurchasedEvent(new InAppPurchasableItem { id = iapConfigId });
			}
		}
	}

	public class StoreManager
	{
		[Inject]
		public IBillingService billingService { get; set; }

		[Inject]
		public ItemConfigModel itemConfigModel { get; set; }

		public void PurchaseItem(string itemId)
		{
			BillingService billing = billingService as BillingService;
			if (billing != null)
			{
				billing.Purchase(itemConfigModel.GetIAPConfigID(itemId));
			}
		}
	}

	public class NetworkCheck
	{
		public bool HasInternetConnection()
		{
			return true;
		}

		public void ShowNoConnectionPopup()
		{
			Debug.Log("[popup] no connection");
		}
	}

	/// <summary>
	/// The store's restore-purchases button.
	/// </summary>
	public class RestoreButtonView : GameView
	{
		[Inject]
		public IBillingService billingService { get; set; }

		public void OnClick()
		{
			BillingService billing = billingService as BillingService;
			if (billing != null)
			{
				billing.RestoreTransactions();
			}
		}
	}
}
