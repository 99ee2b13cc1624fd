using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using TabTale;
using TabTale.Zenmenia;

/// <summary>
/// The app root. It survives scene loads, creates the GameContext, binds itself and the character
/// manager, gives the record store to GameData and holds the state every scene reads.
/// </summary>
public class GameMainController : GameView
{
    static GameMainController _this;
    static CCGuideManager m_Guide;

    GameContext m_Context;
    bool m_FingerEnable = true;

    [SerializeField]
    ScreenMaskControl m_ScreenMask;

    [Inject]
    public InventoryStateModel m_Inventory { get; set; }
    [Inject]
    public TapGestureSignal m_TapSignal { get; set; }
    [Inject]
    public DragGestureSignal m_DragSignal { get; set; }
    [Inject]
    public PinchGestureSignal m_PinchSignal { get; set; }
    [Inject]
    public GameLoadLevelSignal m_LoadLevelSignal { get; set; }

    public static GameMainController Instance
    {
        get { return _this; }
    }

    /// <summary>
    /// Ready while a scene loads, Play when it takes input, Using while an item plays, Complete
    /// when the progress bar is full.
    /// </summary>
    public static SceneStatus SceneStaus { get; set; }

    public static Camera UICamera
    {
        get { return FindCamera("UICamera"); }
    }

    public static Camera TabtaleCamera
    {
        get { return FindCamera("TabtaleCamera") ?? UICamera; }
    }

    /// <summary>
    /// The scene manager's object: the scene's objects are its children.
    /// </summary>
    public static Transform SceneManagerRoot
    {
        get
        {
            CCSceneBase scene = FindObjectOfType<CCSceneBase>();
            return scene != null ? scene.transform : null;
        }
    }

    public static GameObject Canvas_UI
    {
        get { return GameObject.FindWithTag("Canvas_UI"); }
    }

    /// <summary>
    /// One finger guide for the current scene, made under Canvas_UI when first asked for.
    /// </summary>
    public static CCGuideManager Guide
    {
        get
        {
            if (m_Guide == null)
            {
                m_Guide = CCGuideManager.Create(Canvas_UI.transform);
            }
            return m_Guide;
        }
    }

    static Camera FindCamera(string name)
    {
        GameObject obj = GameObject.Find(name);
        return obj != null ? obj.GetComponent<Camera>() : null;
    }

    public static void EnterScene(GameSceneID id)
    {
        _this.m_LoadLevelSignal.Dispatch(id);
    }

    public GameData gameData
    {
        get { return GameData.Instance; }
    }

    public GameRecordStateModel gameRecord
    {
        get { return GameData.Instance.recordStateModel; }
    }

    public bool rateUsPlayed { get; set; }

    public bool hasShowedFirstProcessDaily { get; set; }

    public bool shouldShowInsterstitial
    {
        get { return true; }
    }

    /// <summary>
    /// Rate-us is due once enough unlocked activities were entered (GameData keeps the list).
    /// </summary>
    public bool canShowRateus
    {
        get { return gameData.FinishRateusShowedLimit(); }
    }

    public bool isPopupShowing
    {
        get { return FindObjectOfType<CCPopupView>() != null; }
    }

    public bool IsUGUITouched
    {
        get { return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject(); }
    }

    protected override void Awake()
    {
        _this = this;
        DontDestroyOnLoad(gameObject);
        // The first scene is opened directly, not through the load command.
        SceneStaus = SceneStatus.Play;

        m_Context = new GameContext(this);
        m_Context.injectionBinder.Bind<GameMainController>().ToValue(this);
        CCCharacterManager characterManager = GetComponentInChildren<CCCharacterManager>();
        if (characterManager != null)
        {
            m_Context.injectionBinder.Bind<CCCharacterManager>().ToValue(characterManager);
        }

        // The billing signals are the game's own; BillingServiceEvents turns the billing events
        // into them.
        m_Context.injectionBinder.Bind<PurchasedItemSignal>().ToSingleton();
        m_Context.injectionBinder.Bind<PurchaseFailedSignal>().ToSingleton();
        m_Context.injectionBinder.Bind<PurchaseCancelledSignal>().ToSingleton();
        m_Context.injectionBinder.Bind<PurchasesRestoredSignal>().ToSingleton();
        m_Context.injectionBinder.Bind<BillerServiceReadySignal>().ToSingleton();
        m_Context.injectionBinder.Bind<BillingServiceEvents>().ToSingleton();
        m_Context.injectionBinder.GetInstance<BillingServiceEvents>();

        // The SDK's social and settings signals run the SDK's commands, which ship with the game.
        m_Context.commandBinder.Bind<ShowAchievementsSignal>().To<ShowAchievementsCommand>();
        m_Context.commandBinder.Bind<ShowLeaderboardSignal>().To<ShowLeaderboardButtonCommand>();
        m_Context.commandBinder.Bind<ReportMaxProgressSignal>().To<ReportMaxProgressCommand>();
        m_Context.commandBinder.Bind<SocialNetworkUserEmailReadySignal>().To<SocialNetworkUserEmailReadyCommand>();
        m_Context.commandBinder.Bind<SocialNetworkInitSignal>().To<OnSocialNetworkInitCommand>();
        m_Context.commandBinder.Bind<OpenSettingSignal>().To<OpenSettingCommand>();

        GameData.Instance.recordStateModel = m_Context.injectionBinder.GetInstance<GameRecordStateModel>();
        GameData.Instance.Init();

        base.Awake();
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        FingerGestures.OnGestureEvent += OnGesture;
    }

