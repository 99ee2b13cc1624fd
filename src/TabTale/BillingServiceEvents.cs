/*
 * Turns the billing service's events into injected signals. The injector calls Init after
 * construction, and Init subscribes the handlers. Purchase, failure and cancellation events look
 * up the item's config data by its id through itemConfigModel, then dispatch it. A restore result
 * is passed on as a bool. Biller readiness is signalled only for the Success and
 * Success_With_Errors states.
 */
namespace TabTale
{

	public class BillingServiceEvents
	{
		[Inject]
		public IBillingService billingService {get;set;}

		[Inject]
		public PurchasedItemSignal purchasedItemSignal { get; set; }

		[Inject]
		public PurchaseFailedSignal purchaseFailedSignal { get; set; }

		[Inject]
		public PurchaseCancelledSignal purchasedCancelledSignal { get; set; }

		[Inject]
		public PurchasesRestoredSignal purchasesRestoredSignal { get; set; }

		[Inject]
		public BillerServiceReadySignal billerServiceReadySignal { get; set; }

		[Inject]
		public ItemConfigModel itemConfigModel { get; set; }

		/// <summary>
		/// Set by the first Init so that a later call only logs a warning; subscribing twice would
		/// dispatch every signal twice.
		/// </summary>
		bool _isInitialized;

		[PostConstruct]
		public void Init()
		{
			if(_isInitialized)
			{
				UnityEngine.Debug.LogWarning("Attempted to init billing service events twice - consider removing second attempt.");
				return;
			}
			_isInitialized = true;

			AddListeners();
		}

		protected void AddListeners()
		{
			billingService.OnPurchasedEvent+= (InAppPurchasableItem item) => 
			{
				UnityEngine.Debug.Log( "BillingServiceEvents.OnPurchasedEvent : " + item.id);
				ItemConfigData itemConfigData = itemConfigModel.GetItemByIapConfigId(item.id);
				// A purchase is dispatched only when the id maps to config data. Failure and
				// cancellation dispatch whatever the lookup returns.
				if (itemConfigData != null)
                    purchasedItemSignal.Dispatch( itemConfigData );
			};

			billingService.OnPurchaseFailedEvent += (InAppPurchasableItem item) => 
			{ 
				UnityEngine.Debug.Log( "BillingServiceEvents.OnPurchaseFailedEvent : " + item.id);
				ItemConfigData itemConfigData = itemConfigModel.GetItemByIapConfigId(item.id);
				purchaseFailedSignal.Dispatch( itemConfigData );
			};

			billingService.OnPurchaseCancelledEvent += (InAppPurchasableItem item) => 
			{ 
				UnityEngine.Debug.Log( "BillingServiceEvents.OnPurchaseCancelledEvent : " + item.id);
				ItemConfigData itemConfigData = itemConfigModel.GetItemByIapConfigId(item.id);
				purchasedCancelledSignal.Dispatch( itemConfigData );
			};

			billingService.OnTransactionsRestoredEvent += (bool success) => 
			{
				purchasesRestoredSignal.Dispatch(success);
			};

			billingService.OnBillerReadyEvent += (BillerInitState state) => 
			{
				if(state == BillerInitState.Success || state== BillerInitState.Success_With_Errors)
				{
					billerServiceReadySignal.Dispatch();
				}
			};

		}

	}

}
