/*
 * A strange command that switches scenes. Execute retains the command, subscribes to the delay and
 * ad-closed signals, asks the outgoing scene to save, records the previous and new scene ids, and
 * starts LoadNewSceneProcess on the main controller. That coroutine keeps a transition object
 * alive across the level load and may show an interstitial. It then waits while any listener holds
 * the load through GameDelayLoadLevelSignal, cleans up, dispatches the finished signal and
 * releases the command. The two bool flags are set by the signal listeners and polled every frame
 * by the coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using TabTale;
using TabTale.MultipleOptions;
using TabTale.Plugins.Ptg;
using TabTale.Publishing;
using TabTale.Services;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TabTale.Zenmenia
{
	public class GameLoadLevelButtonCommand : Command
	{
		[Inject]
		public GameData mData { get; set; }	
		
		[Inject]
		public GameMainController mainCtrl { get; set; }

		[Inject]
		public GameSceneID targetSceneId { get; set; }

		[Inject]
		public GameDelayLoadLevelSignal delaySignal { get; set; }

		[Inject]
		public GameLoadLevelFinishedSignal fishedSignal {get;set;}

		[Inject]
		public GameLoadLevelDelayFinishedSignal delayFishedSignal {get;set;}

		[Inject]
		public LocationClosedSignal interstitialAdResultSignal {get;set;}

		[Inject]
		public InventoryStateModel inventoryStateModel { get; set; }

		[Inject]
		public ILocationManager locationManager{get;set;}

		[Inject]
		public SoundManager soundManager { get; set; }

		[Inject]
		public SceneProcessSaveSignal processSaveSignal { get; set; }
		
		private string targetSceneName;
		private string targetSceneTransitionResName = "UI Scene Transition";
		private bool mIsInterstitlaAdClosed;
		private bool delayLoadLevel = false;

		public override void Execute ()
		{
			Debug.LogWarning("Scene ID = " + targetSceneId);
			// Keeps the command alive across the coroutine. The matching Release is in
			// OnSceneLoadFinished.
			Retain ();
			delaySignal.AddListener(OnFinishedLoadSignalEvent);
			interstitialAdResultSignal.AddListener(OnInterstitialAdResutl);

			// The scene being left saves its progress bar (or clears it once complete) for the next visit.
			processSaveSignal.Dispatch();

			// Must run before CurSceneID is overwritten, or lastSceneId would equal the target.
			mData.lastSceneId = mData.CurSceneID;
			mData.CurSceneID = targetSceneId;

            if (targetSceneId == GameSceneID.Home
                || targetSceneId == GameSceneID.Clinic
                || targetSceneId == GameSceneID.HomePlay
                || targetSceneId == GameSceneID.Singroom
                || targetSceneId == GameSceneID.Party
                || targetSceneId == GameSceneID.Feed
                || targetSceneId == GameSceneID.Spa
                || targetSceneId == GameSceneID.Dress
                )
            {
                if (!mainCtrl.getCurSceneLock)
                {
                    mData.AddRateusSceneList(targetSceneId);
                }
            }

			// A strange Command is not a MonoBehaviour, so the coroutine runs on the main
			// controller.
			mainCtrl.StartCoroutine(LoadNewSceneProcess());
		}
		
		private IEnumerator LoadNewSceneProcess() 
		{
			// Stays Ready for the whole load and becomes Play only after OnSceneLoadFinished.
			GameMainController.SceneStaus = SceneStatus.Ready;

			GameObject pTransition = UnityEngine.Object.Instantiate(Resources.Load(targetSceneTransitionResName,typeof(GameObject))) as GameObject;		
			// Survives the level change and keeps covering the screen until it is destroyed below.
			UnityEngine.Object.DontDestroyOnLoad(pTransition);

			targetSceneName = mData.GetSceneName(targetSceneId);
			Application.LoadLevel(targetSceneName);

			while(Application.isLoadingLevel)
			{
				yield return new WaitForEndOfFrame();
			}
			soundManager.StopSoundLayer(SoundLayer.Main);

			yield return new WaitForEndOfFrame();
			yield return mainCtrl.StartCoroutine(ShowInsterstitial());
			yield return new WaitForSeconds(1);

			// Listeners may answer with GameDelayLoadLevelSignal(true) to hold the transition, and
			// with false to let it go. If no listener answers, delayLoadLevel is still false and
			// the loop exits at once.
			delayFishedSignal.Dispatch ();
			while(delayLoadLevel)
			{
				yield return new WaitForEndOfFrame();
			}

			UnityEngine.Object.Destroy(pTransition);
			yield return new WaitForEndOfFrame();

			Resources.UnloadUnusedAssets();
			yield return new WaitForEndOfFrame(); 
			
			OnSceneLoadFinished();

			GameMainController.SceneStaus = SceneStatus.Play;

		}

		void OnInterstitialAdResutl ( LocationResult pLocationResult )
		{
			// Closing at either location ends the wait in ShowInsterstitial.
			if(pLocationResult.location == ApplicationLocation.Interstitial || pLocationResult.location == ApplicationLocation.SceneTransitions)
			{
				mIsInterstitlaAdClosed = true;
			}
		}

		private void OnSceneLoadFinished()
		{
			// Unsubscribes before dispatching the finished signal, so late signals no longer
			// change the flags.
			delaySignal.RemoveListener(OnFinishedLoadSignalEvent);
			interstitialAdResultSignal.RemoveListener(OnInterstitialAdResutl);
			
			fishedSignal.Dispatch ();
			
			// patch for fixing default drag threshold of unity that is too strong
			if(EventSystem.current != null)
			{
				// Converts 0.5 cm to pixels, since dpi counts per inch and an inch is 2.54 cm. At
				// 326 dpi this is 0.5*326/2.54 ≈ 64.17, truncated to 64.
				EventSystem.current.pixelDragThreshold = (int)(0.5f * Screen.dpi / 2.54f);
			}
			
			Release ();
		}

		private void OnFinishedLoadSignalEvent ( bool pResult )
		{
			delayLoadLevel = pResult;
		}

		private IEnumerator ShowInsterstitial()
		{
			bool tHadBuyNoAds = mainCtrl.IsPurchased(GameProductID.NoAds);
			bool tNeedShowInsterstital = false;
			switch (targetSceneId)
			{
				case GameSceneID.Clinic:
				case GameSceneID.Singroom:
				case GameSceneID.Feed:
				case GameSceneID.HomePlay:
				case GameSceneID.Party:
				case GameSceneID.Dress:
				case GameSceneID.Spa:
				case GameSceneID.Home:
					tNeedShowInsterstital = true;
					break;
				default:
					break;
			}
			Debug.Log("tNeedShowInsterstital : "+tNeedShowInsterstital);
			Debug.Log ("targetSceneId : "+targetSceneId);
			Debug.Log ("shouldShowInsterstitial : "+mainCtrl.shouldShowInsterstitial);
			Debug.Log ("IsReady : "+locationManager.IsReady(ApplicationLocation.SceneTransitions));
			Debug.Log ("tHasBugNoAds : "+tHadBuyNoAds);
			// An ad is shown only if the scene is one of those listed, the controller allows it,
			// the SceneTransitions location is ready, and NoAds was not bought.
			if(tNeedShowInsterstital && mainCtrl.shouldShowInsterstitial && locationManager.IsReady(ApplicationLocation.SceneTransitions) && !tHadBuyNoAds)
			{
				mIsInterstitlaAdClosed = false;

				// Music mute state is read before everything is muted. Layers are unmuted
				// afterwards only if music was audible before the ad.
				bool tAudioMuteStatus = soundManager.IsLayerMuted(SoundLayer.Music);
				soundManager.MuteAllLayers();
				
				locationManager.Show(ApplicationLocation.SceneTransitions);
				
				// Polls every frame until OnInterstitialAdResutl sets the flag.
				while(!mIsInterstitlaAdClosed)
				{
					yield return new WaitForEndOfFrame();
				}

				if(!tAudioMuteStatus)
				{
					soundManager.UnMuteAllLayers();
				}
			}
		}
		
	}
	
	public class GameLoadLevelSignal : Signal<GameSceneID>{}
	public class GameLoadLevelFinishedSignal : Signal{}
	public class GameLoadLevelDelayFinishedSignal : Signal{}
	
	/// <summary>
	/// Its bool argument is copied straight into delayLoadLevel.
	/// </summary>
	public class GameDelayLoadLevelSignal : Signal<bool>{}
}
