/*
 * Exposes the main bone and neck objects assigned in the Inspector, and gives the body-center
 * bone's world position mapped through CCTool.GetSceneToUIWorldPos.
 */
using UnityEngine;

public class CCCharacterBoneControl : MonoBehaviour
{
    [SerializeField]
    GameObject m_MainBone;

    [SerializeField]
    GameObject m_Neck;

    [SerializeField]
    GameObject m_Body_Center;

    public GameObject MainBone
    {
        get
        {
            return m_MainBone;
        }
    }

    public GameObject Neck
    {
        get
        {
            return m_Neck;
        }
    }

    public Vector3 BodyMiddlePos
    {
        get
        {
            return CCTool.GetSceneToUIWorldPos(m_Body_Center.transform.position);
        }
    }
}
