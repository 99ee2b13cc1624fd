/*
 * Parameterless signal that GameClinicSceneManager listens to for auto-moving its tool grid.
 */
using strange.extensions.signal.impl;

public class GameItemFinishSignal : Signal
{
}
