/*
 * Runs the party scene: it binds the tap and category-finish signals and pins the main camera to
 * marker transforms. Pressing the start button moves it from a design phase to a dance phase. Each
 * distinct finished category is counted once and reported as a progress event. Scene durations are
 * timed under a key that depends on the phase and the lock state. The static partyStatus and
 * tempReleaseState expose the phase and unlock state, and Instance is set only once PlayStart
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PartySceneManager : CCSceneBase {
    /// <summary>
    /// CheckLock sets this true once the party scene is unlocked, and PlayEnd sets it false again.
    /// </summary>
    public static bool tempReleaseState;
    private static PartySceneManager _this;

    [Inject]
    public TabTale.Zenmenia.TapGestureSignal tapGestureSignal { get; set; }
    [Inject]
    public TabTale.Zenmenia.GameDelayLoadLevelSignal delaySignal { get; set; }
    [Inject]
    public PartyCategoryFinishSignal categoryFinishSignal { get; set; }

    public PartySceneManager ()
	{
	}
	
	static PartySceneManager ()
	{
	}
	
	public static PartySceneManager Instance {
		get {
			return _this;
		}
	}
	
	/// <summary>
	/// Static, so it outlives the scene; AddListeners and RemoveListeners both reset it to Desiger.
	/// </summary>
	public static PartyStatus partyStatus;
	
	[SerializeField]
	private PartyPlayControl		m_Play;
	
	[SerializeField]
	private PartyUIControl			m_Build;
	
	[SerializeField]
	private PartyCharacterControl	m_Character;
	
	[SerializeField]
	private Transform				m_CameraPos;
	
	[SerializeField]
	private Transform				m_CameraTarget;
	
	[SerializeField]
	private Animation				m_CameraAnim;
	
	[SerializeField]
	private Image					m_NextBtnImage;
	
	[SerializeField]
	private GameObject				m_SceneLight;
	
	[SerializeField]
	private PartyPlayControl		m_PartyPlayControl;

	private bool categoryFinished = false;

	private string m_SceneFlurryKey;

	/// <summary>
	/// When set, each tracking method also sends a copy of its event with a First_ or Second_
	/// prefix.
	/// </summary>
	public static bool firstDesign;

	public static bool SecondDesign;
	
	private void Update ()
	{
		// Runs every frame, so the camera pose comes from m_CameraPos and m_CameraTarget.
		Camera.main.transform.position = m_CameraPos.position;
		
		Camera.main.transform.LookAt(m_CameraTarget.position);
	}
	
	protected override void AddListeners ()
	{
		base.AddListeners ();
		
		partyStatus = PartyStatus.Desiger;
		
		tapGestureSignal.AddListener (OnSceneTap);

		categoryFinishSignal.AddListener (OnCategoryFinish);

		m_MainController.hasShowedFirstProcessDaily = true;
		
		if (m_SceneLight != null) {
			m_SceneLight.SetActive (false);		
		}
	}
	
	protected override void RemoveListeners ()
	{
		partyStatus = PartyStatus.Desiger;
		tapGestureSignal.RemoveListener (OnSceneTap);

		categoryFinishSignal.RemoveListener (OnCategoryFinish);

		base.RemoveListeners ();
	}


	List<PartyCategory> mFinishList;
	/// <summary>
	/// A category already in mFinishList is ignored, so repeats do not inflate the count.
	/// mFinishList is created in PlayInit, which must run before any category finishes.
	/// </summary>
	void OnCategoryFinish (PartyCategory pVal)
	{
		if(mFinishList.Contains(pVal)){
			return;
		}
		mFinishList.Add(pVal);
		
		AddDesignFlurry();
		
	}

	private void OnSceneTap (TapGesture pTapGesture)
	{
		if (GameMainController.SceneStaus != SceneStatus.Play) {
			return;
		}

		if (m_MainController.IsUGUITouched) {
			return;
		}

		// The main character's touch is reached only while the scene is in Play and the tap did
		// not land on UI.
		if (m_CharacterManager.MainCharacter.PlayTouch ()) {
			return;
		}
	}
	
	protected override void PlayInit ()
	{
		base.PlayInit ();
		
		m_CharacterManager.MainCharacter.SetActive (false);
				
		Camera.main.transform.Set_X(- 0.3f);
				
		m_Character	= GetComponent<PartyCharacterControl> ();
		
		mFinishList = new List<PartyCategory>();
	}
	
	protected override void PlayStart ()
	{
		// Instance stays null until this point.
		_this = this;
		
		base.PlayStart ();
		
		StartCoroutine (InitCharacter ());
		
		StartCoroutine (CheckLock ());

		m_SceneFlurryKey = "PartyDesign";
		SceneTimeStart ();
		StartCoroutine (SceneTimeUpdate ());

		m_PartyPlayControl.OnPlayBell = OnPlayBell;
	}

	public override void OnLoadingFinished ()
	{
		base.OnLoadingFinished ();

		SendEntytCount (m_SceneFlurryKey);
	}
	
	private void OnPlayBell (bool pStatus)
	{
		// true plays party_camera_init and false plays party_camera.
		if (pStatus) {
			m_CameraAnim.Play ("party_camera_init");
		} else {
			m_CameraAnim.Play ("party_camera");
		}
	}
	
	private IEnumerator CheckLock ()
	{
		yield return new WaitForEndOfFrame ();

		// Polls once per frame until the party scene is unlocked.
		while (m_MainController.IsSceneLocked (GameSceneID.Party)) {
			yield return new WaitForEndOfFrame ();
		}

		// Without the purchase, the daily present is marked as shown and its start time is
		// recorded.
		if (m_MainController.IsPurchased (GameProductID.Party) == false) {
			this.m_MainController.gameData.DailyPresentMessageHasShowed = true;
			this.m_MainController.gameData.SetDailyPresentStartTime ();
		}
		tempReleaseState = true;
	}

	protected override void PlayEnd ()
	{
		base.PlayEnd ();

		SceneTimeEnd ();

		tempReleaseState = false;
	}
	
	private IEnumerator InitCharacter ()
	{
		// The delay signal brackets character setup: true, then Init, then half a second, then
		// false.
		delaySignal.Dispatch (true);
		
		m_Character.Init ();
		
		yield return new WaitForSeconds (0.5f);
		
		delaySignal.Dispatch (false);
	}
	
	private IEnumerator ShowPlay ()
	{
		m_CameraAnim.Play ("party_camera");
		
		CCAction.MoveX (Camera.main.gameObject, 0, 0.2f, LeanTweenType.linear);
		
		// Touch stays off while the three characters are added, the build UI hides and the play
		// show runs, in that order.
		m_MainController.SetTouchEnable (false);
		
		m_Character.AddCharacter (GameCharacterID.Character_2);
		m_Character.AddCharacter (GameCharacterID.Character_3);
		m_Character.AddCharacter (GameCharacterID.Character_4);
		
		yield return StartCoroutine (m_Build.Hide ());
		
		yield return StartCoroutine (m_Play.StartShow ());
		
		m_MainController.SetTouchEnable (true);
	}
	
	protected override void OnButtonClick (CCButton button)
	{
		base.OnButtonClick (button);
		
		switch (button.ButtonID) {
		case GameButtonID.Party_Start:
			// The status switches first, then the show starts, design progress is reported with
			// the current count, and the timer moves to the dance key.
			partyStatus = PartyStatus.Dance;
			StartCoroutine (ShowPlay ());
			AddDesignFlurry ();
			SceneEnterDance ();
			break;
		}
	}

	void SceneTimeStart ()
	{
		// The lock state is read at each start and kept, so that the end builds the same duration
		// key as its start.
		m_bSceneLocked = m_MainController.getCurSceneLock;
		if (string.IsNullOrEmpty (m_SceneFlurryKey)) {
			return;
		}
		CCFlurry.TimeStart(CCFlurry.SceneDurationKey(m_SceneFlurryKey, m_bSceneLocked));
	}
	void SceneTimeEnd ()
	{
		if (string.IsNullOrEmpty (m_SceneFlurryKey)) {
			return;
		}
		CCFlurry.TimeEnd(CCFlurry.SceneDurationKey(m_SceneFlurryKey, m_bSceneLocked));
	}
	void SceneEnterDance() {
		if (m_SceneLight != null) {
			m_SceneLight.SetActive (true);
		}

		// The design timer must end before the key changes, or TimeEnd would close a key that was
		// never started.
		SceneTimeEnd ();
		m_SceneFlurryKey = "PartyDance";
		SendEntytCount (m_SceneFlurryKey);
		SceneTimeStart ();
	}
	IEnumerator SceneTimeUpdate ()
	{
		while (true) {
			// SceneTimeStart re-reads the lock, so after a transition m_bSceneLocked is false and
			// the timer swap happens only once.
			bool lastState = m_bSceneLocked;

			// When the scene goes from locked to unlocked, the current timer is closed under the
			// locked key and a new one is started under the unlocked key.
			if (lastState == true && m_MainController.getCurSceneLock == false) {
				SceneTimeEnd ();
				SceneTimeStart ();
			}
			yield return new WaitForEndOfFrame ();
		}
	}
	
	void AddDesignFlurry()
	{
		// Example: the third distinct category gives count 3 and a Progrssion event, and the sixth
		// gives a Completed event. Counts above 6 send nothing.
		int count = mFinishList.Count;

		if(count < 6){
			if(firstDesign){
				CCFlurry.Count ("First_Scene_Entry_PartyDesign_Progrssion", new object[] {"Party_Design", count});
			}

			if(SecondDesign){
				CCFlurry.Count ("Second_Scene_Entry_PartyDesign_Progrssion", new object[] {"Party_Design", count});
			}

			CCFlurry.Count ("PartyDesign_Progrssion", new object[] {"Party_Design", count});
		}else if(count == 6){
			if(firstDesign){
				CCFlurry.CountWithLuanchInfo ("First_Scene_Entry_PartyDesign_Completed", new object[] {"Party_Design", count});
			}

			if(SecondDesign){
				CCFlurry.CountWithLuanchInfo ("Second_Scene_Entry_PartyDesign_Completed", new object[] {"Party_Design", count});
			}

			CCFlurry.CountWithLuanchInfo ("PartyDesign_Completed", new object[] {"Party_Design", count});
		}

	}
	
	public void AddCharacterEnterFlurry(int count)
	{
		if(firstDesign){
			CCFlurry.Count ("First_Scene_Entry_Party_Puppies_Enter", new object[] {"Count", count});
		}
		
		if(SecondDesign){
			CCFlurry.Count ("Second_Scene_Entry_Party_Puppies_Enter", new object[] {"Count", count});
		}

		CCFlurry.Count ("Party_Puppies_Enter", new object[] {"Count", count});
	}
	
	public void AddPlayItemFlurry(string key)
	{
		if(firstDesign){
			CCFlurry.Count ( "First_Scene_Entry_Party_Items_Used", new object[] {"Item", key });
		}
		
		if(SecondDesign){
			CCFlurry.Count ( "Second_Scene_Entry_Party_Items_Used", new object[] {"Item", key });
		}
		
		CCFlurry.Count ( "Party_Items_Used", new object[] {"Item", key } );
	}


}
