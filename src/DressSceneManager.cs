/*
 * Runs the dress-up scene's character view. It rotates the character with horizontal drags, zooms
 * the camera with pinches, and reacts to dress and category signals from the UI. PlayInit must run
 * before any gesture or dress handler, because it caches the camera transform, the zoom direction
 * and the camera's starting position. The drag and pinch handlers share one flag that records
 * whether the gesture began on a UI element. A reset tween then returns the camera and the
 * character to their starting state.
 */
using UnityEngine;
using UnityEngine.UI;
using TabTale;
using TabTale.Zenmenia;

public class DressSceneManager : CCSceneBase 
{
    private Transform m_MainCamera;
    private Vector3 m_CameraMoveDir;
    private float m_CameraOffSet;
    private Vector3 m_CameraOriginPos;
    /// <summary>
    /// Pinch zoom keeps the camera between these two points, clamping each axis separately. The
    /// "near" point has the larger z, so it is not always the closer one on every axis.
    /// </summary>
    private Vector3 m_CameraFarPos = new Vector3(-0.23f, 0.42f, 1.63f);
    private Vector3 m_CameraNearPos = new Vector3(-0.31f, 0.5f, 2.41f);

    [Inject]
    public TapGestureSignal tapGestureSignal
    {
        get;
        set;
    }

    [Inject]
    public DragGestureSignal dragGestureSignal { get; set; }

    [Inject]
    public PinchGestureSignal pinchGestureSignal { get; set; }

    [Inject]
    public DressSceneChangeDress dressChange { get; set; }

    [Inject]
    public DressSceneCategoryBtnClick dressCategoryClick { get; set; }

    protected override void AddListeners()
    {
        base.AddListeners();
        tapGestureSignal.AddListener(OnSceneTap);
        dragGestureSignal.AddListener(OnSceneDrag);
        pinchGestureSignal.AddListener(OnScenePinch);
        dressChange.AddListener(OnDressChange);
        dressCategoryClick.AddListener(OnCategoryBtnClick);
    }

    /// <summary>
    /// Removes every handler that AddListeners registered, so gestures and dress signals no longer
    /// reach this scene once it is torn down.
    /// </summary>
    protected override void RemoveListeners()
    {
        tapGestureSignal.RemoveListener(OnSceneTap);
        dragGestureSignal.RemoveListener(OnSceneDrag);
        pinchGestureSignal.RemoveListener(OnScenePinch);
        dressChange.RemoveListener(OnDressChange);
        dressCategoryClick.RemoveListener(OnCategoryBtnClick);
        base.RemoveListeners();
    }

    protected override void PlayInit()
    {
        base.PlayInit();
        // The shadow tracks the main bone horizontally only, and a y scale of 0 flattens it onto
        // the ground.
        m_CharacterManager.MainCharacter.Shadow.SetFollowRootTrans(m_CharacterManager.MainCharacter.Bone.MainBone.transform);
        m_CharacterManager.MainCharacter.Shadow.followY = false;
        m_CharacterManager.MainCharacter.Shadow.transform.localScale = new Vector3(3.0f, 0, 5.0f);

        HomeAnimationData tData = new HomeAnimationData();
        mAnimCtrl = m_CharacterManager.MainCharacter.Animation;
        mAnimCtrl.SetAnimationData(tData);
        mAnimCtrl.SwitchAnimation();

        m_MainCamera = Camera.main.transform;
        // The zoom direction is Far minus Near, which is (0.08, -0.08, -0.78) with the values
        // above.
        m_CameraMoveDir = m_CameraFarPos - m_CameraNearPos;
        m_CameraOffSet = m_CameraFarPos.z - m_CameraNearPos.z;

        // This is the pose that ResetCameraAndCharaceter tweens back to after a dress or category
        // change.
        m_CameraOriginPos = m_MainCamera.position;
    }

    void OnProcessFinish()
    {
        mAnimCtrl.PlayAnimation(m_MainController.gameData.CA_Homeplay_Win);
    }

    protected override void PlayStart()
    {
        base.PlayStart();
    }

    protected override void PlayEnd()
    {
        base.PlayEnd();
    }

    CCCharacterAnimation mAnimCtrl;
    private void OnSceneTap(TapGesture pTapGesture)
    {
        // Taps count only while the scene is in Play status and the touch did not land on the UI.
        if (GameMainController.SceneStaus != SceneStatus.Play) return;
        if (m_MainController.IsUGUITouched) return;

        if (m_CharacterManager.MainCharacter.PlayTouch())
            return;
    }