    protected override void RemoveListeners()
    {
        FingerGestures.OnGestureEvent -= OnGesture;
        base.RemoveListeners();
    }

    /// <summary>
    /// Turns the gesture library's events into the game's gesture signals.
    /// </summary>
    void OnGesture(Gesture gesture)
    {
        if (!m_FingerEnable)
            return;

        if (gesture is TapGesture)
            m_TapSignal.Dispatch((TapGesture)gesture);
        else if (gesture is DragGesture)
            m_DragSignal.Dispatch((DragGesture)gesture);
        else if (gesture is PinchGesture)
            m_PinchSignal.Dispatch((PinchGesture)gesture);
    }

    public void SetFingerEnable(bool enable)
    {
        m_FingerEnable = enable;
    }

    public void SetTouchEnable(bool enable)
    {
        m_ScreenMask.SetTouchEnable(enable);
    }

    public bool GetTouchEnable()
    {
        return !m_ScreenMask.IsMaskPresent;
    }

    /// <summary>
    /// Opens the popup prefab of that name over the scene's UI.
    /// </summary>
    public void ShowPopup(string popupName)
    {
        Debug.Log("[popup] " + popupName);
        GameObject canvas = Canvas_UI;
        CCLoad.LoadGameObject(popupName, canvas != null ? canvas.transform : null, true);
    }

    /// <summary>
    /// Owned when the store product's quantity is above 0.
    /// </summary>
    public bool IsPurchased(GameProductID id)
    {
        string key = StoreData.Instance.GetProductKey(id);
        return !string.IsNullOrEmpty(key) && m_Inventory.GetQuantity(key) > 0;
    }

    /// <summary>
    /// Spa, Clinic, the sing room and Party are paid scenes; Party is also free while the daily
    /// timer allows it, and for the rest of the visit that restarted the timer
    /// (PartySceneManager.tempReleaseState).
    /// </summary>
    public bool IsSceneLocked(GameSceneID id)
    {
        switch (id)
        {
            case GameSceneID.Spa:
                return !IsPurchased(GameProductID.Spa);
            case GameSceneID.Clinic:
                return !IsPurchased(GameProductID.Clinic);
            case GameSceneID.Singroom:
                return !IsPurchased(GameProductID.Sing);
            case GameSceneID.Party:
                return !IsPurchased(GameProductID.Party) && !gameData.DailyPresentCanUnlocked && !PartySceneManager.tempReleaseState;
        }
        return false;
    }

    public bool getCurSceneLock
    {
        get { return IsSceneLocked(gameData.CurSceneID); }
    }

    public bool IsItemLocked(GameItemID id)
    {
        GameProductID product = gameData.GetItemPruductID(id);
        if (product == GameProductID.None)
            return false;
        // A counted item (a food) is open while it has stock: its video adds one to the stock
        // (GameData.AddTempRelease) instead of releasing it.
        return !IsPurchased(product) && !gameData.IsTempReleased(id) && GetItemCount(id) <= 0;
    }

    public bool IsItemLocked(GameProductID productId, string key)
    {
        return !IsPurchased(productId) && !gameData.IsTempReleased(key);
    }

    public int GetItemCount(GameItemID id)
    {
        return gameData.GetItemCount(id.ToString());
    }

    /// <summary>
    /// Reads an image that CCLoad.SaveTexture wrote to the cache folder.
    /// </summary>
    public IEnumerator LoadTexture(string fileName, Action<Texture2D> onLoaded)
    {
        byte[] bytes = File.ReadAllBytes(Application.temporaryCachePath + "/" + fileName);
        yield return null;
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(bytes);
        onLoaded(texture);
    }
}
