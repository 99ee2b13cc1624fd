/*
 * Lets a UI object be clicked or dragged, with one button claiming a static shared field at a
 * time. Pointer down claims the field and enlarges the object. A drag start marks the object as
 * dragging, turns off touch on the main controller and restores its scale. Moves then follow the
 * pointer, and drag end tweens the object back to where it was pressed, turns touch back on and
 * calls an overridable finish hook. Pointer up releases the claim, and clicks count only in the
 * Play scene status and when not dragging.
 */
using UnityEngine;
using System.Collections;
using TabTale;
using UnityEngine.EventSystems;

/// <summary>
/// 可拖拽按钮
/// </summary>
public class CCDragButton : GameView, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Shared by every instance and set by an accepted pointer down. While it holds a button, other
    /// drag buttons cannot press, begin a drag, move or click.
    /// </summary>
    public static CCDragButton m_CurDrag { get; set; }

    public static void Clear()
    {
        m_CurDrag = null;
    }

    [Inject]
    public GameMainController m_MainCtrl { get; set; }

    private Vector3 _localScale;

    public GameButtonID m_ButtonID;
    public GameAudioType m_SoundType = GameAudioType.Button_Normal;

    public System.Action<CCDragButton> onClick = (t) => { };
    public System.Action<CCDragButton, bool> onPress = (button, press) => { };

    protected Vector3 startPos;
    /// <summary>
    /// Local-space offset applied after moving to the pointer; a zero offset keeps the object's
    /// pivot under the pointer.
    /// </summary>
    public Vector3 dragOffset = Vector3.zero;

    public bool BackAnimation = true;

    protected Vector3 startLocalPos;

    protected bool InDrag = false;//拖拽中
    protected bool InMoveBack = false;//归位中

    protected override void Awake()
    {
        base.Awake();

        _localScale = transform.localScale;
    }

    protected override void Start()
    {
        base.Start();

        // Initial return point; each accepted pointer down in the Play status overwrites it.
        startPos = transform.position;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameMainController.SceneStaus != SceneStatus.Play)
            return;

        OnButtonClick();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Ignored while dragging or returning, so a new press cannot restart a drag in mid-flight.
        if (InDrag || InMoveBack)
            return;

        //有一个被选中的,不能碰其它
        if (m_CurDrag != null)
        {
            return;
        }
        if (m_CurDrag == null)
        {
            m_CurDrag = this;
        }

        if (GameMainController.SceneStaus != SceneStatus.Play)
            return;

        OnButtonPress(true);

        startPos = transform.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // The scale resets on every release, even on buttons that do not hold the claim.
        transform.localScale = _localScale * 1.0f;

        if (m_CurDrag != this)
            return;

        m_CurDrag = null;

        OnButtonPress(false);
    }

    protected virtual void OnButtonPress(bool press)
    {
        // A drag lets go of the press as it starts, while InDrag is already set.
        if ((press && InDrag) || InMoveBack)
            return;

        float scale = press ? 1.1f : 1.0f;
        transform.localScale = _localScale * scale;

        onPress(this, press);
    }

    protected virtual void OnButtonClick()
    {
        //不是拖动,才滕选中
        if (m_CurDrag != null)
        {
            if (m_CurDrag != this)
                return;
        }

        if (InDrag)
            return;

        CCSound.Play(m_SoundType);

        onClick(this);
    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        if (m_CurDrag != this)
            return;

        if (GameMainController.SceneStaus != SceneStatus.Play)
            return;

        OnCCDragStart(eventData);
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        if (m_CurDrag != this)
            return;

        OnCCDragMove(eventData);
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        // Not gated on the claim; the InDrag check in StopDrag makes this do nothing on buttons
        // that never started dragging.
        OnCCDragEnd(eventData);
    }

    #region 可拖拽事件

    protected virtual void OnCCDragStart(PointerEventData eventData)
    {
        if (InMoveBack)
            return;

        if (InDrag)
            return;
        InDrag = true;

        m_MainCtrl.SetTouchEnable(false);

        OnButtonPress(false);
    }

    protected virtual void OnCCDragMove(PointerEventData eventData)
    {
        if (InMoveBack)
            return;

        if (!InDrag)
            return;

        // First places the pivot at the pointer's UI world position, then shifts it by dragOffset
        // measured in the object's own scaled and rotated space.
        transform.position = CCTool.GetScreenToUIWorldPos(eventData.position);

        transform.position = transform.TransformPoint(dragOffset);
    }

    protected virtual void OnCCDragEnd(PointerEventData eventData)
    {
        StopDrag();
    }

    public virtual void StopDrag()
    {
        if (InMoveBack)
            return;

        if (!InDrag)
            return;

        InDrag = false;

        MoveBack();
    }

    protected void MoveBack()
    {
        StartCoroutine(IMoveBack());
    }

    protected IEnumerator IMoveBack()
    {
        if (BackAnimation)
        {
            InMoveBack = true;

            // Constant speed of 30 world units per second, so a distance of 6 takes 0.2 seconds.
            // The coroutine waits the same time before it clears InMoveBack, which blocks presses
            // until the object arrives.
            float time = UnityEngine.Vector3.Distance(transform.position, startPos) / 30.0f;
            LeanTween.move(gameObject, startPos, time);

            yield return new WaitForSeconds(time);

            InMoveBack = false;
        }
        else
        {
            transform.position = startPos;
        }

        // Undoes the touch disabling done at drag start.
        m_MainCtrl.SetTouchEnable(true);

        MoveBackFinish();
    }

    /// <summary>
    /// Empty hook, called once the object is back at its start position.
    /// </summary>
    public virtual void MoveBackFinish()
    { }

    #endregion
}
