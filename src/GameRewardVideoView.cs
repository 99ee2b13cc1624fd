/*
 * Defines a refresh signal and a view that gives an item button one of three looks: released (both
 * overlays hidden), free through a rewarded video (free overlay) or locked (lock overlay). Init,
 * or Start as a fallback, sets the item type and the rewarded-video key. UpdateState recomputes
 * the look from the lock state, ad readiness and the No Ads purchase, and runs again on every
 * refresh or price-update signal. ShowRV either requests an ad and waits for its result or opens
 * the mini store. A successful result releases the key for the time being and sends the refresh
 * signal so every listening button updates.
 */
using UnityEngine;
using TabTale;
using TabTale.Zenmenia;
using TabTale.Publishing;

public class UpdateRvButtonSignal:global::strange.extensions.signal.impl.Signal{
	public UpdateRvButtonSignal(){}
}
public class ButtonStateControl:GameView {
	[SerializeField]
	private GameObject m_FreeObj;
	[SerializeField]
	private GameObject m_LockObj;
	
	/// <summary>
	/// Serves as the lock lookup key for dress and party items, as the key of the ad request, and
	/// as the filter for ad results.
	/// </summary>
	string m_RVKey = string.Empty;
	string m_RVFlurry = string.Empty;

	[Inject]
	public UpdateRvButtonSignal refreshRvSignal{ get; set;}
	[Inject]
	public RequestRewardedAdsSignal requestRvSignal{ get; set;}
	[Inject]
	public RewardedAdResultSignal rewardAdResultSignal{ get; set;}
	[Inject]
	public IRewardedAds rewardedAds{ get; set;}
	[Inject]
	public GameMainController m_MainControl {get;set;}
	[Inject]
	public StoreUpdatePriceSignal m_RequestUpdatePriceSignal{ get; set;}
	
	[HideInInspector]
	public bool IsLocked = false;
	public bool IsRvReady = false;
	/// <summary>
	/// Starts as an empty delegate so UpdateState can call it without a null check.
	/// </summary>
	public System.Action onUpdateState = ()=>{};
	bool b_NoAdsPurchased = false;
	bool m_bShowRVEnable;

	protected override void AddListeners ()
	{
		base.AddListeners ();
		refreshRvSignal.AddListener (UpdateState);
		m_RequestUpdatePriceSignal.AddListener (UpdateState);
	}

	protected override void RemoveListeners ()
	{
		base.RemoveListeners ();
		refreshRvSignal.RemoveListener (UpdateState);
		m_RequestUpdatePriceSignal.RemoveListener(UpdateState);
		rewardAdResultSignal.RemoveListener(RewardResultEvent);
	}

	ItemType itemType;
	GameItemID m_ItemID;
	public void Init(ItemType pItemType, string pRVKey, string pRVFlurryKey = ""){
		itemType = pItemType;
		m_RVKey = pRVKey;
		m_RVFlurry = pRVFlurryKey;
		UpdateState ();
	}
	public void Init (ItemType pItemType, GameItemID pItemID){
		m_ItemID = pItemID;
		// The item ID's name becomes both the rewarded-video key and the analytics key.
		Init (pItemType,pItemID.ToString(),pItemID.ToString());
	}

	public Vector3 FreePosition{set{m_FreeObj.transform.localPosition = value;}}
	public Vector3 FreeScale{set{m_FreeObj.transform.localScale = value;}}

	public Vector3 LockPosition{set{m_LockObj.transform.localPosition = value;}}
	public Vector3 LockScale{set{m_LockObj.transform.localScale = value;}}

	protected override void Start ()
	{
		base.Start ();
		// This fallback applies only when no item ID was given. It reads the ID from an IGameItem
		// on the parent, so the parent must have one.
		if(itemType == ItemType.Item && m_ItemID == GameItemID.None){
			IGameItem temp_item = this.transform.parent.GetComponent<IGameItem>();
			m_ItemID = temp_item.ItemID;
			m_RVKey = m_ItemID.ToString();
			m_RVFlurry = m_ItemID.ToString();
			UpdateState ();
		}
	}

