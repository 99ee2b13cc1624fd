// Stand-in for the publisher SDK's back-button service (a stack of listeners, asked newest first).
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
		/// The listeners are asked newest first until one handles the key; when none does, the
		/// default action runs.
		/// </summary>
		internal void OnBackKey()
		{
			for (int i = m_Listeners.Count - 1; i >= 0; i--)
			{
				if (m_Listeners[i].HandleBackButtonPress())
					return;
			}
			DefaultBackButtonAction();
		}
	}
}
