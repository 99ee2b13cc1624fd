/*
 * A draggable scene item that knows whether it is finished in the current scene. While dragged it
 * moves onto the UI canvas, and when moved back it returns to its saved parent, sibling slot and
 * local position. Start reads the saved finish flag, hides or collects the collider objects that
 * share its item ID, and picks the character animation to use. Subclasses call SetFinishStatus to
 * store completion and send the star and finish signals. That call also arms a particle, which
 * MoveBackFinish plays once before restoring the hierarchy. Scene status is Using during a drag
 * and Play after the move back.
 */
using UnityEngine;
using System.Collections.Generic;
using TabTale;
using TabTale.Zenmenia;
using UnityEngine.EventSystems;

public class GameItemBaseDragButton : CCDragButton, IGameItem {

	[Inject]
	public ProcessBarAddSignal m_StarAddSignal {get;set;}
	[Inject]
	public CCCharacterManager m_CharacterManager {get;set;}
	[Inject]
	public GameData m_GameData {get;set;}
	[Inject]
    public GameItemFinishSignal m_FinishSignal { get; set; }
	[SerializeField]
	protected GameItemID m_ItemID;
	public GameItemID ItemID {get{return m_ItemID;}}
	public Transform ItemTrans {get{return transform;}}

	public Transform m_TriggerPoint;
	public Transform m_OffsetPoint;

	public GameObject m_FinishStatus;
	protected bool IsPlaying;
	protected bool hasAction;
	public bool hasFinished;
	bool mPlayFinishParticle = false;
	
	protected List<GameItemIDColliderObject> m_ItemChild;

	protected CCCharacterAnimation mAnimCtrl;

	/// <summary>
	/// GetFinishStatus must run before GetColliders, because GetColliders reads hasFinished to
	/// choose between hiding and collecting colliders.
	/// </summary>
	protected override void Start () {
		base.Start ();
		GetFinishStatus ();
		GetColliders ();
		if(m_OffsetPoint != null){
			// The offset point's local position is negated, so an offset point at (0, 40) gives a
			// dragOffset of (0, -40).
			dragOffset = m_OffsetPoint.localPosition * -1;
		}
		// A target character takes priority; the main character's animation is used only when
		// there is no target.
		if(m_CharacterManager.TargetCharacter != null){
			mAnimCtrl = m_CharacterManager.TargetCharacter.Animation;
		}else{
			mAnimCtrl = m_CharacterManager.MainCharacter.Animation;
		}
		// The original parent, sibling index and local position are saved here so MoveBackFinish
		// can undo the reparenting done at drag start.
		mOrignSiblingIndex = transform.GetSiblingIndex ();
		mParentTrans = transform.parent;
		mOriginPos = transform.localPosition;
	}

	protected override void OnButtonPress (bool press)
	{
		base.OnButtonPress (press);
		if(press){
			OnPressDown();
		}else if(!InDrag){
			OnPressUp();
		}
	}
	protected virtual void OnPressDown(){

	}
	protected virtual void OnPressUp(){

	}

    protected override void OnCCDragStart(PointerEventData eventData)
    {
		base.OnCCDragStart (eventData);
        m_MainCtrl.SetTouchEnable(true);

		// The world position is saved and reassigned around SetParent so the item stays where it
		// is on screen while its parent changes to the UI canvas.
		Vector3 worldPos = transform.position;
		transform.SetParent(GameMainController.Canvas_UI.transform);
		transform.position = worldPos;
		transform.SetSiblingIndex(100);

		GameMainController.SceneStaus = SceneStatus.Using;
    }

    protected override void OnCCDragMove(PointerEventData eventData)
    {
		base.OnCCDragMove (eventData);
    }

	protected override void OnCCDragEnd(PointerEventData eventData)
	{
		base.OnCCDragEnd (eventData);
		if(!hasAction){}
	}

	public override void StopDrag ()
	{
		base.StopDrag ();
	}

