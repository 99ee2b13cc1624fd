/*
 * Keeps the chosen variant number for each party category and swaps the matching piece of the room
 * when PartyBuildSignal fires. Start gives every category variant 1, and GetIndex lets the item
 * list read those numbers. setPartyItem stores a new number and routes it to the setter for its
 * category. Each setter destroys the current piece and loads a replacement under this transform by
 * a resource name with a two-digit number. Music has no piece and switches the background track
 * instead.
 */
using UnityEngine;
using TabTale;
using System.Collections.Generic;

public class PartyBuildControl : GameView
{
    [SerializeField]
    private GameObject m_floor;
    [SerializeField]
    private GameObject m_wall;
    [SerializeField]
    private GameObject m_sofa;
    [SerializeField]
    private GameObject m_balloon;
    [SerializeField]
    private GameObject m_audio;
    [SerializeField]
    private GameObject m_light;

    /// <summary>
    /// Filled in Start. GetIndex throws KeyNotFoundException if it runs before Start or is given a
    /// category not added there.
    /// </summary>
    private Dictionary<PartyCategory, int> m_CurData;

    [Inject]
    public PartyBuildSignal m_BuildSingal { get; set; }

    protected override void AddListeners()
    {
        base.AddListeners();
        // Paired with the RemoveListener call in RemoveListeners, so the handler is registered and
        // released together.
        m_BuildSingal.AddListener(setPartyItem);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        m_BuildSingal.RemoveListener(setPartyItem);
    }

    protected override void Start()
    {
        base.Start();
        m_CurData = new Dictionary<PartyCategory, int>();

        // Variants count from 1, matching the item buttons the list creates. Seeding only records
        // the selection and loads nothing, so the serialized pieces stay until a signal replaces
        // them.
        m_CurData.Add(PartyCategory.Audio, 1);
        m_CurData.Add(PartyCategory.Ballon, 1);
        m_CurData.Add(PartyCategory.Floor, 1);
        m_CurData.Add(PartyCategory.Lighting, 1);
        m_CurData.Add(PartyCategory.Music, 1);
        m_CurData.Add(PartyCategory.Sofa, 1);
        m_CurData.Add(PartyCategory.WallPaper, 1);
    }

    public int GetIndex(PartyCategory type)
    {
        
        return m_CurData[type];
    }

    public void setPartyItem(PartyCategory category, int index)
    {
        // Stored before the switch so GetIndex reports the new choice even for a category without
        // a case.
        m_CurData[category] = index;
        switch (category)
        {
            case PartyCategory.Audio:
                SetAudio(index);
                break;
            case PartyCategory.WallPaper:
                SetWall(index);
                break;
            case PartyCategory.Floor:
                SetFloor(index);
                break;
            case PartyCategory.Sofa:
                SetSofa(index);
                break;
            case PartyCategory.Ballon:
                SetBalloon(index);
                break;
            case PartyCategory.Lighting:
                SetLight(index);
                break;
            case PartyCategory.Music:
                SetMusic(index);
                break;
        }
    }

    void SetFloor(int index)
    {
        // The previous piece is destroyed first so each slot holds one object. On the first call
        // this removes the serialized one.
        if (m_floor != null) Destroy(m_floor);
        // {0:D2} pads to two digits, so index 3 gives party_floor_03 and index 12 gives
        // party_floor_12.
        string resource = string.Format("party_floor_{0:D2}", index);
        m_floor = CCLoad.LoadGameObject(resource, transform);
    }

    void SetWall(int index)
    {
        if (m_wall != null) Destroy(m_wall);
        string resource = string.Format("party_wallpaper_{0:D2}", index);
        m_wall = CCLoad.LoadGameObject(resource, transform);
    }

    void SetSofa(int index)
    {
        if (m_sofa != null) Destroy(m_sofa);
        string resource = string.Format("party_sofa_{0:D2}", index);
        m_sofa = CCLoad.LoadGameObject(resource, transform);
    }

    void SetBalloon(int index)
    {
        if (m_balloon != null) Destroy(m_balloon);
        string resource = string.Format("party_balloon_{0:D2}", index);
        m_balloon = CCLoad.LoadGameObject(resource, transform);
    }

    void SetAudio(int index)
    {
        if (m_audio != null) Destroy(m_audio);
        string resource = string.Format("party_audio_{0:D2}", index);
        m_audio = CCLoad.LoadGameObject(resource, transform);
    }

    void SetLight(int index)
    {
        if (m_light != null) Destroy(m_light);
        string resource = string.Format("party_light_{0:D2}", index);
        m_light = CCLoad.LoadGameObject(resource, transform);
    }

    void SetMusic(int index)
    {
        // Indexes 1 to 6 pick their own track. Any other value, such as 0 or 7, falls back to the
        // first track.
        switch(index)
        {
			case 1:
            CCSound.PlayBgMusic(GameAudioType.Party_BgMusic_01);
                break;
			case 2:
            CCSound.PlayBgMusic(GameAudioType.Party_BgMusic_02);
                break;
			case 3:
            CCSound.PlayBgMusic(GameAudioType.Party_BgMusic_03);
                break;
			case 4:
            CCSound.PlayBgMusic(GameAudioType.Party_BgMusic_04);
                break;
			case 5:
            CCSound.PlayBgMusic(GameAudioType.Party_BgMusic_05);
                break;
			case 6:
            CCSound.PlayBgMusic(GameAudioType.Party_BgMusic_06);
                break;
            default:
            CCSound.PlayBgMusic(GameAudioType.Party_BgMusic_01);
                break;
        }

    }
}
