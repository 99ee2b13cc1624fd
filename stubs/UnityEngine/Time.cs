// Stand-in for UnityEngine's Time (engine stand-in: game time, advanced only by EngineHost.Step, 30 frames a second).
namespace UnityEngine
{
    public class Time
    {
        public static float time
        {
            get { return (float)PlayerLoop.s_Time; }
        }

        public static float deltaTime
        {
            get { return (float)PlayerLoop.FrameTime * PlayerLoop.s_TimeScale; }
        }

        public static float timeScale
        {
            get { return PlayerLoop.s_TimeScale; }
            set { PlayerLoop.s_TimeScale = value; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)PlayerLoop.s_RealTime; }
        }
    }
}
