// Stand-in for UnityEngine's AudioClip (engine stand-in: a real sample buffer; a placeholder lasts 1 s).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        private int m_Samples = 44100;
        private int m_Channels = 1;
        private int m_Frequency = 44100;
        // Made on the first SetData; silence until then.
        private float[] m_Data;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Samples = lengthSamples;
            clip.m_Channels = channels;
            clip.m_Frequency = frequency;
            return clip;
        }

        public int samples { get { return m_Samples; } }
        public int channels { get { return m_Channels; } }
        public int frequency { get { return m_Frequency; } }
        public float length { get { return (float)m_Samples / m_Frequency; } }

        /// Reads data.Length values from sample offsetSamples on, wrapping round the clip's end.
        public bool GetData(float[] data, int offsetSamples)
        {
            int total = m_Samples * m_Channels;
            if (total == 0)
            {
                return false;
            }
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = m_Data == null ? 0f : m_Data[(offsetSamples * m_Channels + i) % total];
            }
            return true;
        }

        /// Writes data from sample offsetSamples on, wrapping round the clip's end.
        public bool SetData(float[] data, int offsetSamples)
        {
            int total = m_Samples * m_Channels;
            if (total == 0)
            {
                return false;
            }
            if (m_Data == null)
            {
                m_Data = new float[total];
            }
            for (int i = 0; i < data.Length; i++)
            {
                m_Data[(offsetSamples * m_Channels + i) % total] = data[i];
            }
            return true;
        }
    }
}
