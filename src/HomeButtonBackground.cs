/*
 * Bar button that lets the player drag a background choice into the home scene. Dropping it away
 * from the bar puts the button's background into the scene, and the button then shows the
 * background it replaced. Each swap adds to HomeGiftUsed in the game record and is reported as a
 * Gift_Used event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TabTale.Zenmenia;


public class HomeButtonBackground : CCScrollDragButton
{
	[Inject]
	public GameRecordStateModel m_record { get; set; }

	public HomeItemTag ItemTag;
	[SerializeField]
	UnityEngine.UI.Image m_Image;

	HomeControlBg mBgControl;

	public UnityEngine.UI.Image Sprite
	{
		get { return m_Image; }
	}

	public static HomeButtonBackground Create(HomeItemTag tag , Transform parent)
	{
		GameObject buttonObj = CCLoad.LoadGameObject("Home_Button_Bg" , parent , true);
		HomeButtonBackground button = buttonObj.GetComponent<HomeButtonBackground>();
		button.SetItemTag(tag);
		return button;
	}

	protected override void Start()
	{
		base.Start();
		mBgControl = FindObjectOfType<HomeControlBg>();
	}

	public override void OnStartDarg()
	{
		base.OnStartDarg();
		// While the drag runs, the scene is marked as in use. OnCCDragEnd sets it back to Play on
		// every path.
		GameMainController.SceneStaus = SceneStatus.Using;
	}

	protected override void OnCCDragEnd(PointerEventData eventData)
	{
		if(CurMoveType == m_DefaultDragType && !HomeDragBase.EnableToBar())
		{
			// This is read before SetBg, so the button receives the background being replaced
			// rather than the one just applied.
			HomeItemTag replacedTag = mBgControl.getCurTypeTag(ItemTag);
			mBgControl.SetBg(ItemTag);
			SetItemTag(replacedTag);
			
			m_record.HomeGiftUsed += 1;
			CCFlurry.Count("Gift_Used", "Count", m_record.HomeGiftUsed);
		}
		base.OnCCDragEnd(eventData);
		GameMainController.SceneStaus = SceneStatus.Play;
	}

	public void SetItemTag(HomeItemTag tag)
	{
		ItemTag = tag;
		if(Sprite == null)
		{
			Debug.LogError(name + ": UISprite is null");
		}
		
		string _iconName = HomeData.Instance.GetButtonName(ItemTag);
		m_Image.sprite = CCLoad.LoadSprite(_iconName);
		m_Image.SetNativeSize();
		gameObject.name = _iconName;
	}

}
