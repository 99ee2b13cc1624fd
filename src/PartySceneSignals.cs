using strange.extensions.signal.impl;

/// <summary>
/// An item of a category was picked (category, 1-based item index); PartyBuildControl builds it.
/// </summary>
public class PartyBuildSignal : Signal<PartyCategory, int> { }

/// <summary>
/// A category was finished; PartySceneManager listens.
/// </summary>
public class PartyCategoryFinishSignal : Signal<PartyCategory> { }

/// <summary>
/// A guest was switched on or off at the party.
/// </summary>
public class PartyCharacterEnableSignal : Signal<GameCharacterID, bool> { }

/// <summary>
/// The party guests play their hat animation.
/// </summary>
public class PartyCharacterPlayHatSignal : Signal { }
