using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scrollable button list. The buttons are the children of GridGroup, laid out in sibling order
/// along one axis by UpdateGrid; CCScrollDragButton drags along that axis scroll the grid, which
/// coasts a little after the finger lets go. A button dragged out of the list goes under DragRoot.
/// </summary>
public class CCScrollControl : MonoBehaviour
{
    /// <summary>
    /// The list runs top to bottom; otherwise left to right.
    /// </summary>
    [SerializeField]
    private bool m_Vertical;

    [SerializeField]
    private GameObject m_DragRoot;

    // Share of the coasting speed lost per second.
    private const float Deceleration = 5f;
    private const float LayoutTime = 0.3f;

    private GridLayoutGroup m_GridGroup;
    private ScrollRect m_ScrollRect;
    private bool m_HasRest;
    private Vector3 m_GridRest;
    private float m_ContentLength;
    private float m_Velocity;
    private float m_ScrollTime = -1f;
    // The buttons laid out by the last UpdateGrid.
    private List<Transform> m_Placed = new List<Transform>();

    public GridLayoutGroup GridGroup
    {
        get
        {
            if (m_GridGroup == null)
            {
                m_GridGroup = GetComponentInChildren<GridLayoutGroup>();
            }
            return m_GridGroup;
        }
    }

    public ScrollRect ScrollRect
    {
        get
        {
            if (m_ScrollRect == null)
            {
                m_ScrollRect = GetComponentInChildren<ScrollRect>();
            }
            return m_ScrollRect;
        }
    }

    public GameObject DragRoot
    {
        get { return m_DragRoot != null ? m_DragRoot : gameObject; }
    }

    void Start()
    {
        KeepRest();
    }

    void Update()
    {
        // A button taken out of the list leaves no gap: the others close up.
        if (m_Placed.Exists(t => t == null))
            UpdateGrid(true);
        // No coasting while the finger moves the list (it moved it this frame or the last).
        if (m_Velocity == 0f || Time.time - m_ScrollTime < 1.5f * Time.deltaTime)
            return;
        MoveBy(m_Velocity * Time.deltaTime);
        m_Velocity -= m_Velocity * Mathf.Clamp(Deceleration * Time.deltaTime, 0f, 1f);
        if (Mathf.Abs(m_Velocity) < 1f)
        {
            m_Velocity = 0f;
        }
    }

    /// <summary>
    /// Puts every active button in its cell, in sibling order; with animation the buttons already
    /// in the list glide there, and a button new to it takes its cell at once.
    /// </summary>
    public void UpdateGrid(bool animation = false)
    {
        KeepRest();
        Transform grid = GridGroup.transform;
        Vector2 cell = GridGroup.cellSize;
        Vector2 spacing = GridGroup.spacing;
        List<Transform> placed = new List<Transform>();
        int count = 0;
        for (int i = 0; i < grid.childCount; i++)
        {
            Transform child = grid.GetChild(i);
            if (!child.gameObject.activeSelf)
                continue;

            Vector3 pos = m_Vertical
                ? new Vector3(cell.x / 2f, -(cell.y / 2f + count * (cell.y + spacing.y)), 0f)
                : new Vector3(cell.x / 2f + count * (cell.x + spacing.x), -cell.y / 2f, 0f);
            if (animation && m_Placed.Contains(child))
            {
                CCAction.MoveLocal(child.gameObject, pos, LayoutTime, LeanTweenType.easeOutSine);
            }
            else
            {
                child.localPosition = pos;
            }
            placed.Add(child);
            count++;
        }
        m_Placed = placed;

        float step = m_Vertical ? cell.y + spacing.y : cell.x + spacing.x;
        float space = m_Vertical ? spacing.y : spacing.x;
        m_ContentLength = count > 0 ? count * step - space : 0f;
        RectTransform rect = grid.GetComponent<RectTransform>();
        if (rect != null)
        {
            if (m_Vertical)
                rect.SetHeight(m_ContentLength);
            else
                rect.SetWidth(m_ContentLength);
        }
    }

    /// <summary>
    /// Makes the button a child of the grid where it is now; UpdateGrid then gives it its cell.
    /// </summary>
    public void Insert(GameObject go)
    {
        go.transform.SetParent(GridGroup.transform);
    }

    /// <summary>
    /// Removes every button and scrolls back to the start.
    /// </summary>
    public void Clear()
    {
        KeepRest();
        Transform grid = GridGroup.transform;
        for (int i = 0; i < grid.childCount; i++)
        {
            Destroy(grid.GetChild(i).gameObject);
        }
        m_ContentLength = 0f;
        m_Velocity = 0f;
    }

    public void StopMove()
    {
        m_Velocity = 0f;
    }

    /// <summary>
    /// Scrolls by the finger's move between two screen points, along the list's axis.
    /// </summary>
    public void Scroll(Vector2 fromScreen, Vector2 toScreen)
    {
        if (ScrollRect != null && !ScrollRect.enabled)
            return;
        KeepRest();

        Transform grid = GridGroup.transform;
        Vector3 worldMove = CCTool.GetScreenToUIWorldPos(toScreen) - CCTool.GetScreenToUIWorldPos(fromScreen);
        Vector3 local = grid.parent != null
            ? grid.parent.InverseTransformPoint(grid.position + worldMove) - grid.localPosition
            : worldMove;
        float amount = m_Vertical ? local.y : local.x;
        MoveBy(amount);

        m_ScrollTime = Time.time;
        m_Velocity = Time.deltaTime > 0f ? amount / Time.deltaTime : 0f;
    }

    private void KeepRest()
    {
        if (m_HasRest || GridGroup == null)
            return;
        m_HasRest = true;
        m_GridRest = GridGroup.transform.localPosition;
    }

    // Moves the grid along the axis, kept between its rest place and its far end.
    private void MoveBy(float amount)
    {
        Transform grid = GridGroup.transform;
        Vector3 pos = grid.localPosition;
        float range = m_ContentLength - ViewLength();
        if (range < 0f)
        {
            range = 0f;
        }
        if (m_Vertical)
        {
            pos.y = Mathf.Clamp(pos.y + amount, m_GridRest.y, m_GridRest.y + range);
        }
        else
        {
            pos.x = Mathf.Clamp(pos.x + amount, m_GridRest.x - range, m_GridRest.x);
        }
        grid.localPosition = pos;
    }

    private float ViewLength()
    {
        RectTransform rect = GetComponent<RectTransform>();
        if (rect == null)
            return m_ContentLength;
        return m_Vertical ? rect.rect.height : rect.rect.width;
    }
}
