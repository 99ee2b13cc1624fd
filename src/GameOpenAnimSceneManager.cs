/*
 * Plays the intro cutscene and then moves to the map scene. Start builds the character, hooks
 * every child button and dispatches a delayed-load signal. When the load-finished signal arrives,
 * a coroutine runs the scene animations, clears the delay, and plays three camera clips, each
 * paired with a character clip. The skip button, the back button and the end of the sequence each
 * leave the scene, going to the map or the cover page.
 */
using UnityEngine;
using TabTale;
using System.Collections;
using TabTale.Zenmenia;

public class GameOpenAnimSceneManager : GameView, IBackButtonListener {

	CCCharacterAnimation mPlayerAnim;
	CCCharacterControl m_control;

	[SerializeField] Animation m_CameraAnim;
	[SerializeField] Animation m_GirlAnim;
	[SerializeField] Animation m_DoorAnim;
	[SerializeField] Transform m_CameraPos;
	[SerializeField] Transform m_CameraTar;
	[SerializeField] GameObject m_SkipBtn;

	Camera mMainCamera;

	[Inject]
	public GameLoadLevelDelayFinishedSignal delayLoadFinishedSignal{ get;set;}
	
	[Inject]
	public GameDelayLoadLevelSignal delaySignal{ get; set; }

	
	protected override void OnRegister()
	{
		delayLoadFinishedSignal.AddListener(OnSceneLoadFinished);
		SubscribeToBackButtonEvent();
		base.OnRegister();
	}
	
	protected override void OnUnRegister()
	{
		delayLoadFinishedSignal.RemoveListener(OnSceneLoadFinished);
		UnSubscribeFromBackButtonEvent();
		base.OnUnRegister();
	}
	
	void OnSceneLoadFinished()
	{
		StartCoroutine(PlayPlayerAnim());

	}

	protected override void Start() {
		base.Start();

		CCSound.StopBgMusic();

		int open = PlayerPrefs.GetInt("open");

		bool isFirstOpen = (open == 0);

		// The skip button stays hidden until the "open" preference is non-zero, which only a
		// completed intro sets; skipping does not set it.
		m_SkipBtn.SetActive(!isFirstOpen);

		m_control = CCCharacterControl.CreateCharacter(GameCharacterID.Character_1, this.transform);
		
		// The shadow follows the main bone without tracking its height, at a zero vertical offset.
		m_control.Shadow.SetFollowRootTrans(m_control.Bone.MainBone.transform);
		m_control.Shadow.OffsetY = 0;
		m_control.Shadow.followY = false;

		mPlayerAnim = m_control.Animation;

		mMainCamera = Camera.main;
		
		InitButton();

		delaySignal.Dispatch(true);
	}
	
	
	void InitButton()
	{
		CCButton[] pButtons = gameObject.GetComponentsInChildren<CCButton>();
		foreach(CCButton pButton in pButtons)
			pButton.onClick += OnButtonClick;
	}


	/// <summary>
	/// The main camera copies m_CameraPos's position and looks at m_CameraTar each frame, so those
	/// transforms, not the camera itself, define the view.
	/// </summary>
	void Update()
	{
		mMainCamera.transform.position = m_CameraPos.position;
		mMainCamera.transform.LookAt( m_CameraTar.position);
	}
	
	IEnumerator PlayPlayerAnim()
	{
		GameData pData = GameData.Instance;

		m_GirlAnim.Play();
		m_DoorAnim.Play();
		m_CameraAnim.Play();

		CCSound.Play(this.gameObject, "intro_music", false);

		yield return new WaitForEndOfFrame();

		// Sent one frame after the animations start, ending the delay begun by Start.
		delaySignal.Dispatch(false);

		// Camera anim 0
		m_CameraAnim.Play("f1");

		// Open anim
		yield return StartCoroutine(mPlayerAnim.StartPlay(pData.CA_Open_01));
		

		// Camera anim 1
		m_CameraAnim.Play("f2");

		// Mad anim 1
		yield return StartCoroutine(mPlayerAnim.StartPlay(pData.CA_Open_02));

		// Camera anim 2
		m_CameraAnim.Play("f3");

		// Mad anim 2
		yield return StartCoroutine(mPlayerAnim.StartPlay(pData.CA_Open_03));
		
		mPlayerAnim.SwitchAnimation();


		PlayerPrefs.SetInt("open",1);

		CCFlurry.Count("Intro_Animation_Completed");
		
		GameMainController.EnterScene(GameSceneID.Map);
	}
	
	protected void OnButtonClick( CCButton button )
	{
		switch(button.ButtonID)
		{
		case GameButtonID.Go_Next:
			GameMainController.EnterScene(GameSceneID.Map);
			CCFlurry.Count("Intro_Animation_Skipped");
			break;
		}
	}

	[Inject]
	public BackButtonService backButtonService{ get; set; } 
	
	public void SubscribeToBackButtonEvent()
	{
		backButtonService.AddListener(this);
	}
	
	public void UnSubscribeFromBackButtonEvent()
	{
		backButtonService.RemoveListener(this);
	}
	
	public bool HandleBackButtonPress()
	{
		return OnBackButtonPress();
	}
	
	protected virtual bool OnBackButtonPress()
	{
		// Back leaves to the cover page and returns true to the back-button service.
		GameMainController.EnterScene(GameSceneID.CoverPage);
		return true;
	}
}
