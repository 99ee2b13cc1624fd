/*
 * Tags an object with an item ID and child ID for lookup by item.
 */
using UnityEngine;

namespace TabTale.Zenmenia{
	public class GameItemIDColliderObject : MonoBehaviour {
		public GameItemID m_GameItemID;
		public GameItemChildID m_ChildID;

		void Start () {
		}
	}
}
