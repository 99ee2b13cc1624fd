/*
 * Shows a bubble above a followed transform that offers either a free play item or a
 * rewarded-video gift, and routes a tap on that bubble. Show clears the current prompt and calls
 * SetPromptScene, which uses GetRandomType's counter to pick one of the two kinds. A play item
 * takes its item and scene icon from HomeControlPlay, and a gift shows the gift icon and
 * initialises the RV control. OnItemClick either opens the hand with the item, or grants the gift,
 * plays the video or opens the mini store, and then stops the prompt. A first-time touch guide
 * stays until the first tap stores a record flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TabTale;
using TabTale.Zenmenia;
using TabTale.Publishing;
using UnityEngine;
using strange.extensions.mediation.impl;
public class HomePrompt : GameView
{
	private enum HomePromptType
	{
		PlayItem,
		RVGift
	}

	public GameObject m_PromptBubble;

	private GameSceneID m_SceneID;

	private CCButton m_Button;

	private Transform m_FollowTarget;

	/// <summary>
	/// UI-space offset added after the follow target's world position has been converted to a UI
	/// position.
	/// </summary>
	private Vector3 m_PromptOffset = new Vector3(200f, 300f, 0f);

	[SerializeField]
	private Dictionary<GameSceneID, GameObject> m_DictScene;

	[SerializeField]
	private GameObject m_Feed;

	[SerializeField]
	private GameObject m_HomePlay;

	[SerializeField]
	private GameObject m_Singroom;

	[SerializeField]
	private GameObject m_GiftIcon;

	[SerializeField]
	private HomeRvControl m_RVControl;

	private GameObject mCurShowObj;

	private Coroutine m_Coroutine;

	private HomeControlPlay m_HomeControlPlay;

	private HomePrompt.HomePromptType m_PromtType;

	private int m_RandomCount;

	private GameSceneID m_SeclectedSceneID;

	private GameItemID m_RandomItemID;

	private CCGuideManager m_guide;

	[Inject]
	public IRewardedAds rewardedAds
	{
		get;
		set;
	}

	[Inject]
	public GameMainController m_MainControl
	{
		get;
		set;
	}

	[Inject]
	public TabTale.Zenmenia.GameRecordStateModel m_record
	{
		get;
		set;
	}

	public static HomePrompt Create(Transform parent)
	{
		// Returns null if the prefab fails to load.
		GameObject promptObj = CCLoad.LoadGameObject("Home_prompt", parent, true);
		if (promptObj == null)
		{
			return null;
		}
		return promptObj.GetComponent<HomePrompt>();
	}

	protected override void Awake()
	{
		base.Awake();
		this.m_Button = base.GetComponentInChildren<CCButton>();
		this.m_Button.onClick = new Action<CCButton>(this.OnItemClick);
		// The serialized dictionary is rebuilt here, and its keys must cover every scene that
		// HomeControlPlay.GetSceneID can return, or the lookup in SetPromptScene throws
		// KeyNotFoundException.
		this.m_DictScene = new Dictionary<GameSceneID, GameObject>();
		this.m_DictScene.Add(GameSceneID.Feed, this.m_Feed);
		this.m_DictScene.Add(GameSceneID.HomePlay, this.m_HomePlay);
		this.m_DictScene.Add(GameSceneID.Singroom, this.m_Singroom);
		this.m_PromptBubble.SetActive(false);
		this.m_HomeControlPlay = (HomeControlPlay)UnityEngine.Object.FindObjectOfType(typeof(HomeControlPlay));
		// When a rewarded video finishes playing, the gift effect is shown.
		this.m_RVControl.onRvPlayed = new Action(this.ShowGift);
	}

	protected override void Start()
	{
		base.Start();
	}

	public void Stop()
	{
		this.HideSprite();
		// Guarded because no stored coroutine may exist when Stop is called.
		if (this.m_Coroutine != null)
		{
			base.StopCoroutine(this.m_Coroutine);
		}
		this.m_RVControl.SetReleasedState();
	}

	public void Show()
	{
		this.Stop();
		this.HideSprite();
		this.SetPromptScene();
	}

	private void SetPromptScene()
	{
		this.m_PromtType = this.GetRandomType();
		if (this.m_PromtType == HomePrompt.HomePromptType.PlayItem)
		{
			this.m_RandomItemID = this.m_HomeControlPlay.GetNextItem();
			this.m_SeclectedSceneID = this.m_HomeControlPlay.GetSceneID(this.m_RandomItemID);
			// The item's scene picks the icon; for example, Homeplay_Shouyinji maps to Singroom,
			// so m_Singroom is shown.
			this.mCurShowObj = this.m_DictScene[this.m_SeclectedSceneID];
			CCFlurry.Count("Room_Puppy_Want_Bubble_Free_Item_Impression", new object[0]);
		}
		else
		{
			this.mCurShowObj = this.m_GiftIcon;
			this.m_RVControl.Init();
		}
		this.mCurShowObj.SetActive(true);
		this.m_PromptBubble.SetActive(true);
		// The guide is created for each prompt until OnItemClick sets the flag.
		if (!this.m_record.GetBool("UB_HomePromptGuide"))
		{
			this.m_guide = CCGuideManager.Create(this.mCurShowObj.transform);
			this.m_guide.ShowTouch(this.mCurShowObj.transform.position);
		}
	}

	private GameSceneID GetRandomScene()
	{
		// Draws an index in 0..Count-1 and returns the key at that position in enumeration order;
		// Party is returned only if the loop finds no match.
		int randomIndex = UnityEngine.Random.Range(0, this.m_DictScene.Count);
		int index = 0;
		foreach (KeyValuePair<GameSceneID, GameObject> current in this.m_DictScene)
		{
			if (index == randomIndex)
			{
				return current.Key;
			}
			index++;
		}
		return GameSceneID.Party;
	}

	public void SetFollowTarget(Transform target)
	{
		this.m_FollowTarget = target;
	}

	protected void OnItemClick(CCButton button)
	{
		// For gifts, owning AllItems takes priority over a ready video, and the store opens only
		// when neither applies.
		if (this.m_PromtType == HomePrompt.HomePromptType.PlayItem)
		{
			this.m_HomeControlPlay.SetPlayItem(this.m_RandomItemID);
			this.m_HomeControlPlay.ShowHand();
			CCFlurry.Count("Room_Puppy_Want_Bubble_Free_Item_Click", new object[0]);
		}
		else if (this.m_MainControl.IsPurchased(GameProductID.AllItems))
		{
			HomeGiftEffect.ShowGift();
			CCFlurry.Count("Room_Puppy_Want_Bubble_Free_Item_Click", new object[0]);
		}
		else if (this.m_RVControl.IsRvReady)
		{
			this.m_RVControl.ShowRV();
			CCFlurry.Count("Room_Puppy_Want_Bubble_RVAvailable_Item_Click", new object[0]);
		}
		else
		{
			this.m_MainControl.ShowPopup("Panel_MiniStore");
			MiniStoreManager.MiniStoreType = StoreType.ItemMini;
			CCFlurry.Count("Room_Puppy_Want_Bubble_RVUnavailable_Item_Click", new object[0]);
		}
		// Runs after every branch, so the bubble hides and the RV control is released on any tap.
		this.Stop();
		HomeControlCamera homeControlCamera = (HomeControlCamera)UnityEngine.Object.FindObjectOfType(typeof(HomeControlCamera));
		if (homeControlCamera != null)
		{
			homeControlCamera.StopAutoMove();
		}
		if (!this.m_record.GetBool("UB_HomePromptGuide"))
		{
			// Hides the guide created in SetPromptScene and stores the flag, so the guide is not
			// created again.
			this.m_guide.Hide();
			this.m_record.SetData("UB_HomePromptGuide", true);
		}
	}

	private IEnumerator StartPrompt()
	{
		// Each cycle waits 2 s, shows a prompt for 8 s and then hides it, so one cycle lasts 10 s.
		while (true)
		{
			yield return new WaitForSeconds(2f);
			this.SetPromptScene();
			yield return new WaitForSeconds(8f);
			this.HideSprite();
			this.m_RVControl.SetReleasedState();
		}
	}

	private void Update()
	{
		// Without a target, the bubble stays where it was last placed.
		if (this.m_FollowTarget == null)
		{
			return;
		}
		this.m_PromptBubble.transform.position = CCTool.GetSceneToUIWorldPos(this.m_FollowTarget.position);
		CCPosition.AddLocal(this.m_PromptBubble.transform, this.m_PromptOffset);
	}

	private void HideSprite()
	{
		if (this.mCurShowObj != null)
		{
			this.mCurShowObj.SetActive(false);
		}
		this.m_PromptBubble.SetActive(false);
	}

	private HomePrompt.HomePromptType GetRandomType()
	{
		this.m_RandomCount++;
		// Example: calls 1, 2 and 3 give PlayItem; the 4th gives RVGift and resets the count to 0,
		// so every fourth prompt is a gift.
		if (this.m_RandomCount % 4 == 0)
		{
			this.m_RandomCount = 0;
			return HomePrompt.HomePromptType.RVGift;
		}
		return HomePrompt.HomePromptType.PlayItem;
	}

	public void ShowGift()
	{
		HomeGiftEffect.ShowGift();
	}
}
