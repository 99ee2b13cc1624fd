/*
 * Signal that carries whether restoring earlier purchases succeeded.
 */
namespace TabTale
{
	using strange.extensions.signal.impl;

	public class PurchasesRestoredSignal : Signal<bool> { }
}
