using UnityEngine;

/// <summary>
/// A blob shadow on the floor under a character or item. Each frame it moves under its follow
/// root (the target itself, or a bone), less RootOffset. With followY it also rises and falls with
/// the root, OffsetY above it; without, it stays at height OffsetY.
/// </summary>
public class GameShadow : MonoBehaviour
{
    private Transform m_Target;
    private Transform m_Root;
    private Transform m_RotateTrans;
    private Vector3 m_RootOffset = Vector3.zero;
    private float m_OffsetY;
    private bool m_FollowY = true;

    public bool followY
    {
        get { return m_FollowY; }
        set { m_FollowY = value; }
    }

    public float OffsetY
    {
        get { return m_OffsetY; }
        set { m_OffsetY = value; }
    }

    public Vector3 RootOffset
    {
        get { return m_RootOffset; }
        set { m_RootOffset = value; }
    }

    /// <summary>
    /// Makes the shadow of target as a child of parent (the target's own parent, so the shadow
    /// does not turn or scale with it).
    /// </summary>
    public static GameShadow Create(Transform target, Transform parent)
    {
        GameObject go = new GameObject(target.name + "_shadow");
        go.transform.SetParent(parent, false);
        go.layer = target.gameObject.layer;
        GameShadow shadow = go.AddComponent<GameShadow>();
        shadow.m_Target = target;
        shadow.m_Root = target;
        shadow.m_RotateTrans = target;
        shadow.Follow();
        return shadow;
    }

    void LateUpdate()
    {
        // The shadow goes with the object that casts it.
        if (m_Target == null)
        {
            Destroy(gameObject);
            return;
        }
        Follow();
    }

    private void Follow()
    {
        if (m_Root == null)
            return;

        transform.position = m_Root.position - m_RootOffset;
        Vector3 local = transform.localPosition;
        local.y = m_FollowY ? local.y + m_OffsetY : m_OffsetY;
        transform.localPosition = local;

        if (m_RotateTrans != null)
        {
            transform.localEulerAngles = new Vector3(0f, m_RotateTrans.eulerAngles.y, 0f);
        }
    }

    public void SetFollowRootTrans(Transform root)
    {
        m_Root = root;
    }

    /// <summary>
    /// The shadow turns with this transform about the vertical axis; null keeps it still.
    /// </summary>
    public void SetFollowRotateTrans(Transform trans)
    {
        m_RotateTrans = trans;
    }

    public void ResetRootOffset()
    {
        m_RootOffset = Vector3.zero;
    }

    public void SetScale(Vector3 scale)
    {
        transform.localScale = scale;
    }

    /// <summary>
    /// Sizes the shadow to the footprint of a renderer's bounds.
    /// </summary>
    public void InitSize(Bounds bounds)
    {
        transform.localScale = new Vector3(bounds.size.x, 1f, bounds.size.z);
    }

    /// <summary>
    /// Back to following the target itself on the floor, as when it was made.
    /// </summary>
    public void Reset()
    {
        m_Root = m_Target;
        m_RotateTrans = m_Target;
        m_RootOffset = Vector3.zero;
        m_OffsetY = 0f;
        m_FollowY = true;
    }
}
