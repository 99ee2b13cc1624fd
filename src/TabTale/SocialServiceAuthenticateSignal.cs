/// <summary>
/// Social service authenticate signal.
/// Dispatched when a social service is Authenticated.
/// </summary>
namespace TabTale
{
	using strange.extensions.signal.impl;

	public class SocialServiceAuthenticateSignal : Signal<bool,string> { }
}
