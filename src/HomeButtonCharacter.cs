/*
 * Bar button with a character head icon that can be dragged into the home scene to switch the
 * active character. A drop away from the bar swaps identities: the scene takes the dropped
 * character and the button takes the one that was active. The icon then hides for two seconds
 * before the scene returns to Play. Each swap is counted in the record and reported as Gift_Used.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TabTale.Zenmenia;


public class HomeButtonCharacter : CCScrollDragButton
{
	[Inject]
	public GameRecordStateModel m_record { get; set; }

	[SerializeField]
	Sprite m_HeadIcon_1;
	[SerializeField]
	Sprite m_HeadIcon_2;
	[SerializeField]
	Sprite m_HeadIcon_3;
	[SerializeField]
	Sprite m_HeadIcon_4;

	[SerializeField]
	UnityEngine.UI.Image m_Image;
	[SerializeField]
	GameCharacterID m_CharacterID;
	
	HomeControlCharacter m_CharacterControl;

	public UnityEngine.UI.Image Sprite
	{
		get { return m_Image; }
	}

	public static HomeButtonCharacter Create(GameCharacterID _ID , Transform parent)
	{
		GameObject buttonObj = CCLoad.LoadGameObject("Home_Button_Character" , parent , true);
		HomeButtonCharacter button = buttonObj.GetComponent<HomeButtonCharacter>();
		button.SetItemTag(_ID);
		return button;
	}

	protected override void Start()
	{
		base.Start();
		m_CharacterControl = FindObjectOfType<HomeControlCharacter>();
	}

	public override void OnStartDarg()
	{
		base.OnStartDarg();
		GameMainController.SceneStaus = SceneStatus.Using;
	}

	protected override void OnCCDragEnd(PointerEventData eventData)
	{
		if(CurMoveType == m_DefaultDragType && !HomeDragBase.EnableToBar())
		{
			// Saved first because SetItemTag overwrites m_CharacterID with the current character.
			GameCharacterID droppedID = m_CharacterID;
			SetItemTag(GameData.CurCharaterID);
			m_CharacterControl.SetCharacter(droppedID);
			
			base.OnCCDragEnd(eventData);
			// Touch is switched off here, and this branch leaves the scene status alone. DelayShow
			// sets it back to Play after its wait.
			m_MainCtrl.SetTouchEnable(false);
			StartCoroutine(DelayShow());
			
			m_record.HomeGiftUsed += 1;
			CCFlurry.Count("Gift_Used", "Count", m_record.HomeGiftUsed);
		}
		else
		{
			base.OnCCDragEnd(eventData);
			GameMainController.SceneStaus = SceneStatus.Play;
		}
	}

	public void SetItemTag(GameCharacterID _ID)
	{
		m_CharacterID = _ID;
		// For any ID outside these four cases, m_CharacterID still changes but the previous sprite
		// stays.
		switch(_ID)
		{
			case GameCharacterID.Character_1:
				m_Image.sprite = m_HeadIcon_1;
				break;
			case GameCharacterID.Character_2:
				m_Image.sprite = m_HeadIcon_2;
				break;
			case GameCharacterID.Character_3:
				m_Image.sprite = m_HeadIcon_3;
				break;
			case GameCharacterID.Character_4:
				m_Image.sprite = m_HeadIcon_4;
				break;
		}
	}

	IEnumerator DelayShow()
	{
        m_Image.gameObject.SetActive(false);
		yield return new WaitForSeconds(2.0f);
        m_Image.gameObject.SetActive(true);
		GameMainController.SceneStaus = SceneStatus.Play;
	}

	public void ResetButton()
	{
		// Insert to bar
		ScrollView.Insert(gameObject);
		ScrollView.UpdateGrid(true);
	}
}
