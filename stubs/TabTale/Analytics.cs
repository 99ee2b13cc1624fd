// Stand-in for the publisher SDK's analytics service (src/ only binds it; the game's CCFlurry logs events itself).
namespace TabTale.Analytics
{
	public interface IAnalyticsService
	{
	}

	public class AnalyticsService : IAnalyticsService
	{
	}
}
