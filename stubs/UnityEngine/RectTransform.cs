// Stand-in for UnityEngine's RectTransform (engine stand-in: Unity's anchor, pivot and size math over Transform.localPosition).
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { m_Pivot = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        /// The rectangle in local space, relative to the pivot.
        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        /// The pivot's position relative to the anchors' reference point.
        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 a = AnchorPoint();
                Vector3 p = localPosition;
                return new Vector2(p.x - a.x, p.y - a.y);
            }
            set
            {
                Vector2 a = AnchorPoint();
                localPosition = new Vector3(a.x + value.x, a.y + value.y, localPosition.z);
            }
        }

        /// The lower left corner relative to the lower left anchor.
        public Vector2 offsetMin
        {
            get
            {
                Vector2 p = anchoredPosition;
                return new Vector2(p.x - m_SizeDelta.x * m_Pivot.x, p.y - m_SizeDelta.y * m_Pivot.y);
            }
            set
            {
                Vector2 old = offsetMin;
                Vector2 p = anchoredPosition;
                float dx = value.x - old.x;
                float dy = value.y - old.y;
                m_SizeDelta = new Vector2(m_SizeDelta.x - dx, m_SizeDelta.y - dy);
                anchoredPosition = new Vector2(p.x + dx * (1f - m_Pivot.x), p.y + dy * (1f - m_Pivot.y));
            }
        }

        /// The upper right corner relative to the upper right anchor.
        public Vector2 offsetMax
        {
            get
            {
                Vector2 p = anchoredPosition;
                return new Vector2(p.x + m_SizeDelta.x * (1f - m_Pivot.x), p.y + m_SizeDelta.y * (1f - m_Pivot.y));
            }
            set
            {
                Vector2 old = offsetMax;
                Vector2 p = anchoredPosition;
                float dx = value.x - old.x;
                float dy = value.y - old.y;
                m_SizeDelta = new Vector2(m_SizeDelta.x + dx, m_SizeDelta.y + dy);
                anchoredPosition = new Vector2(p.x + dx * m_Pivot.x, p.y + dy * m_Pivot.y);
            }
        }

        // Parent size times the anchors' spread, plus sizeDelta. A parent without a RectTransform has no size.
        private Vector2 Size()
        {
            Vector2 parentSize = ParentSize();
            return new Vector2(parentSize.x * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x,
                parentSize.y * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y);
        }

        // Where the anchors put the pivot when anchoredPosition is zero, in the parent's local space.
        private Vector2 AnchorPoint()
        {
            RectTransform owner = parent as RectTransform;
            if (owner == null)
            {
                return new Vector2(0f, 0f);
            }
            Rect r = owner.rect;
            return new Vector2(r.x + r.width * (m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x),
                r.y + r.height * (m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y));
        }

        private Vector2 ParentSize()
        {
            RectTransform owner = parent as RectTransform;
            if (owner == null)
            {
                return new Vector2(0f, 0f);
            }
            Rect r = owner.rect;
            return new Vector2(r.width, r.height);
        }
    }
}
