/*
 * Runs the home scene, where the player arranges furniture items and their props on a floor. Tap
 * and drag gestures go in turn to the character, a guide, a draggable item found by raycast, or
 * camera panning. Dragged items are placed on the floor collider through a screen offset kept from
 * drag start. The layout, background tags and camera x for the current character are stored as
 * JSON under one record key. LoadHomeData runs in PlayStart; SaveHomeData runs in PlayEnd, which
 * also saves a screenshot outside play mode. A finished progress bar resets and shows a gift, and
 * closing the store popup reshows the prompt.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using System.IO;
using System.Collections.Generic;

using TabTale;
using TabTale.Zenmenia;
using LitJson;
using strange.extensions.signal.impl;


public class HomeSceneManager : CCSceneBase {
	HomeDragBase 				m_DragItem;
	HomeControlCamera 			m_CameraControl;
	HomeControlBg 				m_BgControl;
	HomeControlCharacter 		m_CharacterControl;
	CCScrollControl				m_ScrollView;
	Collider  					m_FloorCollider;
	Transform 					m_GragItemRoot;
	HomeControlBar 				m_BarControl;
	HomeControlGuide 			m_GuideControl;
	GameProcessBarManager  		m_ProcessBar;
	/// <summary>
	/// Only Character_1 is ever assigned. Its integer value, as text, keys this character's entry
	/// in the saved JSON.
	/// </summary>
	GameCharacterID				m_CharacterID = GameCharacterID.Character_1;
	HomePrompt 					m_ScenePrompt;

	[Inject]
	public TapGestureSignal 	tapGestureSignal { get; set; }

	[Inject]
	public DragGestureSignal 	dragGestureSignal { get; set; }

	[Inject]
	public GameRecordStateModel record { get; set; }

	protected override void AddListeners(){
		base.AddListeners();
		tapGestureSignal.AddListener(OnSceneTap);
		dragGestureSignal.AddListener(OnSceneDrag);
		m_OnPopCloseSignal.AddListener(UpdateStore);
	}
	protected override void RemoveListeners(){
		base.RemoveListeners();
		tapGestureSignal.RemoveListener(OnSceneTap);
		dragGestureSignal.RemoveListener(OnSceneDrag);
		m_OnPopCloseSignal.RemoveListener(UpdateStore);
	}

	/// <summary>
	/// Resolves the child controllers and the floor collider that GetFloorPos raycasts against.
	/// Without a HomeControlBg, m_FloorCollider stays unset.
	/// </summary>
	protected override void PlayInit(){
		base.PlayInit();
		m_GragItemRoot = GameObject.Find("GameObjectRoot").transform;
		m_CameraControl = GetComponentInChildren<HomeControlCamera>();
		m_BgControl = GetComponentInChildren<HomeControlBg>();
		m_ScrollView = GetComponentInChildren<CCScrollControl>();
		m_CharacterControl = GetComponentInChildren<HomeControlCharacter>();
		m_GuideControl = GetComponentInChildren<HomeControlGuide>();

		if(m_BgControl != null) {
			m_BgControl.UpdateBg();
			m_FloorCollider = m_BgControl.BgCollider;
		}

		m_ProcessBar = GetComponentInChildren<GameProcessBarManager>();
		m_ProcessBar.onFinish = OnProcessComplete; 
	}

	protected override void PlayStart(){
		base.PlayStart();
		m_CharacterID = GameCharacterID.Character_1;
		// Relies on m_GragItemRoot, m_ScrollView and m_BgControl from PlayInit, so PlayInit must
		// have run first.
		LoadHomeData();
		m_BarControl = GetComponentInChildren<HomeControlBar>();
		m_BarControl.InitBar();

		// Shadow Y-following is off while in the home scene; PlayEnd turns it back on.
		m_CharacterManager.MainCharacter.Shadow.followY = false;

		AddPrompt();

		// Outside test mode, every Scene_Test button is hidden, so the test branch in
		// OnButtonClick cannot be reached through them.
		if(!GameData.TestMode) {
			CCButton[] tButtons = transform.GetComponentsInChildren<CCButton>();
			foreach(var button in tButtons) {
				if(button.ButtonID == GameButtonID.Scene_Test)
					button.gameObject.SetActive(false);
			}
		}
	}

	public override void OnLoadingFinished()
	{
		base.OnLoadingFinished();
	}

	protected override void PlayEnd(){
		base.PlayEnd();

		// Data is saved before the screenshot. The screenshot is skipped while
		// HomeControlPlay.InPlay is set, and that flag is then cleared.
		SaveHomeData();
		if(!HomeControlPlay.InPlay) {
			SaveScreenShot();
		}
		m_CharacterManager.MainCharacter.Shadow.followY = true;

		if(HomeControlPlay.InPlay)
			HomeControlPlay.InPlay = false;
	}
	void Update(){
	}
	//----------------------------------  Event  -------------------------------//
	void OnSceneTap(TapGesture pTapGesture){
		// Each check can consume the tap, in this order: not playing, play mode, UI hit, the
		// character's own touch, then the guide. Only if none claims it does the topmost item
		// under the finger play its touch animation.
		if(GameMainController.SceneStaus != SceneStatus.Play)
			return;
		if(HomeControlPlay.InPlay)
			return;
		if(m_MainController.IsUGUITouched)
			return;
		if(m_CharacterManager.MainCharacter.PlayTouch())
			return;
		if(m_GuideControl != null && m_GuideControl.Touch())
			return;
		HomeDragBase tDragItem = GetDragItem(pTapGesture.Position);
		if(tDragItem != null) {
			tDragItem.PlayTouchAnimation();
		}

	}
	Vector3 Move_Offset;
	/// <summary>
	/// Stores the gap between the pointer and the item's screen position so the item doesn't snap
	/// under the pointer. For example, item at (400,300) and pointer at (420,310) give an offset of
	/// (20,10), which GetFloorPos subtracts on every move.
	/// </summary>
	void InitOffset(){
		Vector3 tPos = CCTool.GetSceneToScreenPos(m_DragItem.transform.position);
		tPos.z = 0;
		Move_Offset = Input.mousePosition - tPos;
	}
	
	bool InDragMove = false;
	bool InDragCamera = false;
	/// <summary>
	/// Started picks one target: the character if OnDragStart puts it into drag, else an item under
	/// the pointer, else the camera unless UI was touched. Updated and Finished act on whichever
	/// target was picked, checked in that same order.
	/// </summary>
	void OnSceneDrag(DragGesture pDragGesture){
		if(GameMainController.SceneStaus != SceneStatus.Play)
			return;
		if(HomeControlPlay.InPlay)
			return;
		switch(pDragGesture.Phase){
		case ContinuousGesturePhase.Started:
			if(!m_CharacterControl.InDrag) {
				m_CharacterControl.OnDragStart();
			}
			if(m_CharacterControl.InDrag)
				return;
			HomeDragBase tItem = GetDragItem(pDragGesture.Position);
			//item
			if(tItem != null) {
				m_DragItem = tItem;
				m_DragItem.SetMoveState();
				InitOffset();
				m_DragItem.DragOffset = Move_Offset;
			} else {
				if(m_MainController.IsUGUITouched)
					return;
				m_CameraControl.StopAutoMove();
				m_CameraControl.OnDragStart();
				InDragCamera = true;
			}
			break;
		case ContinuousGesturePhase.Updated:
			if(m_CharacterControl.InDrag) {
				m_CharacterControl.OnDragMove();
			} else if(m_DragItem != null) {
				// The item follows the floor point under the offset-adjusted pointer. While the
				// item is active, the camera auto-scrolls from the pointer's x.
				Vector3 tPos = GetFloorPos();
				Debug.Log(tPos);
				m_DragItem.SetPosition(tPos);
				InDragMove = true;
				if(m_DragItem.gameObject.activeSelf) {
					m_CameraControl.SetAutoMove(pDragGesture.Position.x);
				} else {
					m_CameraControl.StopAutoMove();
				}
			}
			else if(InDragCamera) {
				m_CameraControl.OnDragMove(pDragGesture);
			}
			break;
		case ContinuousGesturePhase.Finished:
			// Auto-scroll stops on every drag end, whichever target was dragged.
			m_CameraControl.StopAutoMove();

			if(m_CharacterControl.InDrag) {
				m_CharacterControl.OnDragEnd();
			} else {
				if(m_DragItem != null) {
					Vector3 tPos = GetFloorPos();
					m_DragItem.SetPosition(tPos);
					m_DragItem.OnDragEnd();
					// Clearing the item ends its drag, and the character may then move again.
					m_DragItem = null;
					InDragMove = false;

					m_CharacterControl.WaitToMove();
				} else if(InDragCamera) {
					m_CameraControl.OnDragEnd(pDragGesture);
					m_CharacterControl.WaitToMove();
				}
				InDragCamera = false;
			}

			break;

		}
		
	}

	/// <summary>
	/// Returns nothing when the touch is on the character. Among HomeDragBase hits it keeps the one
	/// with the largest world z; with hits at z 1 and z 3, the z 3 item wins. It then prefers a
	/// HomeDragProps under that item whose mesh collider is hit, so a prop on furniture is picked
	/// over the furniture.
	/// </summary>
	protected HomeDragBase GetDragItem(Vector3 position) {
		HomeDragBase tDragItem = null;

		if(m_CharacterControl.IsTouchCharacter())
			return tDragItem;

		List<RaycastHit> tHitList = CCCollider.GetHitList<HomeDragBase>(position);
		RaycastHit tResultHit = new RaycastHit();
		
		foreach(var hit in tHitList) {
			// A default RaycastHit has no collider, which marks that nothing has been chosen yet.
			if(tResultHit.collider == null ) {
				tResultHit = hit;
			}
			else if(tResultHit.transform.position.z < hit.transform.position.z) {
				tResultHit = hit;
			}
		}

		if(tResultHit.collider != null) {
			tDragItem = tResultHit.transform.GetComponent<HomeDragBase>();

			HomeDragProps tProps = GetTouchItem<HomeDragProps>(tDragItem.transform, position);
			if(tProps != null)
				tDragItem = tProps;
		}

		return tDragItem;
	}

	/// <summary>
	/// Returns the first T under root, in GetComponentsInChildren order (root included), whose
	/// MeshCollider is hit at the position, or null if none is.
	/// </summary>
	T GetTouchItem<T>(Transform root, Vector3 position) where T:HomeDragBase
	{
		T tResultItem = null;
		T[] tChildren = root.GetComponentsInChildren<T>();
		foreach(var item in tChildren) {
			RaycastHit tHit = CCCollider.GetColliderHit(item.MeshCollider, position);
			if(tHit.collider != null) {
				tResultItem = item;
				break;
			}
		}

		return tResultItem;
	}

	/// <summary>
	/// Screen y is clamped at 0, so a pointer below the screen still casts from the bottom edge.
	/// Only the floor collider is tested, up to 1000 units; a miss returns Vector3.zero.
	/// </summary>
	Vector3 GetFloorPos() {
		Vector3 tMousePos = Input.mousePosition - Move_Offset;
		if(tMousePos.y < 0)
			tMousePos.y = 0;
		Ray tRay = Camera.main.ScreenPointToRay(tMousePos);
		RaycastHit tHit;
		if(m_FloorCollider.Raycast(tRay, out tHit, 1000)) {
			Debug.Log(tHit.collider.gameObject.name);
			return tHit.point; 
		} else {
			return Vector3.zero;
		}
	}

	//----------------------------------  Save  -------------------------------//

	public string GetFilenName() {
		return "homescenedata.json";
	}

	/// <summary>
	/// Builds {name, position} from the item info and its LockPos. Null items and items tagged None
	/// give null, and every caller skips those.
	/// </summary>
	JsonData PackItemJson(HomeDragBase item) {
		if(item == null)
			return null;
		if(item.m_info.tag == HomeItemTag.None)
			return null;

		JsonData tItemJson = new JsonData();
		tItemJson["name"] = item.m_info.ToString();
		tItemJson["position"] = CCTool.Vector3ToString(item.LockPos);
		return tItemJson;
	}
	#region save methods
	/// <summary>
	/// Parses the stored JSON and replaces this character's items, background and camera entries,
	/// keeping other characters' entries, then writes the whole document back. Each active
	/// HomeDragItem is saved with its active, tagged props nested under "props". Props left in
	/// tPropList are saved at the top level of items.
	/// </summary>
	public void SaveHomeData() {
		string tDataText = record.GetString("HomeData_Scene");
		// JSON has no NaN literal, so any NaN text is turned into 0 before parsing.
		tDataText = tDataText.Replace("NaN", "0");
		if(tDataText.Contains("NaN"))
			return;
		JsonData tHomeSceneData = JsonMapper.ToObject(tDataText);

		JsonData tItemSceneJson = new JsonData();

		HomeDragProps[] tAllItems = m_GragItemRoot.GetComponentsInChildren<HomeDragProps>();
		// Starts with every prop under the root. Props packed inside an item are removed, so the
		// later loop saves only the rest.
		List<HomeDragProps> tPropList = new List<HomeDragProps>(tAllItems);

		HomeDragItem[] tStoreItems = m_GragItemRoot.GetComponentsInChildren<HomeDragItem>();
		foreach(var itemBase in tStoreItems) {
			if(!itemBase.gameObject.activeSelf)
				continue;

			JsonData tItemJson = new JsonData();
			HomeDragProps[] tProps = itemBase.GetComponentsInChildren<HomeDragProps>();
			foreach(var itemProps in tProps) {
				if(!itemProps.gameObject.activeSelf)
					continue;
				JsonData tPropJson = PackItemJson(itemProps);
				if(tPropJson == null)
					continue;
				tItemJson.Add(tPropJson);
				tPropList.Remove(itemProps);
			}

			// A JsonData with nothing added is not an array, so an empty list is stored as an
			// empty string rather than [].
			if(!tItemJson.IsArray)
				tItemJson = string.Empty;

			JsonData tItemBaseJson = PackItemJson(itemBase);
			if(tItemBaseJson == null)
				continue;

			tItemBaseJson["props"] = tItemJson;

			tItemSceneJson.Add(tItemBaseJson);
		}

		foreach(var itemProps in tPropList) {
			JsonData tItemJson = PackItemJson(itemProps);
			if(tItemJson == null)
				continue;

			tItemSceneJson.Add(tItemJson);
		}

		if(!tItemSceneJson.IsArray)
			tItemSceneJson = string.Empty;

		JsonData tCharacterJson;

		string tCharacterKey = ((int)m_CharacterID).ToString();

		if (CCTool.JSContainsKey( tHomeSceneData,tCharacterKey)) {
			tCharacterJson = tHomeSceneData[tCharacterKey];
		} else {
			tCharacterJson = new JsonData();
		}

		tCharacterJson["items"] = tItemSceneJson;

		JsonData tData = new JsonData();
		tData["wall"] = m_BgControl.CurWallTag.ToString();
		tData["floor"] = m_BgControl.CurFloorTag.ToString();
		tCharacterJson["background"] = tData;

		Vector3 tCameraPos = Camera.main.transform.position;
		JsonData tCameraJson = new JsonData();
		// Only the camera's x is kept, inside an object under the same "camera" name; LoadHomeData
		// reads it back from that shape.
		tCameraJson["camera"] = tCameraPos.x;
		
		tCharacterJson["camera"] = tCameraJson;

		tHomeSceneData[tCharacterKey] = tCharacterJson;
		record.SetData("HomeData_Scene", tHomeSceneData.ToJson());
	}

	/// <summary>
	/// Rewrites only the camera x in this character's entry, leaving items and background as
	/// stored. Does nothing when there is no main camera.
	/// </summary>
	void SaveCameraData() {
		if(Camera.main == null)
			return;
		string tCharacterKey = ((int)m_CharacterID).ToString();

		string tDataText = record.GetString("HomeData_Scene");
		tDataText = tDataText.Replace("NaN", "0");
		if(tDataText.Contains("NaN"))
			return;
		JsonData tHomeSceneData = JsonMapper.ToObject(tDataText);

		JsonData tCharacterJson;

		if (CCTool.JSContainsKey( tHomeSceneData,tCharacterKey)) {
			tCharacterJson = tHomeSceneData[tCharacterKey];
		} else {
			tCharacterJson = new JsonData();
		}

		Vector3 tCameraPos = Camera.main.transform.position;
		JsonData tCameraJson = new JsonData();
		tCameraJson["camera"] = tCameraPos.x;
		
		tCharacterJson["camera"] = tCameraJson;

		tHomeSceneData[tCharacterKey] = tCharacterJson;
		record.SetData("HomeData_Scene", tHomeSceneData.ToJson());
	}

	#endregion
	/// <summary>
	/// Rebuilds items with their nested props, the background and the camera x from this
	/// character's entry. Returns early when the entry is missing or is not an object. A missing
	/// background falls back to UpdateBg.
	/// </summary>
	void LoadHomeData() {
		string tDataText = record.GetString("HomeData_Scene");
		tDataText = tDataText.Replace("NaN", "0");
		if(tDataText.Contains("NaN"))
			return;
		JsonData tHomeSceneData = JsonMapper.ToObject(tDataText);

		string tCharacterKey = ((int)m_CharacterID).ToString();

		if (!CCTool.JSContainsKey( tHomeSceneData,tCharacterKey)) {
			return;
		}

		JsonData tCharacterJson = tHomeSceneData[tCharacterKey];

		if(!tCharacterJson.IsObject) {
			return;
		}

		if(CCTool.JSContainsKey( tCharacterJson,"items")) {
			JsonData tItemSceneJson = tCharacterJson["items"];
			if(tItemSceneJson.IsArray) {
				int tCount = tItemSceneJson.Count;
				
				for(int i = 0; i < tCount; i ++) {
					JsonData tItemJson= tItemSceneJson[i];
					
					// Top-level items are created under the scene's GameObjectRoot; their props
					// are created under the item.
					HomeDragBase tItemBase = LoadDragItem(tItemJson, m_GragItemRoot);
					
					if(CCTool.JSContainsKey( tItemJson,"props")) {
						JsonData tSubItemSceneJson = tItemJson["props"];
						LoadArrayItem(tSubItemSceneJson, tItemBase.transform);
					}
				}
			}
		}
		if(CCTool.JSContainsKey( tCharacterJson,"background")) {
			JsonData tBgSceneJson = tCharacterJson["background"];
			string strWall = tBgSceneJson["wall"].ToString();
			string strFloor = tBgSceneJson["floor"].ToString();
			// Enum.Parse throws if the stored name is not a HomeItemTag member.
			HomeItemTag tWall = (HomeItemTag)Enum.Parse(typeof(HomeItemTag), strWall);
			HomeItemTag tFloor = (HomeItemTag)Enum.Parse(typeof(HomeItemTag), strFloor);
			m_BgControl.SetBg(tWall);
			m_BgControl.SetBg(tFloor);
		}
		else {
			m_BgControl.UpdateBg();
		}

		if(CCTool.JSContainsKey( tCharacterJson,"camera")) {
			JsonData tCameraBgSceneJson = tCharacterJson["camera"];
			// The value is read back from its JSON text and parsed as a double, so both integer
			// and fractional numbers load. The camera and the character then move to that x.
			float tPosX = (float)Double.Parse(tCameraBgSceneJson["camera"].ToJson());
			CCPosition.Set_X(Camera.main.transform, tPosX);
			CCPosition.Set_X(m_CharacterManager.MainCharacter.transform, tPosX);
		}
	}

	/// <summary>
	/// Non-array data, including the empty string saved for no props, loads nothing.
	/// </summary>
	void LoadArrayItem(JsonData loadData, Transform parent) {
		if(!loadData.IsArray)
			return;
		int tCount = loadData.Count;
		for(int i = 0; i < tCount; i++) {
			JsonData tItemJson = loadData[i];
			HomeDragBase tItem = LoadDragItem(tItemJson, parent);
			tItem.transform.SetParent(parent);
		}
	}

	/// <summary>
	/// Recreates an item from its saved name and position text. Also creates its HomeButtonMenu
	/// under the scroll view's drag root, with count and show disabled, and links it as the item's
	/// DragButton.
	/// </summary>
	HomeDragBase LoadDragItem(JsonData jsonItem, Transform parent) {
		string strTag = jsonItem["name"].ToString();
		HomeItemInfo tItemInfo = new HomeItemInfo(strTag);
		string tPosStr = jsonItem["position"].ToString();
		Vector3 tLoadPos = CCTool.CreateVecotr3(tPosStr);

		HomeDragBase tItem = HomeDragBase.Create(tItemInfo, parent, tLoadPos);
		HomeButtonMenu tMenu = HomeButtonMenu.Create(tItemInfo, m_ScrollView.DragRoot.transform);
		tMenu.SetCountEnable(false);
		tMenu.SetShowEnable(false);
		tItem.DragButton = tMenu;

		return tItem;
	}
	HomeDragBase[] GetHomeBaseList() {
		return m_GragItemRoot.GetComponentsInChildren<HomeDragBase>();
	}

	/// <summary>
	/// Scene_Test adds a bar button in Color_1 for every sorted tag, then refreshes the bar.
	/// Scene_Check moves the camera to a fixed local position.
	/// </summary>
	protected override void OnButtonClick (CCButton button)
	{
		
		base.OnButtonClick(button);

		switch(button.ButtonID) {
			case GameButtonID.Scene_Test:
				HomeControlBar tBarControl = GetComponentInChildren<HomeControlBar>();
				List<HomeItemTag> tTagList = HomeData.Instance.GetSortList();
				foreach(var tag in tTagList) {
					tBarControl.InsertBarButton(tag, HomeColor.Color_1);
				}
				tBarControl.UpdateBar();
				break;
			
			case GameButtonID.Scene_Check:
				CCPosition.SetLocal_X(Camera.main.transform, 0);
				CCPosition.SetLocal_Y(Camera.main.transform, 1.04f);
				CCPosition.SetLocal_Z(Camera.main.transform, 7.48f);
				break;
		}
	}


	#region save home scene
	/// <summary>
	/// Stops the guide and drag animation, then moves the camera to a fixed framing (y 0.58, z 9.1,
	/// yaw -180, FOV 10). It hides the shadow, captures at half scale and saves to the home
	/// screenshot file. Afterwards the shadow and camera position are restored; rotation and field
	/// of view are not reset here.
	/// </summary>
	public void SaveScreenShot() {
		if(Camera.main == null)
			return;
		if(m_GuideControl != null)
			m_GuideControl.StopGuide();
			
		HomeDragAnimation.Instance.Stop();
		Vector3 tCurPos = Camera.main.transform.position;
		
		CCPosition.SetLocal_Y(Camera.main.transform, 0.58f);
		CCPosition.SetLocal_Z(Camera.main.transform, 9.1f);
		Camera.main.transform.localEulerAngles = new Vector3(0, -180, 0);
		Camera.main.fieldOfView = 10;
		m_CharacterManager.MainCharacter.Shadow.gameObject.SetActive(false);
		Texture2D tTex2D = CCLoad.GetScreenShot(0.5f);
		string tFileName = HomeData.GetHomeScreenShotFileName();
		CCLoad.SaveTexture(tFileName, tTex2D);
		m_CharacterManager.MainCharacter.Shadow.gameObject.SetActive(true);
		Camera.main.transform.position = tCurPos;
	}
	#endregion

	void AddPrompt() {
		// The prompt lives on the UI canvas but follows the main character.
		m_ScenePrompt = HomePrompt.Create(GameMainController.Canvas_UI.transform);
		m_ScenePrompt.SetFollowTarget(m_CharacterManager.MainCharacter.transform);
		m_ScenePrompt.Show();
	}

	void OnProcessComplete() {
		m_ProcessBar.InitState();
		HomeGiftEffect.ShowGift();
	}

	/// <summary>
	/// Runs on every popup close; only the "store" key reshows the prompt.
	/// </summary>
	void UpdateStore(string key) {
		if(key == "store")
			m_ScenePrompt.Show();
	}
}
