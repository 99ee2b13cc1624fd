/*
 * Builds and drives one button in the party item list. Create loads the prefab, sets its sprite
 * and adds a lock overlay for some indexes. A click on a locked button shows the lock's RV prompt
 * and stops there. Otherwise it reports the category through PartyItemClickedSignal. If this
 * button is not already selected, it then sends PartyBuildSignal with its category and index and
 * becomes the single selected item, held in a static field shared by all item buttons.
 */
using UnityEngine;
using TabTale;
using UnityEngine.UI;

public class PartyItemButton : CCScrollDragButton
{
    [Inject]
    public PartyBuildSignal m_BuildSingal { get; set; }

    [Inject]
    public PartyItemClickedSignal m_ItemClicked { get; set; }

    [SerializeField]
    private Image m_image;

    [SerializeField]
    private GameObject m_selected;

    private PartyCategory m_category;
    private int m_Index;

    private ButtonStateControl m_StateControl;

    /// <summary>
    /// Static, so one selection is tracked across every item button.
    /// </summary>
    private static PartyItemButton m_SelectedButton;

    public static PartyItemButton Create(PartyCategory _category, int _index, Transform parent)
    {
		PartyItemButton partyitembutton = CCLoad.Load<PartyItemButton> ("party_item", parent);
		// SetImage also stores the category and index that clicks dispatch, so it must run before
		// any click.
		partyitembutton.SetImage(_category, _index);
		partyitembutton.InitLock (_category, _index);
		return partyitembutton;
    }

    public void InitLock(PartyCategory pCategory, int pIndex)
    {
        // Only indexes 2, 4 and 6 get a lock. Other indexes return with m_StateControl null, so
        // they are never treated as locked.
        switch (pIndex)
		{
			case 2:
			case 4:
			case 6:
				break;
			default:
				return;
		}

		m_StateControl = CCLoad.Load<ButtonStateControl> ("ItemButtonState", transform);
		// For Sofa and index 4, id is Sofa_index_4 and tName is Sofa_004, since {1:D3} pads to
		// three digits.
		string id = pCategory.ToString () + "_index_" + pIndex.ToString ();
		string tName = string.Format("{0}_{1:D3}", pCategory.ToString(),pIndex);
		m_StateControl.Init (ItemType.PartyItem, id, tName);

		// Sets per-category overlay offsets. Ballon sets only LockPosition, and Lighting matches
		// no branch and sets neither.
		if (pCategory == PartyCategory.Sofa) {
			m_StateControl.LockPosition = new Vector3 (30f, -15f, 0);
			m_StateControl.FreePosition = new Vector3 (0, -49, 0);

		} else if (pCategory == PartyCategory.Ballon) {
			m_StateControl.LockPosition = new Vector3 (30f, -30f, 0);
		} else if (pCategory == PartyCategory.Music) {
			m_StateControl.LockPosition = new Vector3 (30f, -20f, 0);
			m_StateControl.FreePosition = new Vector3 (0, -43, 0);
		} else if (pCategory == PartyCategory.Audio) {
			m_StateControl.LockPosition = new Vector3 (30f, -30f, 0);
			m_StateControl.FreePosition = new Vector3 (0, -40, 0);
		}

        if (pCategory == PartyCategory.Floor) {
            m_StateControl.LockPosition = new Vector3(30f, -10f, 0);
            m_StateControl.FreePosition = new Vector3(0, -20, 0);

        }
        if (pCategory == PartyCategory.WallPaper) {
            m_StateControl.LockPosition = new Vector3(30f, -25f, 0);
            m_StateControl.FreePosition = new Vector3(0, -30, 0);
        }
    }

    public void SetImage(PartyCategory _category, int _index)
    {
        // The index is padded to two digits, so index 5 ends in _05.
        string spriteName = string.Format("party_home_{0}_{1:D2}", CCEnum.Get(_category, 0), _index);
        CCLoad.SetSprite(m_image, spriteName);
        m_image.SetNativeSize();
        m_category = _category;
        m_Index = _index;
    }

    protected override void OnButtonClick()
    {
        if (m_StateControl != null && m_StateControl.IsLocked == true)
        {
            m_StateControl.ShowRV();
            return;
        }

        // Dispatched before the selected check, so clicking the current item still counts toward
        // finishing its category.
        m_ItemClicked.Dispatch(m_category);

        base.OnButtonClick();
        // Clicking the current item skips the rebuild signal.
        if (m_SelectedButton == this)
            return;
        m_BuildSingal.Dispatch(m_category, m_Index);
        SetSelected();
    }

    public void SetSelected()
    {
        if (m_SelectedButton == this)
            return;

        m_selected.SetActive(true);

        if (m_SelectedButton != null)
            m_SelectedButton.SetUnSelected();

        m_SelectedButton = this;
    }

    public void SetUnSelected()
    {
        m_selected.SetActive(false);
    }
}
