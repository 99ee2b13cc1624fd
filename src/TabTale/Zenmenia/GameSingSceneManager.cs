/*
 * Runs the sing scene. PlayInit installs GameSingAnimationData on the main character and starts
 * InitMicp, which waits for the scene lock and for microphone permission before wiring the four
 * microphone callbacks. Those callbacks drive the listen, say and end animations. They set
 * SceneStaus to Using while recording and back to Play after speaking, and taps reach the
 * character only in Play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TabTale;

namespace TabTale.Zenmenia
{
	public class GameSingSceneManager : CCSceneBase
	{
		float starValueCount = 25f;
		private MicrophoneController mMicpCtrl;
		private GameSingAnimationData mGameSingAnimationData;
		private CCCharacterAnimation mPlayerAnim;

		[Inject]
		public ProcessBarAddSignal mBarAddSignal { get;  set; }

		[Inject]
		public TapGestureSignal tapGestureSignal{ get; set; }
		
		protected override void AddListeners ()
		{
			base.AddListeners();
			tapGestureSignal.AddListener(OnSceneTap);
		}
		
		protected override void RemoveListeners ()
		{
			base.RemoveListeners();
			tapGestureSignal.RemoveListener(OnSceneTap);
		}

		void OnSceneTap (TapGesture pTapGesture)
		{
			if(GameMainController.SceneStaus != SceneStatus.Play)
				return;
			if(m_MainController.IsUGUITouched)
				return;
			if(m_CharacterManager.MainCharacter.PlayTouch())
				return;
		}

		protected override void PlayInit ()
		{
			base.PlayInit ();
			m_CharacterManager.MainCharacter.Shadow.SetFollowRootTrans(m_CharacterManager.MainCharacter.Bone.MainBone.transform);
			m_CharacterManager.MainCharacter.Shadow.OffsetY = 0.045f;
			m_CharacterManager.MainCharacter.Shadow.followY = false;
			mGameSingAnimationData = new GameSingAnimationData();
			mPlayerAnim = m_CharacterManager.MainCharacter.GetComponent<CCCharacterAnimation>();
			mPlayerAnim.transform.localPosition = new Vector3(-0.043f, 0.043f, 0.126f);
			mPlayerAnim.SetAnimationData(mGameSingAnimationData);
			mPlayerAnim.SwitchAnimation();
			StartCoroutine(InitMicp());
		}

		IEnumerator InitMicp()
		{
			// Waits a frame at a time until the scene lock clears, then asks for microphone
			// permission and waits for that request to settle.
			while(m_MainController.getCurSceneLock)
			{
				yield return new WaitForEndOfFrame();
			}
			mMicpCtrl = GetComponent<MicrophoneController>();
			mMicpCtrl.UserAuthorizationMicrophone();
			while(mMicpCtrl.AuthorizationMicrophoneing)
			{
				yield return new WaitForEndOfFrame();
			}
			// When permission is missing, the SingPrompt popup is shown once and the loop below
			// keeps waiting, with no limit, until permission appears; recording is enabled only
			// after the callbacks are set.
			if(!mMicpCtrl.HasAuthorizationMicrophone)
				m_MainController.ShowPopup("SingPrompt");
			
			while(!mMicpCtrl.HasAuthorizationMicrophone)
			{
				yield return new WaitForEndOfFrame();
			}
			mMicpCtrl.Play();
			mMicpCtrl.MicrophoneStartRecord = HandleMicrophoneStartRecord;
			mMicpCtrl.MicrophoneEndRecord = HandleMicrophoneEndRecord;
			mMicpCtrl.MicrophoneStartSpeak = HandleMicrophoneStartSpeak;
			mMicpCtrl.MicrophoneEndSpeak = HandleMicrophoneEndSpeak;
			mMicpCtrl.IsCanRecord = true;
		}

		protected override void OnRegister ()
		{
			base.OnRegister();
		}

		#region Microphone call back
		private void HandleMicrophoneStartRecord()
		{
			// Moving status away from Play makes OnSceneTap ignore taps until EndSpeak restores
			// it.
			GameMainController.SceneStaus = SceneStatus.Using;
			mGameSingAnimationData.PlayListen(mPlayerAnim);
		}

		private void HandleMicrophoneEndRecord()
		{
		}

		private void HandleMicrophoneStartSpeak()
		{
			StartCoroutine(mGameSingAnimationData.PlaySay(mPlayerAnim));
		}

		private void HandleMicrophoneEndSpeak()
		{
			StartCoroutine(EndSpeak());
		}

		IEnumerator EndSpeak()
		{
			// PlayEnd runs on its own without being awaited, so status and recording return one
			// frame later, possibly while the end clip is still playing.
			StartCoroutine(mGameSingAnimationData.PlayEnd(mPlayerAnim));
			yield return new WaitForEndOfFrame();
			GameMainController.SceneStaus = SceneStatus.Play;
			mMicpCtrl.IsCanRecord = true;
		}
		#endregion

		protected override void PlayEnd ()
		{
			// mMicpCtrl stays null while InitMicp is still waiting for the scene lock.
			if(mMicpCtrl != null)
				mMicpCtrl.IsCanRecord = false;
			
			m_CharacterManager.MainCharacter.Shadow.OffsetY = 0.002f;
			base.PlayEnd ();
		}
	}
}
