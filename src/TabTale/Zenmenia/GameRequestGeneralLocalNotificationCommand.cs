/*
 * Resets local notifications. It cancels all scheduled ones, registers the general set, then
 * initialises the service with old ones cancelled.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace TabTale.Zenmenia
{
	public class RequestGeneralLocalNotificationCommand : Command 
	{
		[Inject]
		public ILocalNotificationService notificationService { get; set; }

		public override void Execute()
		{
			Retain();
			
			CleanLocalNotifications();
			RegisterNotification();
			InitLocalNotifications(true);
		}
		
		public void RegisterNotification()
		{
			notificationService.RegisterGeneralNotifications();
		}
		
		public void InitLocalNotifications(bool pCancelAllOldOnes)
		{
			notificationService.Init(pCancelAllOldOnes);
			// The command is released here, so calling InitLocalNotifications on its own also ends
			// the retained command.
			Release();
		}

		public void CleanLocalNotifications()
		{
			notificationService.CancelAllNotifications();
		}
	}
	
	public class RequestGeneralLocalNotificationSignal : strange.extensions.signal.impl.Signal
	{}
}
