/*
 * Owns the main character and each character's saved outfit. Start seeds defaults for two
 * characters, then Load replaces them with entries read from the injected record under dress_save.
 * SetCharacter only records the chosen ID; InitMainCharacter then builds that character and
 * dresses it from the table. SaveCharacterDress writes the current outfit back to the table and to
 * the record as JSON.
 */
using UnityEngine;
using TabTale;
using System.Collections.Generic;
using LitJson;
using System.Linq;

using TabTale.Zenmenia;


public class CCCharacterManager : GameView
{
    [Inject]
    public GameRecordStateModel m_record{set;get;}
    
    CCCharacterControl m_MainCharacter;
    public CCCharacterControl MainCharacter
    {
        get { return m_MainCharacter; }
    }

    public CCCharacterControl TargetCharacter
    {
        get;
        set;
    }

    GameCharacterID m_CurCharacterID = GameCharacterID.Character_1;
    public GameCharacterID MainCharacterID
    {
        get { return m_CurCharacterID; }
    }

    protected override void Start()
    {
        base.Start();
        Init();
        Load();
    }

    public void InitMainCharacter()
    {
        // A rebuild happens only when the character is missing or the chosen ID changed since it
        // was built.
        if (m_MainCharacter != null && m_MainCharacter.CharacterID == m_CurCharacterID)
            return;

        if (m_MainCharacter != null)
        {
            Destroy(m_MainCharacter.gameObject);
            m_MainCharacter = null;
        }

        m_MainCharacter = CCCharacterControl.CreateCharacter(m_CurCharacterID, transform);

        SetDress(m_MainCharacter,m_CurCharacterID);

        m_MainCharacter.InitShadow();
    }

    GameObjectState saveState = new GameObjectState();

    public void SaveState()
    {
        if (m_MainCharacter == null)
            return;

        // Resets the transform, stops the animation and re-anchors the shadow; the character stays
        // visible.
        m_MainCharacter.SetDefaultPositon();
        m_MainCharacter.Animation.Stop();

        m_MainCharacter.InitShadow();
    }

    public void LoadState()
    {
        if (m_MainCharacter == null)
            return;

        m_MainCharacter.gameObject.SetActive(false);
    }

    public void SetCharacter(GameCharacterID ID)
    {
        if (m_MainCharacter != null && m_CurCharacterID == ID)
            return;

        // The new ID takes effect only at the next InitMainCharacter.
        m_CurCharacterID = ID;
        GameData.CurCharaterID = ID;
        
    }

    /// <summary>
    /// Per-character outfits, the only state Save writes and Load fills.
    /// </summary>
    Dictionary<GameCharacterID, List<CCDressItemData>> m_SaveData = new Dictionary<GameCharacterID, List<CCDressItemData>>();

    public CCDressItemData[] GetDressData(GameCharacterID ID)
    {
        if (m_SaveData.ContainsKey(ID))
        {
            // A copy, so callers cannot change the stored list.
            return m_SaveData[ID].ToArray();
        }

        return new CCDressItemData[0];
    }

    public void SetDressData(GameCharacterID ID, CCDressItemData[] array)
    {
        // The array is copied into a new list, which replaces any earlier entry for this ID.
        List<CCDressItemData> list = new List<CCDressItemData>(array);

        if (!m_SaveData.ContainsKey(ID))
        {
            m_SaveData.Add(ID, list);
        }
        else
        {
            m_SaveData[ID] = list;
        }
    }

    public void SaveCharacterDress()
    {
        // Needs a built main character; reads its live outfit, not the table.
        SetDressData(MainCharacterID, MainCharacter.Dress.GetDressData());

        Save();
    }

    public void Save()
    {
        JsonData root = new JsonData();

        foreach (KeyValuePair<GameCharacterID, List<CCDressItemData>> item in m_SaveData)
        {
            JsonData json = new JsonData();

            // Each entry becomes an object like {"ID": "Character_3", "data": ["Headdress,1,10"]},
            // with data set to an empty string when the list is empty.
            json["ID"] = item.Key.ToString();

            JsonData items = new JsonData();

            List<CCDressItemData> list = item.Value;

            if (list.Count > 0)
            {
                foreach (CCDressItemData data in list)
                {
                    items.Add(data.ToString());
                }
            }
            else
            {
                items = string.Empty;
            }

            json["data"] = items;

            root.Add(json);
        }

        // root becomes an array only after its first Add, so an empty table writes nothing.
        if (root.IsArray && m_record != null)
        {
            m_record.SetData("dress_save", root.ToJson());
        }
    }

    /// <summary>
    /// A "data" value that is not an array, such as the empty string from Save, loads as an empty
    /// list, so that character wears nothing.
    /// </summary>
    private void Load()
    {
        if (m_record == null)
            return;
        JsonData root = LitJson.JsonMapper.ToObject(m_record.GetString("dress_save"));

        if (!root.IsArray)
            return;

        int len=root.Count;

        for (int i = 0; i < len; i++)
        {
            string ID_str = root[i]["ID"].ToString();
            JsonData items = root[i]["data"];

            // Entries for IDs seeded by Init are replaced here, while seeded IDs missing from the
            // save keep their defaults.
            GameCharacterID ID=CCTool.GetEnmu<GameCharacterID>(ID_str);

            List<CCDressItemData> list=new List<CCDressItemData>();
            if (items.IsArray)
            {
                int leng=items.Count;
                for (int j = 0; j < leng; j++)
                {
                    list.Add(new CCDressItemData(items[j].ToString()));
                }
            }
            SetDressData(ID, list.ToArray());
        }
    }

    public void SetDress(CCCharacterControl control, GameCharacterID ID)
    {
        control.Dress.SetDress(GetDressData(ID));
    }

    private void Init()
    {
        List<CCDressItemData> list = new List<CCDressItemData>();
        // Headdress 10 with the default color 1 for characters 3 and 4; each call gets its own
        // array copy.
        list.Add(new CCDressItemData(DressType.Headdress, 10));
        SetDressData(GameCharacterID.Character_3, list.ToArray());

        SetDressData(GameCharacterID.Character_4, list.ToArray());
    }
}
