/*
 * Signal that carries the config data of an item whose purchase was cancelled.
 */
namespace TabTale
{
	using strange.extensions.signal.impl;

	public class PurchaseCancelledSignal : Signal<ItemConfigData> { }
}
