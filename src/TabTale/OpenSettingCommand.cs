/*
 * When run, opens the masked settings modal through the injected modality manager.
 */
namespace TabTale
{

	public class OpenSettingCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public IModalityManager modalityManager
		{
			get;
			set;
		}

		public OpenSettingCommand ()
		{
		}

		public override void Execute ()
		{
            Logger.LogDebug ("OpenSettingCommand", "Execute");
            modalityManager.Add(new AppModalHandle("GamePopups/SettingsModal", IModalMaskType.Masked), true);
		}
	}

}
