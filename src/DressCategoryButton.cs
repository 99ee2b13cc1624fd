using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using TabTale;
using TabTale.Zenmenia;

/// <summary>
/// Tab button for one dress category in a scrolling list. It swaps its background between the
/// selected and unselected sprites and reports clicks through onCategoryClick.
/// </summary>
public class DressCategoryButton : CCScrollDragButton
{
    [SerializeField]
    private DressType m_DressType;
    [SerializeField]
    private Sprite m_Selected;
    [SerializeField]
    private Sprite m_UnSelected;
    private Image m_Background;
    public bool InSelected = false;

    public DressType Category { get { return m_DressType; } }

    /// <summary>
    /// Looks up the Image on first use, so SetSelected and SetUnSeclected work whenever they are
    /// called. SetBackground reads the field directly, not this property.
    /// </summary>
    protected Image background
    {
        get
        {
            if (m_Background == null)
            {
                m_Background = GetComponent<Image>();
            }
            return m_Background;
        }
    }

    public Action<DressCategoryButton> onCategoryClick = delegate { };

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnButtonClick()
    {
        // Clicking the tab that is already selected does nothing at all, not even the base click
        // handling.
        if (InSelected) return;
        base.OnButtonClick();
        onCategoryClick(this);
    }

    public void SetBackground(Sprite bg)
    {
        m_Background.sprite = bg;
    }


    public void SetSelected()
    {
        background.sprite = m_Selected;
        InSelected = true;
    }


    public void SetUnSeclected()
    {
        background.sprite = m_UnSelected;
        InSelected = false;
    }
}
