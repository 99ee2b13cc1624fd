/*
 * Toggle button that marks a party character on or off and reports each change through
 * PartyCharacterEnableSignal with the character ID. Only the Character_1 button starts selected.
 * SetSelected forces the on state without dispatching.
 */
using UnityEngine;
using UnityEngine.UI;
using TabTale;

public class PartyCharacterButton : CCButton
{
    [Inject]
    public PartyCharacterEnableSignal m_CharacterSignal { get; set; }

    [SerializeField]
    private GameCharacterID m_CharacterID;
    public GameCharacterID CharacterID
    {
        get { return m_CharacterID; }
    }

    [SerializeField]
    private GameObject m_selectedSign;

    private bool m_selected = false;
    public bool Selected 
    {
        get { return m_selected; }
    }

    protected override void Awake()
    {
        base.Awake();
        PressAnimation = false;
        if (m_CharacterID == GameCharacterID.Character_1)
        {
            m_selected = true;
        }
        m_selectedSign.SetActive(m_selected);
    }

    protected override void OnButtonClick()
    {
        base.OnButtonClick();
        UpdateSlected();
    }

    void UpdateSlected()
    {
        // Each click flips the state, so two clicks return to the start and dispatch true and then
        // false, or the reverse.
        m_selected = !m_selected;
        m_selectedSign.SetActive(m_selected);
        m_CharacterSignal.Dispatch(m_CharacterID, m_selected);
    }

    public void SetSelected()
    {
        m_selected = true;
        m_selectedSign.SetActive(m_selected);
    }

}
