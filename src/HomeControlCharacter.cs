/*
 * Controls the main pet in the home scene: idle walking toward the camera, finger dragging with a
 * fall back to the floor, and swapping in another pet. Walks run in coroutines started by name
 * (StartWaitMove, StartMoveTo, StartStopMove) that stop and restart one another, and InMove marks
 * a walk in progress. WaitToMove is the hub. When the pet is idle, it arms a 3-second timer that
 * walks the pet to the camera's x if it has drifted out of view; during a walk, it stops or
 * retargets the walk depending on which side the camera is on. Dragging and the pet swap both
 * cancel these coroutines before taking over the transform.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.context.impl;
using TabTale;
using TabTale.Zenmenia;

/// <summary>
/// 家园的人物控制.
/// </summary>
public class HomeControlCharacter : GameView 
{
    public bool InMove;                                                                 //是否在移动.
	/// <summary>
	/// Drag limit: OnDragMove clamps the pet's x to ±3.41.
	/// </summary>
	private const float MaxCharacterX = 3.41f;

    /// <summary>
    /// World units per second, so a 2-unit walk takes 4 seconds plus the two 0.2-second turns.
    /// </summary>
    private const float MOVESPEED = 0.5f;                                               //人物移动的速度.
    private const float Character_Z = 1f;                                               //人物的z坐标.

    private CCCharacterAnimation mCharacterPlayer;                                      //角色动画控制.
    private Transform mCharacterRootTrans;                                              //角色trans.	
    private float mEndPosX;                                                             //终点位置.
    private float mWaitTime;                                                            //等待移动的时间.

    [Inject]
    public CCCharacterManager m_CharacterManager { get; set; }
    [Inject]
    public GameMainController m_MainControl { get; set; }

    private Collider mFloorCollider;
    private Collider mCharacterCollider;
    private CCAnimationData m_AniWalk;                                                  //走路动画.
    private CCAnimationData m_AniStand;                                                 //站立动画.
    private CCAnimationData m_AniDrag;                                                  //拖动动画.

    private HomeControlBar m_Bar;

    [HideInInspector]
    public bool InDrag;

    protected override void Start() 
    {
        base.Start();

        m_AniWalk = GameData.Instance.CA_Walk;
        m_AniStand = GameData.Instance.CA_Basic_Standby_01;
        m_AniDrag = GameData.Instance.CA_Home_Drag;
        m_Bar = FindObjectOfType<HomeControlBar>();

        HomeControlBg bg = FindObjectOfType<HomeControlBg>();
        if (null != bg) 
        {
            mFloorCollider = bg.CharacterCollider;
        }
        InitCharacter();

        // InMove is false at this point, so WaitToMove arms the first idle timer.
        WaitToMove();
    }
    private void InitCharacter() 
    {
        HomeAnimationData homeAniData = new HomeAnimationData();
        CCCharacterAnimation player = m_CharacterManager.MainCharacter.Animation;
        player.SetAnimationData(homeAniData);
        player.SwitchAnimation();

        mCharacterRootTrans = m_CharacterManager.MainCharacter.transform;
        mCharacterPlayer = m_CharacterManager.MainCharacter.Animation;

        mCharacterRootTrans.position = Vector3.forward * Character_Z;
        mCharacterCollider = mCharacterRootTrans.GetComponent<Collider>();
    }

    /// <summary>
    /// 移动到某位置.
    /// </summary>
    /// <param name="endX"></param>
    public void MoveTo(float endX) 
    {
        mEndPosX = endX;
        // Stopping by string only reaches coroutines started by name, as StartMoveTo and
        // StartStopMove are; stopping both first leaves a single walk or turn-back running.
        StopCoroutine("StartStopMove");
        StopCoroutine("StartMoveTo");
        StartCoroutine("StartMoveTo");                
    }
    public void StopMove() 
    {
        // During a walk, the tween is cancelled and the turn-back plays, which re-arms the idle
        // timer; when idle, only the pending timer is cancelled, and nothing re-arms it.
        if (InMove) 
        {
            InMove = false;
            CCAction.Stop(mCharacterRootTrans.gameObject);
            StopCoroutine("StartMoveTo");
            StopCoroutine("StartStopMove");
            StartCoroutine("StartStopMove");
        }
        else 
        {
            StopCoroutine("StartWaitMove");
        }        
    }

    IEnumerator StartMoveTo() 
    {
        InMove = true;

        float curX = mCharacterRootTrans.position.x;
        float offset = Mathf.Abs(mEndPosX - curX);
        float time = offset / MOVESPEED;

        Vector3 MoveEulerAngles = Vector3.up * 90;
        // The pet faces +90 degrees about y to walk right and -90 to walk left; a target equal to
        // the current x walks zero distance facing right.
        if (mEndPosX < curX) 
        {
            MoveEulerAngles = Vector3.up * (-90);
        }

        mCharacterPlayer.PlayAnimation(m_AniWalk);
        CCAction.RotateTo(mCharacterRootTrans.gameObject, MoveEulerAngles, 0.2f, LeanTweenType.linear);
        yield return new WaitForSeconds(0.2f);
                
        CCAction.MoveX(mCharacterRootTrans.gameObject, mEndPosX, time, LeanTweenType.linear);
        // The coroutine waits the tween's own duration, so InMove stays true until the pet has
        // turned back to face forward and stands.
        yield return new WaitForSeconds(time);

        CCAction.RotateTo(mCharacterRootTrans.gameObject, Vector3.zero, 0.2f, LeanTweenType.linear);
        yield return new WaitForSeconds(0.2f);
        mCharacterPlayer.PlayAnimation(m_AniStand);
        InMove = false;
    }

    IEnumerator StartStopMove() 
    {
        CCAction.RotateTo(mCharacterRootTrans.gameObject, Vector3.zero, 0.2f, LeanTweenType.linear);
        yield return new WaitForSeconds(0.2f);
        mCharacterPlayer.PlayAnimation(m_AniStand);
        // InMove is already false here, so WaitToMove restarts the idle timer rather than acting
        // on a walk.
        WaitToMove();
    }

    public void WaitToMove() 
    {
        // During a walk, if the camera is now on the other side of the pet from the target, the
        // walk stops; if it is on the same side, the walk is retargeted to the camera's current x.
        if (InMove) 
        {
            if (EnableStopMove()) 
            {
                StopMove();
            }
            else if(EnableResetMove())
            {
                MoveTo(Camera.main.transform.position.x);
            }
                
        }
        else 
        {
            StopCoroutine("StartWaitMove");
            StartCoroutine("StartWaitMove");            
        }
    }

    IEnumerator StartWaitMove() 
    {
        yield return new WaitForSeconds(3);

        // Half the visible scene width at the pet's depth, less 0.3. With a 6-unit-wide view the
        // pet walks only when it is more than 2.7 units from the camera's x; otherwise the timer
        // ends without re-arming.
        float max_offset = CCTool.GetSceneSize(mCharacterRootTrans.position.z).x / 2 - 0.3f;
        
        float offset = Mathf.Abs(mCharacterRootTrans.position.x - Camera.main.transform.position.x);

        if (offset > max_offset) 
        {
            float endPos = Camera.main.transform.position.x;
            MoveTo(endPos);
        }
    }
    

    /// <summary>
    /// 是否需要中断移动.
    /// </summary>
    /// <returns></returns>
    private bool EnableStopMove() 
    {
        if (InMove) 
        {
            bool dir = mEndPosX > mCharacterRootTrans.position.x;
            bool camera_dir = Camera.main.transform.position.x > mCharacterRootTrans.position.x;
            // Example: with the pet at 0, target 2 and camera at -1, dir is true and camera_dir
            // false, so this returns true. A camera exactly at the pet's x counts as being to its
            // left.
            if (dir && !camera_dir || !dir && camera_dir) 
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 是否需要中断后重新移动.
    /// </summary>
    /// <returns></returns>
    private bool EnableResetMove() 
    {
        if (InMove) 
        {
            bool dir = mEndPosX > mCharacterRootTrans.position.x;
            bool camera_dir = Camera.main.transform.position.x > mCharacterRootTrans.position.x;
            // During a walk this is exactly the negation of EnableStopMove, so WaitToMove always
            // takes one of its two branches.
            if ((dir && camera_dir) || (!dir && !camera_dir)) 
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// 重置移动.
    /// </summary>
    private void ResetMove() 
    {
        MoveTo(Camera.main.transform.position.x);
    }

    /// <summary>
    /// 人物相对于鼠标的偏移量.
    /// </summary>
    private Vector3 Move_Offset;
    private void InitOffset() 
    {
        Vector3 charactorScreen = CCTool.GetSceneToScreenPos(mCharacterRootTrans.position);
        // Depth is zeroed so the offset is only the screen gap between touch and pet, which keeps
        // the grab point under the finger while dragging.
        charactorScreen.z = 0;
        Move_Offset = Input.mousePosition - charactorScreen;
    }
    public void OnDragStart() 
    {
        if (!EnableDrag) 
        {
            return;
        }
        // Only a touch that lands on the pet's collider starts a drag; any other touch changes
        // nothing here.
        if (null != CCCollider.GetColliderHit(mCharacterCollider, Input.mousePosition).collider) 
        {            
            InitOffset();
            InDrag = true;

            //修改为拖动状态.
            StopMove();
            // The stop's stand clip and idle timer are not for a pet held by the finger.
            StopCoroutine("StartStopMove");
            mCharacterPlayer.PlayAnimation(m_AniDrag);

            CCSound.Play(this.gameObject, GameAudioType.Character_Home_StartDrag, false);
        }
    }
    public void OnDragMove() 
    {
        Vector3 AdjustMouse = Input.mousePosition - Move_Offset;
        
        Vector3 charactorPos = CCCollider.GetColliderPos(mFloorCollider, AdjustMouse);

        // A zero vector counts as a miss on the floor collider, and the pet stays put for that
        // frame.
        if (charactorPos != Vector3.zero) 
        {
            // The pet may be lifted above the floor but not below y 0; FallDown brings it back
            // down afterwards.
            charactorPos.y = Mathf.Max(0, charactorPos.y);
            charactorPos.x = Mathf.Clamp(charactorPos.x, -MaxCharacterX, MaxCharacterX);
            mCharacterRootTrans.position = charactorPos;
        }        
    }
    public void OnDragEnd() 
    {        
        InDrag = false;
        StartCoroutine(FallDown());

        CCSound.Stop(this.gameObject);
    }
    IEnumerator FallDown() 
    {
        EnableDrag = false;
        // Falls at 2 units per second: from y 1 the drop to 0.02 takes 0.5 seconds, during which
        // no new drag can start.
        float time = mCharacterRootTrans.position.y / 2;
        CCAction.MoveY(mCharacterRootTrans.gameObject, 0.02f, time, LeanTweenType.linear);
        yield return new WaitForSeconds(time);
        mCharacterPlayer.SwitchAnimation();
        EnableDrag = true;
    }

    public bool IsTouchCharacter() 
    {
        if (null != CCCollider.GetColliderHit(mCharacterCollider, Input.mousePosition).collider) 
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 改变角色.
    /// </summary>
    /// <param name="ID"></param>
    public void SetCharacter(GameCharacterID ID) 
    {
        StartCoroutine(DelaySetCharacter(ID));
        // The event is counted as soon as the swap starts, not when it finishes.
        CCFlurry.Count("Room_Puppy_Switched", string.Empty, string.Empty);		
    }
    HomePrompt m_prompt;
    bool EnableDrag = true;
    IEnumerator DelaySetCharacter(GameCharacterID ID) 
    {
        m_prompt = FindObjectOfType<HomePrompt>();
        // A pending idle wait or walk would act on the new pet while it is parked off-screen;
        // the wait starts again once the new pet is in.
        StopCoroutine("StartWaitMove");
        StopCoroutine("StartStopMove");
        StopCoroutine("StartMoveTo");
        InMove = false;
        m_prompt.gameObject.SetActive(false);

        m_MainControl.SetTouchEnable(false);
        mCharacterPlayer.SetAutoSwithEnable(false);

        // The bar hides alongside the exit clip and is not awaited, unlike Show at the end.
        StartCoroutine(m_Bar.Hide());

        //离场.
        Vector3 showPos = m_CharacterManager.MainCharacter.transform.position;
        // showPos holds the old pet's position, so the new pet enters at the same height and depth
        // but at the camera's x.
        yield return StartCoroutine(mCharacterPlayer.StartPlay(GameData.Instance.CA_Home_Out));
        
        //替换.
        m_CharacterManager.SetCharacter(ID);
        m_CharacterManager.InitMainCharacter();

        HomeAnimationData homeAniData = new HomeAnimationData();
        CCCharacterAnimation player = m_CharacterManager.MainCharacter.Animation;
        player.SetAnimationData(homeAniData);
        player.SetAutoSwithEnable(false);

        // The cached transform, animation player and collider belonged to the old pet and are
        // re-read here; mFloorCollider stays, since it comes from the background.
        mCharacterRootTrans = m_CharacterManager.MainCharacter.transform;
        mCharacterPlayer = m_CharacterManager.MainCharacter.Animation;
        CCCharacterControl character = m_CharacterManager.MainCharacter;
        character.Shadow.gameObject.SetActive(false);

        
        mCharacterRootTrans.position = new Vector3(100,0,0);
        yield return StartCoroutine(mCharacterPlayer.StartPlay(GameData.Instance.CA_Party_Prepare_01));

        mCharacterRootTrans.position = showPos;
        CCPosition.Set_X(mCharacterPlayer.transform, Camera.main.transform.position.x);

        character.Shadow.transform.position = new Vector3(100, 100, 100);
        character.Shadow.gameObject.SetActive(true);

        // Refreshed so OnDragStart and IsTouchCharacter hit-test the new pet.
        mCharacterCollider = mCharacterRootTrans.GetComponent<Collider>();

        //入场
        yield return StartCoroutine(mCharacterPlayer.StartPlay(GameData.Instance.CA_Home_In));
        mCharacterPlayer.SetAutoSwithEnable(true);
        mCharacterPlayer.SwitchAnimation();

        yield return StartCoroutine(m_Bar.Show());

        // Touch is re-enabled only after the bar is fully shown, and then the idle timer is armed
        // for the new pet.
        m_MainControl.SetTouchEnable(true);
        WaitToMove();

        // The prompt, hidden since the swap began, now follows the new pet's transform.
        m_prompt.SetFollowTarget(character.transform);
        m_prompt.gameObject.SetActive(true);
    }
}
