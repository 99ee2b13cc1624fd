// Stand-in for UnityEngine's AudioSource (engine stand-in: logs what it plays; playing lasts the clip's length in game time).
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private AudioClip m_Clip;
        private bool m_Loop;
        private float m_Pitch = 1f;
        private float m_Volume = 1f;
        private bool m_Playing;
        private float m_PlayTime;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public float pitch
        {
            get { return m_Pitch; }
            set { m_Pitch = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = value; }
        }

        /// True from Play until clip.length / pitch seconds of game time have passed (always, while it loops).
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Clip == null)
                {
                    return false;
                }
                return m_Loop || Time.time < m_PlayTime + m_Clip.length / Math.Abs(m_Pitch);
            }
        }

        public void Play()
        {
            if (m_Clip == null)
            {
                return;
            }
            m_Playing = true;
            m_PlayTime = Time.time;
            Debug.Log("[sound] " + m_Clip.name);
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }
}
