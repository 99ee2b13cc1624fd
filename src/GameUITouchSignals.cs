using strange.extensions.signal.impl;
using UnityEngine;

/// <summary>
/// Forbids (true) or allows (false) touches on the UI buttons.
/// </summary>
public class ForbidButtonUITouchSignal : Signal<bool> { }

/// <summary>
/// A UI object was pressed; GameUITouchDownAnimationCommand plays its press animation.
/// </summary>
public class GameUITouchDownAnimationSignal : Signal<GameObject> { }

/// <summary>
/// A UI object was released; GameUITouchUpAnimationCommand plays its release animation.
/// </summary>
public class GameUITouchUpAnimationSignal : Signal<GameObject> { }
