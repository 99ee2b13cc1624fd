// Builders for the app-wide jobs (settings modal, debug panel), issue 12.
using TabTale;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static class AppWideArea
    {
        public static void Register()
        {
            EngineHost.RegisterPrefab("GamePopups/SettingsModal", () => Obj("SettingsModal", null, typeof(AppModalView)));
        }

        /// <summary>
        /// The debug button on the start object; its click is wired to ToggleOnClick, as in the
        /// inspector.
        /// </summary>
        public static void BuildStart(Transform root)
        {
            GameObject panel = Obj("DebugPanel", root);
            panel.SetActive(false);
            GameObject button = Obj("DebugButton", root, typeof(DebugButton), F("debugPanel", panel), typeof(Button));
            button.GetComponent<Button>().onClick.AddListener(button.GetComponent<DebugButton>().ToggleOnClick);
        }
    }
}
