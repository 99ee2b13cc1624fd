/*
 * Spa brush item: on start it loads three leaf objects under the head bone, and while pressed it
 * shows guide tips toward each leaf still present. It removes a leaf each time the drag point hits
 * a collider with this item's ID. Each removal starts a half-second cooldown, and the item
 * finishes after the third removal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TabTale.Zenmenia
{
public class SpaBrushDragButton : GameItemBaseDragButton {

	/// <summary>
	/// Starts at 3, one for each loaded leaf; reaching 0 finishes the item.
	/// </summary>
	private int mLeafLeftCount;

	private bool mCanClean = true;

	protected override void Start ()
	{
		base.Start ();
		
		if (!hasFinished) {
			Transform parent = GameObject.FindWithTag ("Head_Bone").transform;
			m_ItemChild = new List<GameItemIDColliderObject> ();
			m_ItemChild.Add (CCLoad.LoadResource<GameItemIDColliderObject> ("SPA_Leaf_02", parent, true));
			m_ItemChild.Add (CCLoad.LoadResource<GameItemIDColliderObject> ("SPA_Leaf_03", parent, true));
			m_ItemChild.Add (CCLoad.LoadResource<GameItemIDColliderObject> ("SPA_Leaf_04", parent, true));

			mLeafLeftCount = 3;
		}
	}

	protected override void OnPressDown ()
	{
		base.OnPressDown ();

		if (!hasFinished) {
			bool showedFinger = false;
			for (int i = 0; i < m_ItemChild.Count; i++) {
				// Index i picks both the guide and the arrow (0 right, 1 left, 2 up), so guides
				// needs three entries.
				if (m_ItemChild [i] != null && m_ItemChild [i].gameObject.activeSelf) {
					if (i == 0) {
						GameSpaSceneManager.guides [i].ShowTip (CCTool.GetSceneToUIWorldPos (m_ItemChild [i].transform.position), GuideArrowType.Right);
					} else if (i == 1) {
						GameSpaSceneManager.guides [i].ShowTip (CCTool.GetSceneToUIWorldPos (m_ItemChild [i].transform.position), GuideArrowType.Left);
					} else if (i == 2) {
						GameSpaSceneManager.guides [i].ShowTip (CCTool.GetSceneToUIWorldPos (m_ItemChild [i].transform.position), GuideArrowType.Up);
					}
					// Only the first active leaf gets the finger hint.
					if (!showedFinger) {
						showedFinger = true;
						GameSpaSceneManager.guides [i].ShowFinger (startPos, CCTool.GetSceneToUIWorldPos (m_ItemChild [i].transform.position));
					}
				}
			}
		}
	}

	protected override void OnPressUp ()
	{
		base.OnPressUp ();
		
		GameSpaSceneManager.HideGuides ();
	}

	protected override void OnCCDragMove (PointerEventData eventData)
	{
		base.OnCCDragMove (eventData);
		
		if (hasFinished) {
			return;
		}

		if (!mCanClean) {
			return;
		}

		foreach (GameItemIDColliderObject obj in CCCollider.GetComponents<GameItemIDColliderObject>(Camera.main, CCTool.GetUIToScreenPos(m_TriggerPoint.position))) {
			if (obj.m_GameItemID == m_ItemID) {
				CCSound.Play ("4.01");
				CCSound.Play ("1.02");
				CCSound.Play ("1.09");
				CCLoad.LoadGameObject ("particle_spa_drag_finished", new Vector3 (m_TriggerPoint.position.x, m_TriggerPoint.position.y, m_TriggerPoint.position.z - 1));
				
				GameSpaSceneManager.HideGuides ();

				// Started before mCanClean is cleared: the coroutine runs synchronously to its
				// first yield, sees true and waits. Clearing first would make it exit and block
				// cleaning for good.
				StartCoroutine(StartTimer());

				mCanClean = false;

				Destroy (obj.transform.parent.gameObject);
				
				mLeafLeftCount--;
				
				if(mLeafLeftCount == 0){
					SetFinishStatus();
					StopDrag();
				}
				// One drag move removes at most one leaf.
				break;
			}
		}
	}

	private IEnumerator StartTimer()
	{
		if (!mCanClean) { yield break;}

		yield return new WaitForSeconds(0.5f);

		mCanClean = true;
	}

	protected override void OnCCDragEnd (PointerEventData eventData)
	{
		base.OnCCDragEnd (eventData);
		
		GameSpaSceneManager.HideGuides ();
	}

}
}
