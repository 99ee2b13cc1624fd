/*
 * Colour swatch for the current dress item. Init loads the sprite for its colorIndex, selects it
 * when the index matches, and for indices 2 and 4 attaches a lock overlay. Clicking a locked
 * swatch calls ShowRV on the overlay instead of raising onColorClick. The owner then calls
 * SetSelected and AddDress; AddDress dispatches the change signal and puts the item data on the
 * main character. A static field tracks the selected swatch, so selecting a new one deselects the
 * previous one.
 */
using strange.extensions.signal.impl;
using System;
using UnityEngine;
using UnityEngine.UI;





public class DressColorButton : CCButton
{

    [SerializeField]
    private Image m_ImageColor;
    [SerializeField]
    private GameObject m_Selected;
    private bool InSelected = false;
    /// <summary>
    /// Shared by every swatch, so selecting one clears the previous swatch's marker.
    /// </summary>
    private static DressColorButton m_SelectedButton;
    public CCDressItemData dressItemData;
    [SerializeField]
    private int colorIndex = 1;
    private ButtonStateControl m_StateControl;

    [Inject]
    public CCCharacterManager m_MainDress { get; set; }
    [Inject]
    public GameMainController m_MainCtrl { get; set; }
    [Inject]
    public DressSceneChangeDress dressChange { get; set; }

    protected override void Start()
    {
        base.Start();
        // Replaces the serialized reference with the Image on this same object.
        m_ImageColor = GetComponent<Image>();
    }

    public Action<DressColorButton> onColorClick = delegate { };

    protected override void AddListeners()
    {
        base.AddListeners();
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
    }

    protected override void OnButtonClick()
    {
        if (m_StateControl != null && m_StateControl.IsLocked)
        {
            m_StateControl.ShowRV();
            return;
        }
        base.OnButtonClick();
        onColorClick(this);
    }


    public void SetSelected()
    {
        InSelected = true;

        m_Selected.SetActive(true);

        // Selecting the current swatch again skips the swap, so it does not deselect itself.
        if (m_SelectedButton != this)
        {
            if (m_SelectedButton != null)
            {
                m_SelectedButton.SetUnSeclected();
            }
            m_SelectedButton = this;

        }
    }

    public void SetUnSeclected()
    {
        InSelected = false;

        m_Selected.SetActive(false);
    }



    public void SetSprite(CCColorType type)
    {

        string icon = string.Empty;

        m_ImageColor.sprite = CCLoad.LoadSprite(icon);
        m_ImageColor.SetNativeSize();
    }


    public void AddDress()
    {

        // The signal carries only the dress type and is sent before the item is added to the
        // character.
        dressChange.Dispatch(dressItemData.m_DressType);

        m_MainDress.MainCharacter.Dress.AddDress(dressItemData);
    }

    public void Init(CCDressItemData data)
    {
        dressItemData = data;
        // Writes this button's index into its own copy of the item data before its lock ids are
        // built from it.
        dressItemData.m_ColorIndex = colorIndex;
        string icon = m_MainCtrl.gameData.ChangeColorBtnSpriteName(data, colorIndex);
        m_ImageColor.sprite = CCLoad.LoadSprite(icon);
        m_ImageColor.SetNativeSize();
        // data is a separate copy that keeps the worn colour, so only the swatch of that colour is
        // selected.
        if (colorIndex == data.m_ColorIndex)
        {
            SetSelected();
        }

        InitLock();
    }

    private void InitLock()
    {
        // Only colour indices 2 and 4 get the lock overlay. The overlay is loaded once and reused
        // on later Init calls.
        if (colorIndex == 2 || colorIndex == 4)
        {
            if (m_StateControl == null)
            {
                m_StateControl = CCLoad.Load<ButtonStateControl>("ItemButtonState", transform);
            }
            m_StateControl.LockScale = Vector3.one * 0.7f;
            m_StateControl.FreeScale = Vector3.one * 0.8f;
            m_StateControl.FreePosition = new Vector3(0, -30, 0);
            m_StateControl.LockPosition = new Vector3(0, -25, 0);
            // For example, a Top item with index 3 and colour 2 gives prize Top_index_3_color_2
            // and level id Top_003_002.
            string prize = dressItemData.m_DressType.ToString() + "_index_" + dressItemData.m_index + "_color_" + dressItemData.m_ColorIndex;
            string levelID = string.Format("{0}_{1:D3}_{2:D3}", dressItemData.m_DressType.ToString(), dressItemData.m_index, dressItemData.m_ColorIndex);
            m_StateControl.Init(ItemType.DressItemColor, prize, levelID);
        }
    }
}
