/*
 * Logs the injected level reached and sends it to the sync service as the player's maximum
 * progress.
 */
namespace TabTale
{
	using UnityEngine;

	public class ReportMaxProgressCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public int levelReached{ get; set; }

		[Inject]
		public ISyncService syncService{ get; set;}

		public ReportMaxProgressCommand () 
		{}

		public override void Execute () 
		{
            Debug.Log("ReportMaxProgressCommand.Execute : reporting max progress for new level reached - " + levelReached); 
            syncService.ReportMaxProgress(levelReached);
		}
			
	}
}
