using strange.extensions.signal.impl;

/// <summary>
/// Stars to add to the scene's progress bar; GameProcessBarManager listens.
/// </summary>
public class ProcessBarAddSignal : Signal<int> { }

/// <summary>
/// Asks for the feed scene's hint bubbles.
/// </summary>
public class ShowPromptBubbleSignal : Signal { }

/// <summary>
/// Shows (true) or hides (false) the "more apps" button.
/// </summary>
public class ShowOrHideMoreAppsSignal : Signal<bool> { }
