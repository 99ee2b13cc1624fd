/*
 * Button for one dress item in a scrolling list. Create loads the prefab, then names it and sets
 * its icon from DressData. If game data reports the item locked, it also attaches a lock overlay.
 * Clicking a locked button calls ShowRV on the overlay; an unlocked one raises onItemClick. A
 * static field remembers the selected button, so selecting one deselects the last, and Switch
 * toggles selection.
 */
using strange.extensions.signal.impl;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DressItemButton : CCScrollDragButton
{
    private DressType m_category;
    private int m_index;
    [SerializeField]
    private Image m_Icon;
    [SerializeField]
    private GameObject m_bg;
    [SerializeField]
    private GameObject m_Selected;
    public bool InSelected = false;
    private ButtonStateControl m_StateControl;

    public int Index
    {
        get
        {
            return m_index;
        }
    }

    public DressType Category
    {
        get
        {
            return m_category;
        }
    }

    public Action<DressItemButton> onItemClick = delegate { };

    /// <summary>
    ///  index start from 0
    /// </summary>
    public static DressItemButton Create(Transform parent, DressType category, int index)
    {
        var ins = CCLoad.Load<DressItemButton>("dress_item", parent);
        ins.InitInfo(category, index);
        ins.InitLock(category, index);
        return ins;
    }

    public void InitInfo(DressType category, int index)
    {
        m_category = category;
        m_index = index;
        name = DressData.GetDressItemName(category, index);
        string icon = DressData.GetDressIconPath(category, index);
        CCLoad.SetSprite(m_Icon, icon);
        // Index 0 is the empty choice, so its background is hidden.
        if (index == 0)
        {
            m_bg.SetActive(false);
        }
    }

    private void InitLock(DressType category, int index)
    {
        if (m_MainCtrl.gameData.GetDressItemLockStatus(category, index))
        {
            m_StateControl = CCLoad.Load<ButtonStateControl>("ItemButtonState", transform);
            // For example, Shoes index 7 gives prize Shoes_index_7 and level id Shoes_007. The
            // item type is the same DressItemColor used by colour swatches.
            string prize = category.ToString() + "_index_" + index;
            string levelID = string.Format("{0}_{1:D3}", category.ToString(), index);
            m_StateControl.Init(ItemType.DressItemColor, prize, levelID);
        }
    }

    protected override void OnButtonClick()
    {
        if (m_StateControl != null && m_StateControl.IsLocked)
        {
            m_StateControl.ShowRV();
            return;
        }
        base.OnButtonClick();
        onItemClick(this);
    }

    private static DressItemButton SelectedButton;
    public void SetSelected()
    {
        // The empty item never shows the selection marker, yet it still counts as selected and
        // still replaces the shared selection.
        if (EnableSelcted())
        {
            m_Selected.SetActive(true);
        }
        else
        {
            m_Selected.SetActive(false);
        }
        InSelected = true;
        // The previously selected button is deselected before this one takes its place.
        if (SelectedButton != this)
        {
            if (SelectedButton != null)
            {
                SelectedButton.SetUnSelected();
            }
            SelectedButton = this;
        }

    }

    public void SetUnSelected()
    {
        m_Selected.SetActive(false);
        InSelected = false;
        // The shared reference is cleared only when this button held it, so deselecting any other
        // button leaves the current selection in place.
        if (SelectedButton == this)
            SelectedButton = null;
    }

    public void Switch()
    {
        if (InSelected)
        {
            SetUnSelected();
        }
        else
        {
            SetSelected();
        }
    }

    public bool EnableSelcted()
    {
        if (m_index == 0)
            return false;
        return true;
    }
}//end of class
