/*
 * Spa perfume item: while it is pressed, a guide finger points from the button to screen centre.
 * Each time the drag point reaches a matching collider while the particle is stopped, it replays
 * the particle and a sound, and enough plays finish the item.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TabTale.Zenmenia
{
public class SpaPerfumeDragButton : GameItemBaseDragButton {

	public ParticleSystem m_Perticle;

	private int tPlayTime = 5;
	
	protected override void OnPressDown ()
	{
		base.OnPressDown ();
		
		if (!hasFinished) {
			GameSpaSceneManager.guide.ShowFinger (startPos, GameMainController.UICamera.ViewportToWorldPoint (new Vector2 (0.5f, 0.5f)));
		}
	}
	
	protected override void OnPressUp ()
	{
		base.OnPressUp ();

		GameSpaSceneManager.guide.Hide ();
	}
	
	protected override void OnCCDragMove (PointerEventData eventData)
	{
		base.OnCCDragMove (eventData);

		foreach (GameItemIDColliderObject obj in CCCollider.GetComponents<GameItemIDColliderObject>(Camera.main, CCTool.GetUIToScreenPos(m_TriggerPoint.position))) {
			// isStopped gates counting, so one burst counts only once.
			if (obj.m_GameItemID == m_ItemID && m_Perticle.isStopped) {
				m_Perticle.Play ();
				CCSound.Play (gameObject, "4.04", false);
				if (hasFinished)
					break;
				// Post-decrement from 5: the sixth counted play sees 0 and finishes the item.
				if (tPlayTime-- == 0) {
					SetFinishStatus ();
					StopDrag ();
				}
			}
		}
	}
	
	protected override void OnCCDragEnd (PointerEventData eventData)
	{
		base.OnCCDragEnd (eventData);
		
		GameSpaSceneManager.guide.Hide ();
	}
}
}
