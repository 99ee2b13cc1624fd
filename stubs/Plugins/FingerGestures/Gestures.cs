// Stand-in for the finger-gesture library: gesture records and one static hub that raises them.
using System;
using UnityEngine;

public class Gesture
{
    public Vector2 Position { get; set; }
}

public class DiscreteGesture : Gesture
{
}

public class TapGesture : DiscreteGesture
{
}

public enum ContinuousGesturePhase
{
    None,
    Started,
    Updated,
    Finished,
}

public class ContinuousGesture : Gesture
{
    public ContinuousGesturePhase Phase { get; set; }
}

public class DragGesture : ContinuousGesture
{
    public Vector2 DeltaMove { get; set; }
}

public class PinchGesture : ContinuousGesture
{
    public float Delta { get; set; }
}

/// <summary>
/// The host raises gestures here (FireEvent); the game's bridge listens to OnGestureEvent.
/// </summary>
public static class FingerGestures
{
    public static event Action<Gesture> OnGestureEvent;

    public static void FireEvent(Gesture gesture)
    {
        if (OnGestureEvent != null)
            OnGestureEvent(gesture);
    }
}
