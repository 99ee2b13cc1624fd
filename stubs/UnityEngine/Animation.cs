// Stand-in for UnityEngine's legacy Animation (engine stand-in: clips by name, play state timed in game time).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        // Replaced, never changed in place, so a copy made by Instantiate does not share additions.
        private Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        private AnimationClip m_Clip;
        private WrapMode m_WrapMode = WrapMode.Default;
        private AnimationClip m_Playing;
        private string m_PlayingName;
        private float m_PlayTime;

        /// The default clip; a placeholder of 1 s named "default" when none was set.
        public AnimationClip clip
        {
            get
            {
                if (m_Clip == null)
                {
                    m_Clip = NewClip("default");
                }
                return m_Clip;
            }
            set { m_Clip = value; }
        }

        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; }
        }

        /// True until the playing clip's length has passed in game time (always, while it loops).
        public bool isPlaying
        {
            get
            {
                if (m_Playing == null)
                {
                    return false;
                }
                bool looping = m_WrapMode == WrapMode.Loop || m_WrapMode == WrapMode.PingPong || m_WrapMode == WrapMode.ClampForever;
                return looping || Time.time < m_PlayTime + m_Playing.length;
            }
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && m_PlayingName == name;
        }

        /// An unknown name gets a placeholder clip of 1 s.
        public AnimationClip GetClip(string name)
        {
            AnimationClip found;
            if (m_Clips.TryGetValue(name, out found))
            {
                return found;
            }
            if (m_Clip != null && m_Clip.name == name)
            {
                return m_Clip;
            }
            found = NewClip(name);
            AddClip(found, name);
            return found;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>(m_Clips);
            clips[newName] = clip;
            m_Clips = clips;
        }

        public bool Play()
        {
            return Begin(clip, clip.name);
        }

        public bool Play(string animation)
        {
            return Begin(GetClip(animation), animation);
        }

        public void Stop()
        {
            m_Playing = null;
        }

        private bool Begin(AnimationClip played, string name)
        {
            m_Playing = played;
            m_PlayingName = name;
            m_PlayTime = Time.time;
            Debug.Log("[anim] " + gameObject.name + ": " + name);
            return true;
        }

        private static AnimationClip NewClip(string name)
        {
            AnimationClip made = new AnimationClip();
            made.name = name;
            return made;
        }
    }
}
