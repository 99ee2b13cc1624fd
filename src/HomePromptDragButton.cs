/*
 * Acts as the drag source inside the hand panel for the chosen play item; dropping the item on the
 * main character plays that item's interaction. SetItemID, called through HomeControlPlay, stores
 * the item and swaps the visible icon. Pressing shows a guide finger toward the character's body.
 * While dragging, OnCCDragMove checks for a touch on the character; on the first hit it hides the
 * icon, retracts the hand and starts PlayAnimation. PlayAnimation sets the scene status to Using,
 * plays either the radio dance or a loaded item together with a character animation, and fills the
 * process bar. It then sets Complete, ends the drag and calls HomeControlPlay.HideHand.
 */
using System;
using System.Collections;
using TabTale;
using TabTale.Zenmenia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
public class HomePromptDragButton : CCDragButton, IGameItem
{
	private Image mDragImage;

	[SerializeField]
	private GameItemID m_ItemID;

	/// <summary>
	/// True from the first touch on the character until PlayAnimation finishes, which blocks repeat
	/// triggers from later drag moves.
	/// </summary>
	protected bool IsPlaying;

	/// <summary>
	/// Pointer data from the move that hit the character, used again to end the drag once the
	/// animation has finished.
	/// </summary>
	protected PointerEventData endPointerData;

	/// <summary>
	/// Captured on press and restored in MoveBackFinish.
	/// </summary>
	protected Vector3 OriginLocalPos;

	[SerializeField]
	private GameObject m_HomePlay_Shoes;

	[SerializeField]
	private GameObject m_HomePlay_paper;

	[SerializeField]
	private GameObject m_Feed_Xiangchang;

	[SerializeField]
	private GameObject m_Feed_Bingjingling;

	[SerializeField]
	private GameObject m_Homeplay_Dance;

	private GameObject m_SelectedObj;

	private GameProcessBarManager processBar;

	public GameItemID ItemID
	{
		get
		{
			return this.m_ItemID;
		}
	}

	public Transform ItemTrans
	{
		get
		{
			return base.transform;
		}
	}

	[Inject]
	public CCCharacterManager m_CharacterManager
	{
		get;
		set;
	}

	[Inject]
	public ProcessBarAddSignal m_StarAddSignal
	{
		get;
		set;
	}

	[Inject]
	public TabTale.Zenmenia.GameData m_GameData
	{
		get;
		set;
	}

