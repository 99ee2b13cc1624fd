using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A drag button that sits in a CCScrollControl list. A drag in its default direction drags the
/// button itself (OnStartDarg, then the CCDragButton drag); a drag the other way scrolls the list.
/// Outside a list every drag is a button drag.
/// </summary>
public class CCScrollDragButton : CCDragButton
{
    /// <summary>
    /// The direction that drags the button out of the list (up, out of a bottom bar).
    /// </summary>
    [SerializeField]
    protected ScrollMoveType m_DefaultDragType = ScrollMoveType.Vertical;

    protected CCScrollControl m_ScrollView;

    /// <summary>
    /// Whether the dragged button follows the pointer.
    /// </summary>
    protected bool m_EnableSetPos = true;

    // Pointer moves below this many pixels do not decide the drag direction yet.
    private const float DirectionThreshold = 5f;

    private ScrollMoveType m_CurMoveType = ScrollMoveType.None;
    private bool m_InDragGesture;
    private Vector2 m_BeginPos;
    private Vector2 m_LastPos;

    /// <summary>
    /// Direction of the current (or last) drag; None until the pointer has moved far enough.
    /// </summary>
    public ScrollMoveType CurMoveType
    {
        get { return m_CurMoveType; }
    }

    public CCScrollControl ScrollView
    {
        get
        {
            if (m_ScrollView == null)
            {
                m_ScrollView = GetComponentInParent<CCScrollControl>();
            }
            return m_ScrollView;
        }
    }

    /// <summary>
    /// On drag end the button glides back to its place when true, and is put back at once when
    /// false.
    /// </summary>
    public bool AutoBack { get; set; }

    protected override void Awake()
    {
        base.Awake();
        m_ScrollView = GetComponentInParent<CCScrollControl>();
    }

    /// <summary>
    /// Called when a drag in the default direction starts.
    /// </summary>
    public virtual void OnStartDarg()
    {
        if (ScrollView != null)
        {
            ScrollView.StopMove();
        }
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        // The direction is decided on the first moves, so only the gesture is noted here.
        m_CurMoveType = ScrollMoveType.None;
        m_InDragGesture = m_CurDrag == this && GameMainController.SceneStaus == SceneStatus.Play;
        m_BeginPos = eventData.position;
        m_LastPos = eventData.position;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (!m_InDragGesture)
            return;

        if (m_CurMoveType == ScrollMoveType.None)
        {
            float dx = Mathf.Abs(eventData.position.x - m_BeginPos.x);
            float dy = Mathf.Abs(eventData.position.y - m_BeginPos.y);
            if (dx < DirectionThreshold && dy < DirectionThreshold)
                return;

            m_CurMoveType = dx >= dy ? ScrollMoveType.Horizontal : ScrollMoveType.Vertical;
            if (IsButtonDrag())
            {
                base.OnBeginDrag(eventData);
                if (InDrag)
                {
                    OnStartDarg();
                }
            }
        }

        if (IsButtonDrag())
        {
            base.OnDrag(eventData);
        }
        else
        {
            ScrollView.Scroll(m_LastPos, eventData.position);
        }
        m_LastPos = eventData.position;
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        m_InDragGesture = false;
        base.OnEndDrag(eventData);
    }

    protected override void OnCCDragMove(PointerEventData eventData)
    {
        if (m_EnableSetPos)
        {
            base.OnCCDragMove(eventData);
        }
    }

    protected override void OnCCDragEnd(PointerEventData eventData)
    {
        bool backAnimation = BackAnimation;
        BackAnimation = backAnimation && AutoBack;
        base.OnCCDragEnd(eventData);
        BackAnimation = backAnimation;
    }

    private bool IsButtonDrag()
    {
        return ScrollView == null || m_CurMoveType == m_DefaultDragType;
    }
}
