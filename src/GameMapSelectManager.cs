/*
 * Runs the world map: on return from one of eight listed scenes it starts zoomed in on that
 * scene's map entry and animates out, and when an entry is selected it zooms in on it and then
 * loads that scene. Two flags coordinate the coroutines: isEnterMap stays true until the zoom-out
 * ends (or is cleared at start when no zoom-out runs), and isOutMap turns true once a zoom-in
 * begins. The daily-gift card and rate-us popups, started when loading finishes, wait for open
 * popups and for the zoom-out, then give up if a zoom-in has begun or touch is off. Each selection
 * also bumps a saved entry count that feeds analytics events and the party scene's first and
 * second design flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TabTale.Zenmenia;

public class GameMapSelectManager : CCSceneBase {

	/// <summary>
	/// Reset to true in PlayStart; while true, AddEntryFlurry also sends the "From_Map_Click"
	/// scene-entry event.
	/// </summary>
	public static bool IsMapClickEnter = true;
	[Inject]
	public ShowOrHideMoreAppsSignal moreAppsSignal{get;set;}
	[Inject]
	public GiftCarStartSignal mGiftCarStartSignal{get;set;}

	[SerializeField]
	private Transform EnteryParent;	
	[SerializeField]
	private Transform SelectedSign;
	
	/// <summary>
	/// Filled in PlayInit from the child views; GetCharacterView searches it in order.
	/// </summary>
	private MapCharacterView[] m_CharacterViews;
	private GameCharacterID m_SelectID;

	[SerializeField]
	private Transform MoveTrans;
	[Inject]
	public SelectHomeSignal m_SlectSignal{get;set;}
	[Inject]
	public GameShowRateUsSignal m_ShowRateUs{get;set;}
	/// <summary>
	/// Scenes whose return plays the zoom-out animation; built in PlayStart.
	/// </summary>
	List<GameSceneID> m_PlayAnimSceneID;

	/// <summary>
	/// Found among the children at start; when its countdown finishes, the daily card is shown at
	/// once.
	/// </summary>
	private DailySendCountDown m_DailyFinish;

	protected override void AddListeners ()
	{
		base.AddListeners ();
		// Map entries dispatch this signal with their scene id when their enter button is clicked.
		m_SlectSignal.AddListener(EnterHome);
	}
	
	protected override void RemoveListeners ()
	{
		m_SlectSignal.RemoveListener(EnterHome);
		base.RemoveListeners ();
	}

	protected override void PlayInit ()
	{
		base.PlayInit ();
		// Runs before PlayStart, whose MoveZoomOut looks entries up in this array.
		m_CharacterViews = GetComponentsInChildren<MapCharacterView>();
		CCBehavior.SetSceneState("From_Other","map");
	}

	protected override void PlayStart ()
	{
		base.PlayStart ();
		m_PlayAnimSceneID = new List<GameSceneID>()
		{
			GameSceneID.Home,
			GameSceneID.Clinic,
			GameSceneID.HomePlay,
			GameSceneID.Singroom,
			GameSceneID.Party,
			GameSceneID.Feed,
			GameSceneID.Spa,
			GameSceneID.Dress
		};

		// lastSceneId is the scene the player came from; coming back from Spa zooms out from the
		// Spa entry, while coming from a scene not in the list plays no animation.
		if(m_PlayAnimSceneID.Contains(m_GameData.lastSceneId))
		{
			StartCoroutine(MoveZoomOut(m_GameData.lastSceneId));
		}
		else
		{
			// No zoom-out will run, so this releases the popup coroutines that wait on isEnterMap.
			isEnterMap = false;
		}
		m_DailyFinish = transform.GetComponentInChildren<DailySendCountDown>();
		if(m_DailyFinish != null)
		{
			m_DailyFinish.OnFinish = ShowShowDailyCard;
		}
		IsMapClickEnter = true;
	}

	protected override void PlayEnd ()
	{
		base.PlayEnd ();
	}
	
	/// <summary>
	/// Returns the first child view with a matching SceneID, or null if none; callers use the
	/// result without a null check, so every id passed in needs an entry on the map.
	/// </summary>
	private MapCharacterView GetCharacterView(GameSceneID ID)
	{
		foreach(MapCharacterView view in m_CharacterViews)
		{
			if(view.SceneID == ID)
			{
				return view;
			}
		}
		return null;
	}
	
	private void SetSelectedEntery(GameSceneID ID)
	{
		MapCharacterView view = GetCharacterView(ID);
		// Puts the selection marker on the chosen entry.
		SelectedSign.position = view.transform.position;
	}

	/// <summary>
	/// The zoom-in coroutine loads the scene itself after its tween, so the more-apps hiding and
	/// analytics run before the scene changes.
	/// </summary>
	void EnterHome(GameSceneID ID)
	{
		SetSelectedEntery(ID);
		StartCoroutine(MoveZoomIn(ID));
		moreAppsSignal.Dispatch(false);
		AddEntryFlurry(ID);
	}

	public override void OnLoadingFinished ()
	{
		base.OnLoadingFinished ();
		StartCoroutine(ShowDailyCard());
		StartCoroutine(ShowRateUs());
	}

	private bool isOutMap = false;
	private bool isEnterMap = true;
	/// <summary>
	/// Zooms the map container onto the chosen entry and enters the scene afterwards, with touch
	/// off during the 1.2 s tween. The end point puts the entry where MoveTrans's pivot was: with
	/// the entry 1 unit right of MoveTrans at scale 1 and a scale of 2.3, MoveTrans moves 2.3 units
	/// left and the entry, now 2.3 units right of it, lands on the old pivot.
	/// </summary>
	IEnumerator MoveZoomIn(GameSceneID ID)
	{
		// Set first, so the waiting popup coroutines and the gift car give up once a zoom-in has
		// started.
		isOutMap = true;
		MapCharacterView view = GetCharacterView(ID);
		m_MainController.SetTouchEnable(false);
		float scale = 2.3f;
		float time = 1.2f;
		Vector3 offset = view.transform.position - MoveTrans.position;
		Vector3 end = MoveTrans.position - offset * scale;

		CCAction.Move(MoveTrans.gameObject, end, time, LeanTweenType.easeInOutSine);
		CCAction.ScaleTo(MoveTrans.gameObject, Vector3.one * scale, time, LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(time);
		GameMainController.EnterScene(ID);
		m_MainController.SetTouchEnable(true);
	}

	/// <summary>
	/// Reverse of MoveZoomIn: snaps MoveTrans to 2.3x scale and shifts it so the returning scene's
	/// entry sits where the pivot was, then tweens local position to zero and scale to one over 1.1
	/// s. The offset here is measured after the scale-up, so it is not multiplied again.
	/// </summary>
	IEnumerator MoveZoomOut(GameSceneID ID)
	{
		float scale = 2.3f;
		float time = 1.1f;
		MapCharacterView view = GetCharacterView(ID);
		MoveTrans.localScale = Vector3.one * scale;
		MoveTrans.transform.localScale = Vector3.one * scale;
		Vector3 offset = view.transform.position - MoveTrans.transform.position;
		Vector3 StartPos =  MoveTrans.transform.position - offset;
		MoveTrans.transform.position = StartPos;

		// Keeps the tween from running until the scene has reached Play status.
		while(GameMainController.SceneStaus != SceneStatus.Play)
		{
			yield return new WaitForEndOfFrame();
		}

		m_MainController.SetTouchEnable(false);
		CCAction.MoveLocal(MoveTrans.gameObject, Vector3.zero, time, LeanTweenType.easeInOutSine);
		CCAction.ScaleTo(MoveTrans.gameObject, Vector3.one, time, LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(time);
		m_MainController.SetTouchEnable(true);
		// Releases the daily card and rate-us coroutines waiting on this flag.
		isEnterMap = false;
		// A finished scene's gift waits in HomeData; the car brings it to the current pet's home
		// once the popups of the return (daily card, rate-us) have had their turn and are closed.
		yield return null;
		// The one-frame wait above gives those coroutines, which poll at end of frame, a chance to
		// open their popups before this check.
		while(m_MainController.isPopupShowing)
		{
			yield return null;
		}
		// Skipped if the player has already picked another entry.
		if(HomeData.Instance.NewGiftEnable() && !isOutMap)
		{
			mGiftCarStartSignal.Dispatch(HomeData.Instance.NewGiftType());
		}
	}


	/// <summary>
	/// Countdown finish callback; passing true lets the card show even when coming from the opening
	/// animation.
	/// </summary>
	void ShowShowDailyCard()
	{
		StartCoroutine(ShowDailyCard(true));
	}

	/// <summary>
	/// Waits 0.5 s, then runs a chain of checks; any failing check ends the coroutine with no
	/// popup. The card shows only after open popups close and the zoom-out ends, with no zoom-in
	/// started, not yet shown, Party not purchased and unlocked, and touch enabled.
	/// </summary>
	IEnumerator ShowDailyCard(bool pIsAtOnceShow = false)
	{
		yield return new WaitForSeconds(0.5f);

		if(m_MainController.gameData.recordStateModel.GetBool("FirstEnterGameProcess"))
		{
			m_MainController.gameData.recordStateModel.SetData("FirstEnterGameProcess",true);
			yield break;
		}
		// Coming from the opening animation suppresses the card unless the countdown asked for it.
		if(m_MainController.gameData.lastSceneId  == GameSceneID.OpenAnim && !pIsAtOnceShow)
		{
			yield break;
		}

		if(m_MainController.IsSceneLocked(m_MainController.gameData.lastSceneId))
		{
			yield break;
		}
		
		while(m_MainController.isPopupShowing)
		{
			yield return new WaitForEndOfFrame();
		}

		while(isEnterMap)
		{
			yield return new WaitForEndOfFrame();
		}

		// Works as an if: ends the coroutine when a zoom-in has begun.
		while(isOutMap)
		{
			yield break;
		}
		

		if(m_MainController.gameData.DailyPresentMessageHasShowed)
		{
			yield break;
		}
		if(m_MainController.IsPurchased(GameProductID.Party))
		{
			yield break;
		}
		if(m_MainController.IsSceneLocked(GameSceneID.Party))
		{
			yield break;
		}
		if(!m_MainController.GetTouchEnable())
		{
			yield break;
		}
		m_MainController.ShowPopup("DailyGiftCard");
	}

	/// <summary>
	/// Uses the same waits as ShowDailyCard, then shows rate-us once, marking it played and
	/// clearing the saved rate-us limit data.
	/// </summary>
	IEnumerator ShowRateUs()
	{
		yield return new WaitForSeconds(0.5f);
		while(m_MainController.isPopupShowing)
		{
			yield return new WaitForEndOfFrame();
		}
		
		while(isEnterMap)
		{
			yield return new WaitForEndOfFrame();
		}
		
		while(isOutMap)
		{
			yield break;
		}
		if(!m_MainController.GetTouchEnable())
		{
			yield break;
		}

		if(m_MainController.canShowRateus && !m_MainController.rateUsPlayed)
		{
			m_ShowRateUs.Dispatch();
			m_MainController.rateUsPlayed = true;
			
			m_MainController.gameData.ClearRateusLimitData();
		}
	}
	
	/// <summary>
	/// Reports only the first and second map entries; for example, a count of 2 for a locked scene
	/// sends "Second_Scene_Entry_by_Selection" with the scene name joined to its lock state.
	/// </summary>
	void AddFirstEntryFlurry(int count,GameSceneID ID)
	{
		if(count != 1 && count != 2)
		{
			return;
		}
		string tLockStatus = CCFlurry.GetSceneState(m_MainController.IsSceneLocked(ID));
		string sceneName = string.Format("{0}_{1}",CCFlurry.SceneName(ID),tLockStatus);
		
		if(count == 1)
		{
			CCFlurry.Count("First_Scene_Entry",new object[]{"Scene",sceneName});
		}
		else if(count == 2)
		{
			CCFlurry.CountWithLuanchInfo("Second_Scene_Entry_by_Selection",new object[]{"Scene",sceneName});
		}
	}
	void AddEntryFlurry(GameSceneID ID)
	{
		// One saved counter shared by every entry, so the count is of map entries overall, not per
		// scene.
		int count = m_Record.GetInt("UB_MapEntryCount");
		count++;
		m_Record.SetData("UB_MapEntryCount",count);
		if(ID== GameSceneID.Party)
		{
			SetPartyCount(count);
		}
		AddFirstEntryFlurry(count,ID);
		string sceneName = CCFlurry.SceneName(ID);

		
		if(IsMapClickEnter)
		{
			CCBehavior.SetSceneState("From_Map_Click",sceneName);
			
			string tLockStatus = CCFlurry.GetSceneState(m_MainController.IsSceneLocked(ID));
			string tSceneEnter = string.Format("{0}_{1}",sceneName,tLockStatus);
			
			CCFlurry.Count("Scene_Entry",new object[]{"From_Map_Click",tSceneEnter,"Session_Number",CCBehavior.SessionNumber});
		}
	}

	/// <summary>
	/// firstDesign is true only when this Party entry is the first map entry of all. SecondDesign
	/// is true only on the first Party entry that is not the first overall, because the saved flag
	/// then stays set: Party entered at count 3 gives true, and the next Party entry gives false.
	/// </summary>
	void SetPartyCount(int count)
	{

		if(count == 1)
		{
			PartySceneManager.firstDesign = true;
		}
		else
		{
			PartySceneManager.firstDesign = false;
		}
		
		if(count != 1 && !m_Record.GetBool("First_Scene_Entry_PartyDesign_Progrssion"))
		{
			m_Record.SetData("First_Scene_Entry_PartyDesign_Progrssion",true);
			PartySceneManager.SecondDesign = true;
		}
		else
		{
			PartySceneManager.SecondDesign = false;
		}
	}

}
