/*
 * Signal carrying one bool: true shows the home play TV, false hides it.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using TabTale.Zenmenia;
 
public class PlayMediaSignal : Signal<bool>
{
}
