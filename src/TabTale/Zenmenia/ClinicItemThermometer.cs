/*
 * Drag item that swaps its icon for a thermometer tilted to -90 degrees while dragged. When the
 * trigger point hits a child collider, AddThermometerBar fills the bar while a looping sound
 * plays. It then restores the icon and rotation, marks the item finished and ends the drag.
 * IsPlaying keeps drag moves and drag-end handling out during the fill.
 */
namespace TabTale.Zenmenia
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using System.Collections;
    using System.Collections.Generic;

    public class ClinicItemThermometer : GameItemBaseDragButton
    {
		public Image icon;
		public Transform thermometer;
		public Image thermometerBar;
		public GameObject thermometerHead;
		private GameItemIDColliderObject mCollider;

		protected override void Awake()
		{
			base.Awake();

			thermometer.gameObject.SetActive(false);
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
			base.OnCCDragStart(eventData);
			// Every drag starts the bar at 0.2, so an interrupted drag keeps no partial progress.
			thermometerBar.fillAmount = 0.2f;
			thermometer.gameObject.SetActive(true);
			icon.enabled = false;
			CCEulerAngles.Set_Z(transform, -90);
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
					StartCoroutine(AddThermometerBar());
					break;
				}
			}
		}

		protected override void OnCCDragEnd(PointerEventData eventData)
		{
			if (!IsPlaying)
			{
				base.OnCCDragEnd(eventData);
				thermometer.gameObject.SetActive(false);
				icon.enabled = true;
				GameClinicSceneManager.guide.Hide();
				// Undoes the -90 tilt from drag start when the drag ends without a hit.
				CCEulerAngles.Set_Z(transform, 0);
			}
		}

		IEnumerator AddThermometerBar()
		{
			// The head object is hidden during the fill and shown again once the bar is full.
			thermometerHead.SetActive(false);
			CCSound.Play(gameObject, "5.13", true);
			// The bar fills 0.3 per second and is checked once per frame, so going from 0.2 to 0.8
			// takes about two seconds.
			while (thermometerBar.fillAmount < 0.8f)
			{
				thermometerBar.fillAmount += Time.deltaTime * 0.3f;
				yield return new WaitForEndOfFrame();
			}

			CCSound.Stop(gameObject);
			thermometerHead.SetActive(true);
			thermometer.gameObject.SetActive(false);
			icon.enabled = true;
			SetFinishStatus();
			InDrag = true;
			IsPlaying = false;
			StopDrag();

			CCEulerAngles.Set_Z(transform, 0);
		}
    }
}
