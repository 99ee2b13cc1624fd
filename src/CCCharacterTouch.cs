/*
 * Classifies a pointer hit on the character as head, body or a foot by comparing the hit point
 * with the neck and spine bones, which Awake finds by name.
 */
using UnityEngine;

public class CCCharacterTouch : MonoBehaviour
{
    Transform m_Neck;
    Transform m_LeftFoot;
    Transform m_RightFoot;

    Transform m_Body;

    void Awake()
    {
        Transform[] trans = GetComponentsInChildren<Transform>();

        foreach (Transform t in trans)
        { 
            if(t.name=="Bip001 Neck1")
                m_Neck=t;
            else if (t.name == "Bip001 Spine")
                m_Body = t;

            if (m_Neck != null && m_Body != null)
                break;
        }
    }

    public CharacterPart GetTouchPart()
    {
        CharacterPart result = CharacterPart.Non;

        RaycastHit hit = CCCollider.GetTouchHit();

        if (hit.transform == null)
            return result;

        // Only hits on this object's parent count.
        if (hit.transform != transform.parent)
            return result;

        // Heights are world y: with the neck at 1.2 and the spine at 0.6, a hit at 0.9 is Body.
        if (hit.point.y >= m_Neck.position.y)
        {
            result=CharacterPart.Head;
        }
        else if (hit.point.y < m_Neck.position.y && hit.point.y >= m_Body.position.y)
        {
            result = CharacterPart.Body;
        }
        else if (hit.point.y < m_Body.position.y)
        {
            // Below the spine the side decides: a hit at x 0.1 with the spine at x 0 is
            // Right_Foot, and equal x also counts as right.
            if (hit.point.x >= m_Body.position.x)
            {
                result = CharacterPart.Right_Foot;
            }
            else if (hit.point.x <= m_Body.position.x)
            {
                result = CharacterPart.Left_Foot;
            }
        }
        return result;
    }
}
