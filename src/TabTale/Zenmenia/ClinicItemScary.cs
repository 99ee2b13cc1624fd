/*
 * Scrubbing drag item: Start loads three targets under the Scary_Bone object, each with a progress
 * of 1. While a drag is active, Update lowers the progress of any target under the trigger point
 * and fades its alpha to match. A target reaching zero is destroyed with a particle and a sound.
 * Once all three are gone, the item finishes and the drag stops.
 */
namespace TabTale.Zenmenia
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using System.Collections.Generic;

    public class ClinicItemScary : GameItemBaseDragButton
    {
		[SerializeField]
		private ParticleSystem m_ParticleSystem;

        public GameObject particleObj;
		private Dictionary<GameItemChildID, float> mItemProcessDic;

		protected override void Start()
		{
			base.Start();

            particleObj.SetActive(false);

			mItemProcessDic = new Dictionary<GameItemChildID, float>();
			mItemProcessDic.Add(GameItemChildID.Scary_001, 1f);
			mItemProcessDic.Add(GameItemChildID.Scary_002, 1f);
			mItemProcessDic.Add(GameItemChildID.Scary_003, 1f);

			if (!hasFinished)
			{
				// Replaces the serialized children with the loaded targets; a target whose
				// m_ChildID is not a dictionary key is skipped in Update.
				m_ItemChild.Clear();
				m_ItemChild.Add(CCLoad.LoadResource<GameItemIDColliderObject>("clinic_scary001", GameObject.FindWithTag("Scary_Bone").transform, true));
				m_ItemChild.Add(CCLoad.LoadResource<GameItemIDColliderObject>("clinic_scary002", GameObject.FindWithTag("Scary_Bone").transform, true));
				m_ItemChild.Add(CCLoad.LoadResource<GameItemIDColliderObject>("clinic_scary003", GameObject.FindWithTag("Scary_Bone").transform, true));
			}
		}

		protected override void OnPressDown()
		{
			base.OnPressDown();

			if (!hasFinished)
			{
				bool showedFinger = false;
				// Each live target gets its own guide arrow from guides[i], and only the first
				// live one also gets the finger from startPos.
				for (int i = 0; i < m_ItemChild.Count; i++)
				{
					if (m_ItemChild[i] != null)
					{
						GameClinicSceneManager.guides[i].ShowTip(CCTool.GetSceneToUIWorldPos(m_ItemChild[i].transform.position), 
							GuideArrowType.Up);
						
						if(!showedFinger)
						{
							showedFinger = true;
							GameClinicSceneManager.guides[i].ShowFinger(startPos, CCTool.GetSceneToUIWorldPos(m_ItemChild[i].transform.position));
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

		protected override void OnCCDragStart(PointerEventData eventData)
		{
			base.OnCCDragStart(eventData);
			particleObj.SetActive(true);
			m_ParticleSystem.Play();
			CCSound.Play(gameObject, "5.03", true);
		}

		protected override void OnCCDragEnd(PointerEventData eventData)
		{
			base.OnCCDragEnd(eventData);
			particleObj.SetActive(false);
			m_ParticleSystem.Stop();
			GameClinicSceneManager.HideGuides();
			CCSound.Stop(gameObject);
		}

		void Update()
		{
			if (hasFinished || !InDrag)
			{
				return;
			}
			foreach (GameItemIDColliderObject obj in m_ItemChild)
			{
				// Destroyed targets stay in m_ItemChild but compare equal to null afterwards, so
				// they are skipped.
				if (obj == null)
				{
					continue;
				}

				if (CCCollider.GetHitEnable(GetCollider(obj), CCTool.GetUIToScreenPos(m_TriggerPoint.position)))
				{
					// A target whose key was removed this frame, but which is not yet destroyed,
					// fails this check and is skipped.
					if (mItemProcessDic.ContainsKey(obj.m_ChildID))
					{
						GameClinicSceneManager.HideGuides();
						// Progress falls 0.8 per second of overlap, so a target lasts 1.25
						// seconds, and its alpha, progress plus 0.15, drops from 1.15 to 0.15.
						mItemProcessDic[obj.m_ChildID] -= Time.deltaTime * 0.8f;
						Color tColor = obj.GetComponent<MeshRenderer>().material.color;
						obj.GetComponent<MeshRenderer>().material.color = new Color(tColor.r, tColor.g, tColor.b, mItemProcessDic[obj.m_ChildID] / 1f + 0.15f);
					}
					else
					{
						continue;
					}

					if (mItemProcessDic[obj.m_ChildID] <= 0f)
					{
						CCSound.Play("1.09");
						CCLoad.LoadGameObject("particle_clinic_clip_drag_finished", new Vector3(m_TriggerPoint.position.x, m_TriggerPoint.position.y, m_TriggerPoint.position.z - 1f));
						mItemProcessDic.Remove(obj.m_ChildID);
						Destroy(obj.transform.parent.gameObject);
					}

					if (mItemProcessDic.Count == 0)
					{
						SetFinishStatus();
						particleObj.SetActive(false);
						StopDrag();
						m_ParticleSystem.Stop();
					}
				}
			}
		}
    }
}
