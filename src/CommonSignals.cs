/*
 * Declares strange-ioc signal types that carry a button id, an asset category with a show or hide
 * flag, or a new scene status.
 */
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using TabTale.Zenmenia;
using UnityEngine;


/// <summary>
/// GameButtonID
/// </summary>
public class GameCommonIdButtonSignal : Signal<GameButtonID> { }

public class ShowOrHideToolTipSignal : Signal<AssetCategoryType, bool> { }

public class SceneStatusChangedSingal : Signal<SceneStatus> { }
