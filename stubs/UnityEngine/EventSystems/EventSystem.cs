// Stand-in for UnityEngine.EventSystems' EventSystem (engine stand-in: `current`, and a host hook saying whether the pointer is over UI).
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;
        private static bool s_PointerOverUI;
        private int m_PixelDragThreshold = 10;

        /// The first enabled EventSystem.
        public static EventSystem current
        {
            get { return s_Current; }
            set { s_Current = value; }
        }

        public int pixelDragThreshold
        {
            get { return m_PixelDragThreshold; }
            set { m_PixelDragThreshold = value; }
        }

        /// Host hook (not Unity API): whether the current pointer is over a UI object.
        public static void SetPointerOverUI(bool over)
        {
            s_PointerOverUI = over;
        }

        public bool IsPointerOverGameObject()
        {
            return s_PointerOverUI;
        }

        void OnEnable()
        {
            if (s_Current == null)
            {
                s_Current = this;
            }
        }

        void OnDisable()
        {
            if (s_Current == this)
            {
                s_Current = null;
            }
        }
    }
}
