/*
 * Drives one product button: Start resolves its GameProductID through StoreData to an item config
 * and shows its price. A click buys through StoreManager when online, or shows the no-connection
 * popup, and always dispatches the click signal. When PurchasedItemSignal reports this item,
 * inventory is updated, StoreUpdatePriceSignal makes every button relabel, and afterPurchased
 * runs.
 */
using System;
using UnityEngine;
using TabTale;

public class StoreItemButton : CCButton {
    [SerializeField] UnityEngine.UI.Text price; 
    [SerializeField] UnityEngine.UI.Text Name;
    [SerializeField] GameProductID m_StoreItemID;
    
    ItemConfigData m_ItemConfig;
    String m_ID;
    public Action afterPurchased = () => { };

    #region Signal
    [Inject]
    public PurchasedItemSignal m_PurchasedSignal { get; set; }
    [Inject]
    public NetworkCheck m_Network{ get; set; }    
    [Inject]
    public StoreManager m_StoreManager{ get; set; }
    [Inject]
    public StoreUpdatePriceSignal m_RequestUpdatePriceSignal{ get; set; }
    [Inject]
    public ItemConfigModel m_ItemConfigModel { get ;set; }
    [Inject]
    public InventoryStateModel m_Inventory { get; set; }
    [Inject]
    public IBillingService m_BillingService { get; set; }
    [Inject]
    public GameMainController m_MainControl { get; set; }    
    [Inject]
    public ProducteItemClickSingle m_ProducteClickSingle { get;set;}
    public GameProductID ProductID 
    { 
        get { return m_StoreItemID; } 
    }
    #endregion

     protected override void AddListeners() {
         base.AddListeners();
         m_PurchasedSignal.AddListener ( OnPurchase );
         m_RequestUpdatePriceSignal.AddListener(UpdatePrice);
     }
    protected override void OnUnRegister() {
         base.RemoveListeners();
         m_PurchasedSignal.RemoveListener ( OnPurchase );
         m_RequestUpdatePriceSignal.RemoveListener(UpdatePrice);
     }
     protected override void Start () {
         base.Start();
         var productID = StoreData.Instance.GetProductKey(m_StoreItemID);
         m_ItemConfig = m_ItemConfigModel.GetItem(productID);
         // m_ID lets IsPurchased tell whether a config was loaded.
         m_ID =m_ItemConfig.id;
         UpdatePrice();
     }
     /// <summary>
     /// An owned product only logs a warning; the click is still reported.
     /// </summary>
     protected override void OnButtonClick () {
         base.OnButtonClick();
         if(IsPurchased()){
            Debug.LogWarning("Is Already Buy Item");
         } else if ( m_Network.HasInternetConnection() ) {
            m_StoreManager.PurchaseItem( m_ItemConfig.id );        
         } else {
            m_Network.ShowNoConnectionPopup();
         }         
		 OnItemClick();         
     }
     /// <summary>
     /// Every button hears every purchase; only the one whose config id matches acts.
     /// </summary>
     public void OnPurchase ( ItemConfigData purchasedItem ) {
        if ( m_ItemConfig == null ) {
            return;
        }
        if ( purchasedItem.id != m_ItemConfig.id ) {
            return;
        }   
        

        var FullVersionId = StoreData.Instance.GetProductKey(GameProductID.FullVersion);
        // Buying the full version sets quantity one for every configured product, itself included.
        if(purchasedItem.id ==  FullVersionId)
        {
            foreach(var item in StoreData.Instance.m_ConfigData)
			{
                m_Inventory.SetQuantity(item.Value.id,1);
			} 
            
        } else {
            m_Inventory.SetQuantity(m_ItemConfig.id,1);
            CheckFullVersion();
        }

        m_RequestUpdatePriceSignal.Dispatch();

         afterPurchased ();
     }



     bool NotPurchased(GameProductID ID)
     {
         if ( !m_MainControl.IsPurchased( ID) ){
             return true;                  
         } else {
             return false;
         }
         
     }

     /// <summary>
     /// Returns at the first of six products not owned; only when all are owned is the full version
     /// granted too.
     /// </summary>
     void CheckFullVersion()
     {
         if ( NotPurchased( GameProductID.Spa ) ) {
			 return;
		 }
		 if ( NotPurchased( GameProductID.Clinic ) ) {
			 return;
		 }
		 if ( NotPurchased( GameProductID.Sing ) ) {
			 return;
		 }
		 if ( NotPurchased( GameProductID.Party ) ) {
			 return;
		 }
		 if ( NotPurchased( GameProductID.AllItems ) ) {
			 return;
		 }
		 if ( NotPurchased( GameProductID.NoAds ) ) {
			 return;
		 }			
		 var key = StoreData.Instance.GetProductKey( GameProductID.FullVersion );
		 m_Inventory.SetQuantity( key, 1 );

     }

    bool IsConsumableItem () {
		return !string.IsNullOrEmpty( m_ItemConfigModel.GetIAPConfigID( m_ItemConfig.id ) ) && m_BillingService.IsConsumable( m_ItemConfigModel.GetIAPConfigID( m_ItemConfig.id ) );				 
	}
    /// <summary>
    /// Owned only if a config id was loaded and the main controller reports the product purchased.
    /// </summary>
    bool IsPurchased () {
		return m_ID != null && m_ID != String.Empty && m_MainControl.IsPurchased( m_StoreItemID  );
	}

     
     /// <summary>
     /// Owned: with a Name label, the ads-removed text and hidden price; without one, unlocked text
     /// in the price label. Unowned: the localized price, keeping old text when it is empty.
     /// </summary>
     public void UpdatePrice () {
     
         if ( IsPurchased() ) {        
             if(Name != null){
                 Name.text = TabTale.Zenmenia.GameLocalization.Get("txt_store_ads_removed");
                 price.gameObject.SetActive(false);
             }else 
                price.text = TabTale.Zenmenia.GameLocalization.Get("txt_store_product_unlocked");
            
            if(ProductID == GameProductID.NoAds)
            {
                Name.gameObject.transform.localPosition = new Vector3(0,3.6f,0);
            }
            
		 } else if ( m_ItemConfig != null ) {
		 
		 	var IAPConfigID = m_ItemConfigModel.GetIAPConfigID( m_ItemConfig.id );
			var priceString = m_BillingService.GetLocalizedPriceString( IAPConfigID );
			if ( !string.IsNullOrEmpty( priceString ) ) {
				price.text = priceString;
			 }        
			 if(Name != null){
				Name.text  = TabTale.Zenmenia.GameLocalization.Get("txt_store_msg_noads");
			 }
        }
     }

     /// <summary>
     /// Unlisted ids leave the label empty and nothing is dispatched.
     /// </summary>
     void OnItemClick () {
		string LogItemName = String.Empty;
		switch (m_StoreItemID) {
		case GameProductID.AllItems:
			LogItemName = "AllItems";
			break;
		case GameProductID.Clinic:
			LogItemName = "Clinic";
			break;
		case GameProductID.FullVersion:
			LogItemName = "Full_VerSion";
			break;
		case GameProductID.NoAds:
			LogItemName = "NoAds";
			break;
		case GameProductID.Party:
			LogItemName = "Party";
			break;
		case GameProductID.Sing:
			LogItemName = "Sing";
			break;
		case GameProductID.Spa:
			LogItemName = "Spa";
			break;
		}
		if (String.IsNullOrEmpty(LogItemName)) {
			return;
		}

        m_ProducteClickSingle .Dispatch(LogItemName);
			
	}

 }