    /// <summary>
    /// Shared by OnSceneDrag and OnScenePinch: set when a gesture starts, read on each update and
    /// cleared when it finishes.
    /// </summary>
    bool isUGUITouched;
    bool m_IsDragRotating;
    private void OnSceneDrag(DragGesture pDragGesture)
    {
        switch (pDragGesture.Phase)
        {
            case ContinuousGesturePhase.Started:
                {
                    isUGUITouched = m_MainController.IsUGUITouched; 
                    // The rotate-or-not choice is made once, from the first movement. For example,
                    // a start delta of (5, 2) rotates for the whole drag, while (1, 4) never
                    // rotates.
                    m_IsDragRotating = Mathf.Abs(pDragGesture.DeltaMove.x) > Mathf.Abs(pDragGesture.DeltaMove.y);
                    if (m_IsDragRotating)
                    {
                        // Stops any running tween on the character, such as the reset RotateTo, so
                        // it does not fight the manual rotation.
                        CCAction.Stop(m_CharacterManager.MainCharacter.gameObject);
                    }
                }
                break;
            case ContinuousGesturePhase.Updated:
                {
                    if (!isUGUITouched)
                    if (m_IsDragRotating)
                        m_CharacterManager.MainCharacter.transform.Rotate(0, -pDragGesture.DeltaMove.x * 0.5f, 0);
                }
                break;
            case ContinuousGesturePhase.Finished:
                {
                    isUGUITouched = false;
                }
                break;
        }
    }

    private void OnScenePinch(PinchGesture pPinchGesture)
    {
        switch (pPinchGesture.Phase)
        {
            case ContinuousGesturePhase.Started:
                isUGUITouched = m_MainController.IsUGUITouched;
                break;
            case ContinuousGesturePhase.Updated:
                if (!isUGUITouched)
                {
                    {
                        Vector3 pos = m_MainCamera.transform.localPosition;
                        // A positive pinch Delta moves the camera along Far minus Near. Scaling by
                        // frame time and 0.8 keeps the speed independent of frame rate.
                        pos += (m_CameraMoveDir) * (pPinchGesture.Delta) * Time.deltaTime * 0.8f;
                        pos.x = CheckValue(pos.x, m_CameraNearPos.x, m_CameraFarPos.x);
                        pos.y = CheckValue(pos.y, m_CameraNearPos.y, m_CameraFarPos.y);
                        pos.z = CheckValue(pos.z, m_CameraNearPos.z, m_CameraFarPos.z);
                        m_MainCamera.transform.localPosition = pos;
                    }
                }
                break;
            case ContinuousGesturePhase.Finished:
                isUGUITouched = false;
                break;
        }
    }

    /// <summary>
    /// Clamps value between x and y in whichever order they come. For example, CheckValue(2.5,
    /// 2.41, 1.63) gives min 1.63 and max 2.41, and returns 2.41.
    /// </summary>
    float CheckValue(float value, float x, float y)
    {
        float min;
        float max;
        if (x > y)
        {
            min = y;
            max = x;
        }
        else
        {
            min = x;
            max = y;
        }
        return Mathf.Clamp(value, min, max);
    }

    #region Scene Button
    /// <summary>
    /// Plays a sound, resets the view, then picks a look animation. Glass and Headdress share the
    /// hair clip, Shoes has its own, and every other type falls to the dress clip.
    /// </summary>
    private void OnDressChange(DressType type)
    {
        CCSound.Play("1.10");
        ResetCameraAndCharaceter();
        switch (type)
        {
            case DressType.Glass:
            case DressType.Headdress:
                m_CharacterManager.MainCharacter.Animation.PlayAnimation(m_MainController.gameData.CA_Dress_Look_Hair);
                break;
            case DressType.Shoes:
                m_CharacterManager.MainCharacter.Animation.PlayAnimation(m_MainController.gameData.CA_Dress_Look_Shoe);
                break;
            default:
                m_CharacterManager.MainCharacter.Animation.PlayAnimation(m_MainController.gameData.CA_Dress_Look_Dress);
                break;
        }
    }

    /// <summary>
    /// A category change only resets the camera and the character, with no sound or animation.
    /// </summary>
    private void OnCategoryBtnClick(DressType type)
    {
        ResetCameraAndCharaceter();
    }

    /// <summary>
    /// Both tweens last 0.5 s and run linearly. Rotating to zero undoes any drag rotation.
    /// </summary>
    private void ResetCameraAndCharaceter()
    {
        CCAction.Move(Camera.main.gameObject, m_CameraOriginPos, 0.5f, LeanTweenType.linear);
        CCAction.RotateTo(m_CharacterManager.MainCharacter.gameObject, Vector3.zero, 0.5f, LeanTweenType.linear);
    }
    #endregion
}
