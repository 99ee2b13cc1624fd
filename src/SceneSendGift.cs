/*
 * Create loads the gift canvas under the UI camera, plays a sound and records a gift for the
 * current scene. Start then waits four seconds and enters the map scene.
 */
using UnityEngine;
using System.Collections;
using TabTale;

public class SceneSendGift : GameView {

	[Inject]
	public GameMainController m_MainCtrl {get;set;}

	protected override void Start ()
	{
		base.Start ();
		StartCoroutine (PlayPartycle ());
	}

	IEnumerator PlayPartycle(){
		yield return new WaitForSeconds (4);
		GameMainController.EnterScene (GameSceneID.Map);
	}

	public static SceneSendGift Create()
	{
		Camera mCamera = GameMainController.UICamera;
		// The canvas is given the UI camera as its world camera so it renders with the rest of the
		// UI.
		SceneSendGift temp_view = CCLoad.LoadResource<SceneSendGift> ("scene_gift_canvas",mCamera.transform);
		temp_view.GetComponent<Canvas> ().worldCamera = mCamera;

		CCSound.Play ("1.12");
		// The gift of the finished scene waits for the map's gift car.
		HomeData.Instance.AddGift (TabTale.Zenmenia.GameData.Instance.CurSceneID);

		return temp_view;
	}
}
