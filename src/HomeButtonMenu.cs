/*
 * Bar button for a placeable home item with a stack count. Starting a drag takes one from the
 * count and spawns the item in the world, along with a copy of this button under the scroll view's
 * drag root. Each frame the item follows the floor point under the pointer and the camera
 * edge-scrolls. On release the item is either placed and locked, with this button destroyed once
 * the count runs out, or discarded, with the copy animated back and the count restored.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TabTale.Zenmenia;

public class HomeButtonMenu : CCScrollDragButton 
{
	[Inject]
	public GameRecordStateModel m_record { get; set; }

	HomeItemInfo m_info;
	UnityEngine.Transform mGameObjectRootTrans;
	HomeDragBase mDragItem ;
	Collider mFloorCollider ;
	bool mInDrag = false;
	[SerializeField]
	GameObject m_ShowObj;
	[SerializeField]
	UnityEngine.UI.Image m_Icon;
	[SerializeField]
	UnityEngine.UI.Image m_TextBg;
	[SerializeField]
	UnityEngine.UI.Text m_Text;
	/// <summary>
	/// Items left in this stack. The field is not serialized, so a newly created button starts at 0
	/// until SetCount, AddCount or UpdateCount changes it.
	/// </summary>
	int m_count;
	[SerializeField]
	UnityEngine.UI.Image m_Color;
	Material m_Material;
	
	HomeControlCamera mCameraControl;

	/// <summary>
	/// The detached copy that follows the pointer during a drag, or a button that ResetButton is
	/// returning to this one.
	/// </summary>
	HomeButtonMenu m_MoveButton;
	public HomeButtonMenu MoveButton
	{
		get { return m_MoveButton; }
		set { m_MoveButton = value; }
	}

	public HomeItemInfo Info
	{
		get { return m_info; }
	}
	public GameObject Sprite
	{
		get { return m_Icon.gameObject; }
	}
	public UnityEngine.UI.Image Numbg
	{
		get { return m_TextBg; }
	}
	public UnityEngine.UI.Text Text
	{
		get { return m_Text; }
	}

	public bool ButtonInDrag
	{
		get { return mInDrag; }
	}

	public static HomeButtonMenu Create(HomeItemInfo info , Transform parent)
	{
		GameObject buttonObj = CCLoad.LoadGameObject("Home_Button_Item" , parent , true);
		HomeButtonMenu button = buttonObj.GetComponent<HomeButtonMenu>();
		button.InitItemData(info);
		return button;
	}

	public void SetEnableMove(bool enable)
	{
		m_EnableSetPos = enable;
	}

	protected override void Start()
	{
		base.Start();
		HomeControlBg bg = FindObjectOfType<HomeControlBg>();
		if(bg != null)
		{
			mFloorCollider = bg.BgCollider;
		}
		mCameraControl = FindObjectOfType<HomeControlCamera>();
	}

	private void Update()
	{
		UpdateCameraMove();
	}

	private Vector3 GetFloorPos()
	{
		return CCCollider.GetColliderPos(mFloorCollider , Input.mousePosition);
	}

	public override void OnStartDarg()
	{
		mDragItem = CreateDragItem();
		mDragItem.InitCollider();
		mDragItem.SetMoveState();
		
		mInDrag = true;
		// Taken at drag start so the number drops as soon as the item leaves the bar.
		// MoveBackMoveButton adds it back if the drop is cancelled.
		AddCount(-1);

		GameMainController.Guide.Hide();
		GameMainController.SceneStaus = SceneStatus.Using;
	}

	protected override void OnCCDragEnd(PointerEventData eventData)
	{
		if(mInDrag)
		{
			Vector3 pos = GetFloorPos();
			mDragItem.SetPosition(pos);
		}

		bool inMoveBack = false;
		if(mDragItem != null)
		{
			// Dropping over the bar, or onto a spot where the item collides, cancels the
			// placement.
			if(HomeDragBase.EnableToBar() || (mDragItem != null && mDragItem.IsInCollision()))
			{
				AutoBack = true;
				if(mDragItem != null)
				{
					mDragItem.DestorySelf();
				}
				inMoveBack = true;
			}
			else
			{
				mDragItem.PlayPutAnimation();
				mDragItem.SetLockState();
				// m_count was already lowered at drag start, so 0 here means the last item in the
				// stack was just placed.
				if (m_count <=0)
				{
					m_EnableSetPos = true;
					Destroy(gameObject);
				}
				m_record.HomeGiftUsed += 1;
				CCFlurry.Count("Gift_Used", "Count", m_record.HomeGiftUsed);
			}
			mDragItem = null;
		}
		
		mInDrag = false;
		mCameraControl.StopAutoMove();
		base.OnCCDragEnd(eventData);

		// In the cancelled case, AutoBack is true only for the duration of the base drag-end call.
		AutoBack = false;

		if(inMoveBack)
		{
			StartCoroutine(MoveBackMoveButton());
		}
		
		Resources.UnloadUnusedAssets();
		GameMainController.SceneStaus = SceneStatus.Play;
	}
	
	private HomeDragBase CreateDragItem()
	{
		mGameObjectRootTrans = GameObject.Find("GameObjectRoot").transform;
		HomeDragBase dragItem = HomeDragBase.Create(m_info , mGameObjectRootTrans , Vector3.zero);
		
		// for mouse drag
		m_MoveButton = HomeButtonMenu.Create(m_info , m_ScrollView.DragRoot.transform);
		m_MoveButton.SetCountEnable(false);
		dragItem.DragButton = m_MoveButton;

		CCPosition.SetLocal_Z(m_MoveButton.Sprite.transform , -1.0f);
		
		return dragItem;
	}

	public void InitItemData(HomeItemInfo info)
	{
		m_info = info;
		PlayInit();
	}
	
	public void PlayInit()
	{
		string _iconName = HomeData.Instance.GetButtonName(m_info);
		m_Icon.sprite = CCLoad.LoadSprite(_iconName);
		m_Icon.SetNativeSize();

		gameObject.name = _iconName;
	}
	
	public void ResetButton()
	{
		// Insert and count + 1
		HomeControlBar bar = HomeControlBar.Instance;
		HomeButtonMenu menu = bar.GetButton(Info);
		if(menu != null)
		{
			// If the bar's matching button is visible, that button animates this object onto
			// itself and adds one. Otherwise the count is added directly and the bar button is
			// moved into this button's place.
			if(bar.InScreen(menu.transform))
			{
				menu.MoveButton = this;
				StartCoroutine(menu.MoveBackMoveButton());
			}
			else
			{
				menu.AddCount(1);
				menu.transform.position = transform.position;
				menu.transform.parent = transform.parent;
				ScrollView.Insert(menu.gameObject);
				Destroy(gameObject);
				m_ScrollView.UpdateGrid(true);
			}
		}
		else
		{
			HomeButtonMenu newmenu = HomeButtonMenu.Create(m_info, ScrollView.GridGroup.transform);
			newmenu.SetEnableMove(false);
			newmenu.transform.position = transform.position;
			// A fresh button's count is 0, so this makes it 1.
			newmenu.AddCount(1);
			m_ScrollView.Insert(newmenu.gameObject);
			m_ScrollView.UpdateGrid(true);
			Destroy(gameObject);
		}
	}
	
	private void UpdateCameraMove()
	{
		if(mInDrag)
		{
			Vector3 _pos = GetFloorPos();
			mDragItem.SetPosition(_pos);

			if(mDragItem.gameObject.activeSelf)
			{
				// The camera edge-scrolls only while the drag item is active; when the item is
				// hidden, the camera stops.
				mCameraControl.SetAutoMove(Input.mousePosition.x);
			}
			else
			{
				mCameraControl.StopAutoMove();
			}
		}
	}

	public void SetCount(int count)
	{
		m_count = count;
		UpdateCountText();
	}

	public void AddCount(int count)
	{
		m_count += count;
		UpdateCountText();
	}

	void UpdateCountText()
	{
		m_Text.text = m_count.ToString();
		// Example: a count of 1 shows the icon without a number, 3 shows both, and 0 hides the
		// icon as well.
		bool enableCount = m_count > 1;
		SetCountEnable(enableCount);

		bool enableIcon = m_count > 0;
		m_Icon.gameObject.SetActive(enableIcon);
	}

	public void SetCountEnable(bool enable)
	{
		m_Text.gameObject.SetActive(enable);
		m_TextBg.gameObject.SetActive(enable);
	}

	public void UpdateCount()
	{
		HomeBarData data = HomeData.Instance.GetBarData(GameData.CurCharaterID);
		m_count = data.GetItemCount(m_info);
		// Only the text is set; the visibility of the number and the icon stays as it was.
		m_Text.text = m_count.ToString();
	}

	public void SetShowEnable(bool enable)
	{
		m_ShowObj.SetActive(enable);	
	}

	protected IEnumerator MoveBackMoveButton()
	{
		InMoveBack = true;
		// Touch stays off during the 0.3 second move. The copy is destroyed only after the wait,
		// so the tween finishes first.
		m_MainCtrl.SetTouchEnable(false);
		CCAction.Move(m_MoveButton.gameObject , transform.position , 0.3f , LeanTweenType.linear);
		yield return new WaitForSeconds(0.3f);
		Destroy(m_MoveButton.gameObject);
		AddCount(1);
		m_MainCtrl.SetTouchEnable(true);
		InMoveBack = false;
	}
}
