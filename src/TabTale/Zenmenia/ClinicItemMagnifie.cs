/*
 * Magnifier drag item: while dragged it hides its Image, shows the magnifier and keeps m_camera
 * aimed through the trigger point's screen position. A target loaded at Start is shown only during
 * drags. Hitting it opens the findworm_pupup popup and sets IsPlaying, which freezes the item
 * until FindWormFinishSignal arrives. FinishFindWorm then puts the item back at startPos and, on a
 * true result, marks it finished and destroys the target.
 */
namespace TabTale.Zenmenia
{
    using strange.extensions.signal.impl;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using System.Collections.Generic;

    public class ClinicItemMagnifie : GameItemBaseDragButton
    {
        public Camera m_camera;
        public Transform magnifier;

        public float m_camera_origin_z = 0.2f;

        [Inject]
        public FindWormFinishSignal finishSignal { get; set; }

        protected override void AddListeners()
        {
            base.AddListeners();
            // Subscribes to the signal the find-worm popup dispatches on each exit;
            // RemoveListeners undoes it in reverse order.
            finishSignal.AddListener(FinishFindWorm);
        }

        protected override void RemoveListeners()
        {
            finishSignal.RemoveListener(FinishFindWorm);
            base.RemoveListeners();
        }

        protected override void Start()
        {
            base.Start();
            magnifier.gameObject.SetActive(false);

            // Each Start clears the recorded worm IDs, so the count of five starts from zero in
            // this scene.
            m_MainCtrl.gameData.m_ClinicWormFinishedChildItem = new List<GameItemChildID>();

            if (!hasFinished)
            {
                m_ItemChild = new List<GameItemIDColliderObject>();
                // Replaces the child list with a single target loaded under the object tagged
                // Scary_Bone, while a finished item keeps its serialized children.
                m_ItemChild.Add(CCLoad.LoadResource<GameItemIDColliderObject>("clinic_doudou", GameObject.FindWithTag("Scary_Bone").transform, true));
            }
            SetDouDouActive(false);
        }

        void SetDouDouActive(bool pEnable)
        {
            foreach (GameItemIDColliderObject obj in m_ItemChild)
            {
                // The null check skips entries that have already been destroyed, such as the
                // target after a successful FinishFindWorm.
                if (obj != null)
                {
                    obj.gameObject.SetActive(pEnable);
                }
            }
        }

        protected override void OnCCDragStart(PointerEventData eventData)
        {
            if (!hasFinished)
            {
                SetDouDouActive(true);
            }

            base.OnCCDragStart(eventData);
            GetComponent<Image>().enabled = false;
            magnifier.gameObject.SetActive(true);
            SetCameraPos();
        }

        protected override void OnCCDragMove(PointerEventData eventData)
        {
            if (IsPlaying)
            {
                return;
            }

            base.OnCCDragMove(eventData);
            SetCameraPos();

            if (hasFinished)
            {
                return;
            }

            foreach (GameItemIDColliderObject obj in m_ItemChild)
            {
                if (CCCollider.GetHitEnable(GetCollider(obj), CCTool.GetUIToScreenPos(m_TriggerPoint.position)))
                {
                    //成功找到virus，显示图示
                    CCSound.Play("5.17");
                    CCSound.Play("5.18");
                    m_MainCtrl.ShowPopup("findworm_pupup");
                    magnifier.gameObject.SetActive(false);
                    m_MainCtrl.SetTouchEnable(true);
                    IsPlaying = true;
                    GameClinicSceneManager.guide.Hide();
                    break;
                }
            }
        }

        protected override void OnCCDragEnd(PointerEventData eventData)
        {
            if (!IsPlaying)
            {
                SetDouDouActive(false);
                GameClinicSceneManager.guide.Hide();

                SetCameraPos();
                GetComponent<Image>().enabled = true;
                magnifier.gameObject.SetActive(false);
                base.OnCCDragEnd(eventData);
            }
        }

        void SetCameraPos()
        {
            // Maps the trigger point from the UI camera to the screen, then back into the world
            // through Camera.main. With m_camera_origin_z 0.2, m_camera sits 0.2 units along that
            // screen ray and looks at the point 1.2 units along it, so it faces straight down the
            // ray.
            Vector3 tScrPos = GameMainController.UICamera.WorldToScreenPoint(m_TriggerPoint.position);
            Vector3 tCameraPos = Camera.main.ScreenToWorldPoint(new Vector3(tScrPos.x, tScrPos.y, m_camera_origin_z));
            m_camera.transform.position = tCameraPos;

            Vector3 tCameraLookAtPos = Camera.main.ScreenToWorldPoint(new Vector3(tScrPos.x, tScrPos.y, m_camera_origin_z + 1f));
            m_camera.transform.LookAt(tCameraLookAtPos);
        }

        void FinishFindWorm(bool pResult)
        {
            SetCameraPos();

            this.transform.position = startPos;
            GetComponent<Image>().enabled = true;
            magnifier.gameObject.SetActive(false);
            SetDouDouActive(false);
            IsPlaying = false;
            StopDrag();

            // A false result leaves the item unfinished and draggable again; worm IDs already
            // recorded stay in gameData and still count.
            if (pResult)
            {
                SetFinishStatus();
                // Destroys the loaded target's parent, which takes the target with it.
                Destroy(m_ItemChild[0].transform.parent.gameObject);
            }
        }
    }
}
