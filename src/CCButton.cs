/*
 * Turns Unity pointer events into button behaviour: a press scales the object up by ten percent
 * from its starting scale, a release restores it, and a click plays the configured sound and then
 * invokes onClick. Subclasses change this by overriding the two virtual handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TabTale;
using UnityEngine.UI;

public class CCButton : GameView, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    private Vector3 _localScale;
    [SerializeField]
    private GameButtonID m_ButtonID;

    public System.Action<CCButton> onClick = (t) => { };
    public System.Action<CCButton, bool> onPress = (button, press) => { };
    [SerializeField]
    protected GameAudioType m_SoundType = GameAudioType.Button_Normal;

    public bool PressAnimation = true;

    public GameButtonID ButtonID
    {
        get { return m_ButtonID; }
    }

    protected override void Awake()
    {
        base.Awake();
        // Captured once, so press scaling multiplies the original scale and never an already
        // enlarged one.
        _localScale = transform.localScale;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnButtonClick();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnButtonPress(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        OnButtonPress(false);
    }

    protected virtual void OnButtonPress(bool press)
    {
        if (!PressAnimation)
        {
            return;
        }
        // For example, a base scale of (2,2,2) becomes (2.2,2.2,2.2) while pressed. With
        // PressAnimation off, onPress is not raised either.
        float scale = press ? 1.1f : 1.0f;
        transform.localScale = _localScale * scale;

        onPress(this, press);
    }

    protected virtual void OnButtonClick()
    {
        CCSound.Play(m_SoundType);

        onClick(this);
    }
}
