/*
 * Runs the home play scene. On init it switches the main character to the home play animation set,
 * ties its shadow to the main bone, and links the progress bar's finish to a win animation. It
 * also hides the TV. PlayMediaSignal moves the TV back or away, and the grid buttons slide a UI
 * grid while touch is briefly disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TabTale;
using TabTale.Zenmenia;

namespace TabTale.Zenmenia
{
	public class HomePlaySceneManager : CCSceneBase {

		[SerializeField] GameObject UIGrid;

		CCCharacterAnimation mAnimCtrl;

		GameObject mTV;
		/// <summary>
		/// Saved in PlayInit so PlayMedia can restore it. Hiding shifts x by 10000, moving the TV
		/// out of view while keeping it active.
		/// </summary>
		Vector3 mTVOriginPos;

		[Inject]
		public TapGestureSignal 	tapGestureSignal { get; set; }

		[Inject]
		public PlayMediaSignal playMediaSignal { get; set; }


		protected override void AddListeners(){
			base.AddListeners();
			tapGestureSignal.AddListener(OnSceneTap);
			playMediaSignal.AddListener(PlayMedia);
		}
		/// <summary>
		/// Listeners are removed before the base teardown, the reverse of AddListeners.
		/// </summary>
		protected override void RemoveListeners(){
			tapGestureSignal.RemoveListener(OnSceneTap);
			playMediaSignal.RemoveListener(PlayMedia);

			base.RemoveListeners();
		}



		
		//----------------------------------  Event  -------------------------------//
		void OnSceneTap(TapGesture pTapGesture){
			// Only skips the tap in the checked cases; nothing else reacts to taps in this scene.
			if (GameMainController.SceneStaus != SceneStatus.Play)
				return;
			if(m_MainController.IsUGUITouched) {
				return;
			}
			if(m_CharacterManager.MainCharacter.PlayTouch())
				return;
		}

		void PlayMedia(bool pVal) {
			// Does nothing until PlayInit has found the TV.
			if(mTV == null)
				return;
			if(pVal) {
				mTV.transform.localPosition = mTVOriginPos;
			}
			else {
				mTV.transform.localPosition = new Vector3(mTVOriginPos.x + 10000.0f, mTVOriginPos.y, mTVOriginPos.z);
			}
		}

		protected override void PlayInit ()
		{
			base.PlayInit ();

			CCCharacterControl tCharacter = m_CharacterManager.MainCharacter;
			
			mAnimCtrl = tCharacter.Animation;
			
			mAnimCtrl.SetAnimationData(new HomeplayAnimationData());

			mAnimCtrl.SwitchAnimation();
			
			tCharacter.Shadow.followY = false;
			tCharacter.Shadow.ResetRootOffset();
			tCharacter.Shadow.SetFollowRootTrans(tCharacter.Bone.MainBone.transform);
			
			GameMainController.UICamera.GetComponentInChildren<GameProcessBarManager>().onFinish = OnProcessFinish;

			mTV = transform.GetComponentInChildren<MediaPlayerCtrl>().gameObject;
			mTVOriginPos = mTV.transform.localPosition;
			// The TV starts hidden until PlayMediaSignal dispatches true.
			mTV.transform.localPosition = new Vector3(mTVOriginPos.x + 10000.0f, mTVOriginPos.y, mTVOriginPos.z);
		}

		void OnProcessFinish() {
			mAnimCtrl.PlayAnimation(m_MainController.gameData.CA_Homeplay_Win);
		}
		
		protected override void PlayEnd ()
		{
			base.PlayEnd ();
		}


		protected override void OnButtonClick (CCButton button)
		{
			base.OnButtonClick (button);
			

			switch(button.ButtonID) {
				
				//click grid test
				case GameButtonID.Grid_Next:
					GridNextClick();
					break;
				case GameButtonID.Grid_Prev:
					GridPrevClick();
					break;
			}

		}

		/// <summary>
		/// Next moves the grid to local y 750 and Prev back to -30, each over 0.3 s.
		/// </summary>
		void GridNextClick() {
			if(UIGrid != null) {
				CCAction.MoveLocalY(UIGrid, 750.0f, 0.3f, LeanTweenType.linear);
				StartCoroutine(TouchEnable(0.3f));
			}

		}
		void GridPrevClick() {
			if(UIGrid != null) {
				CCAction.MoveLocalY(UIGrid, -30f, 0.3f, LeanTweenType.linear);
				StartCoroutine(TouchEnable(0.3f));
			}
		}
		/// <summary>
		/// Blocks touch for the tween time plus 0.05 s, for example 0.35 s for the 0.3 s grid move,
		/// so clicks are ignored until the move has settled.
		/// </summary>
		IEnumerator TouchEnable(float tTime) {
			tTime += 0.05f;
			m_MainController.SetTouchEnable(false);
			yield return new WaitForSeconds(tTime);
			m_MainController.SetTouchEnable(true);
		}
	}
}
