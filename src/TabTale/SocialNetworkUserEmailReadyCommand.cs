/*
 * When run, stores the injected email address in the social state model.
 */
namespace TabTale
{
	using UnityEngine;

	public class SocialNetworkUserEmailReadyCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public string email{ get; set; }

		[Inject]
		public SocialStateModel socialStateModel{ get; set; }

		public SocialNetworkUserEmailReadyCommand ()
		{
		}

		public override void Execute ()
		{
			this.socialStateModel.SetEmail (email);
		}

	}
}
