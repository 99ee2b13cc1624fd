/*
 * Runs the spa scene: it spawns the current character as the touch target with spa animation data
 * and forwards valid taps to it. It plays a win animation when the process bar finishes and opens
 * a check popup from the check button. It also holds static guide managers, created lazily under
 * the Canvas_UI-tagged object, which the spa drag buttons share.
 */
using UnityEngine;
using System.Collections;

namespace TabTale.Zenmenia
{
public class GameSpaSceneManager : CCSceneBase 
{
	private CCCharacterControl mControl;

	[Inject]
	public TapGestureSignal tapGestureSignal { get; set; }

	protected override void AddListeners ()
	{
		base.AddListeners ();
		
		tapGestureSignal.AddListener(OnSceneTap);
	}

	protected override void RemoveListeners ()
	{
		tapGestureSignal.RemoveListener(OnSceneTap);

		base.RemoveListeners ();
	}

	private void OnSceneTap (TapGesture pTapGesture)
	{
		if (GameMainController.SceneStaus != SceneStatus.Play) {
			return;
		}
		
		if (m_MainController.IsUGUITouched) {
			return;
		}
		
		if (m_CharacterManager.TargetCharacter.PlayTouch ()) {
			return;
		}
	}

	protected override void PlayInit()
	{
		base.PlayInit ();

		mControl = CCCharacterControl.CreateCharacter (GameData.CurCharaterID, transform);
		// Taps reach this spawned character, while the scene's main character is hidden below.
		m_CharacterManager.TargetCharacter = mControl;
		mControl.Animation.SetAnimationData(new SPAAnimationData());
		mControl.Animation.SwitchAnimation();
		m_CharacterManager.MainCharacter.gameObject.SetActive (false);

		// Hooks the bar's finish to the win sequence, so PlayInit must run before the bar can
		// finish.
		GameMainController.UICamera.GetComponentInChildren<GameProcessBarManager>().onFinish = OnProcessFinish;
	}

	private void OnProcessFinish()
	{
		StartCoroutine (PlayFinishAnim ());
	}

	private IEnumerator PlayFinishAnim()
	{
		// Auto-switching is paused so idle clips cannot cut into the win clip, and it is restored
		// once the loop is playing.
		mControl.Animation.SetAutoSwithEnable (false);
		yield return StartCoroutine (mControl.Animation.StartPlay (m_MainController.gameData.CA_SPA_Win));
		mControl.Animation.PlayAnimation (m_MainController.gameData.CA_SPA_Win_Loop);
		mControl.Animation.SetAutoSwithEnable (true);
	}

	protected override void OnButtonClick(CCButton button)
	{
		base.OnButtonClick (button);

		switch (button.ButtonID) {
		case GameButtonID.Scene_Check:
			ShowCheckPopup();
			break;
		}
	}

	private void ShowCheckPopup()
	{
		m_MainController.ShowPopup ("spa_check_popup");
	}

	private static CCGuideManager m_Guide;
	/// <summary>
	/// Static, so it outlives the scene; a destroyed Unity object compares equal to null, which
	/// brings about re-creation.
	/// </summary>
	public static CCGuideManager guide {
		get {
			if (m_Guide == null) {
				Transform parent = GameObject.FindWithTag ("Canvas_UI").transform;
				m_Guide = CCGuideManager.Create (parent);
			}
		
			return m_Guide;
		}
	}
	private static CCGuideManager[] m_Guides;
	public static CCGuideManager[] guides {
		get {
			if (m_Guides == null) {
				m_Guides = new CCGuideManager[] {
					CCGuideManager.Create (GameObject.FindWithTag ("Canvas_UI").transform),
					CCGuideManager.Create (GameObject.FindWithTag ("Canvas_UI").transform),
					CCGuideManager.Create (GameObject.FindWithTag ("Canvas_UI").transform)
				};
			
			}

			// If any of the three is null, all three are rebuilt, not only the missing one.
			foreach (CCGuideManager g in m_Guides) {
				if (g == null) {
					m_Guides = new CCGuideManager[] {
						CCGuideManager.Create (GameObject.FindWithTag ("Canvas_UI").transform),
						CCGuideManager.Create (GameObject.FindWithTag ("Canvas_UI").transform),
						CCGuideManager.Create (GameObject.FindWithTag ("Canvas_UI").transform)
					};
					break;
				}
			}
			return m_Guides;
		}
	}

	/// <summary>
	/// Does nothing before guides has first been read.
	/// </summary>
	public static void HideGuides ()
	{
		if (m_Guides != null) {
			foreach (CCGuideManager g in m_Guides) {
				if (g != null) {
					g.Hide ();
				}
			}
		}
	}
}
}
