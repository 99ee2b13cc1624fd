/*
 * Drag-to-target pill item: pressing shows a guide finger and arrow toward the first child target,
 * and dragging the trigger point onto any child collider plays CA_Clinic_Chiyao and hides the
 * pill. IsPlaying then blocks drag moves and drag-end handling until PlayPillAnimation marks the
 * item finished and ends the drag.
 */
using TabTale.Zenmenia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ClinicItemPill : GameItemBaseDragButton 
{
	[SerializeField]
	private GameObject m_Pill;

	[SerializeField]
	private Animation m_PillAnim;

	protected override void Start()
	{
		base.Start();

		// An item restored as finished starts with the pill hidden, the same state a successful
		// drag leaves.
		if (hasFinished)
		{
			m_Pill.SetActive(false);
		}
	}

	protected override void OnPressDown()
	{
		base.OnPressDown();

		if (!hasFinished)
		{
			GameClinicSceneManager.guide.ShowFinger(startPos, CCTool.GetSceneToUIWorldPos(m_ItemChild[0].transform.position));
			GameClinicSceneManager.guide.ShowTip(CCTool.GetSceneToUIWorldPos(m_ItemChild[0].transform.position), GuideArrowType.Up);
		}
	}

	protected override void OnPressUp()
	{
		base.OnPressUp();
		GameClinicSceneManager.guide.Hide();
	}

	protected override void OnCCDragMove(PointerEventData eventData)
	{
		if (IsPlaying)
		{
			return;
		}

		base.OnCCDragMove(eventData);

		if (hasFinished)
		{
			return;
		}

		foreach (GameItemIDColliderObject obj in m_ItemChild)
		{
			if (CCCollider.GetHitEnable(GetCollider(obj), CCTool.GetUIToScreenPos(m_TriggerPoint.position)))
			{
				mAnimCtrl.PlayAnimation(m_MainCtrl.gameData.CA_Clinic_Chiyao);
				StartCoroutine(PlayPillAnimation());
				IsPlaying = true;
				m_Pill.SetActive(false);
				GameClinicSceneManager.guide.Hide();
				// The break means only one coroutine starts, even if the trigger point overlaps
				// several children.
				break;
			}
		}
	}

	protected override void OnCCDragEnd(PointerEventData eventData)
	{
		// While the pill animation runs, the base drag-end handling is skipped, and the coroutine
		// ends the drag through StopDrag instead.
		if (!IsPlaying)
		{
			base.OnCCDragEnd(eventData);
			GameClinicSceneManager.guide.Hide();
		}
	}

	IEnumerator PlayPillAnimation()
	{
		if (m_PillAnim != null)
		{
			m_PillAnim.Play();
		}

		yield return StartCoroutine(mAnimCtrl.StartPlay(m_MainCtrl.gameData.CA_Clinic_Chiyao));
		SetFinishStatus();
		StopDrag();
		IsPlaying = false;
	}

	public override void MoveBackFinish()
	{
		base.MoveBackFinish();
	}
}
