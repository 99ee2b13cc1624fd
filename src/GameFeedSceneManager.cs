/*
 * Runs a feeding scene. On play start it pins the main character's shadow to its main bone,
 * installs feed animation data and hooks the progress bar, so that finishing the bar plays a win
 * sequence and then creates the gift itself. Scene taps reach the character only while playing and
 * when no UI was touched. Two grid buttons slide a UI grid between two fixed heights while touch
 * is briefly blocked. A prompt manager on the same object is handed the feed items flagged
 * checkLikeEat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameFeedSceneManager : CCSceneBase
{
	[SerializeField]
	private GameObject UIGrid;
	
	private CCCharacterAnimation mAnimCtrl;

	private FeedAnimationData mFeedAnimData;

	/// <summary>
	/// Static, so the lazily created guide is shared by every instance of this scene class and
	/// outlives any one of them.
	/// </summary>
	private static CCGuideManager m_Guide;

	private List<FeedItemDragBase> mFeedItemList;
	/// <summary>
	/// Makes a second InitPromptMgr call during the 0.1 second wait exit at once, so only one
	/// refresh runs at a time.
	/// </summary>
	private bool isPromptMgrRefreshing = false;

	[Inject]
	public TabTale.Zenmenia.TapGestureSignal tapGestureSignal{ get; set; }

    protected override void AddListeners()
    {
        base.AddListeners();
        tapGestureSignal.AddListener(OnSceneTap);
    }

    protected override void RemoveListeners()
    {
        // Removed before base teardown, the reverse of the order in AddListeners.
        tapGestureSignal.RemoveListener(OnSceneTap);
        base.RemoveListeners();
    }

    void OnSceneTap(TapGesture pTapGesture)
    {
        // Taps are ignored outside Play status or when the UI consumed the touch.
        if(GameMainController.SceneStaus != SceneStatus.Play)
        {
            return;
        }
        if (m_MainController.IsUGUITouched)
        {
            return;
        }
        if (m_CharacterManager.MainCharacter.PlayTouch())
        {
            return;
        }
    }

	protected override void PlayInit()
	{
        base.PlayInit();
		m_CharacterManager.MainCharacter.Shadow.SetFollowRootTrans(m_CharacterManager.MainCharacter.Bone.MainBone.transform);
		m_CharacterManager.MainCharacter.Shadow.followY = false;

		mFeedAnimData = new FeedAnimationData();
		mAnimCtrl = m_CharacterManager.MainCharacter.Animation;
		
		CCPosition.SetLocal_Y(m_CharacterManager.transform, 0.01f);

		mAnimCtrl.SetAnimationData(mFeedAnimData);
		mAnimCtrl.SwitchAnimation();

        GameProcessBarManager process = GameMainController.UICamera.GetComponentInChildren<GameProcessBarManager>();
		// Automatic sending is turned off so that the gift is created only after PlayWinAnim's
		// animations.
		process.autoSendGift = false;
		process.onFinish = OnProcessFinish;
	    InitPrompt();
	}

	private void OnProcessFinish()
	{
		StartCoroutine(PlayWinAnim());
	}

	private IEnumerator PlayWinAnim()
	{
		// Auto switching stays off until the win animation starts, so the controller does not
		// switch animations during the wait on CA_Feed_XianJie.
		mAnimCtrl.SetAutoSwithEnable(false);
		CCAction.RotateToY(m_CharacterManager.MainCharacter.gameObject, 40f, 1f, LeanTweenType.linear);
		yield return StartCoroutine(mAnimCtrl.StartPlay(m_MainController.gameData.CA_Feed_XianJie));
		mAnimCtrl.PlayAnimation(m_MainController.gameData.CA_Homeplay_Win);
		mAnimCtrl.SetAutoSwithEnable(true);
		SceneSendGift.Create();
	}

	protected override void PlayEnd()
	{
        m_CharacterManager.MainCharacter.Shadow.Reset();
        m_MainController.SetTouchEnable(true);
        m_MainController.SetFingerEnable(true);
        base.PlayEnd();
	}

	protected override void OnButtonClick(CCButton button)
	{
		base.OnButtonClick(button);
		switch(button.ButtonID)
		{
		case GameButtonID.Grid_Next:
			GridNextClick();
			break;
		case GameButtonID.Grid_Prev:
			GridPrevClick();
			break;
		default:
			break;
		}
	}

	private void GridNextClick()
	{
		if(UIGrid != null)
		{
            CCAction.MoveLocalY(UIGrid, 1125, 0.3f, LeanTweenType.linear);
			StartCoroutine(TouchEnable(0.3f));
		}
	}

	private void GridPrevClick()
	{
		if(UIGrid != null)
		{
            // Moves the grid back to local Y 325 (945 - 620), the counterpart of the 1125 used by
            // GridNextClick.
            CCAction.MoveLocalY(UIGrid, 945 - 620, 0.3f, LeanTweenType.linear);
			StartCoroutine(TouchEnable(0.3f));
		}
	}

    public static CCGuideManager guide
    {
        get
        {
            if (m_Guide == null)
            {
                m_Guide = CCGuideManager.Create(GameObject.FindWithTag("Canvas_UI").transform);
            }
            return m_Guide;
        }
    }

	IEnumerator TouchEnable(float tTime)
	{
        // Adds a 0.05 second margin, so a 0.3 second grid move blocks touch for 0.35 seconds.
        tTime += 0.05f;
		m_MainController.SetTouchEnable(false);
		yield return new WaitForSeconds(tTime);
		m_MainController.SetTouchEnable(true);
	}

    void InitPrompt()
    {
        StartCoroutine(InitPromptMgr());
    }
    IEnumerator InitPromptMgr()
    {
        if (isPromptMgrRefreshing)
        {
            yield break;
        }
        isPromptMgrRefreshing = true;
        yield return new WaitForSeconds(0.1f);
        isPromptMgrRefreshing = false;
        // The child item list is gathered once and cached, so items added under this object later
        // are not seen.
        if (mFeedItemList == null)
        {
            mFeedItemList = new List<FeedItemDragBase>(transform.GetComponentsInChildren<FeedItemDragBase>());
        }
        
        Dictionary<GameItemID,Transform> tFeedDir = new Dictionary<GameItemID, Transform>();
        foreach (var tVal in mFeedItemList)
        {
            if (tVal.checkLikeEat)
            {
                // Dictionary.Add throws if two flagged items share an ItemID.
                tFeedDir.Add(tVal.ItemID, tVal.transform);
            }
        }
        // Needs a PromptBubbleManager on this same GameObject. Its item map is replaced before
        // Play is called.
        TabTale.Zenmenia.PromptBubbleManager tPromptMgr = transform.GetComponent<TabTale.Zenmenia.PromptBubbleManager>();
        tPromptMgr.UpdateItemDic(tFeedDir);
        tPromptMgr.Play();
    }
}
