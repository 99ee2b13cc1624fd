/*
 * Shows one of three states for a home item offered through a rewarded video: free when an ad is
 * ready, locked when none is, and released when everything is purchased or the ad has been
 * watched. Init clears the watched flag and picks the state. ShowRV either requests an ad tagged
 * with a fixed key or opens the mini store. The injected result signal then either releases the
 * item and raises onRvPlayed, or reshows the scene's prompt when the ad fails.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using TabTale;
using TabTale.Publishing;

public class HomeRvControl : GameView
{
	[SerializeField]
	GameObject m_FreeObj;
	[SerializeField]
	GameObject m_LockObj;

	[HideInInspector]
	public bool IsLocked;

	public bool IsRvReady;
	
	[HideInInspector]
	public bool isRvplayed;

	/// <summary>
	/// Starts as an empty delegate, so calling it without subscribers is harmless.
	/// </summary>
	public System.Action onRvPlayed = delegate() {};

	/// <summary>
	/// Tags this control's ad requests so RewardResultEvent can ignore results for requests made
	/// elsewhere.
	/// </summary>
	static string RVRequestKey = "home_RV_RequestKey";

	[Inject]
	public RequestRewardedAdsSignal requestRvSignal { get; set; }
	
	[Inject]
	public RewardedAdResultSignal rewardAdResultSignal { get; set; }
	
	[Inject]
	public IRewardedAds rewardedAds {get;set;}
	
	[Inject]
	public GameMainController m_MainControl { get; set; }

	protected override void AddListeners(){
		base.AddListeners();
		rewardAdResultSignal.AddListener(RewardResultEvent);
	}

	protected override void RemoveListeners(){
		base.RemoveListeners();
		rewardAdResultSignal.RemoveListener(RewardResultEvent);
	}
	
	public void Init() {
		isRvplayed = false;
		UpdateState();
	}

	protected override void Start () {
		base.Start();
	}

	void UpdateState() {
		// Once the ad is watched, the item stays released and no impression is counted until Init
		// clears the flag.
		if (isRvplayed) {
			SetReleasedState();
			return;
		}
		// Cached here and read by ShowRV, so it reflects ad readiness at the last UpdateState
		// call, not at click time.
		IsRvReady = rewardedAds.IsAdReady();
		if(m_MainControl.IsPurchased(GameProductID.AllItems) || isRvplayed) {
			CCFlurry.Count("Room_Puppy_Want_Bubble_Free_Item_Impression");
			SetReleasedState();
		} else if (IsRvReady){
			SetFreeState();
			CCFlurry.Count("Room_Puppy_Want_Bubble_RVAvailable_Item_Impression");
		} else {
			SetLockState();
			CCFlurry.Count("Room_Puppy_Want_Bubble_RVUnavailable_Item_Impression");
		}
	}

	public void SetLockState() {
		m_FreeObj.SetActive(false);
		m_LockObj.SetActive(true);
	}

	public void SetFreeState() {
		m_FreeObj.SetActive(true);
		m_LockObj.SetActive(false);
	}

	public void SetReleasedState() {
		m_FreeObj.SetActive(false);
		m_LockObj.SetActive(false);
	}

	void RewardResultEvent(bool pResult, GameElementData pData)
	{
		// The result signal is shared, so results for other request keys are dropped.
		if(pData.key != RVRequestKey)
			return;
		
		if(pResult)
		{
			isRvplayed = true;
			onRvPlayed();
			SetReleasedState();
		} else {
			HomePrompt tPrompt = FindObjectOfType<HomePrompt>();
			tPrompt.Show();
		}
	}

	/// <summary>
	/// If an ad was ready at the last UpdateState, dispatches a request whose outcome arrives
	/// through RewardResultEvent. Otherwise opens the mini store set to the item type. Returns true
	/// on both paths.
	/// </summary>
	public bool ShowRV() {
		if(IsRvReady) {
			GameElementData tData = new GameElementData(GameElementType.State, RVRequestKey, 0);
			requestRvSignal.Dispatch(tData);
		} else {
			m_MainControl.ShowPopup("Panel_MiniStore");
			MiniStoreManager.MiniStoreType = StoreType.ItemMini;
		}

		return true;
	}
}
