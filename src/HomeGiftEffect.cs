/*
 * Runs the gift reward popup. The static ShowGift unlocks a character if one is available and
 * otherwise awards an item. It records the reward in HomeData, builds the popup with the matching
 * Create overload, and flies the gift in from Panel_Top. The paired HomeGiftOpenButton calls
 * OnClick and OnOpen. OnOpen reveals the reward icon and allows one tap, and if no tap comes
 * within 1.5 seconds the popup ends by itself. ShowGiftEnd runs once, because enableTouch is
 * cleared before it starts. It flies the icon into the bottom bar, adds or updates a bar button,
 * dispatches HomeGiftEndSignal, restores the scene status and the back button, and destroys the
 * popup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TabTale;
using TabTale.Zenmenia;

public class HomeGiftEffect : GameView {
    [Inject]
    public GameMainController m_MainControl { get; set; }
    [Inject]
    public HomeGiftEndSignal m_GiftEndSingal { get; set; }
    [Inject]
    public CCCharacterManager m_CharacterManager { get; set; }

    public Image GiftIcon;
    public GameObject DarkObj;
    public GameObject EffectObj;
    /// <summary>
    /// This is the icon's scale as set in the prefab, read in Awake. ShowGift tweens back to it.
    /// </summary>
    private float defaultScale = 0;
    private bool enableTouch = false;
    private Vector3 startPos;
    private Vector3 endPos;
    private HomeItemInfo m_Info;
    /// <summary>
    /// Item gifts never call SetCharacter. SetIcon and AddBarButton take the item branch only when
    /// this field equals GameCharacterID.Null.
    /// </summary>
    private GameCharacterID m_CharacterID;
    [SerializeField]
    private HomeGiftOpenButton m_OpenButton;
    [SerializeField]
    private GameObject m_LightObj;
    [SerializeField]
    private Sprite[] m_CharacterSprite;
    [SerializeField]
    private GameObject m_Shadow;
    [SerializeField]
    private GameObject m_TailEffect;

    private Transform m_CloseButtonParent;
    private GameObject m_CloseButton;

    public static void ShowGift()
    {
        // Marks the scene as in use until ShowGiftEnd sets it back to Play.
        GameMainController.SceneStaus = SceneStatus.Using;
        if (HomeData.Instance.GetCharacterEnable())
        {
            GameCharacterID CID = HomeData.Instance.GetEnableCharacter();
            HomeData.Instance.AddCharacter(CID);
            HomeGiftEffect cEffect = Create(CID);
            GameObject cGift = GameObject.Find("Panel_Top");
            cEffect.ShowGift(cGift.transform.position);
        }
        else
        {
            HomeItemInfo info = new HomeItemInfo(HomeData.Instance.GetEnableGift(), HomeColor.Color_1);
            HomeData.Instance.AddButtonItem(info.tag, info.color);
            HomeGiftEffect effect = Create(info);
            GameObject gift = GameObject.Find("Panel_Top");
            effect.ShowGift(gift.transform.position);
        }

        //send result
        CCFlurry.Count("Gift_Won", "Count", HomeData.Instance.GetGiftCount() - 2);
    }

    /// <summary>
    /// Both overloads load the same prefab under the Canvas_Gift object. They stretch it to fill
    /// the canvas by zeroing its offsets, and differ only in whether they store an item or a
    /// character.
    /// </summary>
    public static HomeGiftEffect Create(HomeItemInfo info)
    {
        GameObject canvasObj = GameObject.FindWithTag("Canvas_Gift");
        GameObject obj = CCLoad.LoadGameObject("home_gift_effect", canvasObj.transform, true);
        obj.transform.localScale = Vector3.one;
        HomeGiftEffect effect = obj.GetComponent<HomeGiftEffect>();
        effect.InitInfo(info);
        RectTransform rectTransform = obj.GetComponent<RectTransform>();
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;

        return effect;
    }

    public static HomeGiftEffect Create(GameCharacterID ID)
    {
        GameObject canvasObj = GameObject.FindWithTag("Canvas_Gift");
        GameObject obj = CCLoad.LoadGameObject("home_gift_effect", canvasObj.transform, true);
        obj.transform.localScale = Vector3.one;
        HomeGiftEffect effect = obj.GetComponent<HomeGiftEffect>();
        effect.SetCharacter(ID);
        RectTransform rectTransform = obj.GetComponent<RectTransform>();
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;

        return effect;
    }

    public void InitInfo(HomeItemInfo info)
    {
        m_Info = info;
    }

    public void SetCharacter(GameCharacterID ID)
    {
        m_CharacterID = ID;
    }
    protected override void Awake()
    {
        base.Awake();
        defaultScale = GiftIcon.transform.localScale.x;
        GiftIcon.gameObject.SetActive(false);
    }

    protected override void Start()
    {
        base.Start();
        m_OpenButton.onClick = OnClick;
        m_OpenButton.onOpenFinish = OnOpen;
        m_CloseButton = GameObject.Find("button_scene_back");
        m_CloseButtonParent = m_CloseButton.transform.parent;
        // The scene back button is moved under this popup's parent for as long as the popup lives,
        // and ShowGiftEnd returns it to its first parent.
        m_CloseButton.transform.SetParent(transform.parent);
    }

    protected void OnClick(CCButton button)
    {
        if (!enableTouch)
            return;
        enableTouch = false;
        StartCoroutine(ShowGiftEnd());
    }

    private void OnOpen()
    {
        StartCoroutine(ShowLight());
    }

    public void ShowGift(Vector3 start)
    {
        startPos = start;
        endPos = GameObject.Find("gift_endPos").transform.position;

        GiftIcon.transform.position = start;
        // The icon starts at full scale at the drop point. It then shrinks to defaultScale as it
        // moves onto the open button over 0.5 seconds.
        GiftIcon.transform.localScale = Vector3.one;
        GiftIcon.gameObject.SetActive(true);
        CCAction.MoveLocal(GiftIcon.gameObject, m_OpenButton.transform.localPosition, 0.5f, LeanTweenType.easeInOutQuad);
        CCAction.ScaleTo(GiftIcon.gameObject, Vector3.one * defaultScale, 0.5f, LeanTweenType.easeInOutQuad);
        m_OpenButton.StartPlay();
        CCSound.Play(GameAudioType.Home_Gift_Falldown);
        DarkObj.SetActive(true);

        StartCoroutine(PlayCharacterAnimation());
    }

    private IEnumerator PlayCharacterAnimation()
    {
        var ani = m_CharacterManager.MainCharacter.Animation;
        ani.PlayAnimation(GameData.Instance.CA_Gift_Start);
        var time = CCTool.GetAnimLength(m_CharacterManager.MainCharacter.gameObject, GameData.Instance.CA_Gift_Start.AnimName);

        yield return new WaitForSeconds(time);

        ani.PlayAnimation(GameData.Instance.CA_Gift_Loop);

        yield break;
    }

    private IEnumerator DelayTurnObj()
    {
        yield return new WaitForSeconds(0.5f);
        m_LightObj.SetActive(true);
    }

    private IEnumerator ShowLight()
    {
        CCSound.Play(GameAudioType.Gift_Open);
        m_OpenButton.gameObject.SetActive(false);
        DarkObj.SetActive(true);
        m_MainControl.SetFingerEnable(false);
        m_TailEffect.SetActive(false);
        SetIcon();
        EffectObj.SetActive(true);
        enableTouch = true;
        m_OpenButton.gameObject.SetActive(true);

        // Tapping in this window calls OnClick, which clears enableTouch first, so the timeout and
        // the tap cannot both run ShowGiftEnd.
        yield return new WaitForSeconds(1.5f);
        
        if (enableTouch)
        {
            enableTouch = false;
            StartCoroutine(ShowGiftEnd());
        }
    }

    private void SetIcon()
    {
        if (m_CharacterID != GameCharacterID.Null)
        {
            switch (m_CharacterID)
            {
                // m_CharacterSprite must hold at least four sprites, in Character_1 to Character_4
                // order.
                case GameCharacterID.Character_1:
                    GiftIcon.sprite = m_CharacterSprite[0];
                    break;
                case GameCharacterID.Character_2:
                    GiftIcon.sprite = m_CharacterSprite[1];
                    break;
                case GameCharacterID.Character_3:
                    GiftIcon.sprite = m_CharacterSprite[2];
                    break;
                case GameCharacterID.Character_4:
                    GiftIcon.sprite = m_CharacterSprite[3];
                    break;
            }
            GiftIcon.SetNativeSize();
        }
        else
        {
            var iconName = GetGiftIcon(m_Info);
            GiftIcon.sprite = CCLoad.LoadSprite(iconName);
            GiftIcon.SetNativeSize();
        }
    }

    private string GetGiftIcon(HomeItemInfo info)
    {
        return HomeData.Instance.GetButtonName(info);
    }

	private IEnumerator ShowGiftEnd()
	{
		m_MainControl.SetFingerEnable (true);
		DarkObj.SetActive(false);
		EffectObj.SetActive(false);
        m_LightObj.SetActive(false);
        m_Shadow.SetActive(false);
        m_TailEffect.SetActive(true);
		m_OpenButton.gameObject.SetActive(false);
        m_CharacterManager.MainCharacter.Animation.PlayAnimation(m_MainControl.gameData.CA_Home_Win);

        // The icon flies to gift_endPos by default. If the bar already has a button for this item
        // and that button is on screen, the icon flies to the button instead.
        bool InScreen = false;
        HomeButtonMenu startbutton = HomeControlBar.Instance.GetButton(m_Info);
        if (startbutton != null)
        {
            InScreen = HomeControlBar.Instance.InScreen(startbutton.transform);
            if (InScreen)
                endPos = startbutton.transform.position;
        }
        
		CCAction.Move(GiftIcon.gameObject, endPos, 0.4f, LeanTweenType.easeInOutQuad);
		CCAction.ScaleTo(GiftIcon.gameObject, Vector3.one, 0.4f, LeanTweenType.easeInOutQuad);
		// The wait matches the 0.4 second tween, so the bar button appears where the icon lands.
		yield return new WaitForSeconds (0.4f);
        
        AddBarButton(startbutton, InScreen);
        HomePrompt prompt = FindObjectOfType<HomePrompt>();
        prompt.Show();
		
		GameMainController.SceneStaus = SceneStatus.Play;
        m_CloseButton.transform.SetParent(m_CloseButtonParent);
		Destroy (gameObject);
	}

	public void PlayGiftClick()
	{
		var animation = GiftIcon.GetComponent<Animation>();
		animation.Stop();
		animation.Play("gift_open");
	}

    /// <summary>
    /// Chooses one of four outcomes. A character gift gets a new character button. A background
    /// item gets a new background button that is inserted into the scroll list. An item whose
    /// button is on screen only has that button's count raised by one. Any other item gets a new
    /// menu button. Each new button takes the icon's scale and position before the icon is hidden,
    /// so the swap is not visible.
    /// </summary>
    private void AddBarButton(HomeButtonMenu startbutton, bool InScreen)
    {
        CCScrollControl scroll = FindObjectOfType<CCScrollControl>();
        if (m_CharacterID != GameCharacterID.Null)
        {
            HomeButtonCharacter button = HomeButtonCharacter.Create(m_CharacterID, scroll.DragRoot.transform);
            button.Sprite.transform.localScale = GiftIcon.transform.localScale;
            button.transform.position = GiftIcon.transform.position;
            GiftIcon.gameObject.SetActive(false);
            button.ResetButton();
        }
        else if (HomeData.IsBgItem(m_Info.tag))
        {
            HomeButtonBackground button = HomeButtonBackground.Create(m_Info.tag, scroll.DragRoot.transform);
            button.Sprite.transform.localScale = GiftIcon.transform.localScale;
            button.Sprite.gameObject.SetActive(true);
            button.transform.position = GiftIcon.transform.position;
            GiftIcon.gameObject.SetActive(false);
            scroll.Insert(button.gameObject);
        }
        else if (startbutton != null && InScreen)
        {
            startbutton.AddCount(1);
        }
        else
        {
            HomeButtonMenu button = HomeButtonMenu.Create(m_Info, scroll.DragRoot.transform);
            button.Sprite.transform.localScale = GiftIcon.transform.localScale;
            button.SetShowEnable(true);
            button.SetCountEnable(false);
            button.transform.position = GiftIcon.transform.position;
            GiftIcon.gameObject.SetActive(false);
            button.ResetButton();
        }


        scroll.UpdateGrid(true);
        m_GiftEndSingal.Dispatch();
    }
}
