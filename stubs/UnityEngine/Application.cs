// Stand-in for UnityEngine's Application, Caching and SystemInfo (engine stand-in: scene loads, data paths under EngineHost.DataFolder).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class Application
    {
        public static bool isPlaying
        {
            // Fixed here; Unity gives false in the editor outside play mode.
            get { return true; }
        }

        public static bool isLoadingLevel
        {
            get { return PlayerLoop.s_PendingScene != null || PlayerLoop.s_Loading; }
        }

        public static string loadedLevelName
        {
            get { return PlayerLoop.s_LoadedLevel; }
        }

        // Happens at the end of the current frame (EngineHost.Step).
        public static void LoadLevel(string name)
        {
            PlayerLoop.s_PendingScene = name;
        }

        public static void OpenURL(string url)
        {
            // Only logs the address; Unity opens it in the browser.
            Debug.Log("[url] " + url);
        }

        public static string persistentDataPath
        {
            get { return DataPath("persistent"); }
        }

        public static string temporaryCachePath
        {
            get { return DataPath("cache"); }
        }

        static string DataPath(string folder)
        {
            string path = Path.GetFullPath(Path.Combine(EngineHost.DataFolder, folder));
            Directory.CreateDirectory(path);
            return path;
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows())
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguageMap.FromCulture(CultureInfo.CurrentUICulture); }
        }
    }

    public class Caching
    {
        public static bool CleanCache()
        {
            // Clears nothing; Unity deletes cached asset bundles and may return false.
            return true;
        }
    }

    public class SystemInfo
    {
        public static string deviceModel
        {
            get { return "PC"; }
        }
    }
}
