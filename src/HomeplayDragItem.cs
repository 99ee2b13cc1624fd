/*
 * Drives the homeplay scene's character animation and its draggable item buttons.
 * HomeplayAnimationData returns a random pose clip, then two or three random standby clips, and
 * repeats. HomeplayDragItem, once dragged onto the main character, hides its icon, spawns the item
 * model, plays the paired character clip with item-specific shadow, sound, particle and TV
 * handling, then adds star progress, plays a smile and finishes the drag. The scene status is
 * Using for the whole sequence, and locked items open the reward-video offer instead of dragging.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TabTale.Zenmenia;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HomeplayAnimationData : ISceneAnimationData {

	List<CCAnimationData> m_basicData;
	List<CCAnimationData> m_PoseData;

	public HomeplayAnimationData()
	{
		Init();
	}

	private void Init()
	{

		GameData tGameData = GameData.Instance;

		m_basicData = new List<CCAnimationData>()
		{
			tGameData.CA_Basic_Standby_01,
			tGameData.CA_Basic_Standby_02
		};

		m_PoseData = new List<CCAnimationData>()
		{
			tGameData.CA_Homeplay_Pose_01,
			tGameData.CA_Homeplay_Pose_02
		};

	}

	/// <summary>
	/// Standby clips still to play before the next pose; it starts at zero, so the first call
	/// returns a pose.
	/// </summary>
	private int random_count;

	/// <summary>
	/// Random.Range with ints excludes the maximum, so the counter becomes 2 or 3. With 2, the next
	/// two calls return standby clips (2 to 1, 1 to 0) and the third returns a pose.
	/// </summary>
	public CCAnimationData GetNextAnimData()
	{
		if(random_count <= 0)
		{
			random_count = UnityEngine.Random.Range(2,4);
			int tIndex = UnityEngine.Random.Range(0,m_PoseData.Count);
			return m_PoseData[tIndex];
		}
		else
		{
			random_count--;
			int tIndex = UnityEngine.Random.Range(0,m_basicData.Count);
			return m_basicData[tIndex];
		}

	}

	/// <summary>
	/// The touched part is not used; every touch gives the head-hit clip.
	/// </summary>
	public CCAnimationData GetTouchData(CharacterPart part)
	{
		return GameData.Instance.CA_Hit_Head;
	}

}

public class HomeplayDragItem : CCScrollDragButton, IGameItem {

	[Inject]
	public CCCharacterManager m_CharacterManager{get;set;}
	[Inject]
	public ProcessBarAddSignal m_StarAddSignal{get;set;}
	[Inject]
	public PlayMediaSignal playMediaSignal{get;set;}
	[Inject]
	public GameData m_GameData{get;set;}

	/// <summary>
	/// Hidden while the item's animation plays and shown again in MoveBackFinish.
	/// </summary>
	private Image mDragImage;

	[SerializeField]
	private GameItemID m_ItemID;
	[SerializeField]
	private float m_ShadowY = 0.002f;

	public GameItemID ItemID 
	{
		get
		{
			return m_ItemID;
		}
	}

	public Transform ItemTrans 
	{
		get
		{
			return transform;
		}
	}


	protected CCCharacterAnimation mAnimCtrl;
	/// <summary>
	/// Set while PlayAnimation runs; drag move and drag end return early while it is set.
	/// </summary>
	protected bool IsPlaying;
	/// <summary>
	/// Kept from the drag move that started the animation so PlayAnimation can end the drag with
	/// it.
	/// </summary>
	protected PointerEventData endPointerData;
	/// <summary>
	/// Taken on press and restored in MoveBackFinish.
	/// </summary>
	protected Vector3 OriginLocalPos;
	private ButtonStateControl m_StateControl;
	protected override void AddListeners()
	{
		base.AddListeners();
	}
	
	protected override void RemoveListeners()
	{
		base.RemoveListeners();
	}

	private bool GetDragEnable()
	{
		return GameMainController.SceneStaus == SceneStatus.Play;
	}

	protected override void Start()
	{
		base.Start();
		mAnimCtrl = m_CharacterManager.MainCharacter.Animation;
		mDragImage = GetComponent<Image>();
		// Loaded under the parent; its IsLocked gates press, click and drag.
		m_StateControl = CCLoad.Load<ButtonStateControl>("ItemButtonState",transform.parent);
		m_StateControl.Init(ItemType.GameItemID,m_ItemID);
	}

	protected override void OnButtonPress(bool press)
	{
		base.OnButtonPress(press);
		if(m_StateControl.IsLocked)
		{
			return;
		}
		if (press) {
			OriginLocalPos = transform.localPosition;
			// Shows the guide finger from the item to the middle of the character's body; a
			// release without a drag hides it.
			GameMainController.Guide.ShowFinger(transform.position,m_CharacterManager.MainCharacter.Bone.BodyMiddlePos);
		} else {
			if(!InDrag)
			{
				GameMainController.Guide.Hide();
			}
		}
	}

	protected override void OnButtonClick ()
	{
		if(m_StateControl.IsLocked)
		{
			m_StateControl.ShowRV();
			return;
		}
		base.OnButtonClick ();
	}

	protected override void OnCCDragStart (PointerEventData eventData)
	{
		if(m_StateControl.IsLocked)
		{
			m_StateControl.ShowRV();
			return;
		}
		base.OnCCDragStart (eventData);
		m_MainCtrl.SetTouchEnable(true);
	}

	protected override void OnCCDragMove (PointerEventData eventData)
	{
		if(IsPlaying)
		{
			return;
		}
		if (!InDrag) {
			return;
		}
		base.OnCCDragMove (eventData);
		// Reaching the character starts the animation once; IsPlaying blocks further moves until
		// it ends.
		if(m_CharacterManager.MainCharacter.IsTouch())
		{
			IsPlaying = true;
			mDragImage.enabled = false;
			StartCoroutine(PlayAnimation());
			endPointerData = eventData;
			GameMainController.Guide.Hide();
		}


	}

	protected override void OnCCDragEnd (PointerEventData eventData)
	{
		if (!InDrag) {
			return;
		}

		// PlayAnimation calls this itself after clearing IsPlaying, which is when the drag really
		// ends.
		if(IsPlaying)
		{
			return;
		}


		base.OnCCDragEnd (eventData);

		GameMainController.Guide.Hide();
	}

	public override void StopDrag ()
	{
		base.StopDrag ();
		
	}

	/// <summary>
	/// Runs the item's use sequence; every item except Juanzhi plays a single character clip and
	/// waits its length.
	/// </summary>
	IEnumerator PlayAnimation()
	{
		GameMainController.SceneStaus = SceneStatus.Using;
		CCButtonAniData aniData = GetAnimData();
		GameObject m_ItemObject = CCLoad.LoadGameObject(aniData.itemName,Vector3.zero);

		if(ItemID != GameItemID.Homeplay_Juanzhi)
		{
			mAnimCtrl.PlayAnimation(aniData.charactor_data);
		}

		HomeShadowTag shadowbone = m_ItemObject.GetComponent<HomeShadowTag>();

		GameShadow tShadow = null;

		// The wait is taken from the character clip's length, not the item model's.
		float tAnimTime = CCTool.GetAnimLength(m_CharacterManager.MainCharacter.gameObject,aniData.charactor_data.AnimName);

		// Shadow creation and all the item-specific handling below happen only when the spawned
		// model carries HomeShadowTag.
		if(shadowbone != null)
		{
			tShadow = GameShadow.Create(m_ItemObject.transform,m_ItemObject.transform.parent);
			tShadow.OffsetY = m_ShadowY;
			tShadow.followY = false;
			tShadow.SetFollowRootTrans(shadowbone.ShadowBone.transform);
			if(shadowbone.m_SkinnedMeshRender != null)
			{
				tShadow.InitSize(shadowbone.m_SkinnedMeshRender.bounds);
			}
			else
			{
				tShadow.InitSize(shadowbone.MeshRender.bounds);
			}

			if(ItemID == GameItemID.Homeplay_Penhu)
			{
				tShadow.ResetRootOffset();
				tShadow.transform.localScale = new Vector3(2,1,2);
				GameObject tGo = GameObject.FindWithTag("Head_Bone");

				if(tGo != null)
				{
					CCLoad.LoadGameObject("particle_play_shakehead",tGo.transform,new Vector3(-0.091f,-0.011f,-0.005f));
				}

			}
			else if(ItemID == GameItemID.Homeplay_TV_01 
				|| ItemID == GameItemID.Homeplay_TV_02
				|| ItemID == GameItemID.Homeplay_TV)
			{
				tShadow.ResetRootOffset();
				tShadow.transform.localScale = new Vector3(2f,2f,2f);
				if(ItemID == GameItemID.Homeplay_TV)
				{
					// TV media starts partway through the animation and is stopped after it.
					StartCoroutine(DelayPlayTv(tAnimTime));
				}
			}
			else if(ItemID == GameItemID.Homeplay_Xiezi)
			{
				tShadow.ResetRootOffset();
				tShadow.transform.localScale = new Vector3(2f,2f,6f);
			}
			else if(ItemID == GameItemID.Homeplay_Phone
				||ItemID == GameItemID.Homeplay_Phone_01
				|| ItemID == GameItemID.Homeplay_Phone_02)
			{
				tShadow.ResetRootOffset();
				tShadow.SetFollowRotateTrans(null);
				tShadow.transform.localScale = new Vector3(2,2,4);

			}
			else if(ItemID == GameItemID.Homeplay_Juanzhi)
			{
				tShadow.transform.localScale = new Vector3(2,1,2);
				// Auto switching is off so the start, loop and end clips follow each other without
				// idle clips between them.
				mAnimCtrl.SetAutoSwithEnable(false);
				CCSound.Play("2.21");
				yield return StartCoroutine(mAnimCtrl.StartPlay(m_MainCtrl.gameData.CA_Homeplay_Juanzhi_Start));
				CCLoad.LoadGameObject("particle_frog_01",new Vector3(0,0.3f,0.81f));

				tShadow.gameObject.SetActive(false);
				m_CharacterManager.MainCharacter.Shadow.gameObject.SetActive(false);

				yield return StartCoroutine(mAnimCtrl.StartPlay(m_MainCtrl.gameData.CA_Homeplay_Juanzhi_Loop));
				yield return StartCoroutine(mAnimCtrl.StartPlay(m_MainCtrl.gameData.CA_Homeplay_Juanzhi_Loop));
				yield return StartCoroutine(mAnimCtrl.StartPlay(m_MainCtrl.gameData.CA_Homeplay_Juanzhi_Loop));

				// Not awaited, so the character's shadow returns 0.2 s into the end clip.
				StartCoroutine(ShowCharacterShadow());

				yield return StartCoroutine(mAnimCtrl.StartPlay(m_MainCtrl.gameData.CA_Homeplay_Juanzhi_End));
				mAnimCtrl.SetAutoSwithEnable(true);


			}
			else if(ItemID == GameItemID.Homeplay_Shouyinji)
			{
				m_ItemObject.transform.localPosition = new Vector3(0,-0.02f,0);
				CCSound.PlayBgMusic(GameAudioType.Party_BgMusic_02);
			}
		}

		// Juanzhi has already waited through its own clips.
		if(ItemID != GameItemID.Homeplay_Juanzhi)
		{
			yield return new WaitForSeconds(tAnimTime);
		}

		if(IsPlayTV)
		{
			playMediaSignal.Dispatch(false);
		    IsPlayTV = false;
		}

		if(ItemID == GameItemID.Homeplay_Shouyinji)
		{
			// Restores the current scene's music after the Shouyinji track.
			CCSound.PlayBgMusic(m_GameData.CurSceneID);
		}
		if(tShadow != null)
		{
			Destroy(tShadow.gameObject);
		}
		if(m_ItemObject != null)
		{
			Destroy(m_ItemObject);
		}
		IsPlaying = false;
		AddStar(m_ItemID);
		mAnimCtrl.PlayAnimation(m_GameData.CA_Homeplay_Smile);
		// Called after IsPlaying is cleared so it does not return early.
		OnCCDragEnd(endPointerData);

		GameMainController.SceneStaus = SceneStatus.Play;
	}

	IEnumerator DelayPlayTv(float tTime)
	{
		// Waits 60/255 of the clip length; a 5.1 s clip starts the media after 1.2 s.
		yield return new WaitForSeconds(tTime * 60f/255f);
		IsPlayTV = true;
		playMediaSignal.Dispatch(true);
	}

	IEnumerator ShowCharacterShadow()
	{
		yield return new WaitForSeconds(0.2f);
		m_CharacterManager.MainCharacter.Shadow.gameObject.SetActive(true);
	}

	public override void MoveBackFinish ()
	{
		base.MoveBackFinish();
		transform.localPosition = OriginLocalPos;
		mDragImage.enabled = true;
	}

	/// <summary>
	/// Starts as Null, so the first phone use picks a variant at random.
	/// </summary>
	GameItemID mLastPhoneAnim;

	/// <summary>
	/// Homeplay_TV picks one of two variants at random each time; Homeplay_Phone picks at random
	/// once, then alternates, for example 02, 01, 02. Other items use their own id.
	/// </summary>
	CCButtonAniData GetAnimData()
	{
		GameItemID tID = ItemID;
		if(tID == GameItemID.Homeplay_TV)
		{
			tID = CCTool.RandomBool ? GameItemID.Homeplay_TV_01 : GameItemID.Homeplay_TV_02;
		}
		else if(tID == GameItemID.Homeplay_Phone)
		{
			if(mLastPhoneAnim == GameItemID.Null)
			{
				tID = CCTool.RandomBool ? GameItemID.Homeplay_Phone_01 : GameItemID.Homeplay_Phone_02;
				mLastPhoneAnim = tID;
			}
			else
			{
				tID = (mLastPhoneAnim == GameItemID.Homeplay_Phone_01 ? GameItemID.Homeplay_Phone_02 : GameItemID.Homeplay_Phone_01);
				mLastPhoneAnim = tID;
			}

		}
		return m_GameData.GetButtonAniData(tID);
	}

	bool IsPlayTV;
	void AddStar(GameItemID pID)
	{
		// Sends the current scene's released star value to the progress bar.
		m_StarAddSignal.Dispatch(
			m_MainCtrl.gameData.GetSceneStar(TabTale.Zenmenia.GameData.Instance.CurSceneID,SceneStarState.Released));
	}
}