	protected void GetFinishStatus(){
		// Reads the completion flag stored in game data for this item in the current scene, so
		// items already done show their finished state at load.
		hasFinished = m_MainCtrl.gameData.GetCurSceneItemFinish(m_ItemID);
		if(m_FinishStatus != null){
				m_FinishStatus.SetActive (hasFinished);
		}
	}

	protected void SetFinishStatus(){
		// This arms the one-time finish particle that MoveBackFinish plays when the item returns.
		mPlayFinishParticle = true;
		m_MainCtrl.gameData.SetCurSceneItemFinish(m_ItemID);
		hasFinished = true;
		if(m_FinishStatus != null){
				m_FinishStatus.SetActive (true);
		}
		// The star amount sent is the value game data holds for this item's ID.
		this.m_StarAddSignal.Dispatch (m_MainCtrl.gameData.GetItemStar(m_ItemID));
		this.m_FinishSignal.Dispatch ();
		PlayClincSmain();
		CCSound.Play (this.gameObject,"1.08");
	}

	private void GetColliders(){
		m_ItemChild = new List<GameItemIDColliderObject>();
		// Searches the whole scene root, not just this object's children, for collider objects
		// tagged with the same item ID. When the item is already finished, they are deactivated
		// and m_ItemChild stays empty.
		GameItemIDColliderObject[] colliderObjects = GameMainController.SceneManagerRoot.GetComponentsInChildren<GameItemIDColliderObject>();
		foreach(GameItemIDColliderObject colliderObject in colliderObjects){
			if(colliderObject.m_GameItemID == m_ItemID){
				if(hasFinished){
					colliderObject.gameObject.SetActive(false);
				}else{
					m_ItemChild.Add(colliderObject);
				}
			}
		}
	}

	protected Collider GetCollider(GameItemIDColliderObject pObj){return pObj.GetComponent<Collider>();}
	int mOrignSiblingIndex;
	Transform mParentTrans;
	Vector3 mOriginPos;
	/// <summary>
	/// Runs when the item's return movement completes. The particle flag is cleared first, so the
	/// particle plays at most once per SetFinishStatus.
	/// </summary>
	public override void MoveBackFinish ()
	{
		base.MoveBackFinish ();
		if(mPlayFinishParticle){
			mPlayFinishParticle = false;
			PlayParticle (new Vector3(startPos.x,startPos.y,-1));//改变父物体前调用，用startPos不是originPos
		}
		// Restores the parent, sibling slot and local position captured in Start.
		transform.SetParent(mParentTrans);
		transform.SetSiblingIndex(mOrignSiblingIndex);
		transform.localPosition = mOriginPos;
		GameMainController.SceneStaus = SceneStatus.Play;
	}

	/// <summary>
	/// Only the Spa and Clinic scenes have a finish particle; other scenes spawn nothing.
	/// </summary>
	public void PlayParticle(Vector3 pPos){
		if(m_MainCtrl.gameData.CurSceneID == GameSceneID.Spa){
			CCLoad.LoadGameObject("particle_spa_drag_finished",pPos);
		}else if(m_MainCtrl.gameData.CurSceneID == GameSceneID.Clinic){
			CCLoad.LoadGameObject("particle_clinic_drag_finished",pPos);
		}
	}

	/// <summary>
	/// In the Clinic the chosen character plays the smile animation; in the Spa a star effect is
	/// loaded under the scene root instead.
	/// </summary>
	private void PlayClincSmain(){
		if(m_MainCtrl.gameData.CurSceneID == GameSceneID.Clinic){
			mAnimCtrl.PlayAnimation(m_MainCtrl.gameData.CA_Clinic_Smile);
		}else if(m_MainCtrl.gameData.CurSceneID == GameSceneID.Spa){
			CCLoad.LoadGameObject("SPAFinsishStar",GameMainController.SceneManagerRoot);
		}
	}
}
