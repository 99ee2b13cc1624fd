/*
 * Button that carries a serialized item ID and reports that ID after the usual click sound and
 * onClick callback.
 */
using UnityEngine;
using TabTale;

public class CCItemButton : CCButton
{
    [SerializeField]
    private GameItemID m_ItemID;

    public GameItemID ItemID
    {
        get { return m_ItemID; }
    }

    public System.Action<GameItemID> onItemClick = (t) => { };

    protected override void OnButtonClick()
    {
        base.OnButtonClick();

        onItemClick(ItemID);
    }
}
