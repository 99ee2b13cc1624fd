/*
 * A command whose Execute does nothing when it runs.
 */
namespace TabTale
{
	public class OnSocialNetworkInitCommand : strange.extensions.command.impl.Command
	{
		public OnSocialNetworkInitCommand()
		{
		}

		public override void Execute ()
		{
		}
	}
}
