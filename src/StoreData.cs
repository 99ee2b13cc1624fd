/*
 * Holds the in-app product catalog and serializes each entry to JSON. StoreData is a lazily
 * created singleton whose constructor fills m_ConfigData with one StoreConfigData per
 * GameProductID. GetProductKey maps an id to its product string. Each entry emits an IAP record
 * and an item record that share that string as id.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class StoreConfigData{
    public GameProductID productID;
    public string id;
    public string name;
    public bool noAdsIap;
    public string keyName;
    public StoreConfigData(string _id, string _name,bool _IsNOAds = false)
    {
        id = _id;
        name = _name;
        noAdsIap = _IsNOAds;
    }
    /// <summary>
    /// Builds a non-consumable IAP record whose id and iapId are both the product string, with
    /// empty description and store.
    /// </summary>
    public string GetDBIAPData()
    {
        TabTale.IAPConfigData _iapdata = new TabTale.IAPConfigData();
        _iapdata.id = id;
        _iapdata.iapId = id;
		_iapdata.name = name;
		_iapdata.description = string.Empty;
		_iapdata.store = string.Empty;
		_iapdata.consumable = false;
        _iapdata.noAdsIap = noAdsIap;
        return JsonMapper.ToJson(_iapdata);
    }

    /// <summary>
    /// Links back to the IAP record through iapConfigId and files it under category Store_Product.
    /// </summary>
    public string GetDBItemData()
    {
        TabTale.ItemConfigData _iapdata = new TabTale.ItemConfigData();
        _iapdata.id = id;
        _iapdata.name = name;
        _iapdata.iapConfigId = id;
        _iapdata.category = "Store_Product";
        return JsonMapper.ToJson(_iapdata);
    }
}
public class StoreData {
    static StoreData _this = null;
    public Dictionary<GameProductID, StoreConfigData> m_ConfigData = new Dictionary<GameProductID, StoreConfigData>();

    public StoreData()
    {   
       InitInfo();         
    }
    /// <summary>
    /// The first access builds the catalog.
    /// </summary>
    public static StoreData Instance {
        get {
            if(_this == null)
                _this = new StoreData();
            return _this;
        }
    }
    protected void InitInfo()
    {
        StoreConfigData Info = null;
		
		#region FullVersion     
		// The constructor argument is false, so noAdsIap is set afterwards; full version and
		// no-ads carry the flag.
		Info = new StoreConfigData("com.zenmenia.puppyparty.fullversion", "fullversion", false);
        Info.noAdsIap = true;
        // Dictionary.Add throws on a duplicate key, so each GameProductID appears once.
        m_ConfigData.Add(GameProductID.FullVersion, Info);
        
		#endregion
		#region Bath
	    Info = new StoreConfigData("com.zenmenia.puppyparty.bath", "spa", false);
        m_ConfigData.Add(GameProductID.Spa, Info);
        #endregion
        #region Doctor        
		Info = new StoreConfigData("com.zenmenia.puppyparty.doctor", "clinic", false);
		m_ConfigData.Add(GameProductID.Clinic, Info);
        #endregion
		#region AllItems
        Info = new StoreConfigData("com.zenmenia.puppyparty.allitems", "all_items", false);
        m_ConfigData.Add(GameProductID.AllItems, Info);
        #endregion
		#region NoAds
		Info = new StoreConfigData("com.zenmenia.puppyparty.noads", "noads", false);
		Info.noAdsIap = true;
        m_ConfigData.Add(GameProductID.NoAds, Info);
        #endregion
		#region Party
        Info = new StoreConfigData("com.zenmenia.puppyparty.party", "party", false);
        m_ConfigData.Add(GameProductID.Party, Info);
        #endregion
		#region Sing
        Info = new StoreConfigData("com.zenmenia.puppyparty.singing", "sing", false);
        m_ConfigData.Add(GameProductID.Sing, Info);
        #endregion
	}
	/// <summary>
	/// Unknown ids log an error and return an empty string.
	/// </summary>
	public string GetProductKey(GameProductID ID)
	{
        if(m_ConfigData.ContainsKey(ID))
		    return m_ConfigData[ID].id;
        Debug.LogError(string.Format("{0} is exist in StoreData",ID));
        return string.Empty;
	}
}
