// Stand-in for the publisher SDK's item and IAP config data and the item config model.
namespace TabTale
{
	using System.Collections.Generic;

	public class ItemConfigData
	{
		public string id;
		public string name;
		public string iapConfigId;
		public string category;
	}

	public class IAPConfigData
	{
		public string id;
		public string iapId;
		public string name;
		public string description;
		public string store;
		public bool consumable;
		public bool noAdsIap;
	}

	/// <summary>
	/// Every item id asked for has a config whose IAP config id is the same id (as the game's store
	/// data sets them up); an empty id has none.
	/// </summary>
	public class ItemConfigModel
	{
		Dictionary<string, ItemConfigData> m_Items = new Dictionary<string, ItemConfigData>();

		public ItemConfigData GetItem(string itemId)
		{
			if (string.IsNullOrEmpty(itemId))
			{
				return null;
			}
			ItemConfigData item;
			if (!m_Items.TryGetValue(itemId, out item))
			{
				item = new ItemConfigData();
				item.id = itemId;
				item.name = itemId;
				item.iapConfigId = itemId;
				m_Items[itemId] = item;
			}
			return item;
		}

		public ItemConfigData GetItemByIapConfigId(string iapConfigId)
		{
			return GetItem(iapConfigId);
		}

		public string GetIAPConfigID(string itemId)
		{
			ItemConfigData item = GetItem(itemId);
			return item != null ? item.iapConfigId : null;
		}
	}
}
