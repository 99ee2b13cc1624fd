// Stand-in for UnityEngine's Microphone (engine stand-in: one device that hears, in game time, the samples a test feeds it).
using System;

namespace UnityEngine
{
    public sealed class Microphone
    {
        private static float[] s_Feed = new float[0];
        private static int s_FeedPos;
        private static AudioClip s_Clip;
        private static bool s_Loop;
        private static float s_StartTime;
        private static long s_Written;

        public static string[] devices
        {
            get { return new string[] { "Microphone" }; }
        }

        /// Host hook (not Unity API): the device hears these samples from now on, one per sample
        /// tick of the recording clip, then silence. null or empty means silence.
        public static void SetSamples(float[] samples)
        {
            s_Feed = samples ?? new float[0];
            s_FeedPos = 0;
        }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            s_Clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
            s_Loop = loop;
            s_StartTime = Time.time;
            s_Written = 0;
            return s_Clip;
        }

        public static void End(string deviceName)
        {
            if (s_Clip != null)
            {
                Record();
            }
            s_Clip = null;
        }

        /// True from Start until End, whatever became of the clip Start returned.
        public static bool IsRecording(string deviceName)
        {
            return (object)s_Clip != null;
        }

        /// The sample the device will write next (wraps round a looping clip); 0 when not recording.
        public static int GetPosition(string deviceName)
        {
            if (s_Clip == null)
            {
                return 0;
            }
            Record();
            return (int)(s_Written % s_Clip.samples);
        }

        // Writes the samples heard since the last call into the clip.
        private static void Record()
        {
            int length = s_Clip.samples;
            long target = (long)((Time.time - s_StartTime) * s_Clip.frequency);
            if (!s_Loop)
            {
                target = Math.Min(target, length - 1);
            }
            long count = target - s_Written;
            if (count <= 0)
            {
                return;
            }
            if (count > length)
            {
                // Older samples would be overwritten anyway: only the feed moves on.
                s_FeedPos = (int)Math.Min(s_Feed.Length, s_FeedPos + count - length);
                s_Written += count - length;
                count = length;
            }
            float[] chunk = new float[count];
            for (int i = 0; i < count && s_FeedPos < s_Feed.Length; i++)
            {
                chunk[i] = s_Feed[s_FeedPos++];
            }
            s_Clip.SetData(chunk, (int)(s_Written % length));
            s_Written += count;
        }
    }
}
