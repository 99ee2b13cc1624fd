/*
 * Pans the main camera along x within ±Max_X, driven by finger drags, edge auto-scroll and the
 * tweens started when a drag ends. InitCollider measures how many world units a 100-pixel screen
 * span covers on the floor collider, and OnDragMove multiplies drag pixels by that scale so the
 * scene follows the finger. A drag may overshoot the bound by 0.2, and OnDragEnd then either
 * flings the camera with an eased tween or pulls it back inside. SetAutoMove picks a direction
 * from a screen x, and Update nudges the camera each frame until StopAutoMove.
 */
using UnityEngine;

//家园的相机控制.

public class HomeControlCamera : MonoBehaviour 
{
    private const float MaxOffset_X = 2.2f;                                                     //最右端的偏移量.
    private const float AutoMoveSpeed = 0.03f;                                                  //自动移动的速度.

    private Transform mCameraTrans;
    private float mMax_X = -1;
    private float StartTime;
    private float StartX;
    public Collider FloorCollider 
    {
        get { return mFloorCollider; }
        set 
        {
            mFloorCollider = value;
            InitCollider();
        }
    }
    private Collider mFloorCollider;                                                            //用来射线校准拖动速度.
    private float MoveScale;                                                                    //移动的比例.

    /// <summary>
    /// Computed on first read and cached, since mMax_X starts at -1. At an aspect of 1.7777778 the
    /// result is exactly 2.2; at 1.3333333 it is 0.4444445 × 0.45 + 2.2 = 2.4, so narrower screens
    /// can pan farther.
    /// </summary>
    private float Max_X 
    {
        get 
        {
            if (mMax_X < 0) 
            {
                float aspect = (float)Screen.width / (float)Screen.height;
                float rate = 0.45000005f;
                mMax_X = (1.7777778f - aspect) * rate + MaxOffset_X;
            }
            return mMax_X;
        }
    }

    enum AutoMoveType 
    {
        None,
        Left,
        Right,
    }
    private AutoMoveType mMoveType;                                                             //自动移动的类型.

    void Start () 
    {
        mCameraTrans = Camera.main.transform;

        InitAutoMoveArea();
        HomeControlBg bg = FindObjectOfType<HomeControlBg>();
        // Assigning through the property also runs InitCollider, so MoveScale is set before the
        // first drag.
        FloorCollider = bg.BgCollider;
	}
	
    
	void Update () 
    {
        UpdateMove();
    }

