using UnityEngine;

public class GameObjectState
{
    Vector3 position;
    Quaternion rotation;
    Vector3 scale;
    Transform parent;

    Transform m_target;

    /// <summary>
    /// Stores world position and rotation but local scale, plus the parent and the target itself.
    /// </summary>
    public void Save(Transform trans)
    {
        position = trans.position;
        rotation = trans.rotation;
        scale = trans.localScale;
        parent = trans.parent;
        m_target = trans;
    }

    public void Load()
    {
        if (m_target == null)
            return;

        // World pose is set before reparenting; assigning Transform.parent keeps world pose, so it
        // survives the parent change. The local scale is set after, under the saved parent.
        m_target.position = position;
        m_target.rotation = rotation;
        m_target.parent = parent;
        m_target.localScale = scale;
    }

}
