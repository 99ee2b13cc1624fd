// Stand-in for the publisher SDK's inventory model (item quantities, kept in PlayerPrefs as JSON).
namespace TabTale
{
	using System.Collections.Generic;
	using System.Text.Json;
	using UnityEngine;

	public class InventoryStateModel
	{
		const string PrefsKey = "sdk_inventory";

		Dictionary<string, int> m_Quantities;

		public InventoryStateModel()
		{
			string json = PlayerPrefs.GetString(PrefsKey, "");
			m_Quantities = json == "" ? new Dictionary<string, int>() : JsonSerializer.Deserialize<Dictionary<string, int>>(json);
		}

		public int GetQuantity(string itemId)
		{
			int quantity;
			return m_Quantities.TryGetValue(itemId, out quantity) ? quantity : 0;
		}

		public void SetQuantity(string itemId, int quantity)
		{
			m_Quantities[itemId] = quantity;
			PlayerPrefs.SetString(PrefsKey, JsonSerializer.Serialize(m_Quantities));
			PlayerPrefs.Save();
		}
	}
}
