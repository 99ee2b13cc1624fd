/*
 * Dresses a character. SetCharacter loads the body under the skeleton and rebinds its skinned
 * meshes to the skeleton's bones by name. AddDress loads a clothing prefab per type the same way,
 * or sets a tattoo on the body. Two dictionaries track the spawned object and the item data for
 * each type, and GetDressData and SetDress move that data out and in.
 */
using UnityEngine;
using System.Collections.Generic;
using TabTale.Zenmenia;


public class CCCharacterDress : MonoBehaviour
{
    /// <summary>
    /// All transforms under this object, captured before any body or clothing is loaded, so it
    /// holds only the skeleton's transforms.
    /// </summary>
    Transform[] m_hips;

    Dictionary<DressType, GameObject> m_DressObject;

    Dictionary<DressType, CCDressItemData> m_DressData;

    CCCharacterBody m_Body;

    void Awake()
    {
        m_DressObject = new Dictionary<DressType, GameObject>();
        m_DressData = new Dictionary<DressType, CCDressItemData>();

        if (m_hips == null)
        {
            m_hips = GetComponentsInChildren<Transform>();
        }
    }

    void LoadCharacter(string name)
    {
       m_Body = CCLoad.Load<CCCharacterBody>(name, transform);
		SkinnedMeshRenderer[] mrs=m_Body.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer mr in mrs) {
			BindBone (mr);
		}
    }

    void BindBone(SkinnedMeshRenderer smr)
    {
        // Each renderer bone is replaced by the first skeleton transform with the same name; a
        // bone with no match is dropped, so the array can come out shorter.
        List<Transform> trans = new List<Transform>();

        foreach (Transform b in smr.bones)
        {
            for (int i = 0; i < m_hips.Length; i++)
            {
                if (m_hips[i].name != b.name)
                {
                    continue;    
                }
                trans.Add(m_hips[i]);
                break;
            }
        }
        smr.bones = trans.ToArray();
    }

    public static string GetCharacterName(GameCharacterID ID)
    {
        // Character_1 to Character_4 map to pet_001 to pet_004; any other ID falls back to
        // pet_001.
        switch (ID)
        {
            case GameCharacterID.Character_1:
                return "pet_001";

            case GameCharacterID.Character_2:
                return "pet_002";

            case GameCharacterID.Character_3:
                return "pet_003";

            case GameCharacterID.Character_4:
                return "pet_004";

            default:
                return "pet_001";
        }
    }

    public void SetCharacter(GameCharacterID ID)
    {
        if (m_hips==null)
        {
            m_hips = GetComponentsInChildren<Transform>();
        }

        string name = GetCharacterName( ID );

        LoadCharacter( name );
    }

    public void AddDress(DressType type, int index,int pColorIndex=1)
    {
        // Clears this type and any type it conflicts with before loading the new one.
        RemoveDress(type);

        if (type == DressType.Tattoo)
        {
            m_Body.SetTattoo( index );
        }
        else
        {
            // If CCEnum.Get returns X for the type, index 5 and color 2 give X/X_005_color_002.
            string pFileName = string.Format("{0}/{0}_{1:D3}_color_{2:D3}", CCEnum.Get(type,0), index, pColorIndex);

            GameObject dress = CCLoad.LoadGameObject(pFileName, transform);
            // A failed load returns before the item data is recorded, so GetDressData will not
            // list it.
            if (dress == null)
                return;

            SkinnedMeshRenderer mr = dress.GetComponentInChildren<SkinnedMeshRenderer>();

			TallenorSkinnedMeshParticleEffect pEffect=CCLoad.LoadResource<TallenorSkinnedMeshParticleEffect>("Tallenor SkinnedMesh ParticleEffect",mr.transform);
			pEffect.enabled=true;

			BindBone(mr);

			if (m_DressObject.ContainsKey (type)) {
				m_DressObject[type]=dress;
			}
			else
				m_DressObject.Add( type, dress );
        }

        if (m_DressData.ContainsKey(type))
        { 
            m_DressData[type].Init(type,index,pColorIndex);    
        }
        else
            m_DressData.Add(type, new CCDressItemData(type, index,pColorIndex));
    }

    public void AddDress(CCDressItemData item)
    { 
        AddDress(item.m_DressType,item.m_index,item.m_ColorIndex);
    }

    public void RemoveDress(DressType type)
    {
        // The data entry goes first, so the conflict checks below cannot recurse back into this
        // type.
        if (m_DressData.ContainsKey(type))
        { 
            m_DressData.Remove(type);        
        }

        if (type == DressType.Tattoo)
        {
            m_Body.RemoveTatton();
        }
        else
        {

            // A full dress and top or bottom pieces exclude each other. Removing a top while a
            // dress is held removes the dress, and that call then also removes any bottom.
            if (type == DressType.Dress)
            {
                if (m_DressData.ContainsKey(DressType.Top))
                {
                    RemoveDress(DressType.Top);
                }
                if (m_DressData.ContainsKey(DressType.Bottom))
                {
                    RemoveDress(DressType.Bottom);
                }
            }

            if (type == DressType.Top || type == DressType.Bottom)
            {
                if (m_DressData.ContainsKey(DressType.Dress))
                {
                    RemoveDress(DressType.Dress);
                }
            }


			if (m_DressObject.ContainsKey (type)) {
				Destroy(m_DressObject[type]);
				m_DressObject.Remove(type);
			}
        }
    }

    public CCDressItemData[] GetDressData()
    {
        List<CCDressItemData> list = new List<CCDressItemData>();
        foreach (KeyValuePair<DressType, CCDressItemData> item in m_DressData)
        { 
            list.Add(item.Value);
        }

        return list.ToArray();
    }

    public void SetDress(CCDressItemData[] array)
    {
        foreach (CCDressItemData item in array)
        { 
            // Later items replace earlier ones of the same type, and a dress item removes any tops
            // and bottoms applied before it.
            AddDress(item);
        }
    }

    public CCDressItemData GetDressItem(DressType type)
    {
        if (m_DressData.ContainsKey(type))
            return m_DressData[type];

        // Absent types return the default struct, with all fields at zero.
        return new CCDressItemData();
    }

}
