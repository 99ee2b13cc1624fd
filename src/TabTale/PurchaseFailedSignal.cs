/*
 * Signal that carries the config data of an item whose purchase failed.
 */
namespace TabTale
{
	using strange.extensions.signal.impl;

	public class PurchaseFailedSignal : Signal<ItemConfigData> { }
}
