/*
 * Runs the clinic scene. On play start it spawns the current character, gives it clinic animation
 * data, hides the main character and routes the progress bar's finish to a win animation. During
 * play, taps go to the character's touch reaction unless UI was touched. The tool grid moves
 * between two vertical positions, either from the Next and Prev buttons or automatically once an
 * item finishes and exactly one half of its eight drag buttons is complete. Guide managers are
 * static, created lazily on the Canvas_UI-tagged object and shared with item scripts such as
 * ClinicItemClip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TabTale.Zenmenia;

public class GameClinicSceneManager : CCSceneBase
{
    public GameObject UIGrid;
    public GameObject TargerObj;
    GameItemBaseDragButton[] mBaseDragBtns;

    CCCharacterControl mControl;

    ClinicAnimationData mAnimData = null;

    static CCGuideManager m_Guide = null;
    static CCGuideManager[] m_Guides = null;

    [Inject]
    public TapGestureSignal tapGestureSignal { get; set; }
    [Inject]
    public GameItemFinishSignal m_ItemFinish { get; set; }

    protected override void AddListeners()
    {
        base.AddListeners();

        tapGestureSignal.AddListener(OnSceneTap);

        m_ItemFinish.AddListener(AutoSwitch);
    }

    protected override void RemoveListeners()
    {
        tapGestureSignal.RemoveListener(OnSceneTap);
        m_ItemFinish.RemoveListener(AutoSwitch);
        base.RemoveListeners();
    }

    void OnSceneTap(TapGesture pTapGesture)
    {

        // Touches are ignored outside the Play status and when a UI element took the touch, so the
        // character does not react under buttons.
        if (GameMainController.SceneStaus != SceneStatus.Play)
        {
            return;
        }

        if (m_MainController.IsUGUITouched)
        {
            return;
        }

        if (m_CharacterManager.TargetCharacter.PlayTouch())
        {
            return;
        }
    }


    protected override void PlayInit()
    {
        base.PlayInit();

        mControl = CCCharacterControl.CreateCharacter(GameData.CurCharaterID, transform);
        m_CharacterManager.TargetCharacter = mControl;
        m_CharacterManager.TargetCharacter.Shadow.OffsetY = 0.002f;
        // The main character's shadow is turned off here and the character itself below, so only
        // the clinic character is visible.
        m_CharacterManager.MainCharacter.Shadow.gameObject.SetActive(false);

        mAnimData = new ClinicAnimationData();

        mControl.Animation.SetAnimationData(mAnimData);
        // The switch happens after the clinic data is set, so the first animation it picks comes
        // from that data.
        mControl.Animation.SwitchAnimation();

        m_CharacterManager.MainCharacter.gameObject.SetActive(false);

        // Child order in the grid fixes the indices AutoSwitchPage relies on: at least eight
        // buttons, the first four on one page and the next four on the other.
        mBaseDragBtns = UIGrid.GetComponentsInChildren<GameItemBaseDragButton>();
        GameProcessBarManager _manager = GameMainController.UICamera.GetComponentInChildren<GameProcessBarManager>();
        // Plain assignment replaces any handler set earlier on the shared progress bar manager.
        _manager.onFinish = OnProcessFinish;
    }


    void OnProcessFinish()
    {
        mControl.Animation.PlayAnimation(mAnimData.GetWinData());
    }

	protected override void OnButtonClick (CCButton button)
	{
		base.OnButtonClick (button);
		switch (button.ButtonID) 
		{
		case GameButtonID.Grid_Next:
			GridNextClick();
			break;
		case GameButtonID.Grid_Prev:
			GridPrevClick();
			break;
		case GameButtonID.Scene_Check:
			ShowCheckPopup();
			break;
		}
	}

	void GridNextClick () 
	{
		if (UIGrid != null) 
		{
			// 1058 and 280 are the two local Y positions the grid moves between, each over 0.3
			// seconds.
			CCAction.MoveLocalY(UIGrid, 1058f, 0.3f, LeanTweenType.linear);
			// Touch is blocked while the grid moves; see TouchEnable.
			StartCoroutine(TouchEnable(0.3f));
		}
	}

	void GridPrevClick ()
	{
		if (UIGrid != null) 
		{
			CCAction.MoveLocalY(UIGrid, 280f, 0.3f, LeanTweenType.linear);
			StartCoroutine(TouchEnable(0.3f));
		}
	}

	void ShowCheckPopup ()
	{
		m_MainController.ShowPopup("clinic_check_popup");
	}

    void AutoSwitch()
    {
        StartCoroutine(AutoSwitchPage());
    }

    IEnumerator AutoSwitchPage()
    {
        bool first = true;
        bool second = true;

        // Indices 0 to 3 set first and 4 to 7 set second; with fewer than eight buttons the array
        // access throws.
        for (int i = 0; i < 8; i++)
        {
            if (i < 4)
            {
                if (!mBaseDragBtns[i].hasFinished)
                {
                    first = false;
                }
            }
            else
            {
                if (!mBaseDragBtns[i].hasFinished)
                {
                    second = false;
                }
            }
        }

        // Completion is read before the one-second wait, so the decision uses the state at the
        // moment the finish signal fired.
        yield return new WaitForSeconds(1);

        // Example: buttons 0 to 3 all finished and one of 4 to 7 not gives Next; when both groups
        // are complete or both incomplete the grid stays put.
        if (first && !second)
        {
            GridNextClick();
        }

        if (!first && second)
        {
            GridPrevClick();
        }



    }
    /// <summary>
    /// Created on first access and held in a static field, so it lasts beyond this scene object; an
    /// object tagged Canvas_UI must exist at that moment.
    /// </summary>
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

    public static CCGuideManager[] guides
    {
        get
        {

            if (m_Guides == null)
            {
                m_Guides = new CCGuideManager[]
                {
                    CCGuideManager.Create(GameObject.FindWithTag("Canvas_UI").transform),
                    CCGuideManager.Create(GameObject.FindWithTag("Canvas_UI").transform),
                    CCGuideManager.Create(GameObject.FindWithTag("Canvas_UI").transform),
                };
            }

            // If any of the three entries reads as null, all three are created again, not only the
            // missing one.
            foreach (CCGuideManager t in m_Guides)
            {
                if (t == null)
                {
                    m_Guides = new CCGuideManager[]
                    {
                        CCGuideManager.Create(GameObject.FindWithTag("Canvas_UI").transform),
                        CCGuideManager.Create(GameObject.FindWithTag("Canvas_UI").transform),
                        CCGuideManager.Create(GameObject.FindWithTag("Canvas_UI").transform),
                    };
                    break;
                }
            }

            return m_Guides;
        }
    }

    /// <summary>
    /// Only hides guides that already exist and never creates them, unlike the guides getter.
    /// </summary>
    public static void HideGuides()
    {
        if (m_Guides != null)
        {
            foreach (CCGuideManager t in m_Guides)
            {
                if (t != null)
                {
                    t.Hide();
                }
            }
        }
    }

    IEnumerator TouchEnable(float tTime)
    {
        // Adds a 0.05 second margin so touch returns only after the tween ends, for example 0.3
        // becomes 0.35 seconds.
        tTime += 0.05f;
        m_MainController.SetTouchEnable(false);
        yield return new WaitForSeconds(tTime);
        m_MainController.SetTouchEnable(true);
    }
}
