// Stand-in for the publisher SDK's social and cloud-sync services (never signed in; they log what they were asked).
namespace TabTale
{
	using UnityEngine;

	public interface ISocialService
	{
		void ShowAchievements();
		void ShowLeaderboard();
	}

	public class SocialService : ISocialService
	{
		public void ShowAchievements()
		{
			Debug.Log("[social] achievements: not signed in");
		}

		public void ShowLeaderboard()
		{
			Debug.Log("[social] leaderboard: not signed in");
		}
	}

	public interface ISyncService
	{
		void ReportMaxProgress(int level);
	}

	public class SyncService : ISyncService
	{
		public void ReportMaxProgress(int level)
		{
			Debug.Log("[sync] max progress " + level);
		}
	}

	public class SocialStateModel
	{
		string m_Email;

		public void SetEmail(string email)
		{
			m_Email = email;
			Debug.Log("[social] e-mail " + m_Email);
		}
	}
}
