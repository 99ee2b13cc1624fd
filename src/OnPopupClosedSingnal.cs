/*
 * Declares two signals: one with no payload and one carrying a string.
 */
using strange.extensions.signal.impl;

public class CCPopupViewCloseSignal : Signal
{ }

public class OnPopupClosedSingnal : Signal<string>
{
}
