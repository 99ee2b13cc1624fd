/*
 * Runs the main store popup. Start points each child StoreItemButton's afterPurchased at a
 * purchase report, pulses the full-version item and hides the grant-all and reset buttons outside
 * test mode. Item clicks arrive on the injected ProducteItemClickSingle signal and are logged
 * under "MainStore". On the map scene, Show and Hide replace the base animation with a half-second
 * scale-and-move between the popup's position and the m_PosLeftBottom anchor.
 */
using System;
using UnityEngine;
using System.IO;
using TabTale;
using TabTale.Zenmenia;

public class MainStoreManager : CCPopupView {
	[SerializeField] GameObject m_RestoreBtn;
	[SerializeField] GameObject m_RemoveAdsBtn;
	[SerializeField] GameObject m_PosLeftBottom;

	[Inject]
	public StoreUpdatePriceSignal m_RequestUpdatePriceSignal { get; set; }
	[Inject]
	public InventoryStateModel m_Inventory { get; set; }
	[Inject]
	public ProducteItemClickSingle m_ProducteClickSingle { get;set;}

	bool needCheckSceneLock;
	Vector3 StartPos;

	protected override void AddListeners () {
		m_ProducteClickSingle.AddListener(OnProductClick);
		base.AddListeners ();
	}
	
	protected override void RemoveListeners () {
		m_ProducteClickSingle.RemoveListener(OnProductClick);
		base.RemoveListeners ();
	}	
	protected override void Start(){
		// StartPos is read while the popup is at scale one, then the scale is zeroed so a
		// map-scene Show grows it from nothing.
		transform.localScale = Vector3.one;
		
		StartPos = m_PosLeftBottom.transform.position;
		transform.localScale = Vector3.zero;
		
		base.Start ();
		if(m_RestoreBtn != null){
			m_RestoreBtn.gameObject.SetActive(false);
		}

		if(m_RemoveAdsBtn != null){
			m_RemoveAdsBtn.transform.localPosition = new Vector3(0,-330,0);
		}
		
		popupkey = "store";
		var products = GetComponentsInChildren<StoreItemButton>();
		foreach (var prod in products)
		{
			prod.afterPurchased = AfterPurchased;
			
			// Only the full-version item loops between scale 0.92 and 1.0, 0.7 s per leg.
			if(prod.ProductID == GameProductID.FullVersion)
			{
				prod.transform.localScale = Vector3.one* 0.92f;
				LeanTween.scale(prod.gameObject,Vector3.one * 1f, 0.7f).setLoopPingPong();
			}
		}
		// The grant-all and reset buttons stay visible only when GameData.TestMode is set.
		if(!GameData.TestMode)
		{
			var btns =  transform.GetComponentsInChildren<CCButton>();
			foreach (var btn in btns)
			{
				if(btn.ButtonID == GameButtonID.Store_God || btn.ButtonID == GameButtonID.Store_Reset)
				{
					btn.gameObject.SetActive(false);
				}	
			}
		}
		
	}
	public override bool OnBackButtonPress ()
	{
		// A back press the base class handles returns true unlogged; otherwise it is logged as a
		// Close click and false is returned.
		if(base.OnBackButtonPress ()) return true;
		OnProductClick("Close");	
		return false;
	}
	protected override void OnButtonClick ( CCButton button ) {
		base.OnButtonClick ( button );
		switch ( button.ButtonID ) {			
			case GameButtonID.Store_Restore :				
				var restorButton = button.GetComponent<RestoreButtonView>();
				if(restorButton != null)
				{
					restorButton.OnClick();
				}
				break;
			case GameButtonID.Store_Gostore:
				break;
			case GameButtonID.Store_God:
				GodPurchase();
				break;
			case GameButtonID.Store_Reset:
				StoreReset();
				break;
			case GameButtonID.Popup_Close:
				ClosePopup();
				OnProductClick("Close");
				break;
		}
	}

	void AfterPurchased (){
		SendPurchasedFlurry();
	}

	/// <summary>
	/// Sets quantity one for every configured product, then dispatches StoreUpdatePriceSignal so
	/// each item button relabels itself.
	/// </summary>
	void GodPurchase()
	{
		foreach(var cfg in StoreData.Instance.m_ConfigData)
		{
			m_Inventory.SetQuantity(cfg.Value.id,1);
		}
		m_RequestUpdatePriceSignal.Dispatch();
	}

	/// <summary>
	/// Wipes PlayerPrefs, the asset cache and DB/game.db under persistentDataPath, then shows a
	/// two-second restart message.
	/// </summary>
	void StoreReset()
	{
		PlayerPrefs.DeleteAll();  
        PlayerPrefs.Save();  
		Caching.CleanCache();
        string fileName = Application.persistentDataPath + "/DB/game.db";
        if (File.Exists(fileName))
            File.Delete(fileName);
		CCLog.ShowPopMsg("please restart the game, make sure the reset availably",2f);

	}
	
	public override void OnDelayClose (){
		base.OnDelayClose ();

		if ( m_MainCtrl.IsSceneLocked( GameData.Instance.CurSceneID) ) {
			m_MainCtrl.ShowPopup( "Panel_SceneLock" );
		}
	}

	/// <summary>
	/// Party-scene purchases use a label from party state, checked in order: dance, design
	/// unlocked, else locked; other scenes report their scene id.
	/// </summary>
	void SendPurchasedFlurry () {
		var sceneKey = m_MainCtrl.gameData.CurSceneID;
		if (sceneKey == GameSceneID.Party) {
			if(PartySceneManager.partyStatus == PartyStatus.Dance){
				CCFlurry.OnPurchase("PartyDance", StoreType.Main);
			}else if(PartySceneManager.tempReleaseState){
				CCFlurry.OnPurchase("PartyDesignUnlocked", StoreType.Main);
			}else 
				CCFlurry.OnPurchase("PartyLocked", StoreType.Main);
		} else {
			CCFlurry.OnPurchase( sceneKey, StoreType.Main );
		}		
	}

	void OnProductClick ( string pItem ) {
		if (String.IsNullOrEmpty (pItem)) {
			return;
		}
		CCFlurry.OnStoreClick ("MainStore", pItem);
	}

	/// <summary>
	/// Saves the resting position, jumps to the anchor at zero scale and tweens back; the 0.5 s
	/// returned is the animation length.
	/// </summary>
	override protected float Show () {

		if(TabTale.Zenmenia.GameData.Instance.CurSceneID != GameSceneID.Map)
			return base.Show();

		Vector3 tar = transform.position;
		transform.position = StartPos;
		transform.localScale = Vector3.zero;
		gameObject.SetActive (true);
		LeanTween.scale (gameObject, Vector3.one, 0.5f).setEase (LeanTweenType.easeInOutSine);
		LeanTween.move (gameObject, tar, 0.5f).setEase (LeanTweenType.easeInOutSine);
		return 0.5f;
	}

	override protected float Hide () {
		
		if(TabTale.Zenmenia.GameData.Instance.CurSceneID != GameSceneID.Map)
			return base.Hide();

		LeanTween.scale (gameObject, Vector3.zero , 0.5f).setEase (LeanTweenType.easeInOutSine);
		LeanTween.move (gameObject, StartPos, 0.5f).setEase (LeanTweenType.easeInOutSine);
		return 0.5f;
	}
}
