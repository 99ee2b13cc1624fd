/*
 * Declares a payload-free signal that listeners can subscribe to.
 */
using strange.extensions.signal.impl;

public class SceneProcessSaveSignal : Signal
{}
