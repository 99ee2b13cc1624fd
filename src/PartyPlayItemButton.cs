/*
 * Item button that adds a lock overlay in Start for the Party_Bell and Party_Caidai items. While
 * locked, a click shows the overlay's RV prompt instead of the normal action. Other items get no
 * overlay and act as the base button.
 */
using UnityEngine;
using TabTale;

public class PartyPlayItemButton : CCItemButton
{

    ButtonStateControl m_StateControl;

    protected override void Start()
    {
        base.Start();
        InitLock();
    }

    protected override void OnButtonClick()
    {
        if (m_StateControl != null && m_StateControl.IsLocked == true)
        {
            m_StateControl.ShowRV();
            return;
        }

        base.OnButtonClick();
    }
    

    public void InitLock()
    {

        if (ItemID == GameItemID.Party_Bell || ItemID == GameItemID.Party_Caidai)
        {
            m_StateControl = CCLoad.Load<ButtonStateControl>("ItemButtonState", transform);
            // The item ID's string serves as both the id and the name.
            string id = ItemID.ToString();
            string name = ItemID.ToString();

            m_StateControl.Init(ItemType.PartyItem, id, name);
        }
    }

}
