/*
 * A clinic drag tool that removes three thorn targets one at a time. Dragging its trigger point
 * onto an active thorn collider hides that thorn, plays a pain animation, swaps the tool sprite
 * and opens the plate; dragging the loaded tool into the plate then hands the thorn to the plate.
 * IsPlaying marks the loaded state and mCollider holds the thorn being carried. When the last
 * thorn is delivered the item is marked finished. Pressing shows the shared scene guides over the
 * remaining thorns.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TabTale.Zenmenia
{
    public class ClinicItemClip : GameItemBaseDragButton
    {
        Image toolImage;

        public ClinicPlateManager plateMgr;
        public Sprite spriteIconNormalState;
        public Sprite spriteIconChangedStateOne;
        public Sprite spriteIconChangedStateTwo;

        GameItemIDColliderObject mCollider;

        protected override void Start()
        {
            base.Start();
            toolImage = transform.GetComponent<Image>();

            // Three thorn colliders are loaded under the Scary_Bone-tagged object only for an
            // unfinished item; list positions also index the three shared guides.
            if (!hasFinished)
            {
                m_ItemChild = new List<GameItemIDColliderObject>();
                m_ItemChild.Add(CCLoad.LoadResource<GameItemIDColliderObject>("clinic_thron001", GameObject.FindWithTag("Scary_Bone").transform, true));
                m_ItemChild.Add(CCLoad.LoadResource<GameItemIDColliderObject>("clinic_thron002", GameObject.FindWithTag("Scary_Bone").transform, true));
                m_ItemChild.Add(CCLoad.LoadResource<GameItemIDColliderObject>("clinic_thron003", GameObject.FindWithTag("Scary_Bone").transform, true));
            }
        }

        protected override void OnPressDown()
        {
            base.OnPressDown();
            if (!hasFinished)
            {
                bool showfinger = false;
                // Every active thorn gets an arrow guide, but only the first active one gets the
                // finger animation from startPos.
                for (int i = 0; i < m_ItemChild.Count; i++)
                {
                    if (m_ItemChild[i].gameObject != null && m_ItemChild[i].gameObject.activeSelf)
                    {
                        GameClinicSceneManager.guides[i].ShowTip(CCTool.GetSceneToUIWorldPos(m_ItemChild[i].transform.position), GuideArrowType.Up);
                        if (!showfinger)
                        {
                            showfinger = true;
                            GameClinicSceneManager.guides[i].ShowFinger(startPos,
                                CCTool.GetSceneToUIWorldPos(m_ItemChild[i].transform.position));
                        }
                    }
                }
            }
        }

        protected override void OnPressUp()
        {
            base.OnPressUp();
            GameClinicSceneManager.HideGuides();
        }

        protected override void OnCCDragMove(PointerEventData eventData)
        {
            base.OnCCDragMove(eventData);

            if (hasFinished)
            {
                return;
            }

            // When not loaded, the move searches for a thorn under the trigger point; when loaded,
            // it checks for the plate instead.
            if (!IsPlaying)
            {

                foreach (GameItemIDColliderObject _colider in m_ItemChild)
                {
                    if (CCCollider.GetHitEnable(GetCollider(_colider), CCTool.GetUIToScreenPos(m_TriggerPoint.position)))
                    {
                        CCLoad.LoadGameObject("particle_clinic_clip_drag_finished", new Vector3(m_TriggerPoint.position.x, m_TriggerPoint.position.y, m_TriggerPoint.position.z - 1));
                        GameClinicSceneManager.HideGuides();
                        IsPlaying = true;
                        plateMgr.ShowPlate();
                        // Only thron_001 gives Pain01 and the first changed sprite; every other
                        // thorn shares Pain02 and the second sprite.
                        if (_colider.m_ChildID == GameItemChildID.thron_001)
                        {
                            mAnimCtrl.PlayAnimation(m_MainCtrl.gameData.CA_Clinic_Pain01);
                            toolImage.sprite = spriteIconChangedStateOne;
                        }
                        else
                        {
                            mAnimCtrl.PlayAnimation(m_MainCtrl.gameData.CA_Clinic_Pain02);
                            toolImage.sprite = spriteIconChangedStateTwo;
                        }

                        toolImage.SetNativeSize();
                        mCollider = _colider;
                        // The picked thorn is hidden, not removed, so a drag end before delivery
                        // can show it again.
                        mCollider.gameObject.SetActive(false);
                        CCSound.Play("5.01");
                        // Stopping at the first hit means one drag move picks up at most one
                        // thorn.
                        break;
                    }
                }
            }
            else
            {
                // IsPlaying is reset here, so the next move searches for thorns again instead of
                // the plate.
                if (plateMgr.CheckInPlate(m_TriggerPoint.position))
                {
                    IsPlaying = false;
                    toolImage.sprite = spriteIconNormalState;
                    toolImage.SetNativeSize();
                    plateMgr.ShowThorn(mCollider.m_ChildID);
                    HiddenPlate();
                    CCSound.Play("5.02");
                    CCSound.Play("1.09");
                }
            }
        }

        protected override void OnCCDragEnd(PointerEventData eventData)
        {
            // Ending a drag while loaded puts the thorn back: mCollider is reactivated and is
            // still in m_ItemChild; after a delivery mCollider is already null.
            toolImage.sprite = spriteIconNormalState;
            toolImage.SetNativeSize();
            StopDrag();
            IsPlaying = false;
            StartCoroutine(plateMgr.HiddlePlate());
            if (mCollider != null)
            {
                mCollider.gameObject.SetActive(true);
            }

            GameClinicSceneManager.HideGuides();
        }

        void HiddenPlate()
        {
            // Removing the delivered thorn shrinks the list; after the third delivery Count is 0
            // and the item finishes.
            m_ItemChild.Remove(mCollider);
            mCollider = null;
            StartCoroutine(plateMgr.HiddlePlate());
            if (m_ItemChild.Count == 0)
            {
                SetFinishStatus();
                StopDrag();
            }
        }

    }
}
