// Stand-in for UnityEngine's ParticleSystem (engine stand-in: a record of Play/Stop; a play stays alive 1 s of game time).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool m_Playing;
        private float m_PlayTime;

        public bool isPlaying { get { return IsAlive(); } }
        public bool isStopped { get { return !IsAlive(); } }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            m_Playing = true;
            m_PlayTime = Time.time;
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            m_Playing = false;
        }

        public bool IsAlive()
        {
            return m_Playing && Time.time < m_PlayTime + 1f;
        }
    }
}
