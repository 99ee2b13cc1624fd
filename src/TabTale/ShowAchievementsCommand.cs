/*
 * When run, logs and asks the injected social service to show achievements.
 */
namespace TabTale
{
	public class ShowAchievementsCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public ISocialService socialService{ get; set;}
		public ShowAchievementsCommand()
		{
		}

		public override void Execute () 
		{
            Logger.LogDebug ("AchievementsButtonCommand", "Execute");
            socialService.ShowAchievements();
		}
	}
}
