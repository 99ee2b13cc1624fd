/*
 * Builds and keeps up the home screen's scrolling bar of buttons: other saved characters, scene
 * gifts, furniture items with counts, and background tiles. InitBar fills the bar once, and
 * InsertBarButton and the Add methods append buttons later, all sharing GridIndex as the next
 * slot. Item counts come from GetBarData, which takes the Character_1 stock and subtracts every
 * draggable item already placed in the scene. The class also exposes a static instance, tweens the
 * bar in and out, and shows a one-time drag finger guide when the gift-end signal fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TabTale;
using TabTale.Zenmenia;

public class HomeControlBar : GameView
{
    /// <summary>
    /// Number of buttons added so far. It is the next sibling index or x offset, and no shown code
    /// lowers it.
    /// </summary>
    private int GridIndex;
    private GridLayoutGroup m_GridGroup;
    private CCScrollControl m_ScrollControl;
	/// <summary>
	/// Screen-space Y of the "BarEnablePosY" object, converted from UI position and set in Start.
	/// </summary>
	public static float BackBarPosY = 0;
    /// <summary>
    /// True until the drag finger guide has been shown once. Start sets it from the saved record.
    /// </summary>
    private bool m_DragGuideEnable = false;
    private Transform bottom_left;
    private Transform bottom_right;

    [SerializeField]
    private GameObject m_bg;

    public GridLayoutGroup GridGroup { get { return m_GridGroup; } }
    public CCScrollControl ScrollControl { get { return m_ScrollControl; } }

    [Inject]
    public GameMainController m_MainConrol { get; set; }

    [Inject]
    public HomeGiftEndSignal m_GiftEndSingal { get; set; }

    [Inject]
    public GameRecordStateModel record { get; set; }

    /// <summary>
    /// Set in Awake, so the instance that awoke last is the one returned.
    /// </summary>
    private static HomeControlBar m_Instance;
    public static HomeControlBar Instance { get { return m_Instance; } }

    protected override void Awake()
    {
        base.Awake();
        m_Instance = this;
        m_GridGroup = GetComponentInChildren<GridLayoutGroup>();
        m_ScrollControl = GetComponent<CCScrollControl>();
        // Stretches the bar to the full window width.
        transform.GetComponent<RectTransform>().SetWidth(CCTool.GetWindowSize().x);
        // These two panels mark the visible x range used by InScreen. If either object is not
        // found, accessing .transform throws.
        bottom_left = GameObject.Find("Panel_BottomLeft").transform;
        bottom_right = GameObject.Find("Panel_BottomRight").transform;
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        m_GiftEndSingal.AddListener(AddHandGuide);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        m_GiftEndSingal.RemoveListener(AddHandGuide);
    }

    void Update()
    {
		// Pressing A adds a Dress scene gift through HomeData.
		if (CCTool.GetKeyDown(KeyCode.A))
			HomeData.Instance.AddGift(GameSceneID.Dress);
    }

    protected override void Start()
    {
        base.Start();
        InitBarEnablePosY();
        // The guide is enabled only while the "Home_Gift_Guide" flag is unset. This class reads
        // that flag but never writes it.
        m_DragGuideEnable = !record.GetBool("Home_Gift_Guide");
    }

    /// <summary>
    /// Order on the bar: characters, gift scenes, items, backgrounds. Nothing is cleared first, so
    /// a second call adds a second set of buttons.
    /// </summary>
    public void InitBar()
    {
        InitCharacterButton();
        // The finished scenes' gifts that reached this pet's home, each a way into its scene.
        foreach (GameSceneID id in HomeData.Instance.GetGiftList(GameData.CurCharaterID))
            AddSceneButton(id);
        InitBarButton();
        m_ScrollControl.UpdateGrid(true);
    }

    void InitCharacterButton()
    {
        // Works on a copy, so removing the current character does not touch the saved list.
        List<GameCharacterID> saveChar = new List<GameCharacterID>(HomeData.Instance.m_SaveCharater.ToArray());
        saveChar.Remove(GameData.CurCharaterID);
        foreach (GameCharacterID item in saveChar)
        {
            var button = HomeButtonCharacter.Create(item, m_GridGroup.transform);
            button.transform.localPosition = Vector3.right * GridIndex;
            GridIndex++;
        }
    }

    void InitBarButton()
    {
        // Counts are stock minus items already placed in the scene.
        var bardata = GetBarData();
        List<HomeItemTag> sortList = HomeData.Instance.GetSortList();
        List<HomeItemTag> bgList = new List<HomeItemTag>();
        foreach (var tag in sortList)
        {
            var item = bardata.GetItemData(tag);
            if (item == null) continue;
            foreach (HomeColor color in System.Enum.GetValues(typeof(HomeColor)))
            {
                var count = item.Get(color);
                if (count <= 0) continue;
                // A background tag is queued once for each color that has a positive count.
                if (HomeData.IsBgItem(tag))
                    bgList.Add(tag);
                else
                {
                    var button = AddBarButton(tag, color);
                    button.SetCount(count);
                }
            }
        }
        // The floor and wall in use get no button. Remove drops only one occurrence of each.
        bgList.Remove(HomeControlBg.Instance.CurFloorTag);
        bgList.Remove(HomeControlBg.Instance.CurWallTag);
        foreach (var item in bgList)
        {
            AddBgButton(item);
        }
    }

    //记录滑动栏启用的位置
    void InitBarEnablePosY()
    {
        GameObject enablePos = GameObject.Find("BarEnablePosY");
        BackBarPosY = CCTool.GetUIToScreenPos(enablePos.transform.position).y;
    }

    /// <summary>
    /// HomeItemInfo is filled field by field without new, which compiles only because it is a
    /// struct with every field assigned. SetSiblingIndex puts the button at slot GridIndex.
    /// </summary>
    public HomeButtonMenu AddBarButton(HomeItemTag tag, HomeColor color)
    {
        HomeItemInfo info;
        info.tag = tag;
        info.color = color;
        var button = HomeButtonMenu.Create(info, m_GridGroup.transform);
        button.transform.SetSiblingIndex(GridIndex);
        button.SetEnableMove(false);
        GridIndex++;
        return button;
    }

    public void AddSceneButton(GameSceneID ID)
    {
        var button = HomeButtonGift.Create(ID, m_GridGroup.transform);
        // Scene buttons are built with opening disabled, while AddGiftButton enables it.
        button.SetOpenEnable(false);
        button.transform.localPosition = Vector3.right * GridIndex;
        GridIndex++;
    }

    public void AddGiftButton(GameSceneID ID)
    {
        var button = HomeButtonGift.Create(ID, m_GridGroup.transform);
        button.SetOpenEnable(true);
        button.transform.localPosition = Vector3.right * GridIndex;
        GridIndex++;
    }

    public void AddBgButton(HomeItemTag tag)
    {
        var button = HomeButtonBackground.Create(tag, m_GridGroup.transform);
        button.transform.localPosition = Vector3.right * GridIndex;
        GridIndex++;
    }


    public void UpdateBar()
    {
        m_ScrollControl.UpdateGrid(true);
    }

    protected HomeBarData GetBarData()
    {
        // Example: Character_1 owns 3 of a tag in Color_1, and 2 matching drag items sit in the
        // scene, so the entry ends at 3 - 1 - 1 = 1. Only positive stock is copied.
        HomeBarData barData = new HomeBarData();
        HomeBarData characterData = HomeData.Instance.GetBarData(GameCharacterID.Character_1);
        List<HomeItemTag> sortList = HomeData.Instance.GetSortList();
        foreach (var tag in sortList)
        {
            var item = characterData.GetItemData(tag);
            if (item == null) continue;
            foreach (HomeColor color in System.Enum.GetValues(typeof(HomeColor)))
            {
                var count = item.Get(color);
                if (count <= 0) continue;
                barData.AddItem(tag, color, count);
            }
        }
        // Every HomeDragBase under the UI camera's parent counts as one placed item.
        var dragitems = GameMainController.UICamera.transform.parent.GetComponentsInChildren<HomeDragBase>();
        foreach (var item in dragitems)
        {
            barData.AddItem(item.m_info.tag, item.m_info.color, -1);
        }
        return barData;
    }

    public void InsertBarButton(HomeItemTag tag, HomeColor color = HomeColor.Color_1)
    {
        // Background tags get at most one button and no count. Wall_01 and Floor_01 never get one
        // here.
        if (HomeData.IsBgItem(tag))
        {
            if (tag == HomeItemTag.Wall_01 || tag == HomeItemTag.Floor_01)
                return;
            var bg = GetBgButton(tag);
            if (bg == null)
            {
                bg = HomeButtonBackground.Create(tag, m_GridGroup.transform);
                bg.transform.SetSiblingIndex(GridIndex);
                GridIndex++;
            }
        }
        else
        {
            var info = new HomeItemInfo(tag, color);
            var button = GetButton(info);
            // Example: a second Chair in Color_1 raises its existing button's count from 1 to 2
            // instead of adding a button.
            if (button != null)
                button.AddCount(1);
            else
            {
                button = HomeButtonMenu.Create(info, m_GridGroup.transform);
                button.transform.SetSiblingIndex(GridIndex);
                button.SetCount(1);
                button.SetEnableMove(false);
                GridIndex++;
            }
        }
    }

    public HomeButtonMenu GetButton(HomeItemInfo info)
    {
        // Linear search through the grid's current children. It returns the first button whose
        // info equals the given one, or null.
        var buttons = m_GridGroup.GetComponentsInChildren<HomeButtonMenu>();
        foreach (var item in buttons)
        {
            if (item.Info == info)
            {
                return item;
            }
        }
        return null;
    }

    public HomeButtonBackground GetBgButton(HomeItemTag tag)
    {
        var buttons = m_GridGroup.GetComponentsInChildren<HomeButtonBackground>();
        foreach (var item in buttons)
        {
            if (item.ItemTag == tag)
            {
                return item;
            }
        }
        return null;
    }

    public bool InScreen(Transform trans)
    {
        if (trans == null) return false;
        // Strictly between the two bottom panels on world x. A position on either edge counts as
        // off screen.
        if (trans.position.x <= bottom_left.position.x) return false;
        if (trans.position.x >= bottom_right.position.x) return false;
        return true;
    }

    public IEnumerator Show()
    {
        // The 0.3 s wait lets a caller yielding on this coroutine continue only after the tween
        // has run.
        CCAction.MoveLocalY(gameObject, 0, 0.3f, LeanTweenType.linear);
        CCAction.MoveLocalY(m_bg.gameObject, 0, 0.3f, LeanTweenType.linear);
        yield return new WaitForSeconds(0.3f);
    }

    public IEnumerator Hide()
    {
        // Slides the bar and its background 200 units down over the same 0.3 s.
        CCAction.MoveLocalY(gameObject, -200, 0.3f, LeanTweenType.linear);
        CCAction.MoveLocalY(m_bg.gameObject, -200, 0.3f, LeanTweenType.linear);
        yield return new WaitForSeconds(0.3f);
    }

    private void AddHandGuide()
    {
        if (!m_DragGuideEnable) return;
        // Points at Character_1's last bar item, but only at its Color_1 button.
        var lastTag = HomeData.Instance.GetBarData(GameCharacterID.Character_1).GetLastItem();
        var info = new HomeItemInfo(lastTag, HomeColor.Color_1);
        var item = GetButton(info);
        // If there is no button, the flag stays set, so the next signal tries again.
        if (item == null) return;
        GameObject dragPos = GameObject.Find("BarDragPos");
        GameMainController.Guide.ShowFinger(item.transform.position, dragPos.transform.position);
        // Turns the guide off for the rest of this view's life.
        m_DragGuideEnable = false;
    }

}
