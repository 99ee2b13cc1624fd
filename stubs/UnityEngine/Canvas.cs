// Stand-in for UnityEngine's Canvas (engine stand-in: the camera it is drawn for, nothing drawn).
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        private Camera m_WorldCamera;

        public Camera worldCamera
        {
            get { return m_WorldCamera; }
            set { m_WorldCamera = value; }
        }
    }
}
