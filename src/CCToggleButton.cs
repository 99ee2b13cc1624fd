/*
 * Switch button whose click flips isOn instead of playing a sound or raising onClick, and which
 * shows onSprite or offSprite on its Image. Update compares isOn with a saved copy each frame, so
 * changes from clicks, SetOn or direct field writes refresh the sprite.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 开关按钮
/// </summary>
public class CCToggleButton : CCButton
{
    /// <summary>
    /// 开或关
    /// </summary>
    public bool isOn = false;

    public Sprite onSprite;
    public Sprite offSprite;

    private Image targetImage;

    private bool saveOn = false;

    protected override void Awake()
    {
        targetImage = GetComponent<Image>();
        saveOn = isOn;

        UpdateSprite();

        // Outside play mode only the sprite is refreshed and the base setup is skipped.
        if (!Application.isPlaying)
            return;

        base.Awake();
    }

    protected override void Start()
    {
        if (!Application.isPlaying)
            return;

        base.Start();
    }

    public void Update()
    {
        if (saveOn != isOn)
        {
            saveOn = isOn;
            UpdateSprite();
        }
    }

    protected override void OnButtonClick()
    {
        if (targetImage == null)
            return;

        isOn = !isOn;
    }

    private void UpdateSprite()
    {
        if (onSprite == null || offSprite == null)
            return;

        targetImage.sprite = saveOn ? onSprite : offSprite;

        targetImage.SetNativeSize();
    }

    public void SetOn(bool enable)
    {
        isOn = enable;
    }
}
