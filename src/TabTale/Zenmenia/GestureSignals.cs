using strange.extensions.signal.impl;

namespace TabTale.Zenmenia
{
    /// <summary>
    /// The finger gestures, as signals: GameMainController turns the gesture library's events into
    /// these, and the scene managers listen.
    /// </summary>
    public class TapGestureSignal : Signal<TapGesture> { }

    public class DragGestureSignal : Signal<DragGesture> { }

    public class PinchGestureSignal : Signal<PinchGesture> { }

    public class SwipeGestureSignal : Signal<Gesture> { }

    /// <summary>
    /// A drag made with two fingers.
    /// </summary>
    public class TwoFingerDragGestureSignal : Signal<DragGesture> { }

    /// <summary>
    /// Turns the gesture signals on (true) or off (false).
    /// </summary>
    public class EnableFingerGestureSignal : Signal<bool> { }
}
