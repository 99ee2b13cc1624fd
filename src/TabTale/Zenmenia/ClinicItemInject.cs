/*
 * Drag item that waits for its trigger point to hit a child collider. It then plays
 * CA_Clinic_Pain01 and a looping sound while InjectMgr.InjectPotion runs, spawns a finish particle
 * and marks itself finished. IsPlaying blocks drag moves and drag-end handling during that whole
 * sequence.
 */
namespace TabTale.Zenmenia
{
    using strange.extensions.mediation.impl;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using System.Collections;
    using System.Collections.Generic;

    public class ClinicItemInject : GameItemBaseDragButton
    {
		public ClinicInjiectManager InjectMgr;

		[SerializeField]
		private Sprite m_EmptyInject;

		private Image m_Icon;

		protected override void Start()
		{
			base.Start();
			// Passes hasFinished, as it stands after base.Start, so InjectMgr is initialised with
			// the item's finished state.
			InjectMgr.Init(hasFinished);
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
					GameClinicSceneManager.guide.Hide();
					IsPlaying = true;
					StartCoroutine(StartInject());
					break;
				}
			}
		}

		protected override void OnCCDragEnd(PointerEventData eventData)
		{
			if (!IsPlaying)
			{
				base.OnCCDragEnd(eventData);
				GameClinicSceneManager.guide.Hide();
			}
		}

		IEnumerator StartInject()
		{
			mAnimCtrl.PlayAnimation(m_MainCtrl.gameData.CA_Clinic_Pain01);
			CCSound.Play(gameObject, "5.04", true);
			// InjectPotion is hosted on m_MainCtrl, and the looping sound bound to this GameObject
			// is stopped only after it returns.
			yield return m_MainCtrl.StartCoroutine(InjectMgr.InjectPotion());
			CCSound.Stop(gameObject);
			// The particle is placed one unit lower on z than the trigger point; for example,
			// trigger z 0 gives particle z -1.
			CCLoad.LoadGameObject("particle_clinic_clip_drag_finished", new Vector3(m_TriggerPoint.position.x, m_TriggerPoint.position.y, m_TriggerPoint.position.z - 1f));
			SetFinishStatus();
			IsPlaying = false;
			StopDrag();
		}
    }
}
