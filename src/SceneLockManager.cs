/*
 * Runs the popup shown over a locked scene. Awake wires the buttons and hides the back button.
 * OnShow reveals the back button and, once per run of the static ShowTime counter, waits a second,
 * closes this popup and opens the mini store. Start runs a countdown that, for the Party scene
 * only, shows the unlock time every second, then dispatches a price update and closes the popup.
 * ClearShowTime lets the automatic mini-store jump happen again.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TabTale.Zenmenia;

public class SceneLockManager : CCPopupView
{

	/// <summary>
	/// Shared by all instances. Once it is nonzero, later OnShow calls skip the mini-store jump
	/// until ClearShowTime sets it back to 0.
	/// </summary>
	private static int ShowTime = 0;

	[SerializeField]
	private CCButton m_BackButton;
	[SerializeField] 
	private GameObject m_TimeCountDown;

	[Inject]
	public StoreUpdatePriceSignal m_RequestUpdatePriceSignal{ get; set;}

	protected override void Awake()
	{
		base.Awake ();
		m_BackButton.onClick = OnButtonClick;
		// Stays hidden until OnShow makes it visible.
		m_BackButton.gameObject.SetActive (false);
	}
	
	protected override void Start()
	{
		base.Start();
	
		StartCoroutine (InitCountDown ());
	}
	
	protected override void OnButtonClick( CCButton button )
	{
		base.OnButtonClick (button);
		
		switch (button.ButtonID)
		{
            case GameButtonID.Store_Ministore:
			_view.Close();
			m_MainCtrl.ShowPopup("Panel_MiniStore");
               // Store type is set after ShowPopup has already been called.
               MiniStoreManager.MiniStoreType = StoreType.ActivityMini;

			break;
            case GameButtonID.Scene_Back:
                GameMainController.EnterScene(GameSceneID.Map);
			break;

		}
		
	}

	public override bool OnBackButtonPress()
	{
		GameMainController.EnterScene (GameSceneID.Map);
		return true;
	}

    public override void OnDelayClose()
	{
		base.OnDelayClose();
	}
	
	protected override void OnShow()
	{
		base.OnShow (); 
		{
			m_BackButton.gameObject.SetActive (true);
			StartCoroutine(ShowMiniStore());
		}
	}

	private IEnumerator InitCountDown()
	{
		if (m_TimeCountDown == null)
		{
			yield break;
		}
		// Any scene other than Party hides the countdown and leaves the popup open.
		if (m_MainCtrl.gameData.CurSceneID != GameSceneID.Party)
		{
			m_TimeCountDown.SetActive (false);
			yield break;
		}
		Text mCountDownText = m_TimeCountDown.GetComponentInChildren<Text> ();
		if (mCountDownText == null)
		{
			m_TimeCountDown.SetActive (false);
			yield break;
		}
		TimeSpan remainingTime = m_MainCtrl.gameData.UnlockRemainingTimeSpan;
		// The loop stops when the time runs out or Party is no longer locked. For example, 3725
		// seconds shows as "01:02:05".
		while (remainingTime.TotalSeconds > 0 && m_MainCtrl.IsSceneLocked(GameSceneID.Party))
		{
			string timeText = string.Format("{0:D2}:{1:D2}:{2:D2}",remainingTime.Hours,remainingTime.Minutes,remainingTime.Seconds);
			mCountDownText.text = timeText;
			yield return new WaitForSeconds (1f);
			remainingTime = m_MainCtrl.gameData.UnlockRemainingTimeSpan;
		}
		// Runs after either exit from the loop, then waits one frame before closing.
		m_RequestUpdatePriceSignal.Dispatch ();
		yield return new WaitForEndOfFrame ();
		ClosePopup ();
	}

	private IEnumerator ShowMiniStore()
	{
		if (ShowTime != 0)
			yield break;
		ShowTime ++;
		if (ShowTime > 100)
			ShowTime = 100;
		yield return new WaitForSeconds(1);
		// If the popup was closed during the one-second wait, the store is not opened.
		if(m_status == PopupStatus.Close)
		   yield break;
		_view.Close ();
		m_MainCtrl.ShowPopup("Panel_MiniStore");
		MiniStoreManager.MiniStoreType = StoreType.ActivityMini;
	}

	public static void ClearShowTime()
	{
		ShowTime = 0;
	}
}
