/*
 * When run, logs and asks the injected social service to show the leaderboard.
 */
namespace TabTale
{
	public class ShowLeaderboardButtonCommand : strange.extensions.command.impl.Command
	{

		[Inject]
		public ISocialService socialService{ get; set;}

		public ShowLeaderboardButtonCommand()
		{
		}

		public override void Execute () 
		{
            Logger.LogDebug ("ShowLeaderboardCommand", "Execute");
            socialService.ShowLeaderboard();
		}
	}
}
