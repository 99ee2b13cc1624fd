using System.Collections;
using UnityEngine;

/// <summary>
/// Tutorial hints over the UI: a finger that slides from one point to another again and again, an
/// arrow that points at a spot, or a tapping finger on a spot. A tool's finger and arrow show
/// together: each replaces only its own part.
/// </summary>
public class CCGuideManager : MonoBehaviour
{
    private const float FingerMoveTime = 1f;
    private const float FingerPause = 0.5f;

    private GameObject m_Finger;
    private GameObject m_Tip;
    private GameObject m_Touch;

    /// <summary>
    /// Makes a guide under parent (usually the Canvas_UI object), hidden until asked.
    /// </summary>
    public static CCGuideManager Create(Transform parent)
    {
        GameObject go = new GameObject("Guide");
        go.transform.SetParent(parent, false);
        return go.AddComponent<CCGuideManager>();
    }

    void Awake()
    {
        m_Finger = CreatePart("Guide_Finger");
        m_Tip = CreatePart("Guide_Tip");
        m_Touch = CreatePart("Guide_Touch");
    }

    GameObject CreatePart(string partName)
    {
        GameObject part = new GameObject(partName);
        part.transform.SetParent(transform, false);
        part.SetActive(false);
        return part;
    }

    /// <summary>
    /// A finger dragging from one UI world position to another, repeated until Hide.
    /// </summary>
    public void ShowFinger(Vector3 from, Vector3 to)
    {
        StopAllCoroutines();
        CCAction.Stop(m_Finger);
        Debug.Log("[guide] finger " + from + " -> " + to);
        m_Finger.SetActive(true);
        StartCoroutine(MoveFinger(from, to));
    }

    IEnumerator MoveFinger(Vector3 from, Vector3 to)
    {
        while (true)
        {
            m_Finger.transform.position = from;
            CCAction.Move(m_Finger, to, FingerMoveTime, LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(FingerMoveTime + FingerPause);
        }
    }

    /// <summary>
    /// An arrow at pos pointing the given way.
    /// </summary>
    public void ShowTip(Vector3 pos, GuideArrowType arrow)
    {
        Debug.Log("[guide] tip " + arrow + " " + pos);
        m_Tip.transform.position = pos;
        switch (arrow)
        {
            case GuideArrowType.Left:
                m_Tip.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
                break;
            case GuideArrowType.Right:
                m_Tip.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
                break;
            default:
                m_Tip.transform.localEulerAngles = Vector3.zero;
                break;
        }
        m_Tip.SetActive(true);
    }

    /// <summary>
    /// A finger tapping at pos.
    /// </summary>
    public void ShowTouch(Vector3 pos)
    {
        Hide();
        Debug.Log("[guide] touch " + pos);
        m_Touch.transform.position = pos;
        m_Touch.SetActive(true);
    }

    public void Hide()
    {
        StopAllCoroutines();
        CCAction.Stop(m_Finger);
        m_Finger.SetActive(false);
        m_Tip.SetActive(false);
        m_Touch.SetActive(false);
    }
}