    /// <summary>
    /// 改变collider修正拖动速度.
    /// </summary>
    private void InitCollider() 
    {
        // Both sample points use the pointer's current height and lie 50 pixels either side of
        // screen centre, so distance is always 100.
        Vector3 mp = Input.mousePosition;
        float pos_y = mp.y;
        float pos_xL = (Screen.width / 2) - 50;
        float pos_xR = (Screen.width / 2) + 50;
        float distance = Mathf.Abs(pos_xL - pos_xR);

        Vector3 posL = new Vector3(pos_xL, pos_y, 0);
        Vector3 posR = new Vector3(pos_xR, pos_y, 0);
        
        Ray rayL = Camera.main.ScreenPointToRay(posL);
        Ray rayR = Camera.main.ScreenPointToRay(posR);

        RaycastHit hitL;
        RaycastHit hitR;

        // If a ray misses, MoveScale keeps the last scale measured with both rays on the collider.
        if (FloorCollider.Raycast(rayL, out hitL, 1000) && FloorCollider.Raycast(rayR, out hitR, 1000))
        {
            float posDeffer = Mathf.Abs((hitL.point - hitR.point).x);

            // World x per pixel: if the two hits lie 0.5 units apart, MoveScale is 0.005, and a
            // 200-pixel drag moves the camera 1 unit.
            MoveScale = posDeffer / distance;
        }
    }
    public void OnDragStart() 
    {
        StartTime = Time.time;
        // The scale is re-measured at the touch's height, and stopping the camera's tween lets the
        // drag take over from any fling or snap-back.
        InitCollider();     
        StartX = mCameraTrans.position.x;
        CCAction.Stop(mCameraTrans.gameObject);
    }
    public void OnDragMove(DragGesture pDragGesture) 
    {
        float offset = pDragGesture.DeltaMove.x * MoveScale;

        float camera_x = mCameraTrans.position.x;
        camera_x += offset;
        // While dragging, the camera may go up to 0.2 past the pan bound; OnDragEnd brings it
        // back.
        camera_x = Mathf.Clamp(camera_x, -(Max_X + 0.2f), Max_X + 0.2f);

        CCPosition.Set_X(mCameraTrans, camera_x);
    }
    public void OnDragEnd(DragGesture pDragGesture) 
    {
        float offset = mCameraTrans.position.x - StartX;
        // Speed comes only from the last frame's delta, in pixels per second, while the fling
        // direction comes from the whole drag's offset from StartX.
        float speed = Mathf.Abs(pDragGesture.DeltaMove.x)/Time.deltaTime;

        //大于速度有惯性运动.
        if (speed > 200 && offset != 0) 
        {            
            // Fling distance is speed/500 in the drag's direction. At 1000 px/s the target is 2
            // units on, reached over 0.7 s; at 300 px/s it is 0.6 units, over 0.21 s, just above
            // the 0.2 s floor.
            float moveOffset = offset / Mathf.Abs(offset) * speed / 500;

            float endPos = SetEndPos(moveOffset + mCameraTrans.position.x);
            float time = Mathf.Abs(moveOffset * 0.35f);
            time = Mathf.Max(time, 0.2f);

            CCAction.Stop(mCameraTrans.gameObject);
            CCAction.MoveX(mCameraTrans.gameObject, endPos, time, LeanTweenType.easeOutSine);

            Debug.Log("speed=" + speed + " time=" + time + "offset=" + moveOffset);
        }
        //没有则归位.
        else 
        {
            float camera_x = mCameraTrans.position.x;
            float endPos = SetEndPos(camera_x);

            // Only a camera left in the overshoot band is moved; inside ±Max_X it stays where the
            // drag left it.
            if (camera_x != endPos) 
            {
                CCAction.Stop(mCameraTrans.gameObject);
                CCAction.MoveX(mCameraTrans.gameObject, endPos, 0.2f, LeanTweenType.easeOutSine);
            }
        }
    }

    /// <summary>
    /// 设置拖动的结束位置.
    /// </summary>
    /// <param name="endPos"></param>
    /// <returns></returns>
    protected float SetEndPos(float endPos) 
    {
        endPos = Mathf.Clamp(endPos, -Max_X, Max_X);
        return endPos;
    }
    


    private float AutoMoveWidth;
    private void InitAutoMoveArea() 
    {
        // On a 1200-pixel-wide screen each edge band is 200 pixels: x below 200 means Left, above
        // 1000 means Right.
        AutoMoveWidth = Screen.width / 6f;
    }
    /// <summary>
    /// 自动移动开始.
    /// </summary>
    /// <param name="x"></param>
    public void SetAutoMove(float x) 
    {
        if (x < AutoMoveWidth) 
        {
            mMoveType = AutoMoveType.Left;
        }
        else if (x > Screen.width - AutoMoveWidth) 
        {
            mMoveType = AutoMoveType.Right;
        }
        else 
        {
            mMoveType = AutoMoveType.None;
        }
    }
    /// <summary>
    /// 自动移动结束.
    /// </summary>
    public void StopAutoMove() 
    {
        mMoveType = AutoMoveType.None;

        // Also stops any camera tween, including a fling from OnDragEnd.
        CCAction.Stop(mCameraTrans.gameObject);
    }
    private void UpdateMove() 
    {
        switch (mMoveType) 
        {
            case AutoMoveType.Left:
                {
                    float x = mCameraTrans.position.x;
                    // Moves 0.03 units per frame rather than per second; Left adds to x and Right
                    // subtracts, and both are clamped to ±Max_X.
                    x += AutoMoveSpeed;
                    x = SetEndPos(x);
                    CCPosition.Set_X(mCameraTrans, x);
                }                
                break;
            case AutoMoveType.Right:
                {
                    float x = mCameraTrans.position.x;
                    x -= AutoMoveSpeed;
                    x = SetEndPos(x);
                    CCPosition.Set_X(mCameraTrans, x);
                }
                break;
        }
    }  

    /// <summary>
    /// 进入家园
    /// </summary>
    public void MoveIn()
    {
    }
    public void MoveOut()
    {
    }
}
