/*
 * Colour bar of the dress scene. On Start it points every child DressColorButton at one click
 * handler. The colour-init signal passes item data to all of them, and the show signal slides the
 * bar between local x 0 and 120. A click selects the swatch, dresses the main character and saves
 * the outfit, but only while the bar is shown.
 */
using System.Collections;
using UnityEngine;
using strange.extensions.signal.impl;
using TabTale.Zenmenia;

public class DressColorControl : TabTale.GameView
{

    [Inject]
    public DressColorInitSignal m_ColorInitSignal { get; set; }

    [Inject]
    public DressColorBarShowSignal m_ShowSingal { get; set; }

    [Inject]
    public CCCharacterManager m_CharacterManager { get; set; }

    private DressColorButton[] m_buttons;
    [SerializeField]
    private GameObject m_Collider;
    private const float ShowPos = 0;
    private const float HidePos = 120;
    private bool Inited = false;
    /// <summary>
    /// Starts true so that the first Hide is not skipped. Show and Hide return early when the bar
    /// is already in the requested state.
    /// </summary>
    private bool InShow = true;
    private Coroutine m_MoveCoroutine;

    protected override void AddListeners()
    {
        base.AddListeners();
        m_ColorInitSignal.AddListener(ColorButtonInit);
        m_ShowSingal.AddListener(SetEnable);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        m_ColorInitSignal.RemoveListener(ColorButtonInit);
        m_ShowSingal.RemoveListener(SetEnable);
    }

    protected override void Start()
    {
        base.Start();
        InitColor();
    }

    private void InitColor()
    {
        m_buttons = GetComponentsInChildren<DressColorButton>();
        foreach (DressColorButton item in m_buttons)
        {
            item.onColorClick = OnColorClick;

        }


    }

    private void OnColorClick(DressColorButton button)
    {
        if (!InShow) return;
        button.SetSelected();
        button.AddDress();
        m_CharacterManager.SaveCharacterDress();
    }


    private void SetEnable(bool enable)
    {
        if (enable)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    private void Show()
    {
        if (InShow)
            return;
        InShow = true;
        if (m_MoveCoroutine != null)
        {
            StopCoroutine(m_MoveCoroutine);
        }
        // Stopping the previous Move first keeps its delayed collider change from landing after
        // the new move has begun.
        m_MoveCoroutine = StartCoroutine(Move(ShowPos, false));
    }

    private void Hide()
    {
        if (!InShow)
            return;

        InShow = false;
        if (m_MoveCoroutine != null)
        {
            StopCoroutine(m_MoveCoroutine);
        }
        m_MoveCoroutine = StartCoroutine(Move(HidePos, true));
    }

    private IEnumerator Move(float end, bool colliderEnable)
    {
        // The very first move snaps into place without a tween, so the bar starts in position
        // without visibly animating.
        if (!Inited)
        {
            Inited = true;
            CCPosition.SetLocal_X(transform, end);
            yield break;
        }
        //for not click on color bar when hiding
        m_Collider.SetActive(true);
        // Speed is a fixed 380 units per second, so a full 120-unit hide or show takes about 0.32
        // s. A reversal partway through takes less.
        float time = Mathf.Abs(transform.localPosition.x - end) / 380;
        CCAction.MoveLocalX(gameObject, end, time, LeanTweenType.linear);
        yield return new WaitForSeconds(time);
        // After a hide the collider stays on to block clicks; after a show it is turned off.
        m_Collider.SetActive(colliderEnable);
    }




    /// <summary>
    /// Every swatch is initialised with the same item data received from the signal.
    /// </summary>
    private void ColorButtonInit(CCDressItemData itemdata)
    {

        foreach (DressColorButton item in m_buttons)
        {
            item.Init(itemdata);
        }
    }
}
