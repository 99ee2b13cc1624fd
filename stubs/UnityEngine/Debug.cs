// Stand-in for UnityEngine's Debug (engine stand-in: one printed line per message through EngineHost.Print).
using System.Globalization;

namespace UnityEngine
{
    public class Debug
    {
        static string Line(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            // Unlike Unity's console, which keeps line breaks, every message is printed on one
            // line here: carriage returns are dropped and newlines become spaces.
            return text.Replace("\r", "").Replace("\n", " ");
        }

        public static void Log(object message)
        {
            EngineHost.Print(Line(message));
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(CultureInfo.InvariantCulture, format, args));
        }

        public static void LogWarning(object message)
        {
            EngineHost.Print("[warning] " + Line(message));
        }

        public static void LogError(object message)
        {
            EngineHost.Print("[error] " + Line(message));
        }

        /// <summary>
        /// The body is empty, so nothing is drawn, unlike Unity, which shows the line in the Scene
        /// view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }
}
