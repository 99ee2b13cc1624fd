using System.Collections;
using UnityEngine;
using TabTale;

/// <summary>
/// The dance part of the party: its item buttons ring the door bell (each ring turns the camera to
/// the door, OnPlayBell(true), or back to the dance, OnPlayBell(false)) or play an item's particle
/// and sound. When the controls are in, the pets start dancing.
/// </summary>
public class PartyPlayControl : GameView
{
    private const float ShowTime = 0.3f;

    public System.Action<bool> OnPlayBell = (status) => { };

    private bool m_BellOn;

    protected override void Start()
    {
        base.Start();
        CCItemButton[] buttons = GetComponentsInChildren<CCItemButton>();
        foreach (CCItemButton button in buttons)
        {
            button.onItemClick += OnItemClick;
        }
    }

    /// <summary>
    /// Brings in the dance controls; ends when they are in place and the pets dance.
    /// </summary>
    public IEnumerator StartShow()
    {
        gameObject.SetActive(true);
        yield return new WaitForSeconds(ShowTime);
        if (PartySceneManager.Instance != null)
        {
            PartySceneManager.Instance.GetComponent<PartyCharacterControl>().StartDance();
        }
    }

    private void OnItemClick(GameItemID id)
    {
        switch (id)
        {
            case GameItemID.Party_Bell:
                m_BellOn = !m_BellOn;
                OnPlayBell(m_BellOn);
                break;
            case GameItemID.Party_Caidai:
                PlayItem(PlayerKey.party_Particle_Caidai, GameAudioType.Party_Caidai);
                break;
            case GameItemID.Party_Bubble:
                PlayItem(PlayerKey.party_Particle_Bubble, GameAudioType.Party_Bubble);
                break;
            case GameItemID.Party_Star:
                PlayItem(PlayerKey.party_Particle_Star, GameAudioType.Party_Star);
                break;
            case GameItemID.Party_Fangk:
                PlayItem(PlayerKey.party_Particle_Fangk, GameAudioType.Party_Fangk);
                break;
        }
        if (PartySceneManager.Instance != null)
        {
            PartySceneManager.Instance.AddPlayItemFlurry(id.ToString());
        }
    }

    private void PlayItem(string particle, GameAudioType sound)
    {
        CCLoad.LoadGameObject(particle, transform);
        CCSound.Play(sound);
    }
}
