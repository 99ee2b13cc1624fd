/*
 * Component holding a GameItemID set on its object, with no behaviour.
 */
namespace TabTale.Zenmenia
{
    using UnityEngine;

	public class GameCheckListItem : MonoBehaviour 
    {
		public GameItemID ItemID;
	}
}
