/*
 * Bar button for a gift that opens a game scene. A click stops the bar from scrolling. Unless
 * opening is enabled, it also removes the gift from HomeData and enters the gift's scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TabTale.Zenmenia;


public class HomeButtonGift : CCScrollDragButton
{
	GameSceneID SceneID;
	[SerializeField]
	GameObject m_LightObj;
	[SerializeField]
	UnityEngine.UI.Image m_ButtonImage;
	bool enableOpen = false;


	public static HomeButtonGift Create(GameSceneID ID , Transform parent)
	{
		GameObject buttonObj = CCLoad.LoadGameObject("Home_Button_Gift" , parent , true);
		HomeButtonGift button = buttonObj.GetComponent<HomeButtonGift>();
		button.SetInfo(ID);
		return button;
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override void OnButtonClick()
	{
		base.OnButtonClick();
		m_ScrollView.StopMove();
		if(enableOpen)
		{
		}
		else
		{
			// Saved scene progress belongs to m_SaveCharaterID. If another character is now
			// active, the ID is updated and that progress is cleared before the scene is entered.
			if (m_MainCtrl.gameData.m_SaveCharaterID != GameData.CurCharaterID) {
				m_MainCtrl.gameData.m_SaveCharaterID = GameData.CurCharaterID;
				m_MainCtrl.gameData.ClearSceneProcessData();
			}
			// The gift is used up: its button is gone from the bar next time.
			HomeData.Instance.RemoveGift(SceneID);
			GameMainController.EnterScene(SceneID);
		}
	}

	public override void OnStartDarg()
	{
		base.OnStartDarg();
	}

	public void SetInfo(GameSceneID ID)
	{
		SceneID = ID;
		m_ButtonImage.sprite = HomeData.CreateGiftSprite(ID);
		m_ButtonImage.SetNativeSize();
	}

	public void SetOpenEnable(bool enable)
	{
		// The light object is visible exactly when opening is enabled.
		enableOpen = enable;
		m_LightObj.SetActive(enable);
	}
}
