// Stand-in for UnityEngine's AnimationClip (engine stand-in: a name and a length the host may set; 1 s by default).
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        private float m_Length = 1f;

        public float length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }
    }
}
