/*
 * Moves this object endlessly along random curved paths while holding one child fixed in world
 * space. Start records the child's world position and starts PlayAnim. Each PlayAnim run picks two
 * different points from m_AnimPath, tweens through them, waits for the tween's length and then
 * starts itself again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TabTale;

public class MapMaskMove : MonoBehaviour
{
    [SerializeField]
    private Transform[] m_AnimPath;
    [SerializeField]
    private Transform m_ChildTrans;
    [SerializeField]
    private float m_Speed = 2;

    private Vector3 m_ChildTransPos;

    void Start()
    {
        m_ChildTransPos = m_ChildTrans.position;
        StartCoroutine(PlayAnim());
    }

    void Update()
    {
        // The child is set back every frame because its parent is moving; without this the child
        // would travel with the tween.
        m_ChildTrans.position = m_ChildTransPos;
    }

    IEnumerator PlayAnim()
    {
        List<Transform> tPath = new List<Transform>(m_AnimPath);
        // m_AnimPath needs at least two entries. Removing the first pick ensures the end point
        // differs from the middle point.
        Transform tTrans1 = tPath[Random.Range(0, tPath.Count)];
        Vector3 tMiddlePos = tTrans1.position;
        tPath.Remove(tTrans1);
        Vector3 tEndPos = tPath[Random.Range(0, tPath.Count)].position;
        Vector3 tStartPos = this.transform.position;

        // Start and end are listed twice because the spline's first and last points act as control
        // points, so the doubled points make the curve begin at the start and finish at the end.
        Vector3[] tPathv3 = { tStartPos, tStartPos, tMiddlePos, tEndPos, tEndPos };

        // Duration is straight-line length over speed; for example, legs of 6 and 4 units at speed
        // 2 give 5 seconds.
        float tTime = (Vector3.Distance(tStartPos, tMiddlePos) + Vector3.Distance(tEndPos, tMiddlePos)) / m_Speed;
        LeanTween.moveSpline(gameObject, tPathv3, tTime);

        yield return new WaitForSeconds(tTime);
        StartCoroutine(PlayAnim());
    }
}
