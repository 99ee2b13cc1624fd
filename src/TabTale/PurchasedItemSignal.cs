/*
 * Signal that carries the config data of a purchased item.
 */
namespace TabTale
{
	using strange.extensions.signal.impl;

	public class PurchasedItemSignal : Signal<ItemConfigData> { }
}
