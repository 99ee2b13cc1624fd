/*
 * Makes a food button that the player drags onto a target point to feed the character. Pressing
 * the button shows a guide finger toward the target. While dragging, the button is lifted out of
 * its panel, and once its viewport position comes within 0.2 of the target it hides itself and
 * starts an eating coroutine. That coroutine picks a liked or disliked animation, spawns and later
 * destroys a food object, adds stars, decrements the item's count and refreshes the label and RV
 * button. While the button's state control is locked, clicks and drags show the RV prompt instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TabTale;
using TabTale.Zenmenia;
using System.Collections.Generic;
using System;

public class FeedItemDragBase :CCDragButton,IGameItem
{
    [SerializeField]
    protected GameItemID m_ItemID;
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
            return this.transform;
        }
    }

    [Inject]
    public CCCharacterManager m_CharacterManager { get; set; }
    [Inject]
    public ProcessBarAddSignal m_StarAddSignal { get; set; }

    [Inject]
    public ShowPromptBubbleSignal m_ShowPromptBubbleSignal { get; set; }

    [Inject]
    public UpdateRvButtonSignal refreshRvSignal { get; set; }

    [Inject]
    public GameData m_GameData { get; set; }

    private void DragBroadcast(CCDragButton pBtn)
    {
    }

    protected override void Start()
    {
        base.Start();

        // Caches the image and the original parent and sibling index so the button can be restored
        // after each drag.
        mAnimCtrl = m_CharacterManager.MainCharacter.GetComponent<CCCharacterAnimation>();
        mDragImage = this.transform.GetComponent<Image>();
        mOrignSiblingIndex = this.transform.GetSiblingIndex();
        mParentTrans = this.transform.parent;

        // The state control is loaded as a sibling under the same parent. Its updates re-run
        // SetItemNum to refresh the count text.
        m_StateControl = CCLoad.Load<ButtonStateControl>("ItemButtonState", this.transform.parent);
        m_StateControl.Init(ItemType.GameItemID, m_ItemID);
        m_StateControl.onUpdateState = SetItemNum;

        SetItemNum();
    }

    void SetItemNum()
    {
        int count = m_MainCtrl.GetItemCount(m_ItemID);
        // Counts of -1 or anything from 100 up show "99+". For example, 150 shows "99+" and 42
        // shows "42".
        if (count == -1 || count >= 100)
        {
            mNumText.text = "99+";
        }
        else
        {
            mNumText.text = count.ToString();
        }
    }

    protected override void OnButtonPress(bool press)
    {
        base.OnButtonPress(press);
        if (m_StateControl.IsLocked) return;
        if (press)
        {
            // Converts the target's viewport point to world space with the UI camera so the guide
            // finger ends over it.
            Vector3 pos = GameMainController.UICamera.ViewportToWorldPoint(GetTongueModelPos());
            GameFeedSceneManager.guide.ShowFinger(startPos, pos);

            // The press position is kept so MoveBackFinish can snap the button back exactly.
            m_OriginLocalPos = this.transform.localPosition;
        }
        else
        {
            // Releasing without dragging hides the guide. During a drag it stays up until the
            // target is reached or the drag ends.
            if (!InDrag)
                GameFeedSceneManager.guide.Hide();
        }
    }

    protected override void OnButtonClick()
    {
        if (m_StateControl.IsLocked)
        {
            m_StateControl.ShowRV();
            return;
        }
        base.OnButtonClick();
    }

    protected override void OnCCDragStart(PointerEventData eventData)
    {
        if (m_StateControl.IsLocked)
        {
            m_StateControl.ShowRV();
            return;
        }
        base.OnCCDragStart(eventData);

        // Moving the button up to its grandparent with a high sibling index draws it after the
        // rest of the panel while it is dragged.
        this.transform.SetParent(mParentTrans.parent);
        this.transform.SetSiblingIndex(100);
    }

    protected override void OnCCDragMove(PointerEventData eventData)
    {
        base.OnCCDragMove(eventData);
        // hasAction makes the hit test fire once per drag and stops further checks while eating.
        if (hasAction) return;
        // Compares the icon's viewport point under the UI camera with the target's viewport point
        // under the main camera. For example, (0.5, 0.6) against (0.5, 0.45) gives 0.0225 < 0.04,
        // which counts as a hit.
        if (InCirCle(GameMainController.UICamera.WorldToViewportPoint(this.transform.position), GetTongueModelPos(), 0.2f))
        {
            hasAction = true;
            GameFeedSceneManager.guide.Hide();
            mDragImage.enabled = false;
            StartCoroutine(PlayAnimation());
        }
    }

    protected override void OnCCDragEnd(PointerEventData eventData)
    {
        // Parent and order are restored on every drag end. The base move-back runs only when no
        // eating started, because PlayAnimation stops the drag itself when it finishes.
        this.transform.SetParent(mParentTrans);
        this.transform.SetSiblingIndex(mOrignSiblingIndex);
        if (!hasAction)
        {
            GameFeedSceneManager.guide.Hide();
            base.OnCCDragEnd(eventData);
        }
    }

    public override void StopDrag()
    {
        base.StopDrag();
    }

    /// <summary>
    /// Stays true from the moment the target is reached until the eating coroutine ends.
    /// </summary>
    protected bool hasAction;
    protected bool hasFinished;
    protected CCCharacterAnimation mAnimCtrl;
    ButtonStateControl m_StateControl;
    Vector3 m_OriginLocalPos;

    /// <summary>
    /// The scene is in Using status while this runs and the guide finger is disabled. It waits for
    /// the character clip's length, then for any food animation to finish. It then destroys the
    /// food, ends the drag, adds stars and returns to Play. A disliked food triggers the prompt
    /// bubble. Finally it takes one from the stored count and refreshes the label and the RV
    /// button.
    /// </summary>
    IEnumerator PlayAnimation()
    {
        GameMainController.SceneStaus = SceneStatus.Using;
        m_MainCtrl.SetTouchEnable(true);
        m_MainCtrl.SetFingerEnable(false);
        CCAnimationData tCCAnimationData = GetAnimData();
        m_AddedFood = AddFood();
        mAnimCtrl.PlayAnimation(tCCAnimationData);
        yield return new WaitForSeconds(CCTool.GetAnimLength(m_CharacterManager.MainCharacter.gameObject, tCCAnimationData.AnimName));
        // AddFood returns null for items without a prefab, in which case the wait loop is skipped.
        Animation tFoodAnimation = m_AddedFood != null ? m_AddedFood.GetComponentInChildren<Animation>() : null;
        while (tFoodAnimation != null && tFoodAnimation.isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        if (m_AddedFood != null)
        {
            GameObject.Destroy(m_AddedFood);
        }
        m_MainCtrl.SetFingerEnable(true);
        StopDrag();
        hasAction = false;
        AddStar(m_ItemID);
        GameMainController.SceneStaus = SceneStatus.Play;
        if (!checkLikeEat)
        {
            m_ShowPromptBubbleSignal.Dispatch();
        }
        // The count is keyed by the item ID's enum name and drops by one only after the animation
        // completes.
        m_MainCtrl.gameData.AddItemCount(m_ItemID.ToString(), -1);
        SetItemNum();
        refreshRvSignal.Dispatch();
    }

    /// <summary>
    /// Shows the image again, since it was hidden when the target was reached, and returns the
    /// button to the local position recorded on press.
    /// </summary>
    public override void MoveBackFinish()
    {
        base.MoveBackFinish();
        mDragImage.enabled = true;
        this.transform.localPosition = m_OriginLocalPos;
    }

    [SerializeField]
    Text mNumText;

    [SerializeField]
    GameObject mTipTarget;

    const int mToolNum = 100;
    protected Image mDragImage;
    int mOrignSiblingIndex;
    Transform mParentTrans;

    /// <summary>
    /// Compares squared distance with squared radius to avoid a square root. A point exactly on the
    /// circle does not count.
    /// </summary>
    static bool InCirCle(Vector2 pV2, Vector2 tv2, float pRadius)
    {
        float a = Mathf.Pow((pV2.x - tv2.x), 2) + Mathf.Pow((pV2.y - tv2.y), 2);
        float b = Mathf.Pow(pRadius, 2);
        return a < b;
    }

    /// <summary>
    /// A liked item gets its own clip, and a liked ID outside Feed_001 to Feed_010 falls back to
    /// Unlike_01. A disliked Feed_009 always gets Unlike_04, and other disliked items get one of
    /// the four unlike clips at random, from indices 0 to 3.
    /// </summary>
    CCAnimationData GetAnimData()
    {
        if (checkLikeEat)
        {
            switch (m_ItemID)
            {
                case GameItemID.Feed_001:
                    return m_MainCtrl.gameData.CA_Feed_01;
                case GameItemID.Feed_002:
                    return m_MainCtrl.gameData.CA_Feed_02;
                case GameItemID.Feed_003:
                    return m_MainCtrl.gameData.CA_Feed_03;
                case GameItemID.Feed_004:
                    return m_MainCtrl.gameData.CA_Feed_04;
                case GameItemID.Feed_005:
                    return m_MainCtrl.gameData.CA_Feed_05;
                case GameItemID.Feed_006:
                    return m_MainCtrl.gameData.CA_Feed_06;
                case GameItemID.Feed_007:
                    return m_MainCtrl.gameData.CA_Feed_07;
                case GameItemID.Feed_008:
                    return m_MainCtrl.gameData.CA_Feed_08;
                case GameItemID.Feed_009:
                    return m_MainCtrl.gameData.CA_Feed_09;
                case GameItemID.Feed_010:
                    return m_MainCtrl.gameData.CA_Feed_10;
                default:
                    return m_MainCtrl.gameData.CA_Feed_Unlike_01;
            }
        }
        else
        {
            if (m_ItemID == GameItemID.Feed_009)
            {
                return m_MainCtrl.gameData.CA_Feed_Unlike_04;
            }
            else
            {
                CCAnimationData[] tAnimationDatas = new CCAnimationData[]{
                        m_MainCtrl.gameData.CA_Feed_Unlike_01,
                        m_MainCtrl.gameData.CA_Feed_Unlike_02,
                        m_MainCtrl.gameData.CA_Feed_Unlike_03,
                        m_MainCtrl.gameData.CA_Feed_Unlike_04
                    };
                return tAnimationDatas[UnityEngine.Random.Range(0, tAnimationDatas.Length)];
            }
        }
    }

    /// <summary>
    /// Picks the like or unlike prefab for Feed_001 through Feed_010. Any other ID gets no prefab
    /// and returns null. The prefab is loaded at the world origin.
    /// </summary>
    GameObject AddFood()
    {
        string item = string.Empty;
        switch (m_ItemID)
        {
            case GameItemID.Feed_001:
                item = checkLikeEat ? "feed_like_01" : "feed_unlike_01";
                break;
            case GameItemID.Feed_002:
                item = checkLikeEat ? "feed_like_02" : "feed_unlike_02";
                break;
            case GameItemID.Feed_003:
                item = checkLikeEat ? "feed_like_03" : "feed_unlike_03";
                break;
            case GameItemID.Feed_004:
                item = checkLikeEat ? "feed_like_04" : "feed_unlike_04";
                break;
            case GameItemID.Feed_005:
                item = checkLikeEat ? "feed_like_05" : "feed_unlike_05";
                break;
            case GameItemID.Feed_006:
                item = checkLikeEat ? "feed_like_06" : "feed_unlike_06";
                break;
            case GameItemID.Feed_007:
                item = checkLikeEat ? "feed_like_07" : "feed_unlike_07";
                break;
            case GameItemID.Feed_008:
                item = checkLikeEat ? "feed_like_08" : "feed_unlike_08";
                break;
            case GameItemID.Feed_009:
                item = checkLikeEat ? "feed_like_09" : "feed_unlike_09";
                break;
            case GameItemID.Feed_010:
                item = checkLikeEat ? "feed_like_10" : "feed_unlike_10";
                break;
            default:
                break;
        }
        if (!string.IsNullOrEmpty(item))
        {
            return CCLoad.LoadGameObject(item, Vector3.zero);
        }
        else
        {
            return null;
        }
    }

    GameObject m_AddedFood;
    /// <summary>
    /// Re-evaluated on each access rather than cached, and read by GetAnimData, AddFood and
    /// PlayAnimation.
    /// </summary>
    public bool checkLikeEat
    {
        get
        {
            return m_MainCtrl.gameData.LikeEat(m_ItemID);
        }
    }

    /// <summary>
    /// Dispatches the feed scene's released-star value to the progress bar.
    /// </summary>
    private void AddStar(GameItemID pID)
    {
        m_StarAddSignal.Dispatch(m_MainCtrl.gameData.GetSceneStar(GameSceneID.Feed, SceneStarState.Released));
    }

    /// <summary>
    /// With no target assigned, returns the viewport centre (0.5, 0.5). Otherwise it projects the
    /// target with the main camera, and the conversion to Vector2 drops the depth.
    /// </summary>
    private Vector2 GetTongueModelPos()
    {
        if (mTipTarget == null)
        {
            return Vector2.one * 0.5f;
        }
        return Camera.main.WorldToViewportPoint(mTipTarget.transform.position);
    }
}
