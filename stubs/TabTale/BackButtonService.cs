// Stand-in for the publisher SDK's back-button service (a stack of listeners, the newest answers).
namespace TabTale
{
	using System.Collections.Generic;
	using UnityEngine;

	public interface IBackButtonListener
	{
		bool HandleBackButtonPress();
	}

	public class BackButtonService
	{
		List<IBackButtonListener> m_Listeners = new List<IBackButtonListener>();

		public void AddListener(IBackButtonListener listener)
		{
			m_Listeners.Remove(listener);
			m_Listeners.Add(listener);
		}

		public void RemoveListener(IBackButtonListener listener)
		{
			m_Listeners.Remove(listener);
		}

		public void DefaultBackButtonAction()
		{
			Debug.Log("[back] default action (quit)");
		}

		/// <summary>
		/// The newest listener handles the key; when there is none or it returns false, the default
		/// action runs.
		/// </summary>
		internal void OnBackKey()
		{
			if (m_Listeners.Count == 0 || !m_Listeners[m_Listeners.Count - 1].HandleBackButtonPress())
			{
				DefaultBackButtonAction();
			}
		}
	}
}