	void UpdateState(){
		// For item types not listed here, IsLocked keeps its previous value.
		if(itemType == ItemType.Item){
			IsLocked = m_MainControl.IsItemLocked(m_ItemID);
		}else if(itemType == ItemType.DressItem || itemType == ItemType.DressItemColor){
			IsLocked = m_MainControl.IsItemLocked(GameProductID.AllItems, m_RVKey);
		}else if(itemType == ItemType.PartyItem){
			IsLocked = m_MainControl.IsItemLocked(GameProductID.Party, m_RVKey);
		}
		IsRvReady = rewardedAds.IsAdReady();
		b_NoAdsPurchased = m_MainControl.IsPurchased(GameProductID.NoAds);
		      
		// Locked with the ad ready and No Ads not bought shows the free look; any other locked
		// case shows the lock look; unlocked shows neither.
		if(IsLocked){
			if(!b_NoAdsPurchased && IsRvReady){
				SetFreeState();
				// An impression is reported each time the state is computed as free.
				SendRVImpression();

				m_bShowRVEnable = true;
			}else{
				m_bShowRVEnable = false;
				SetLockState();
			}
		}else{
			SetReleasedState();
		}
		onUpdateState();
	}
	
	void SetLockState(){
		m_FreeObj.SetActive(false);
		m_LockObj.SetActive(true);
	}
	void SetFreeState(){
		m_FreeObj.SetActive(true);
		m_LockObj.SetActive(false);
	}
	void SetReleasedState(){
		m_FreeObj.SetActive(false);
		m_LockObj.SetActive(false);
	}
      
	/// <summary>
	/// Results for other keys are ignored, so several buttons can wait at once. A success releases
	/// the key temporarily, then all buttons refresh. The listener is removed on a matching result
	/// or when the view is destroyed.
	/// </summary>
	void RewardResultEvent(bool pResult, GameElementData pData){
		if(pData.key != m_RVKey)return;
		
		if(pResult){
			GameData.Instance.AddTempRelease(m_RVKey);
		}
		
		refreshRvSignal.Dispatch();
		rewardAdResultSignal.RemoveListener(RewardResultEvent);
	}

      public bool ShowRV(){
      	// Returns false for an unlocked item so the caller handles it normally; true means the tap
      	// was used for an ad or the store.
      	if(!IsLocked)return false;
      	if(m_bShowRVEnable){
		      	SendRVClick();
		      	// The listener is added before the request is sent so a result that arrives right
		      	// away is not missed.
		      	rewardAdResultSignal.AddListener (RewardResultEvent);
		      	// The request carries m_RVKey, which is the key RewardResultEvent compares
		      	// against.
		      	GameElementData data = new GameElementData(GameElementType.State,m_RVKey,0);
		      	requestRvSignal.Dispatch(data);
      	}else{
      		//进入商店界面
      		m_MainControl.ShowPopup ("Panel_MiniStore");
      		MiniStoreManager.MiniStoreType = StoreType.ItemMini;
      	}
      	return true;
      }
      
      void SendRVImpression(){
      	string temp_name = GetRVName();
      	if(temp_name==""||string.IsNullOrEmpty(temp_name))return;
		CCFlurry.RewardedVideosImpression (temp_name);
	  }
	  
	  void SendRVClick(){
	  	string temp_name = GetRVName();
      	if(temp_name==""||string.IsNullOrEmpty(temp_name))return;
		CCFlurry.RewardedVideosClicked(temp_name);
	  }

	  /// <summary>
	  /// Builds the analytics name as the scene name plus "_" plus the analytics key. For example,
	  /// the Party scene during Dance with key "Hat" gives "PartyDance_Hat". If either part is
	  /// empty, the result is empty and no event is sent.
	  /// </summary>
	  string GetRVName(){
	  	GameSceneID temp_sceneId = m_MainControl.gameData.CurSceneID;
	  	string temp_str = string.Empty;
	  	if(temp_sceneId == GameSceneID.Party){
	  		if(PartySceneManager.partyStatus == PartyStatus.Dance){
	  			temp_str = "PartyDance";
	  		}else{
	  			temp_str = "PartyDesign";
	  		}
	  	}else{
	  		temp_str = CCFlurry.SceneName(temp_sceneId);
	  	}
	  	if(string.IsNullOrEmpty(temp_str))return temp_str;

	  	if(string.IsNullOrEmpty(m_RVFlurry))return m_RVFlurry;
	  	return temp_str+"_"+m_RVFlurry;
	  }
}
