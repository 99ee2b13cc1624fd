/*
 * Blocks touch by activating a mask object; IsMaskPresent reports whether it is active.
 */
using UnityEngine;
using TabTale.Zenmenia;

public class ScreenMaskControl:CCGameView {

	[SerializeField]
	private GameObject m_ScreenMask;
	
	public void SetTouchEnable(bool enable){
		m_ScreenMask.SetActive (!enable);
	}
	
	public bool IsMaskPresent{
		get{
			return m_ScreenMask.activeSelf;
		}
	}
}
