using System.Collections.Generic;
using UnityEngine;
using TabTale;

/// <summary>
/// The pets at the party, side by side. Character_1 is the host and is there from the start;
/// guests are added hidden and come in when their button is switched on
/// (PartyCharacterEnableSignal), and leave when it is switched off.
/// </summary>
public class PartyCharacterControl : GameView
{
    private const float Spacing = 1.2f;

    [Inject]
    public PartyCharacterEnableSignal m_EnableSignal { get; set; }

    private Dictionary<GameCharacterID, CCCharacterControl> m_Characters = new Dictionary<GameCharacterID, CCCharacterControl>();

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

    private void OnCharacterEnable(GameCharacterID id, bool enable)
    {
        AddCharacter(id);
        m_Characters[id].SetActive(enable);
        if (enable)
        {
            m_Characters[id].Animation.SwitchAnimation();
            if (PartySceneManager.Instance != null)
            {
                PartySceneManager.Instance.AddCharacterEnterFlurry(ActiveCount());
            }
        }
    }

    private int ActiveCount()
    {
        int count = 0;
        foreach (CCCharacterControl character in m_Characters.Values)
        {
            if (character.gameObject.activeSelf)
                count++;
        }
        return count;
    }
}
