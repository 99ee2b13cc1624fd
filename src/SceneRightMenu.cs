/*
 * A paged side menu whose grid shows four drag buttons per page, scrolled by previous and next
 * buttons. Awake connects the buttons, and InitGrid sets the page count and grid height, then
 * snaps to page 1. Each page change tweens the grid for 0.3 seconds with touch blocked, and the
 * arrow buttons are dimmed and disabled at either end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TabTale;

public class SceneRightMenu : GameView {

	private GridLayoutGroup m_Grid;
	private float m_Spacing_Y;
	private float m_PageHeight;
	[SerializeField]
	private RectTransform m_Content;
	private CCButton m_ButtonUp;
	private CCButton m_ButtonDown;


	[Inject]
	public GameMainController m_MainControl {get;set;}
	
	private int m_PageCount = 1;
	private int m_CurPageIndex = 1;
	private Coroutine m_MoveCoroutine;

	protected override void Awake ()
	{
		base.Awake () ;
		CCButton[] buttons = GetComponentsInChildren<CCButton>();
		foreach(CCButton temp_button in buttons){
			temp_button.onClick = OnButtonClick;
			if(temp_button.ButtonID == GameButtonID.Grid_Prev){
				m_ButtonUp = temp_button;
			}else if(temp_button.ButtonID == GameButtonID.Grid_Next){
				m_ButtonDown = temp_button;
			}
		}
		InitGrid ();
	}

	private void InitGrid(){
		m_Grid = GetComponentInChildren<GridLayoutGroup> ();
		m_Spacing_Y = m_Grid.spacing.y;
		CCDragButton[] buttons = m_Grid.GetComponentsInChildren<CCDragButton>();
		int itemCount = buttons.Length;
		// The page count rounds up: 8 buttons give 2 pages and 9 give 3.
		if(itemCount%4 == 0){
			m_PageCount = itemCount/4;
		}else{
			m_PageCount = itemCount/4+1;
		}

		m_PageHeight = m_Content.GetHeight ();
		// The grid is made one content height tall for each page, so each page fills the visible
		// area.
		m_Grid.GetComponent<RectTransform>().SetHeight(m_PageHeight * m_PageCount);

		MovePage (m_CurPageIndex);
	}

	private float GetPagePosY(int index){
		// Page 1 starts half a row spacing above zero. With a page height of 400 and a spacing of
		// 20, page 3 is at 2*400-10 = 790. Out-of-range indices fall back to page 1.
		float firstPageY = m_Spacing_Y*- 0.5f;
		if(index < 1) return firstPageY;
		if(index > m_PageCount) return firstPageY;

		return (index-1)*m_PageHeight+firstPageY;
	}

	private void MovePage(int index){
		if(m_MoveCoroutine!=null)StopCoroutine (m_MoveCoroutine);
		StartCoroutine (IMovePage (index));
	}

	private IEnumerator IMovePage(int index){
		int temp_lastpage = m_CurPageIndex;
		m_CurPageIndex = index;
		CheckButtonState ();
		float posY = GetPagePosY (index);
		// The first call from InitGrid asks for the current page, so the grid snaps into place
		// without a tween.
		if(index == temp_lastpage){
			m_Grid.transform.SetLocal_Y(posY); 
			yield break;
		}
		// Touch is blocked for the whole 0.3 second tween so further taps cannot start overlapping
		// moves.
		m_MainControl.SetTouchEnable (false);
		CCAction.MoveLocalY (m_Grid.gameObject,posY,0.3f,LeanTweenType.linear);
		yield return new WaitForSeconds (0.3f);
		m_MainControl.SetTouchEnable (true);
	}

	private void OnButtonClick(CCButton button)
	{
		switch (button.ButtonID) {
			case GameButtonID.Grid_Prev:
					UpPage ();
				break;
			case GameButtonID.Grid_Next:
					DownPage ();
				break;
		}
	}

	private void DownPage(){
		MovePage (CheckPage (m_CurPageIndex + 1));
	}

	private void UpPage(){
		MovePage (CheckPage (m_CurPageIndex - 1));
	}

	/// <summary>
	/// Clamps the page to the range 1 to m_PageCount, so pressing next on the last page stays on
	/// the last page.
	/// </summary>
	private int CheckPage(int page){
		if(page < 1){
			page = 1;
		}else if(page > m_PageCount){
			page = m_PageCount;
		}
		return page;
	}

	private void CheckButtonState(){
		if(m_CurPageIndex == m_PageCount){
			// The arrow button at either end is dimmed to half opacity and disabled.
			CCTool.SetImageOpacity(m_ButtonDown.gameObject,0.5f);
			m_ButtonDown.enabled = false;
		}else{
			CCTool.SetImageOpacity(m_ButtonDown.gameObject,1);
			m_ButtonDown.enabled = true;
		}
		if(m_CurPageIndex <= 1){
			CCTool.SetImageOpacity(m_ButtonUp.gameObject,0.5f);
			m_ButtonUp.enabled = false;
		}else{
			CCTool.SetImageOpacity(m_ButtonUp.gameObject,1);
			m_ButtonUp.enabled = true;
		}

	}
}
