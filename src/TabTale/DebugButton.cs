/*
 * Each click flips the debug panel between active and inactive.
 */
namespace TabTale
{
	using UnityEngine;
	using UnityEngine.UI;

	public class DebugButton : GameView
	{
		public GameObject debugPanel;

		public void ToggleOnClick()
		{
			debugPanel.SetActive(!debugPanel.activeSelf);
		}
	}
}
