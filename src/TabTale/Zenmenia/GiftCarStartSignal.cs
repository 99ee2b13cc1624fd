/*
 * Signals that start the gift car for a scene and report its arrival.
 */
namespace TabTale.Zenmenia
{
	// ReSharper disable once CheckNamespace
	public class GiftCarStartSignal : strange.extensions.signal.impl.Signal<GameSceneID> {
		
	}

	public class GiftCarEndSignal : strange.extensions.signal.impl.Signal<GameCharacterID> {
		
	}
}
