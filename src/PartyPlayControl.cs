using System.Collections;
using UnityEngine;
using TabTale;

/// <summary>
/// The dance part of the party: its item buttons ring the door bell (the camera turns to the door
/// while it rings, OnPlayBell(true), and back after, OnPlayBell(false)) or fire streamers.
/// </summary>
public class PartyPlayControl : GameView
{
    private const float ShowTime = 0.3f;
    private const float BellTime = 3f;

    public System.Action<bool> OnPlayBell = (status) => { };

    private bool m_BellRinging;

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
    /// Brings in the dance controls; ends when they are in place.
    /// </summary>
    public IEnumerator StartShow()
    {
        gameObject.SetActive(true);
        yield return new WaitForSeconds(ShowTime);
    }

    private void OnItemClick(GameItemID id)
    {
        switch (id)
        {
            case GameItemID.Party_Bell:
                if (!m_BellRinging)
                {
                    StartCoroutine(RingBell());
                }
                break;
            case GameItemID.Party_Caidai:
                CCLoad.LoadGameObject(PlayerKey.party_Particle_Caidai, transform);
                CCSound.Play(GameAudioType.Party_Caidai);
                break;
        }
        if (PartySceneManager.Instance != null)
        {
            PartySceneManager.Instance.AddPlayItemFlurry(id.ToString());
        }
    }

    private IEnumerator RingBell()
    {
        m_BellRinging = true;
        OnPlayBell(true);
        yield return new WaitForSeconds(BellTime);
        OnPlayBell(false);
        m_BellRinging = false;
    }
}
