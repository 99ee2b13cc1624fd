/*
 * Drag item that swaps its own Image for the tool object while dragged. When the trigger point
 * hits a child collider, it hands off to rateMgr.PlayHeartRate. IsPlaying, set on the hit, freezes
 * drag moves and drag-end handling; StartHeartRate then stops the drag, marks the item finished
 * and restores the Image.
 */
namespace TabTale.Zenmenia
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using System.Collections;
    using System.Collections.Generic;

    public class ClinicItemHeartRate : GameItemBaseDragButton 
    {
		public ClinicHeartRateTestingManager rateMgr;
        public GameObject tool;

		protected override void Awake()
		{
			base.Awake();

			// The tool stays hidden until a drag starts; drag start and drag end switch it
			// opposite to the Image.
			tool.SetActive(false);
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

		protected override void OnCCDragStart(PointerEventData eventData)
		{
			if (IsPlaying)
			{
				return;
			}

			base.OnCCDragStart(eventData);
			GetComponent<Image>().enabled = false;
			tool.SetActive(true);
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
					// The outer coroutine is hosted on m_MainCtrl, while the inner heart-rate wait
					// is started on this component.
					m_MainCtrl.StartCoroutine(StartHeartRate());
					IsPlaying = true;
					break;
				}
			}
		}

		protected override void OnCCDragEnd(PointerEventData eventData)
		{
			if (!IsPlaying)
			{
				base.OnCCDragEnd(eventData);
				GetComponent<Image>().enabled = true;
				tool.SetActive(false);
				
				GameClinicSceneManager.guide.Hide();
			}
		}

		IEnumerator StartHeartRate()
		{
			// There is a half-second pause after the hit before the heart-rate sequence begins.
			yield return new WaitForSeconds(0.5f);
			yield return StartCoroutine(rateMgr.PlayHeartRate());
			StopDrag();
			SetFinishStatus();
			GetComponent<Image>().enabled = true;
			tool.SetActive(false);
			IsPlaying = false;
		}
    }
}
