/*
 * Runs one collectible star. init flies it to its start spot, after which it can be pressed for up
 * to eight seconds before it leaves on its own. Once it is pressable, pressing it or moving the
 * pointer off it triggers MoveToEnd. MoveToEnd fires StartMoveEvent and flies the star along a
 * curve to its end point, then fires EndMoveEvent with the star's value and destroys it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TabTale;
using UnityEngine;


/// <summary>
/// 下坠游戏的可点击星星
/// </summary>
public class GameMoveStar : GameView
{
    public bool mIsCanPress { get; set; }

    [HideInInspector]
    public int m_StatusValue;

    [HideInInspector]
    public int KeyIndex;

    Vector3 m_StartPos;

    Vector3 m_EndPos;

    bool mIsFinished = false;

	[HideInInspector]
    public bool IsRemoved = false;

    [HideInInspector]
    public bool isAdded=false;//表示飞星是否加入贴图 

    public Action<GameMoveStar> StartMoveEvent = (GameMoveStar t) => { };

    public Action<int> EndMoveEvent = (int t) => { };

    protected override void Start()
    {
        base.Start();
        EventTriggerListener.Get(gameObject).onUp = onButtonClick;
        EventTriggerListener.Get(gameObject).onExit = onExit;
    }

    private void onExit(GameObject pObj)
    {
        TrggerEvent();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="pStartPos">创建开始位置</param>
    /// <param name="pFinishPos">移动结束位置</param>
    /// <param name="starValue">星星价值</param>
    public void init(Vector3 pStartPos, Vector3 pFinishPos, int starValue, int index)
    {
        KeyIndex = index;
        m_StartPos = pStartPos;
        m_EndPos = pFinishPos;
        m_StatusValue = starValue;
        StartCoroutine(moveStart());
    }

    /// <summary>
    /// 进场动画
    /// </summary>
    /// <returns>The start.</returns>
    IEnumerator moveStart()
    {
        CCSound.Play(GameAudioType.Gift_Star_Drop);

		// Near the center the fly-in takes 0.8 s with easing, otherwise it is a straight 0.3 s
		// move; pressing opens after 0.3 s either way.
		if (Math.Abs (m_StartPos.x) < 0.05f) {
			CCAction.MoveLocal(gameObject, m_StartPos, 0.8f, LeanTweenType.easeOutQuad);
		} else {
			float x = (m_StartPos.x + transform.localPosition.x) / 2;
			x = x+ (CCTool.RandomBool ? 0.2f : -0.2f) ;
			Vector3 MiddlePos = new Vector3 (x, -0.4f, transform.localPosition.z);
			Vector3[] paths = {transform.localPosition,MiddlePos,MiddlePos,m_StartPos};
			LeanTween.moveLocal (gameObject, m_StartPos, 0.3f);
		}


        yield return new WaitForSeconds(0.3f);

        mIsCanPress = true;

        // Started by name so IMoveToEnd can stop it with StopCoroutine by name.
        StartCoroutine("PlayShake");

        yield return new WaitForSeconds(8f);

        this.MoveToEnd();
    }

    /// <summary>
    /// 星星自动消失
    /// </summary>
    public void MoveToEnd()
    {
        // The flag makes the exit run once, whether it comes from the timeout or a press.
        if (mIsFinished)
            return;

        mIsFinished = true;

        if (StartMoveEvent != null)
            StartMoveEvent(this);
        StartCoroutine(IMoveToEnd());
    }

	#region              出场动画
	
	IEnumerator IMoveToEnd()
	{
		StopCoroutine("PlayShake");
		mIsCanPress = false;

		// The path is in world space. A star at x 1.0 heading to x -2.0 gets a middle point at x
		// -0.8, y 0, given twice as the two control points of LeanTween's Bezier curve.
		float x = (transform.position.x + m_EndPos.x) / 2f;
		Vector3 MiddlePos = new Vector3 (x - 0.3f, 0, transform.position.z);
		
		//Create Path
		Vector3[] paths = new Vector3[] {	transform.position,MiddlePos,MiddlePos,m_EndPos};
		
		LeanTween.move(gameObject, paths, 0.6f);


		yield return new WaitForSeconds (0.6f);

		if (EndMoveEvent != null)
			EndMoveEvent(m_StatusValue);

		isAdded = true;

		Destroy(gameObject);
	}
	
	#endregion

	#region 点击星星，进行收集

	private void onButtonClick(GameObject pObj)
	{
		TrggerEvent();
	}

    public void TrggerEvent()
    {
        // Presses before the fly-in ends or after the exit starts are ignored.
        if (!mIsCanPress)
            return;
        CCSound.Play(GameAudioType.Button_StarTouch);
        MoveToEnd();
    }

    #endregion


	#region 星星抖动 
	
	IEnumerator PlayShake()
	{
		while(true)
		{
			
			// The integer Range excludes its upper bound, so each wait is 3 or 4 seconds.
			int time = UnityEngine.Random.Range(3,5 );

			yield return new WaitForSeconds(time);


		}
	}
	#endregion
}
