using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace TabTale.Zenmenia
{
	public class RequestGeneralLocalNotificationCommand : Command 
	{
		public override void Execute()
		{
			Retain();
			
			// Old notifications are cleaned before registering, and init is asked to cancel all
			// old ones.
			CleanLocalNotifications();
			RegisterNotification();
			InitLocalNotifications(true);
		}
		
		public void RegisterNotification()
		{}
		
		public void InitLocalNotifications(bool pCancelAllOldOnes)
		{}

		public void CleanLocalNotifications()
		{
		}
	}
	
	public class RequestGeneralLocalNotificationSignal : strange.extensions.signal.impl.Signal
	{}
}
