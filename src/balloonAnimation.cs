/*
 * Bobs the object forever. Each cycle picks a random time and height from the serialized ranges,
 * tweens local y up to that height, then back to 0 over the same time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class balloonAnimation : MonoBehaviour {
	[SerializeField]
	float m_MinMoveTime = 2;
	[SerializeField]
	float m_MaxMoveTime = 3;

	[SerializeField]
	float m_MinMoveDis = 0.03f;
	[SerializeField]
	float m_MaxMoveDis = 0.07f;

	void Start () {
		StartCoroutine(Anim());
	}

	IEnumerator Anim() {
		float tTime = Random.Range(m_MinMoveTime, m_MaxMoveTime);
		float tDis = Random.Range(m_MinMoveDis, m_MaxMoveDis);
		CCAction.MoveLocalY(gameObject, tDis, tTime, LeanTweenType.linear);

		yield return new WaitForSeconds(tTime);
		CCAction.MoveLocalY(gameObject, 0, tTime, LeanTweenType.linear);
		yield return new WaitForSeconds(tTime);

		// Each cycle starts a new coroutine, so the time and height change on every bob.
		StartCoroutine(Anim());

	}
}
