/*
 * Assembles a character: CreateCharacter loads the player prefab and hands the ID to its dress
 * component, which loads the body. Awake gets or adds the animation and dress components and finds
 * the touch and bone helpers among the children, so the other methods rely on it having run. A
 * ground shadow is made lazily by the Shadow property or in Start, whichever comes first.
 * SetLayer, SetActive and InitShadow keep the shadow in step with the character.
 */
using UnityEngine;

public class CCCharacterControl : MonoBehaviour
{
    public GameCharacterID CharacterID;

    CCCharacterAnimation m_Animation;
	public CCCharacterAnimation Animation
	{ get { return m_Animation; } }

    CCCharacterDress m_DressControl;
    public CCCharacterDress Dress
    {
        get { return m_DressControl; }
    }

    CCCharacterTouch m_Touch;

    CCCharacterBoneControl m_Bone;
    public CCCharacterBoneControl Bone
    {
        get { return m_Bone; }
    }


    public GameShadow m_Shadow;
    public GameShadow Shadow
    {
        get
        {
            if (m_Shadow == null)
            {
                m_Shadow = GameShadow.Create(transform, transform.parent);
                m_Shadow.SetScale(new Vector3(4, 1, 6));
            }
            return m_Shadow;
        }
    }

    CapsuleCollider m_colider;

    /// <summary>
    /// Returns the component on this object, adding one if none exists, so Awake never leaves
    /// animation or dress null.
    /// </summary>
    T GetControl<T>() where T:Component
    {
        T control = GetComponent<T>();
        if (control == null)
        {
            control = gameObject.AddComponent<T>();
        }
        return control;
    }

    public static CCCharacterControl CreateCharacter(GameCharacterID ID, Transform parent)
    {
        GameObject character = CCLoad.LoadGameObject("player", parent);
        CCCharacterControl control=character.GetComponent<CCCharacterControl>();
        control.CharacterID = ID;
        // Dress is assigned in Awake, so the loaded object must have woken before this call.
        control.Dress.SetCharacter(ID);

        return control;
    }

    Quaternion m_StartRotation;

    void Awake()
    {
        m_Animation = GetControl<CCCharacterAnimation>();
        m_DressControl = GetControl<CCCharacterDress>();
        m_Touch = GetComponentInChildren<CCCharacterTouch>();
        m_colider = GetComponent<CapsuleCollider>();

        m_Bone= GetComponentInChildren<CCCharacterBoneControl>();

        // Kept so SetDefaultPositon can restore the prefab's starting rotation.
        m_StartRotation = transform.rotation;
        
    }

    void Start()
    {
        if (m_Shadow == null)
        {
            m_Shadow = GameShadow.Create(transform, transform.parent);
            m_Shadow.SetScale(new Vector3(4, 1, 6));
        }
    }

    public bool PlayTouch()
    {
        if (m_Touch == null || m_Animation == null)
            return false;

        // Returns Non when the pointer ray misses this character, and no animation plays then.
        CharacterPart part=m_Touch.GetTouchPart();

        if (part == CharacterPart.Non)
            return false;

        m_Animation.PlayTouch(part);

        return true;
    }

    public bool IsTouch()
    {
        return CCCollider.GetHitEnable(m_colider, Input.mousePosition);
    }

    public void SetLayer(int layer)
    {
        // Without includeInactive, inactive children keep their old layer; the shadow's layer is
        // set separately afterwards.
        Transform[] trans = GetComponentsInChildren<Transform>();
        foreach (Transform t in trans)
        {
            t.gameObject.layer = layer;
        }
        this.Shadow.gameObject.layer = layer;
    }

    public void SetActive(bool Enable)
    {
        this.Shadow.gameObject.SetActive(Enable);
        gameObject.SetActive(Enable);
    }

    public void SetDefaultPositon()
    {
        transform.position = Vector3.zero;
        transform.localScale = Vector3.one;
        transform.rotation = m_StartRotation;
    }

    public void InitShadow()
    {
        // Puts the main bone at a fixed world position and gives the shadow the same value as the
        // root offset of the bone it follows.
        Bone.MainBone.transform.position =new Vector3(0.02f, 0f, 0);
        Shadow.ResetRootOffset();
        Shadow.SetFollowRootTrans(Bone.MainBone.transform);
        Shadow.RootOffset = new Vector3(0.02f, 0f, 0);
        Shadow.followY = false;
    }
}
