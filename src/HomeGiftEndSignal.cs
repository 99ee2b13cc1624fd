/*
 * Strange signal with no payload; Dispatch notifies listeners with no arguments.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using TabTale.Zenmenia;

public class HomeGiftEndSignal : Signal
{

	public HomeGiftEndSignal() : base()
	{

	}
}
