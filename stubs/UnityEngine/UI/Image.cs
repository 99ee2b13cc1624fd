// Stand-in for UnityEngine.UI's Image (engine stand-in: sprite and fill amount; native size from the sprite's rect).
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        private Sprite m_Sprite;
        private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// Kept between 0 and 1, as Unity does.
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = value < 0f ? 0f : value > 1f ? 1f : value; }
        }

        public override void SetNativeSize()
        {
            RectTransform rt = transform as RectTransform;
            if (m_Sprite != null && rt != null)
            {
                rt.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
            }
        }
    }
}
