namespace TabTale
{
	using strange.extensions.signal.impl;

	/// <summary>
	/// Social service authenticate signal.
	/// Dispatched when a social service is Authenticated.
	/// </summary>
	public class SocialServiceAuthenticateSignal : Signal<bool,string> { }
}
