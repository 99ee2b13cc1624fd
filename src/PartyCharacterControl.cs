using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TabTale;
using TabTale.Zenmenia;

/// <summary>
/// The pets at the party, side by side. Character_1 is the host and is there from the start;
/// guests are added hidden and come in with their in clip when their button is switched on
/// (PartyCharacterEnableSignal), and play their out clip and leave when it is switched off. While
/// the room is designed the pets play the home idle set; from StartDance on each plays its dance.
/// </summary>
public class PartyCharacterControl : GameView
{
    private const float Spacing = 1.2f;

    [Inject]
    public PartyCharacterEnableSignal m_EnableSignal { get; set; }

    private Dictionary<GameCharacterID, CCCharacterControl> m_Characters = new Dictionary<GameCharacterID, CCCharacterControl>();

    // Pets switched off that are still playing their out clip; they no longer count as at the party.
    private List<CCCharacterControl> m_Leaving = new List<CCCharacterControl>();

    protected override void AddListeners()
    {
        base.AddListeners();
        m_EnableSignal.AddListener(OnCharacterEnable);
    }

    protected override void RemoveListeners()
    {
        m_EnableSignal.RemoveListener(OnCharacterEnable);
        base.RemoveListeners();
    }

    public void Init()
    {
        AddCharacter(GameCharacterID.Character_1);
        m_Characters[GameCharacterID.Character_1].SetActive(true);
    }

    /// <summary>
    /// Puts the pet at its place, hidden until it is switched on.
    /// </summary>
    public void AddCharacter(GameCharacterID id)
    {
        if (m_Characters.ContainsKey(id))
            return;

        CCCharacterControl character = CCCharacterControl.CreateCharacter(id, transform);
        character.transform.localPosition = new Vector3(((int)id - 2.5f) * Spacing, 0f, 0f);
        character.Animation.SetAnimationData(new HomeAnimationData());
        character.Animation.SwitchAnimation();
        character.SetActive(false);
        m_Characters.Add(id, character);
    }

    /// <summary>
    /// Every pet, shown or hidden, plays its own dance over and over from now on.
    /// </summary>
    public void StartDance()
    {
        GameData data = GameData.Instance;
        foreach (CCCharacterControl character in m_Characters.Values)
        {
            CCScenePlayerData danceData = new CCScenePlayerData();
            danceData.SetStanbyData(GetClip(character.CharacterID, data.CA_Party_Dance_01, data.CA_Party_Dance_02, data.CA_Party_Dance_03, data.CA_Party_Dance_04));
            character.Animation.SetAnimationData(danceData);
            if (character.gameObject.activeSelf)
                character.Animation.SwitchAnimation();
        }
    }

    private void OnCharacterEnable(GameCharacterID id, bool enable)
    {
        AddCharacter(id);
        CCCharacterControl character = m_Characters[id];
        // A click cuts the pet's in or out clip short, so a late out can't hide a pet switched on
        // again.
        character.StopAllCoroutines();
        m_Leaving.Remove(character);
        if (enable)
        {
            character.SetActive(true);
            character.StartCoroutine(PlayIn(character));
            if (PartySceneManager.Instance != null)
            {
                PartySceneManager.Instance.AddCharacterEnterFlurry(ActiveCount());
            }
        }
        else
        {
            m_Leaving.Add(character);
            character.StartCoroutine(PlayOut(character));
        }
    }

    /// <summary>
    /// The in clip, then the scene's clips (idle or dance) again.
    /// </summary>
    private IEnumerator PlayIn(CCCharacterControl character)
    {
        GameData data = GameData.Instance;
        CCCharacterAnimation anim = character.Animation;
        anim.SetAutoSwithEnable(false);
        yield return character.StartCoroutine(anim.StartPlay(GetClip(character.CharacterID, data.CA_Party_In_01, data.CA_Party_In_02, data.CA_Party_In_03, data.CA_Party_In_04)));
        anim.SetAutoSwithEnable(true);
        anim.SwitchAnimation();
    }

    /// <summary>
    /// The out clip, then the pet is hidden.
    /// </summary>
    private IEnumerator PlayOut(CCCharacterControl character)
    {
        GameData data = GameData.Instance;
        CCCharacterAnimation anim = character.Animation;
        anim.SetAutoSwithEnable(false);
        yield return character.StartCoroutine(anim.StartPlay(GetClip(character.CharacterID, data.CA_Party_Out_01, data.CA_Party_Out_02, data.CA_Party_Out_03, data.CA_Party_Out_04)));
        m_Leaving.Remove(character);
        character.SetActive(false);
    }

    /// <summary>
    /// The clip of the pet's own number out of the four given: Character_1 plays the first.
    /// </summary>
    private CCAnimationData GetClip(GameCharacterID id, params CCAnimationData[] clips)
    {
        return clips[(int)id - 1];
    }

    private int ActiveCount()
    {
        int count = 0;
        foreach (CCCharacterControl character in m_Characters.Values)
        {
            if (character.gameObject.activeSelf && !m_Leaving.Contains(character))
                count++;
        }
        return count;
    }
}
