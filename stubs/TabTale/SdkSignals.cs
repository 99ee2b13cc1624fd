// Stand-in for the publisher SDK's lifecycle and splash-screen signals.
namespace TabTale
{
	using strange.extensions.signal.impl;

	public class StartSignal : Signal { }

	public class OnDestroySignal : Signal { }

	public class ShowUISplashScreenSignal : Signal { }

	public class HideUISplashScreenSignal : Signal { }
}
