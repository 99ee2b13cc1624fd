/*
 * Drag-and-drop base for home-decoration items. Start sets up a rigidbody and mesh collider,
 * derives X/Z clamp limits from the renderer bounds, clones the materials so tints stay per item,
 * and enters the lock state. SetMoveState makes the body take part in collisions and snapshots
 * child items. UpdateActive hides the item while the pointer is over the control bar. OnDragEnd
 * then removes the item, slides it back to its last clear lock position, or places it, and always
 * re-locks unless removed. The collision list is shared state: IsInCollision reads it,
 * RemoveCollider shrinks it and SetLockState clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TabTale;
using TabTale.Zenmenia;

/// <summary>
/// Home 拖拽物品脚本基类
/// </summary>
public class HomeDragBase : GameView
{
	//墙边移动
	const float MaxX = 3.6f;
	/// <summary>
	/// MaxZ and MinZ are combined with the model's Z offset and half-depth in InitCollider to give
	/// Pos_Max_Z and Pos_Min_Z.
	/// </summary>
	const float MaxZ = -2.29f;
	const float MinZ = 0.1f;

	/// <summary>
	/// Null until SetMoveState fills it; GetComponentsInChildren also returns this component, so
	/// loops over it include this item.
	/// </summary>
	private List<HomeDragBase> ChildList;

	public Vector3 DragOffset;//UI拖拽偏移m

	//数值范围
	protected float Pos_Max_X;
	/// <summary>
	/// Filled by InitCollider; in this class only Pos_Max_Z is read, to snap wall items.
	/// </summary>
	protected float Pos_Min_X;
	protected float Pos_Max_Z;
	protected float Pos_Min_Z;
	protected float Pos_Lock_Y;

	/// <summary>
	/// Integer divisions give 0 / 255 = 0 and 255 / 255 = 1, so this is opaque pure red.
	/// </summary>
	protected Color CollishColor = new Color(255f / 255, 0 / 255, 0 / 255, 255 / 255);
	protected Color NormalColor = new Color(150f / 255, 150f / 255, 150f / 255, 255 / 255);
	protected Color LockColor = new Color(150f / 255, 150f / 255, 150f / 255, 255 / 255);
	public HomeItemInfo m_info;
	protected List<GameObject> mCollisionList = new List<GameObject>();//碰撞物件
	public HomeDragBase.DragType itemDragType = HomeDragBase.DragType.Floor;
	protected MoveState moveState = MoveState.None;//当前物品状态	
	/// <summary>
	/// Caches the current tint so the Set*Color methods skip repeated material writes.
	/// </summary>
	protected ColorType m_ColorType = ColorType.None;
	/// <summary>
	/// Guards InitCollider, which is public and also called from Start, against running twice.
	/// </summary>
	protected bool Inited = false;

	[NonSerialized]
	public Transform mParent;
	public bool Enable_Height = true;
	protected HomeButtonMenu mDragButton;//拖拽按钮
	protected Rigidbody mRagidBody;//模型刚体

	[NonSerialized]
	public MeshCollider mMeshCollider;//网格碰撞
	public bool CollishWithFloor = false;//与地板碰撞

	/// <summary>
	/// Original _Color of each material, in the same order as sharedMaterials.
	/// </summary>
	List<Color> DefaultColor = new List<Color>();
	/// <summary>
	/// Last locked position taken while nothing collided; MoveBack returns here.
	/// </summary>
	protected Vector3 mLockPos;

	protected Transform mDefaultParent;

	public Vector3 LockPos
	{
		get { return mLockPos; }
	}

    [Inject]
    public GameRecordStateModel m_record { get; set; }

    /// <summary>
    /// True while the pointer is below the control bar, where dropping the item removes it.
    /// </summary>
    public static bool EnableToBar()
    {
        return Input.mousePosition.y < HomeControlBar.BackBarPosY;
    }

    /// <summary>
    /// Finds "GameObjectRoot" on first use; Start also sets the field directly, and AddShadow reads
    /// the field.
    /// </summary>
    protected Transform DefaultParent
    {
        get
        {
            if (mDefaultParent == null)
                mDefaultParent = GameObject.Find("GameObjectRoot").transform;
            return mDefaultParent;
        }
    }

    /// <summary>
    /// 模型网格碰撞体
    /// </summary>
	public MeshCollider MeshCollider
	{
		// An existing MeshCollider is reused; an added one starts non-convex, matching the lock
		// state.
		get
		{
			if (mMeshCollider == null)
			{
				mMeshCollider = GetComponent<MeshCollider>();
				if (mMeshCollider == null)
				{
					mMeshCollider = gameObject.AddComponent<MeshCollider>();
					mMeshCollider.convex = false;
				}
			}
			return mMeshCollider;
		}
	}

    /// <summary>
    /// 物品造型是否碰撞
    /// </summary>
	public virtual bool IsInCollision()
	{
		if(mCollisionList.Count == 0)
		{
			return false;
		}
		return true;
	}

    /// <summary>
    /// 删除碰撞对象
    /// </summary>
    /// <param name="obj"></param>
	public void RemoveCollider(GameObject obj)
	{
		if (mCollisionList.Contains(obj))
		{
			mCollisionList.Remove(obj);
		}
	}
	protected Animation mAnimation;
    protected override void Awake()
    {
        base.Awake();
        mAnimation = GetComponent<Animation>();
    }

	/// <summary>
	/// InitCollider must come before AddShadow, which sizes the shadow from m_MeshRenderer set in
	/// InitMeshRenderer; mDefaultParent is set first because AddShadow uses it as the shadow's
	/// parent.
	/// </summary>
	protected override void Start()
	{
		base.Start();
        mDefaultParent = GameObject.Find("GameObjectRoot").transform;
		InitCollider();
		Init();
		AddShadow();
	}
	/// <summary>
	/// The shadow is a separate GameObject, so it is destroyed along with the item.
	/// </summary>
	public void DestorySelf()
	{
		if(m_Shadow != null)
			GameObject.Destroy(m_Shadow.gameObject);
		
		Destroy(gameObject);
	}

	/// <summary>
	/// Hides the particle effect and parks the TV player 1000 units up, saving its local position
	/// for SwitchTV.
	/// </summary>
	protected virtual void Init()
	{
		m_Particle = GetComponentInChildren<ParticleSystem>();
		if(m_Particle != null)
		{
			m_Particle.gameObject.SetActive(false);
		}

		m_MediaPlayer = GetComponentInChildren<HomeTVPlayer>();
		if(m_MediaPlayer != null)
		{
			m_TvPos = m_MediaPlayer.transform.localPosition;
			m_MediaPlayer.transform.localPosition = new Vector3(0, 1000, 0);
		}
	}

    /// <summary>
    /// 设置物品坐标(覆盖该方法实现自己的定位)
    /// </summary>
    /// <param name="pos"></param>
	public virtual void SetPosition(Vector3 pos)
	{

	}
    protected virtual void OnCollisionEnter(Collision collision)
    {

    }
    protected virtual void OnCollisionExit(Collision collision)
    {

    }
    /// <summary>
    /// Floor and Props only freeze rotation; Wall also freezes Z so the item slides only along the
    /// wall plane.
    /// </summary>
    private void InitRagidBody()
    {
        if (itemDragType == HomeDragBase.DragType.Floor)
        {
            mRagidBody.constraints = RigidbodyConstraints.FreezeRotation;
        }
        if (itemDragType == HomeDragBase.DragType.Props)
        {
            mRagidBody.constraints = RigidbodyConstraints.FreezeRotation;
        }
        if (itemDragType == HomeDragBase.DragType.Wall)
        {
            mRagidBody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        }
    }
    private void LockRagidBody()
    {
        mRagidBody.constraints = RigidbodyConstraints.FreezeAll;
    }

    /// <summary>
    /// 初始化碰撞体
    /// </summary>
	public void InitCollider()
	{
        //1刚体
        //**********************************************
		if(Inited){
			return;
		}
		Inited = true;
        // A rigidbody added here gets no gravity and is kinematic; an existing one keeps its
        // settings until SetLockState makes it kinematic.
        mRagidBody = GetComponent<Rigidbody>();
		if (mRagidBody == null)
		{
            mRagidBody = gameObject.AddComponent<Rigidbody>();
            mRagidBody.useGravity = false;
            mRagidBody.isKinematic = true;
		}

        //2模型碰撞范围
        //**********************************************
		MeshRenderer meshRenderer = gameObject.GetComponentInChildren<MeshRenderer>();
		// World-space bounds; offset is how far the visual centre sits from the pivot.
		Vector3 offset;
		Vector3 modelSize;
		{
			offset = meshRenderer.bounds.center - transform.position;
			modelSize = meshRenderer.bounds.size; 
		}
		{
			// Range example: with offset.x 0.2 and size.x 1.0, Pos_Max_X = 3.6 - (0.2 + 0.5) = 2.9
			// and Pos_Min_X = -3.6 - (0.2 - 0.5) = -3.3.
			Pos_Max_X = MaxX - (offset.x + modelSize.x/2);
			Pos_Min_X = -MaxX - (offset.x - modelSize.x/2);
			// Z example: offset.z 0 and size.z 0.4 give Pos_Max_Z = -2.29 - (0 - 0.2) = -2.09 and
			// Pos_Min_Z = 0.1 + (0 - 0.2) = -0.1.
			Pos_Max_Z = MaxZ - (offset.z - modelSize.z / 2);
			Pos_Min_Z = MinZ + (offset.z - modelSize.z / 2);
			// Wall items are pushed to Pos_Max_Z at creation.
			if (itemDragType == DragType.Wall)
			{
				Vector3 pos = transform.position;
				pos.z = Pos_Max_Z;
				transform.position = pos;
			}
		}

        InitMeshRenderer();
        InitRagidBody();
		// The collision list is still empty, so this records the starting position as mLockPos.
		SetLockState();
	}
	/// <summary>
	/// Stores the original colours, then swaps in instantiated copies of every material so later
	/// tinting through sharedMaterials changes only this item.
	/// </summary>
	private void InitMeshRenderer()
	{
		m_MeshRenderer = gameObject.GetComponentInChildren<MeshRenderer>();
		Material[] materials = m_MeshRenderer.sharedMaterials;
		foreach(var mt in materials)
		{
			DefaultColor.Add(mt.GetColor("_Color"));
		}
		List<Material> mats = new List<Material>();
		for(int i = 0; i < materials.Length; i++)
		{
			Material mat = materials[i];
			mats.Add(GameObject.Instantiate(mat));
		}
		m_MeshRenderer.sharedMaterials = mats.ToArray();
	}

	/// <summary>
	/// A non-kinematic body with a convex collider receives collision events while dragged, and
	/// FreezeAll keeps physics from moving or rotating it. Unity requires convex mesh colliders on
	/// non-kinematic bodies.
	/// </summary>
	public virtual void SetMoveState()
	{
		moveState = MoveState.Move;
		LockRagidBody();
		MeshCollider.convex = true;
		mRagidBody.isKinematic = false;
		UpdateColor();
		ChildList = new List<HomeDragBase>(GetComponentsInChildren<HomeDragBase>());
		HomeDragAnimation.Instance.Stop();
	}
	/// <summary>
	/// mLockPos is updated only when nothing collides, so MoveBack always targets the last clear
	/// spot. The collision list and DragOffset are reset for the next drag.
	/// </summary>
	public virtual void SetLockState()
	{
		moveState = MoveState.Lock;

		InitRagidBody();
		MeshCollider.convex = false;
		mRagidBody.isKinematic = true;
		UpdateColor();

		if (!IsInCollision())
		{
			mLockPos = transform.position;
		}
        transform.position = transform.position;
        mCollisionList.Clear();
		DragOffset = Vector3.zero;
    }
    /// <summary>
    /// Over the bar the item and shadow hide and each child's drag button shows, following the
    /// pointer unless this item's button is being dragged. Elsewhere the buttons hide and the item
    /// shows. UpdateColor does nothing while the item is inactive.
    /// </summary>
    protected void UpdateActive()
    {
        if (HomeDragBase.EnableToBar())
        {
            {
                gameObject.SetActive(false);
                if (m_Shadow != null)
                    m_Shadow.gameObject.SetActive(false);

                if (ChildList != null)
                {
                    foreach (var obj in ChildList)
                    {
                        obj.DragButton.SetShowEnable(true);
                        if (!DragButton.ButtonInDrag)
                        {
                            obj.DragButton.transform.position = CCTool.GetScreenToUIWorldPos(Input.mousePosition);
                        }
                    }
                }
            }
        }
        else
        {
            DragButton.SetShowEnable(false);
            gameObject.SetActive(true);
            if (m_Shadow != null)
                m_Shadow.gameObject.SetActive(true);

            if (ChildList != null)
            {
                foreach (var obj in ChildList)
                {
                    obj.DragButton.SetShowEnable(false);
                }
            }
        }
        UpdateColor();
    }
	
	protected virtual void UpdateColor()
	{
        if (!gameObject.activeSelf)
        {
            return;
        }
		// A locked item always gets its default colours, whatever the collision list holds.
		if (moveState == MoveState.Lock)
		{
		    SetNormalColor();
			return;
		}
		if(IsInCollision())
		{
			SetCollisionColor();
		}
		else
		{
			SetMoveColor();
		} 
	}

	public enum ColorType
	{
		None,
		Move,
		Collish
	}

	public enum MoveState
	{
		None,
		Move,
		Lock
	}

	public enum DragType
	{
		Floor,
		Wall,
		Props
	}

	public void SetNormalColor()
	{
		if (m_ColorType == ColorType.None)
			return;
		m_ColorType = ColorType.None;
		Material[] materials = m_MeshRenderer.sharedMaterials;
		for (int i = 0; i < materials.Length;i++ )
		{
			var mt= materials[i];
			mt.SetColor("_Color", DefaultColor[i]);
		}
	}

	/// <summary>
	/// Also restores the default colours, so a clear moving item looks like a locked one; only
	/// m_ColorType differs.
	/// </summary>
	public void SetMoveColor()
	{
		if (m_ColorType == ColorType.Move)
			return;
		m_ColorType = ColorType.Move;
		Material[] materials = m_MeshRenderer.sharedMaterials;
		for (int i = 0; i < materials.Length; i++)
		{
			var mt = materials[i];
			mt.SetColor("_Color", DefaultColor[i]);
		}
	}

	/// <summary>
	/// Tints every material red. Switching back works because the other setters see a different
	/// m_ColorType.
	/// </summary>
	public void SetCollisionColor()
	{
		if (m_ColorType == ColorType.Collish)
			return;
		m_ColorType = ColorType.Collish;
        Material[] materials = m_MeshRenderer.sharedMaterials;
        foreach (var mt in materials)
        {
            mt.SetColor("_Color", CollishColor);
        }
	}
	/// <summary>
	/// Tweens back to mLockPos over 0.3 seconds at linear speed.
	/// </summary>
	public void MoveBack()
	{
		CCAction.Move(gameObject, mLockPos, 0.3f, LeanTweenType.linear);
	}

    public HomeButtonMenu DragButton
    {
        get
        {
            return mDragButton;
        }
        set
        {
            this.mDragButton = value;
        }
    }

    protected bool IsColliderInside(MeshCollider otherCollider)
    {
        return false;
    }


    /// <summary>
    /// ChildList is iterated without a null check, so SetMoveState must have run first.
    /// </summary>
    public void OnDragEnd()
    {
        if (HomeDragBase.EnableToBar())
        {
            foreach (var obj in ChildList)
            {
                obj.DragButton.ResetButton();
                obj.DestorySelf();
            }

            if (m_Shadow != null)
                Destroy(m_Shadow.gameObject);
            Destroy(gameObject);
            // The removal counter is incremented, then reported as a "Gift_Removed" event.
            m_record.HomeGiftRemoved++;
            CCFlurry.Count("Gift_Removed", "Count", m_record.HomeGiftRemoved);
        }
        else
        {
            // MoveBack reads mLockPos before SetLockState; since a collision exists, SetLockState
            // keeps that position.
            if (IsInCollision())
                MoveBack();
            else
            {
                PlayPutAnimation();
            }
            SetLockState();
        }
    }

    public void PlayPutAnimation()
    {
        HomeDragAnimation.Instance.Play(gameObject);
        CCSound.Play(GameAudioType.Home_Model_Putdown);
    }

    /// <summary>
    /// Each switch acts only when the item has the matching lamp tag, particle system or TV player.
    /// </summary>
    public void PlayTouchAnimation()
    {
        HomeDragAnimation.Instance.Play(gameObject);

        SwitchLight();
        SwitchRadio();
        SwitchTV();
        CCSound.Play(GameAudioType.Home_Model_Click);
    }

    private void SwitchLight()
    {
        if (m_info.tag == HomeItemTag.Home_01_Lamp || m_info.tag == HomeItemTag.Home_02_Lamp || m_info.tag == HomeItemTag.Home_03_Lamp || m_info.tag == HomeItemTag.Home_04_Lamp)
        {
            GetComponent<HomeLight>().SwitchLight();
        }
    }

    private ParticleSystem m_Particle;
    private MeshRenderer m_MeshRenderer;
    /// <summary>
    /// Toggles the particle effect. When it turns on, a looping "radio" animation plays on the
    /// first MeshRenderer's CCCharacterAnimation; when it turns off, the animation stops.
    /// </summary>
    private void SwitchRadio()
    {
        if (m_Particle != null)
        {
            bool isShow = m_Particle.gameObject.activeSelf;
            isShow = !isShow;
            m_Particle.gameObject.SetActive(isShow);

            MeshRenderer mesh = gameObject.GetComponentInChildren<MeshRenderer>();
            if (mesh == null)
                return;
            CCCharacterAnimation aniRoot = mesh.GetComponent<CCCharacterAnimation>();
            if (aniRoot == null)
                return;
            if (isShow)
            {
                CCAnimationData aniData = new CCAnimationData("radio", string.Empty, WrapMode.Loop);
                aniRoot.PlayAnimation(aniData);
            }
            else
            {
                aniRoot.Stop();
            }
        }
    }

    HomeTVPlayer m_MediaPlayer;
    bool m_TvShowEnable = false;
    Vector3 m_TvPos = Vector3.zero;
    /// <summary>
    /// Shows the player by restoring its saved local position and playing, and hides it by parking
    /// it at y = 1000 and stopping.
    /// </summary>
    private void SwitchTV()
    {
        if (m_MediaPlayer == null)
            return;
        m_TvShowEnable = !m_TvShowEnable;
        if (m_TvShowEnable)
        {
            m_MediaPlayer.transform.localPosition = m_TvPos;
            m_MediaPlayer.Play();
        }
        else
        {
            m_MediaPlayer.transform.localPosition = new Vector3(0, 1000, 0);
            m_MediaPlayer.Stop();
        }
    }

    protected GameShadow m_Shadow;
    /// <summary>
    /// Wall items and the two carpet tags get no shadow. Other shadows are sized from the renderer
    /// bounds and do not follow Y.
    /// </summary>
    void AddShadow()
    {
        if (itemDragType == DragType.Wall || m_info.tag == HomeItemTag.Carpet_01 || m_info.tag == HomeItemTag.Carpet_02)
            return;

        GameShadow shadow = GameShadow.Create(transform, mDefaultParent);
        shadow.followY = false;
        shadow.InitSize(m_MeshRenderer.bounds);
        m_Shadow = shadow;
    }

    /// <summary>
    /// Loads the prefab named by HomeData, places it, and sets mParent and m_info. Unity calls
    /// Start after this returns, so AddShadow can read m_info.
    /// </summary>
    public static HomeDragBase Create(HomeItemInfo info, Transform parentTrans, Vector3 pos)
    {
        string prefabName = HomeData.Instance.GetPrefabsName(info);
        GameObject obj = CCLoad.LoadGameObject(prefabName, parentTrans, true);
        obj.transform.position = pos;
        HomeDragBase dragBase = obj.GetComponent<HomeDragBase>();
        dragBase.mParent = parentTrans;
        dragBase.m_info = info;
        return dragBase;
    }
}
