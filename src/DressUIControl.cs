/*
 * Drives the dress-up item panel. Category buttons are found among the children at Start, and the
 * Top category is selected first. Selecting a category runs a coroutine that slides the item grid
 * out, rebuilds it for that category and slides it back in, with touch disabled throughout.
 * Clicking an item toggles it on the main character, updates the color bar through signals, and
 * tells the scene to react. It awards progress stars only the first time each category and index
 * pair is worn, then saves the character's dress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TabTale;
using System;
using TabTale.Zenmenia;

public class DressUIControl : GameView 
{
    [SerializeField]
    private CCScrollControl m_ItemScroll;

    private List<DressCategoryButton> m_CategoryList;
    private DressType m_DressCategory;
    private DressCategoryButton m_SelectedCategory;

    /// <summary>
    /// Records the category and index pairs that have already earned stars, so repeat equips give
    /// nothing. It starts empty for each view instance.
    /// </summary>
    public List<CCDressItemData> m_DressHistory;

    [Inject]
    public GameMainController m_MainControl { get; set; }
    [Inject]
    public CCCharacterManager m_CharacterManager { get; set; }

    [Inject]
    public GameData m_GameDress { get; set; }

    [Inject]
    public DressColorInitSignal m_ColorInitSingal { get; set; }
    [Inject]
    public DressColorBarShowSignal m_ColorBarShowSingal { get; set; }

    [Inject]
    public DressSceneChangeDress dressChange { get; set; }

    [Inject]
    public DressSceneCategoryBtnClick dressCategoryClick { get; set; }

    protected override void Start()
    {
        base.Start();
        InitCategory();

        m_DressHistory = new List<CCDressItemData>();
    }

    void InitCategory()
    {
        DressCategoryButton[] btns = GetComponentsInChildren<DressCategoryButton>();
        m_CategoryList = new List<DressCategoryButton>(btns);

        foreach (DressCategoryButton tButton in m_CategoryList)
        {
            // Every category button reports its clicks back here. Reaching Top during the loop
            // selects it as the starting category.
            tButton.onCategoryClick = OnCategoryClick;
            if (tButton.Category == DressType.Top)
            {
                OnCategoryClick(tButton);
            }
        }
    }

    void OnCategoryClick(DressCategoryButton button)
    {
        // Only one category stays highlighted: the previous one is cleared before the new one is
        // marked.
        if (m_SelectedCategory != null)
            m_SelectedCategory.SetUnSeclected();
		button.SetSelected();
        m_SelectedCategory = button;

        SetCategory(button.Category);
        // Clearing the drag buttons and dispatching the category signal lets the scene reset its
        // camera and character pose.
        CCDragButton.Clear();
        dressCategoryClick.Dispatch(button.Category);
    }

    void SetCategory(DressType category)
    {
        m_DressCategory = category;
        StartCoroutine(UpdateList());
    }

    /// <summary>
    /// Runs for about 0.6 s plus two frames, with touch and scrolling disabled until the end. The
    /// grid slides down to -768 over 0.3 s and its items are cleared. After one frame the new items
    /// are created, and after another frame the grid is placed at its new height and slides back to
    /// 0.
    /// </summary>
    IEnumerator UpdateList()
    {
        m_MainControl.SetTouchEnable(false);
        m_ItemScroll.ScrollRect.enabled = false;
        RectTransform rectTrans = m_ItemScroll.GridGroup.GetComponent<RectTransform>();
        float height = rectTrans.GetHeight();
        CCAction.MoveLocalY(m_ItemScroll.GridGroup.gameObject, -768, 0.3f, LeanTweenType.linear);
        yield return new WaitForSeconds(0.3f);
        m_ItemScroll.Clear();

        // Waits a frame after Clear so the old items are gone before new ones are added.
        yield return new WaitForEndOfFrame();
        LoadList();

        // Waits a frame so the grid's layout height reflects the new items before it is read for
        // the slide-in offset.
        yield return new WaitForEndOfFrame();
        CCPosition.SetLocal_Y(m_ItemScroll.GridGroup.transform, rectTrans.GetHeight());
        CCAction.MoveLocalY(m_ItemScroll.GridGroup.gameObject, 0, 0.3f, LeanTweenType.linear);
        yield return new WaitForSeconds(0.3f);
        m_ItemScroll.ScrollRect.enabled = true;
        m_MainControl.SetTouchEnable(true);
    }

    /// <summary>
    /// Creates one button per index from 0 through the category count, so a count of 5 gives 6
    /// buttons. The button matching the worn index is highlighted. Color signals fire only when the
    /// category supports color.
    /// </summary>
    void LoadList()
    {
        bool canColor = true;
        //在加载时，确认色板是开启还是关闭的，以及显示正确的颜色
        CCDressItemData tData = m_CharacterManager.MainCharacter.Dress.GetDressItem(m_DressCategory);
        if(!DressData.EnableColor(m_DressCategory))
        {
            m_ColorBarShowSingal.Dispatch(false);
            canColor = false;
        }

        int length = DressData.Instance.GetCount(m_DressCategory);
        for (int i = 0; i <= length; i++)
        {
            DressItemButton button = DressItemButton.Create(m_ItemScroll.GridGroup.transform, m_DressCategory, i);
            button.onItemClick = OnItemClick;
            if (tData.m_index == i)
            {
                button.SetSelected();
                if (canColor)
                {
                    m_ColorInitSingal.Dispatch(tData);
                    m_ColorBarShowSingal.Dispatch(true);
                }
            }
        }

        m_ItemScroll.UpdateGrid(false);
    }

    /// <summary>
    /// Toggles an item. If the button can't be selected, or the item is already worn, the dress is
    /// removed and the color bar hidden. Otherwise the dress is added with the value 1, the color
    /// bar is initialized, stars are awarded, and the scene is told to play a look animation. The
    /// character's dress is saved in both cases.
    /// </summary>
    void OnItemClick(DressItemButton button)
    {
        if (button == null)
            return;
        CCDressItemData tData = m_CharacterManager.MainCharacter.Dress.GetDressItem(button.Category);
        if (!button.EnableSelcted() || (tData.m_DressType == button.Category && tData.m_index == button.Index))
        {
            button.SetSelected();
            button.SetUnSelected();
			m_CharacterManager.MainCharacter.Dress.RemoveDress(button.Category);

            if (DressData.EnableColor(button.Category))
            {
                m_ColorBarShowSingal.Dispatch(false);
            }
        }
        else
        {
            button.SetSelected();
            m_CharacterManager.MainCharacter.Dress.AddDress(button.Category, button.Index, 1);

            CCDressItemData data = new CCDressItemData(button.Category, button.Index, 1);
            m_ColorInitSingal.Dispatch(data);
            PlayStar(button);
            dressChange.Dispatch(data.m_DressType);
            if (DressData.EnableColor(button.Category))
            {
                m_ColorBarShowSingal.Dispatch(true);
            }
        }
        
        m_CharacterManager.SaveCharacterDress();
    }

    /// <summary>
    /// Copies the main character's current dress array into the manager under its ID, then persists
    /// it.
    /// </summary>
    void Save()
    {
        CCDressItemData[] datas = m_CharacterManager.MainCharacter.Dress.GetDressData();
        m_CharacterManager.SetDressData(m_CharacterManager.MainCharacterID, datas);
        m_CharacterManager.Save();
    }

    /// <summary>
    /// Runs a linear search, matching both type and index.
    /// </summary>
    private bool InDressHistory(DressType _type, int _index)
    {
        foreach (CCDressItemData info in m_DressHistory)
        {
            if (info.m_DressType == _type && info.m_index == _index)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only the first equip of a given category and index adds the scene's released-star value to
    /// the progress bar. The pair is then recorded so it is not counted again.
    /// </summary>
    void PlayStar(DressItemButton button)
    {
        if (!InDressHistory(button.Category, button.Index))
        {
            int star = GameData.Instance.GetSceneStar(GameSceneID.Dress, SceneStarState.Released);
            GameSignal.Instance.ProcessBarAdd(star);
            m_DressHistory.Add(new CCDressItemData(button.Category, button.Index, 1));
        }
    }
}