	/// <summary>
	/// Exposes the base drag state, which HomeControlPlay uses to ignore clicks during a drag.
	/// </summary>
	public bool InDragMove
	{
		get
		{
			return base.InDrag;
		}
	}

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
		this.mDragImage = base.GetComponent<Image>();
		this.processBar = (GameProcessBarManager)UnityEngine.Object.FindObjectOfType(typeof(GameProcessBarManager));
		this.processBar.IgnoreGameState = true;
	}

	protected override void OnButtonPress(bool press)
	{
		base.OnButtonPress(press);
		if (press)
		{
			this.OriginLocalPos = base.transform.localPosition;
			Vector3 bodyMiddlePos = this.m_CharacterManager.MainCharacter.Bone.BodyMiddlePos;
			// The finger points from the button to the middle of the character's body.
			GameMainController.Guide.ShowFinger(base.transform.position, bodyMiddlePos);
			return;
		}
		// A release without a drag hides the finger here; during a drag, OnCCDragEnd hides it
		// instead.
		if (!base.InDrag)
		{
			GameMainController.Guide.Hide();
		}
	}

	protected override void OnCCDragStart(PointerEventData eventData)
	{
		base.OnCCDragStart(eventData);
		this.m_MainCtrl.SetTouchEnable(true);
	}

	protected override void OnCCDragMove(PointerEventData eventData)
	{
		if (this.IsPlaying)
		{
			return;
		}
		if (!base.InDrag)
		{
			return;
		}
		base.OnCCDragMove(eventData);
		// Checked on every move, but IsPlaying makes only the first hit start the animation.
		if (this.m_CharacterManager.MainCharacter.IsTouch())
		{
			this.IsPlaying = true;
			this.mDragImage.enabled = false;
			// Requires SetItemID to have run with a listed item; otherwise m_SelectedObj is null
			// here.
			this.m_SelectedObj.SetActive(false);
			base.StartCoroutine(this.PlayAnimation());
			this.endPointerData = eventData;
			GameMainController.Guide.Hide();
			// Found through the parent hierarchy because the button sits under the HomeControlPlay
			// object.
			HomeControlPlay controlPlay = base.GetComponentInParent<HomeControlPlay>();
			base.StartCoroutine(controlPlay.MoveBackHand());
		}
	}

	protected override void OnCCDragEnd(PointerEventData eventData)
	{
		base.OnCCDragEnd(eventData);
		GameMainController.Guide.Hide();
	}

	public override void StopDrag()
	{
		base.StopDrag();
	}

	private IEnumerator PlayAnimation()
	{
		GameMainController.SceneStaus = SceneStatus.Using;
		if (this.m_ItemID == GameItemID.Homeplay_Shouyinji)
		{
			yield return base.StartCoroutine(this.PlayRadio());
		}
		else
		{
			CCButtonAniData aniData = this.GetAnimData();
			GameObject itemObj = CCLoad.LoadGameObject(aniData.itemName, Vector3.zero);
			itemObj.transform.position = this.m_CharacterManager.MainCharacter.transform.position;
			this.AddShadow(itemObj);
			this.m_CharacterManager.MainCharacter.Animation.PlayAnimation(aniData.charactor_data);
			if (this.m_ItemID == GameItemID.Feed_006)
			{
				// Feed_006 uses fixed timings: the bar fills over 5.43333 s, the item's animation
				// stops at 5.2 s, and the item then slides to x -1.5 over 0.4333 s before being
				// destroyed.
				base.StartCoroutine(this.PlayProcessBar(5.43333f));
				yield return new WaitForSeconds(5.2f);
				itemObj.GetComponent<Animation>().Stop();
				CCAction.MoveX(itemObj, -1.5f, 0.4333f, LeanTweenType.linear);
				yield return new WaitForSeconds(0.4333f);
				if (itemObj != null)
				{
					UnityEngine.Object.Destroy(itemObj);
				}
			}
			else
			{
				Animation ani = itemObj.GetComponent<Animation>();
				// The item's lifetime comes from its own clip and the wait comes from the
				// character's clip, so the item is destroyed on its own timer through
				// DelayDestory.
				float itemTime = ani.clip.length;
				float time = CCTool.GetAnimLength(this.m_CharacterManager.MainCharacter.gameObject, aniData.charactor_data.AnimName);
				base.StartCoroutine(this.PlayProcessBar(time));
				base.StartCoroutine(this.DelayDestory(itemObj, itemTime));
				yield return new WaitForSeconds(time);
			}
		}
		GameMainController.SceneStaus = SceneStatus.Complete;
		this.IsPlaying = false;
		// Ends the drag with the pointer data saved when the item touched the character, because
		// this runs outside any pointer event.
		this.OnCCDragEnd(this.endPointerData);
		HomeControlPlay controlPlay = (HomeControlPlay)UnityEngine.Object.FindObjectOfType(typeof(HomeControlPlay));
		controlPlay.HideHand();
		yield break;
	}

	private IEnumerator DelayDestory(GameObject obj, float time)
	{
		yield return new WaitForSeconds(time);
		// Checks whether the object has already been destroyed before destroying it.
		if (obj != null)
		{
			UnityEngine.Object.Destroy(obj);
		}
		yield break;
	}

	private void AddShadow(GameObject itemObj)
	{
		// Only items whose prefab carries HomeShadowTag get a shadow.
		HomeShadowTag shadowTag = itemObj.GetComponent<HomeShadowTag>();
		if (shadowTag != null)
		{
			GameShadow gameShadow = GameShadow.Create(itemObj.transform, itemObj.transform.parent);
			gameShadow.OffsetY = 0.002f;
			gameShadow.followY = false;
			gameShadow.SetFollowRootTrans(shadowTag.ShadowBone.transform);
			// Sizes the shadow from the skinned mesh's bounds when one exists, and from the plain
			// mesh renderer's bounds otherwise.
			if (shadowTag.m_SkinnedMeshRender != null)
			{
				gameShadow.InitSize(shadowTag.m_SkinnedMeshRender.bounds);
			}
			else
			{
				gameShadow.InitSize(shadowTag.MeshRender.bounds);
			}
			if (this.ItemID == GameItemID.Homeplay_Xiezi)
			{
				gameShadow.ResetRootOffset();
				gameShadow.transform.localScale = new Vector3(2f, 2f, 6f);
			}
			if (this.ItemID == GameItemID.Feed_006)
			{
				gameShadow.OffsetY = 0f;
			}
		}
	}

	private IEnumerator PlayRadio()
	{
		CCAnimationData[] animationArray = new CCAnimationData[]
		{
			this.m_GameData.CA_Party_Dance_02,
			this.m_GameData.CA_Party_Dance_03,
			this.m_GameData.CA_Party_Dance_04
		};
		// The integer Range excludes its maximum, so this picks index 0, 1 or 2, one of three
		// dances.
		int index = UnityEngine.Random.Range(0, animationArray.Length);
		CCAnimationData ani = animationArray[index];
		this.m_CharacterManager.MainCharacter.Animation.PlayAnimation(ani);
		// Party music plays for the whole dance, and afterwards the current scene's music is
		// restored.
		CCSound.PlayBgMusic(GameAudioType.Party_BgMusic_02);
		float time = CCTool.GetAnimLength(this.m_CharacterManager.MainCharacter.gameObject, ani.AnimName);
		base.StartCoroutine(this.PlayRadioItem(time));
		base.StartCoroutine(this.PlayProcessBar(time));
		yield return new WaitForSeconds(time);
		CCSound.PlayBgMusic(this.m_GameData.CurSceneID);
		yield break;
	}

	private IEnumerator PlayRadioItem(float time)
	{
		GameObject itemObj = CCLoad.LoadGameObject("homeplay@shouyinji", Vector3.zero);
		itemObj.transform.position = this.m_CharacterManager.MainCharacter.transform.position;
		this.AddShadow(itemObj);
		Animation animation = itemObj.GetComponent<Animation>();
		animation.Play("in");
		float intime = CCTool.GetAnimLength(itemObj, "in");
		yield return new WaitForSeconds(intime);
		animation.wrapMode = WrapMode.Loop;
		animation.Play("play");
		float endtime = CCTool.GetAnimLength(itemObj, "out");
		// The loop runs for the total time minus the in and out clips; for example, with 6 s
		// total, a 1 s in clip and a 0.8 s out clip, it loops for 4.2 s.
		yield return new WaitForSeconds(time - intime - endtime);
		animation.wrapMode = WrapMode.Once;
		animation.Play("out");
		yield return new WaitForSeconds(endtime);
		UnityEngine.Object.Destroy(itemObj);
		yield break;
	}

	private IEnumerator PlayProcessBar(float time)
	{
		float start = 0f;
		while (true)
		{
			start += Time.deltaTime;
			if (start > time)
			{
				start = time;
			}
			// Example: with time 2 and start 0.5 the value is 25. The value is truncated, so 1.999
			// s gives 99, and only the clamp to time yields exactly 100 to end the loop.
			int value = (int)(start / time * 100f);
			this.processBar.SetValue(value);
			if (value == 100)
			{
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		yield break;
	}

	public override void MoveBackFinish()
	{
		base.MoveBackFinish();
		base.transform.localPosition = this.OriginLocalPos;
		this.mDragImage.enabled = true;
	}

	private CCButtonAniData GetAnimData()
	{
		return this.m_GameData.GetButtonAniData(this.ItemID);
	}

	private void AddStar(GameItemID pID)
	{
		GameProcessBarManager processBarManager = (GameProcessBarManager)UnityEngine.Object.FindObjectOfType(typeof(GameProcessBarManager));
		processBarManager.SetValue(100);
	}

	public void SetItemID(GameItemID ID)
	{
		this.m_ItemID = ID;
		// The old icon is hidden first. For an ID not in the switch, m_SelectedObj keeps the old
		// object, and that object is shown again below.
		if (this.m_SelectedObj != null)
		{
			this.m_SelectedObj.SetActive(false);
		}
		switch (ID)
		{
		case GameItemID.Feed_003:
			this.m_SelectedObj = this.m_Feed_Bingjingling;
			break;
		case GameItemID.Feed_006:
			this.m_SelectedObj = this.m_Feed_Xiangchang;
			break;
		case GameItemID.Homeplay_Shouyinji:
			this.m_SelectedObj = this.m_Homeplay_Dance;
			break;
		case GameItemID.Homeplay_Xiezi:
			this.m_SelectedObj = this.m_HomePlay_Shoes;
			break;
		case GameItemID.Homeplay_Baozhi:
			this.m_SelectedObj = this.m_HomePlay_paper;
			break;
		}
		if (this.m_SelectedObj != null)
		{
			this.m_SelectedObj.SetActive(true);
		}
	}
}
