// Stand-in for UnityEngine's Sprite (engine stand-in: a texture and a rect; a placeholder is 100 x 100 pixels).
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect = new Rect(0f, 0f, 100f, 100f);
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.m_Texture = texture;
            sprite.m_Rect = rect;
            sprite.m_Pivot = pivot;
            return sprite;
        }

        public Rect rect { get { return m_Rect; } }
    }
}
