// Stand-in for the publisher SDK's GameView (a strange View with register/listener hooks).
namespace TabTale
{
	using strange.extensions.mediation.impl;

	/// <summary>
	/// Registers once the View is injected: in Awake when a context exists, else in Start. OnRegister adds
	/// the listeners; on destroy OnUnRegister removes them.
	/// </summary>
	public class GameView : View
	{
		bool m_Registered;

		protected override void Awake()
		{
			// A copy made by Instantiate carries the original's flag but is not registered itself.
			m_Registered = false;
			base.Awake();
			if (registeredWithContext)
			{
				Register();
			}
		}

		protected override void Start()
		{
			base.Start();
			if (!m_Registered && registeredWithContext)
			{
				Register();
			}
		}

		protected override void OnDestroy()
		{
			if (m_Registered)
			{
				m_Registered = false;
				OnUnRegister();
			}
			base.OnDestroy();
		}

		void Register()
		{
			m_Registered = true;
			OnRegister();
		}

		protected virtual void OnRegister()
		{
			AddListeners();
		}

		protected virtual void OnUnRegister()
		{
			RemoveListeners();
		}

		protected virtual void AddListeners()
		{
		}

		protected virtual void RemoveListeners()
		{
		}
	}
}
