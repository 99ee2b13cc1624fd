// Stand-in for the publisher SDK's local notification service: a device service, so it only logs
// what it was asked.
namespace TabTale
{
	using UnityEngine;

	public interface ILocalNotificationService
	{
		void CancelAllNotifications();
		void RegisterGeneralNotifications();
		void Init(bool cancelAllOldOnes);
	}

	public class LocalNotificationService : ILocalNotificationService
	{
		public void CancelAllNotifications()
		{
			Debug.Log("[notification] cancel all");
		}

		public void RegisterGeneralNotifications()
		{
			Debug.Log("[notification] register general");
		}

		public void Init(bool cancelAllOldOnes)
		{
			Debug.Log("[notification] init, cancel old ones: " + cancelAllOldOnes);
		}
	}
}
