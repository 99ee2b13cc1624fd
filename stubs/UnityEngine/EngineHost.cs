// Not Unity API: the hook through which the host program and the tests drive the engine stand-in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// Where PlayerPrefs.json, persistentDataPath and temporaryCachePath live.
        public static string DataFolder { get; set; } = "save";

        /// Every printed line (Debug.Log, scene loads, exceptions) goes through this.
        public static Action<string> Print = Console.WriteLine;

        /// The builder runs when the scene loads; Awake/OnEnable of what it creates run after it returns.
        public static void RegisterScene(string name, Action build)
        {
            PlayerLoop.s_Scenes[name] = build;
        }

        /// The builder runs once, on the first Resources.Load of the path; what it creates is an asset.
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            Resources.s_Prefabs[path] = build;
        }

        /// Application.LoadLevel(name), then one frame so that it happens.
        public static void LoadScene(string name)
        {
            Application.LoadLevel(name);
            Step();
        }

        /// One frame of 1/30 s.
        public static void Step()
        {
            PlayerLoop.Step();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 30.0);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        /// Destroys everything and forgets scenes, prefabs, time, input and PlayerPrefs in memory.
        public static void Reset()
        {
            PlayerLoop.Reset();
            Resources.Reset();
            PlayerPrefs.Forget();
            Input.Clear();
            Microphone.SetSamples(null);
        }

        public static IEnumerable<GameObject> SceneRoots()
        {
            return PlayerLoop.Roots();
        }
    }
}
