// Stand-in for the publisher SDK's social and settings signals (sent by its social plug-in and its buttons; the game binds its commands to them).
namespace TabTale
{
	using strange.extensions.signal.impl;

	public class ShowAchievementsSignal : Signal { }

	public class ShowLeaderboardSignal : Signal { }

	public class ReportMaxProgressSignal : Signal<int> { }

	public class SocialNetworkUserEmailReadySignal : Signal<string> { }

	public class SocialNetworkInitSignal : Signal { }

	public class OpenSettingSignal : Signal { }
}
