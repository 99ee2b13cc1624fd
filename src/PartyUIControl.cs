/*
 * Runs the party item list: the grid layout for each category, filling the grid with item buttons,
 * and an animated swap when a category is clicked. Awake builds the layout table and finds
 * PartyBuildControl. Start hooks each category button's onCategoryClick and preselects Sofa.
 * UpdateList blocks touch and scrolling, slides the grid away, clears and refills it through
 * SetList, slides it back and restores input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TabTale;
using UnityEngine.UI;

/// <summary>
/// Grid layout for one category: cell size, vertical spacing and how many buttons to create.
/// </summary>
struct PartyUIItemData
{
    public Vector2 size;
    public float spacing_Y;
    public int count;
    public PartyUIItemData(int _count, float width, float height, float _offset)
    {
        size = new Vector2(width, height);
        spacing_Y = _offset;
        count = _count;
    }
}

public class PartyUIControl : GameView
{
    [Inject]
    public GameMainController m_MainControl { get; set; }

    [SerializeField]
    private CCScrollControl m_ScrollControl;

    private Dictionary<PartyCategory, PartyUIItemData> m_DictCount;

    private PartyBuildControl m_BuildControl;

    protected override void Awake()
    {
        base.Awake();

        m_DictCount = new Dictionary<PartyCategory, PartyUIItemData>();
        // Spacing is written as sums, so 10 - 20 gives -10 for Audio and 14 + 20 gives 34 for
        // Floor. Every category lists 6 items.
        m_DictCount.Add(PartyCategory.Audio, new PartyUIItemData(6, 130, 136, 10 - 20));
        m_DictCount.Add(PartyCategory.Ballon, new PartyUIItemData(6, 92, 146, 20));
        m_DictCount.Add(PartyCategory.Floor, new PartyUIItemData(6, 126, 98, 14 + 20));
        m_DictCount.Add(PartyCategory.Lighting, new PartyUIItemData(6, 134, 114, 20));
        m_DictCount.Add(PartyCategory.Music, new PartyUIItemData(6, 92, 90, 24 + 20));
        m_DictCount.Add(PartyCategory.Sofa, new PartyUIItemData(6, 136, 92, 20 + 20));
        m_DictCount.Add(PartyCategory.WallPaper, new PartyUIItemData(6, 152, 128, 0));

        // A PartyBuildControl must exist in the scene at Awake, because SetList reads the current
        // indexes from it.
        m_BuildControl = FindObjectOfType<PartyBuildControl>();
        
    }

    protected override void Start()
    {
        PartyCategoryButton[] arrBtn = GetComponentsInChildren<PartyCategoryButton>();
        foreach (PartyCategoryButton t in arrBtn)
        {
            t.onCategoryClick = OnCategoryClick;  
			if (t.Category == PartyCategory.Sofa)
			{
				// Selecting Sofa and filling its list directly shows the first category without
				// the slide animation.
				t.SetSelected ();
				SetList(PartyCategory.Sofa);
			}
        }
    }

	void OnCategoryClick(PartyCategoryButton button)
    {
        StartCoroutine(UpdateList(button.Category));
    }

    IEnumerator UpdateList(PartyCategory category)
    {
        m_MainControl.SetTouchEnable(false);
        m_ScrollControl.ScrollRect.enabled = false;

        RectTransform rectTrans = m_ScrollControl.GridGroup.GetComponent<RectTransform>();
        // Slides the grid to local y -768 (1024 × 0.75) over 0.3 s before clearing it.
        CCAction.MoveLocalY(m_ScrollControl.GridGroup.gameObject, -1024 * 0.75f, 0.3f);
        yield return new WaitForSeconds(0.3f);
        m_ScrollControl.Clear();
        yield return new WaitForEndOfFrame();
        SetList(category);
        yield return new WaitForSeconds(0.3f);
        // Puts the grid at its own height so the next move slides it from there back to local y 0.
        CCPosition.SetLocal_Y(m_ScrollControl.GridGroup.transform, rectTrans.GetHeight() );
        CCAction.MoveLocalY(m_ScrollControl.GridGroup.gameObject, 0, 0.3f);
        yield return new WaitForSeconds(0.3f);
        m_ScrollControl.ScrollRect.enabled = true;
        m_MainControl.SetTouchEnable(true);
    }


    void SetList(PartyCategory type)
    {
        PartyUIItemData data = m_DictCount[type];
        m_ScrollControl.GridGroup.spacing = new Vector2(0, data.spacing_Y);
        m_ScrollControl.GridGroup.cellSize = data.size;
        // PartyBuildControl's Start must already have run, since GetIndex reads the dictionary it
        // fills.
        int index = m_BuildControl.GetIndex(type);
        for (int i = 1; i <= data.count; i++)
        {
            PartyItemButton button = PartyItemButton.Create(type, i, m_ScrollControl.GridGroup.transform);
            // Only the button matching the stored index is marked; for the seeded value 1, that is
            // the first button.
            if (index == i)
            {
                button.SetSelected();
            }
        }
        m_ScrollControl.UpdateGrid();
    }

    /// <summary>
    /// Slides the panel 400 to the right over 0.3 s and then deactivates it. It has to run as a
    /// coroutine.
    /// </summary>
    public IEnumerator Hide()
    {
        CCAction.MoveLocalX(this.gameObject, 400, 0.3f);
        yield return new WaitForSeconds(0.3f);
        this.gameObject.SetActive(false);
    }
}
