/*
 * X-ray drag item: Start picks one of the three Xray child IDs at random. During a drag, xRayMgr
 * follows the item and is checked at the trigger point against that ID. A hit plays
 * xRayMgr.PlayStar and opens the matching RepairBone popup, leaving IsPlaying set.
 * XrayFinishSingnal from that popup ends the wait: true marks the item finished and hides the
 * bone, and false sends the item back to startPos.
 */
namespace TabTale.Zenmenia
{
    using strange.extensions.signal.impl;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using System.Collections;
    using System.Collections.Generic;

    public class ClinicItemXray : GameItemBaseDragButton 
    {
		public ClinicXrayManager xRayMgr;

        private GameItemChildID[] mChildIDArr;
        private GameItemChildID mChildID;

		[Inject]
		public XrayFinishSingnal XRayFinishSignal { get; set; }

		protected override void AddListeners()
		{
			XRayFinishSignal.AddListener(XrayFinished);
			base.AddListeners();
		}

		protected override void RemoveListeners()
		{
			XRayFinishSignal.RemoveListener(XrayFinished);
			base.RemoveListeners();
		}

		protected override void Awake()
		{
			base.Awake();
		}

		protected override void Start()
		{
			base.Start();
			xRayMgr.gameObject.SetActive(false);

			mChildIDArr = new GameItemChildID[] { GameItemChildID.Xray_001, GameItemChildID.Xray_002, GameItemChildID.Xray_003 };

            if (!hasFinished)
            {
                // A finished item skips the pick and keeps mChildID at its default value.
                mChildID = mChildIDArr.GetRandomItem();
            }
			// Each Start clears the repaired-bone list that the popup counts up to three.
			m_MainCtrl.gameData.m_ClinicXrayFinishedChildItem = new List<GameItemChildID>();
		}

		protected override void OnCCDragStart(PointerEventData eventData)
		{
			base.OnCCDragStart(eventData);
			GetComponent<Image>().enabled = false;
			xRayMgr.transform.position = this.transform.position;
			xRayMgr.CheckClinicItem(CCTool.GetUIToScreenPos(m_TriggerPoint.position), mChildID);
			xRayMgr.gameObject.SetActive(true);
			CCSound.Play(gameObject, "5.07", true);
		}

		protected override void OnCCDragMove(PointerEventData eventData)
		{
			if (IsPlaying)
			{
				return;
			}

			base.OnCCDragMove(eventData);
			xRayMgr.transform.position = this.transform.position;
			// The check runs before the hasFinished test, so xRayMgr keeps updating for a finished
			// item and only the trigger is skipped.
			bool inTrigger = xRayMgr.CheckClinicItem(CCTool.GetUIToScreenPos(m_TriggerPoint.position), mChildID);

			if (hasFinished)
			{
				return;
			}

            if (inTrigger)
            {
                StartCoroutine(FindBone());
                IsPlaying = true;
                GameClinicSceneManager.guide.Hide();
            }
		}

        IEnumerator FindBone()
        {
            yield return StartCoroutine(xRayMgr.PlayStar());
            StopDrag();
            xRayMgr.gameObject.SetActive(false);

            //显示popupview
            if (mChildID == GameItemChildID.Xray_001)
            {
                m_MainCtrl.ShowPopup("RepairBone001");
            }
            else if (mChildID == GameItemChildID.Xray_002)
            {
                m_MainCtrl.ShowPopup("RepairBone002");
            }
            else if (mChildID == GameItemChildID.Xray_003)
            {
                m_MainCtrl.ShowPopup("RepairBone003");
            }
        }

		protected override void OnCCDragEnd(PointerEventData eventData)
		{
			// The looping sound started at drag start is stopped here even when IsPlaying skips
			// the rest of the handling.
			CCSound.Stop(gameObject);

			if (!IsPlaying)
			{
				base.OnCCDragEnd(eventData);
				xRayMgr.gameObject.SetActive(false);
				GetComponent<Image>().enabled = true;
				StopDrag();
				GameClinicSceneManager.guide.Hide();
			}
		}

		private void XrayFinished(bool pState)
		{
			if (pState)
			{
				SetFinishStatus();
				xRayMgr.HiddelBone();
			}

			// An unfinished item, as after a false result, is returned to startPos and its drag is
			// stopped.
			if(!hasFinished)
			{
				this.transform.position = startPos;
				StopDrag();
			}

			IsPlaying = false;
			GetComponent<Image>().enabled = true;
		}
    }
}
