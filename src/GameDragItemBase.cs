/*
 * Draggable button that exposes its inspector-set item ID and its own transform as a game item.
 */
using UnityEngine;

public class GameDragItemBase : CCDragButton, IGameItem
{
	[SerializeField]
	protected GameItemID m_ItemID;

    public GameItemID ItemID
	{
        get { return m_ItemID; }
	}

    public Transform ItemTrans
	{
        get { return transform; }
	}
	
	protected override void Start() {
		base.Start();
	}
}
