/*
 * Parameterless signal telling store item buttons to relabel.
 */
using UnityEngine;
using strange.extensions.signal.impl;

public class StoreUpdatePriceSignal : Signal {}
