using UnityEngine;
using TabTale;
using TabTale.Zenmenia;

/// <summary>
/// Base of the scene managers. Awake wires the scene's buttons to OnButtonClick and Start runs
/// PlayInit and PlayStart; OnLoadingFinished runs once the scene transition is over
/// (GameLoadLevelFinishedSignal), and PlayEnd when the next scene is requested
/// (GameLoadLevelSignal) or the view goes away.
/// </summary>
public class CCSceneBase : GameView, IBackButtonListener
{
    [Inject]
    public GameMainController m_MainController { get; set; }
    [Inject]
    public CCCharacterManager m_CharacterManager { get; set; }
    [Inject]
    public GameData m_GameData { get; set; }
    [Inject]
    public GameRecordStateModel m_Record { get; set; }
    [Inject]
    public OnPopupClosedSingnal m_OnPopCloseSignal { get; set; }
    [Inject]
    public BackButtonService backButtonService { get; set; }
    [Inject]
    public GameLoadLevelSignal m_LoadLevelSignal { get; set; }
    [Inject]
    public GameLoadLevelFinishedSignal m_LoadFinishedSignal { get; set; }

    /// <summary>
    /// Lock state of the current scene, as last read; SendEntytCount reports it.
    /// </summary>
    protected bool m_bSceneLocked;

    // True from PlayStart until PlayEnd, so PlayEnd runs once.
    private bool m_InPlay;

    /// <summary>
    /// The scene's buttons report their clicks to OnButtonClick; a child view that sets a
    /// button's onClick itself takes that button over.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        CCButton[] buttons = GetComponentsInChildren<CCButton>();
        foreach (CCButton button in buttons)
        {
            button.onClick += OnButtonClick;
        }
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        m_LoadFinishedSignal.AddListener(OnLoadingFinished);
        m_LoadLevelSignal.AddListener(OnLeaveScene);
        backButtonService.AddListener(this);
    }

    protected override void RemoveListeners()
    {
        backButtonService.RemoveListener(this);
        m_LoadLevelSignal.RemoveListener(OnLeaveScene);
        m_LoadFinishedSignal.RemoveListener(OnLoadingFinished);
        base.RemoveListeners();
    }

    protected override void OnUnRegister()
    {
        // The scene went away without a scene request (for example when the game quits).
        EndPlay();
        base.OnUnRegister();
    }

    protected override void Start()
    {
        base.Start();
        // The pet lives on the character manager across scenes; a scene that shows another pet
        // hides it in PlayInit.
        m_CharacterManager.InitMainCharacter();
        m_CharacterManager.MainCharacter.SetActive(true);

        PlayInit();
        m_InPlay = true;
        PlayStart();

        // Ready means GameLoadLevelButtonCommand is loading this scene and will dispatch the
        // finished signal; otherwise the scene was opened directly and is playable now.
        if (GameMainController.SceneStaus != SceneStatus.Ready)
        {
            OnLoadingFinished();
            GameMainController.SceneStaus = SceneStatus.Play;
        }
    }

    protected virtual void PlayInit()
    {
        m_bSceneLocked = m_MainController.getCurSceneLock;
    }

    protected virtual void PlayStart()
    {
        CCSound.PlayBgMusic(m_GameData.CurSceneID);
    }

    protected virtual void PlayEnd()
    {
    }

    /// <summary>
    /// The transition screen is gone. A scene that is still locked shows the lock popup.
    /// </summary>
    public virtual void OnLoadingFinished()
    {
        m_bSceneLocked = m_MainController.getCurSceneLock;
        if (m_bSceneLocked)
        {
            m_MainController.ShowPopup("Panel_SceneLock");
        }
    }

    protected virtual void OnButtonClick(CCButton button)
    {
    }

    /// <summary>
    /// False leaves the back key to the next listener (such as the scene's back button).
    /// </summary>
    protected virtual bool OnBackButtonPress()
    {
        return false;
    }

    public bool HandleBackButtonPress()
    {
        return OnBackButtonPress();
    }

    /// <summary>
    /// Counts one more entry of the scene part (for example "PartyDesign") and reports it with
    /// the scene's lock state.
    /// </summary>
    protected void SendEntytCount(string sceneFlurryKey)
    {
        string key = "UB_" + sceneFlurryKey + "_EntryCount";
        int count = m_Record.GetInt(key) + 1;
        m_Record.SetData(key, count);
        CCFlurry.Count(sceneFlurryKey + "_Entry",
            new object[] { "State", CCFlurry.GetSceneState(m_bSceneLocked), "Count", count });
    }

    private void OnLeaveScene(GameSceneID id)
    {
        EndPlay();
    }

    private void EndPlay()
    {
        if (!m_InPlay)
            return;
        m_InPlay = false;
        PlayEnd();
        m_CharacterManager.SaveState();
        m_CharacterManager.LoadState();
    }
}
