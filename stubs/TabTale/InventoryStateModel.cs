// Stand-in for the publisher SDK's inventory model (item quantities). Billing never sells, so the
// quantities live in memory only: no saved file can make a product owned.
namespace TabTale
{
	using System.Collections.Generic;

	public class InventoryStateModel
	{
		Dictionary<string, int> m_Quantities = new Dictionary<string, int>();

		public int GetQuantity(string itemId)
		{
			int quantity;
			return m_Quantities.TryGetValue(itemId, out quantity) ? quantity : 0;
		}

		public void SetQuantity(string itemId, int quantity)
		{
			m_Quantities[itemId] = quantity;
		}
	}
}
