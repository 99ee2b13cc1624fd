using System.Collections;
using UnityEngine;
using TabTale;

/// <summary>
/// Base of the popups. Awake wires the popup's buttons to OnButtonClick; Start runs Init, then
/// Show, and OnShow once the show animation is over. ClosePopup plays Hide, then OnDelayClose
/// removes the popup and sends its popupkey with OnPopupClosedSingnal.
/// </summary>
[RequireComponent(typeof(AppModalView))]
public class CCPopupView : GameView, IBackButtonListener
{
    [Inject]
    public GameMainController m_MainCtrl { get; set; }
    [Inject]
    public OnPopupClosedSingnal m_PopupClosedSignal { get; set; }
    [Inject]
    public BackButtonService backButtonService { get; set; }

    protected AppModalView _view;
    protected PopupStatus m_status = PopupStatus.Show;
    /// <summary>
    /// Sent with OnPopupClosedSingnal when the popup closes (for example "store").
    /// </summary>
    protected string popupkey = string.Empty;

    private Vector3 m_Scale;

    protected override void Awake()
    {
        base.Awake();
        m_Scale = transform.localScale;
        _view = GetComponent<AppModalView>();

        CCButton[] buttons = GetComponentsInChildren<CCButton>();
        foreach (CCButton button in buttons)
        {
            button.onClick += OnButtonClick;
        }
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        backButtonService.AddListener(this);
    }

    protected override void RemoveListeners()
    {
        backButtonService.RemoveListener(this);
        base.RemoveListeners();
    }

    protected override void Start()
    {
        base.Start();
        Init();
        StartCoroutine(PlayShow());
    }

    protected virtual void Init()
    {
    }

    private IEnumerator PlayShow()
    {
        m_status = PopupStatus.Show;
        yield return new WaitForSeconds(Show());
        if (m_status == PopupStatus.Show)
        {
            OnShow();
        }
    }

    /// <summary>
    /// Starts the open animation and returns its length in seconds.
    /// </summary>
    protected virtual float Show()
    {
        transform.localScale = Vector3.zero;
        LeanTween.scale(gameObject, m_Scale, 0.3f).setEase(LeanTweenType.easeOutSine);
        return 0.3f;
    }

    /// <summary>
    /// Starts the close animation and returns its length in seconds.
    /// </summary>
    protected virtual float Hide()
    {
        LeanTween.scale(gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInOutSine);
        return 0.3f;
    }

    protected virtual void OnShow()
    {
    }

    protected virtual void OnButtonClick(CCButton button)
    {
        if (button.ButtonID == GameButtonID.Popup_Close)
        {
            ClosePopup();
        }
    }

    /// <summary>
    /// Closes with the animation; a second call while closing does nothing.
    /// </summary>
    protected void ClosePopup()
    {
        if (m_status == PopupStatus.Close)
            return;
        m_status = PopupStatus.Close;
        StartCoroutine(DelayClose());
    }

    private IEnumerator DelayClose()
    {
        yield return new WaitForSeconds(Hide());
        OnDelayClose();
    }

    /// <summary>
    /// Runs after the close animation; overrides call base first, then act.
    /// </summary>
    public virtual void OnDelayClose()
    {
        _view.Close();
        m_PopupClosedSignal.Dispatch(popupkey);
    }

    /// <summary>
    /// True means the popup dealt with the back key itself; false lets the popup close.
    /// </summary>
    public virtual bool OnBackButtonPress()
    {
        return false;
    }

    public bool HandleBackButtonPress()
    {
        if (m_status == PopupStatus.Close)
            return true;
        if (!OnBackButtonPress())
        {
            ClosePopup();
        }
        return true;
    }
}
