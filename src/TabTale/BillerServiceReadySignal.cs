/*
 * Signal with no arguments, raised once the biller has initialized successfully.
 */
namespace TabTale
{
	using strange.extensions.signal.impl;

	public class BillerServiceReadySignal : Signal { }
}
