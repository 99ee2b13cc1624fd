/*
 * Defines two signals and a radio-style category button for the party menu. Only one category
 * button is selected at a time: a static field records it, and selecting another one reverts the
 * old button's sprite and state. Clicking an unselected button plays its sound, calls
 * onCategoryClick and selects itself. Separately, the first PartyItemClickedSignal for this
 * button's category shows its finish flag and dispatches PartyCategoryFinishSignal.
 */
using UnityEngine;
using TabTale;
using UnityEngine.UI;
using System;

public class RadioMenuSignal : strange.extensions.signal.impl.Signal<IRadioButton>
{

}

public class PartyItemClickedSignal : strange.extensions.signal.impl.Signal<PartyCategory>
{

}

public class PartyCategoryButton : CCButton
{
    [Inject]
    public RadioMenuSignal m_SelectedSinal { get; set; }

    [Inject]
    public PartyItemClickedSignal m_ItemClicked { get; set; }

    [Inject]
    public PartyCategoryFinishSignal CategoryFinishSignal { get; set; }

    [SerializeField]
    private PartyCategory m_Category;
    public PartyCategory Category
    {
        get { return m_Category; }
    }

    [SerializeField]
    private GameObject m_FinishFlag;
    protected override void AddListeners()
    {
        base.AddListeners();
        m_ItemClicked.AddListener(ItemClicked);
    }

    protected override void RemoveListeners()
    {
        m_ItemClicked.RemoveListener(ItemClicked);
        base.RemoveListeners();
    }

    void ItemClicked(PartyCategory pVal)
    {
        if (pVal != m_Category)
        {
            return;
        }

        // An active flag means the category already finished, so the finish signal goes out at
        // most once per button. Without a flag it never goes out.
        if (m_FinishFlag == null || m_FinishFlag.activeSelf)
        {
            return;
        }
        
        CategoryFinishSignal.Dispatch(m_Category);

        m_FinishFlag.SetActive(true);

    }


    private UnityEngine.UI.Image m_Background;
    [SerializeField]
    private Sprite m_Selected;
    [SerializeField]
    private Sprite m_UnSelected;

    /// <summary>
    /// Starts as an empty lambda so calling it is valid before PartyUIControl assigns its handler.
    /// </summary>
    public Action<PartyCategoryButton> onCategoryClick = (t) => {; };
    /// <summary>
    /// Static, so it is shared by every category button.
    /// </summary>
    private static PartyCategoryButton m_SelectedButton;


    protected bool InSelected = false;
    private static Action<PartyCategoryButton> bti;
    protected override void Awake()
    {
        base.Awake();
        m_Background = GetComponent<UnityEngine.UI.Image>();
        if (m_FinishFlag != null) m_FinishFlag.SetActive(false);
    }

    protected override void OnButtonPress(bool press)
    {
        // The selected button gives no press feedback.
        if (!InSelected)
            base.OnButtonPress(press);
    }
    protected override void OnButtonClick()
    {
        // Clicking the button that is already selected does nothing.
        if (!InSelected)
        {
            CCSound.Play(m_SoundType);
            onCategoryClick(this);
            SetSelected();
        }
            
    }

    public bool GetSelectedState()
    {
        return InSelected;
    }

    public void SetSelected()
    {
        if (m_SelectedButton == this)
            return;

        if (m_Background != null)
            m_Background.sprite = m_Selected;
        
        InSelected = true;

        // The previous button is reverted before the static field moves to this one; SetUnSelected
        // only clears the sprite and flag.
        if (m_SelectedButton != null)
            m_SelectedButton.SetUnSelected();

        m_SelectedButton = this;
    }

    public void SetUnSelected()
    {        
        if (m_Background != null)
            m_Background.sprite = m_UnSelected;


        InSelected = false;
    }
}
