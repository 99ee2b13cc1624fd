/*
 * Towel drag tool that wipes water traces once the nozzle step is done: each drag move over a
 * matching item lowers SpaWaterTracescontrol.waterMatAlpha by 0.01 until it falls under 0.1, which
 * finishes the item.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace TabTale.Zenmenia
{
	public class SpaTowelDragButton: GameItemBaseDragButton
	{
		private SpaWaterTracescontrol m_SpaWaterCtrl;
		private	Coroutine	mSoundCoroutine;

		protected override void Start()
		{
			base.Start();
			m_SpaWaterCtrl = GameMainController.SceneManagerRoot.GetComponentInChildren<SpaWaterTracescontrol>();
		}
		
		protected override void OnPressDown ()
		{
			base.OnPressDown ();
			if(!hasFinished){
				// The guide finger points at the centre of the UI camera's view.
				GameSpaSceneManager.guide.ShowFinger(startPos, GameMainController.UICamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f)));
			}
		}
		
		protected override void OnPressUp ()
		{
			base.OnPressUp ();
			GameSpaSceneManager.guide.Hide();
		}
		
		protected override void OnCCDragStart(PointerEventData eventData)
		{
			base.OnCCDragStart(eventData);
		}
		
		protected override void OnCCDragMove(PointerEventData eventData)
		{
			base.OnCCDragMove(eventData);
			if(hasFinished)
				return;
			List<GameItemIDColliderObject> gameItemObjList = CCCollider.GetComponents<GameItemIDColliderObject>(Camera.main, CCTool.GetUIToScreenPos(m_TriggerPoint.position));
			foreach(var item in gameItemObjList)
			{
				// Any hit starts the wipe sound if none is running, even before the nozzle check
				// stops the loop.
				if(mSoundCoroutine == null)
					mSoundCoroutine = StartCoroutine(PlaySound());
				if(!m_MainCtrl.gameData.GetCurSceneItemFinish(GameItemID.spa_nozzle))
				{
					break;
				}
				else if(item.m_GameItemID == m_ItemID)
				{
					GameSpaSceneManager.guide.Hide();
					Color tColor = item.GetComponent<MeshRenderer>().material.color;
					if(m_SpaWaterCtrl.waterMatAlpha < 0.1f)
					{
						SetFinishStatus();
						StopDrag();
					}
					else{
						// Starting from 1, about 91 such moves are needed to drop below 0.1.
						m_SpaWaterCtrl.waterMatAlpha = m_SpaWaterCtrl.waterMatAlpha  - 0.01f;
					}
				}
			}
		}
		
		protected override void OnCCDragEnd(PointerEventData eventData)
		{
			base.OnCCDragEnd (eventData);
			GameSpaSceneManager.guide.Hide();
		}

		private IEnumerator PlaySound()
		{
			// The sound plays for 0.5 seconds; clearing the handle lets the next hit start it
			// again.
			CCSound.Play(gameObject, "4.02", false);
			yield return new WaitForSeconds(0.5f);
			CCSound.Stop(gameObject);
			mSoundCoroutine = null;
		}
	}
}
