// Stand-in for the publisher SDK's app info service.
namespace TabTale.Plugins.Ads
{
	public interface IAppInfo
	{
		string BundleVersion { get; }
		string ApplicationId { get; }
	}

	public class AppInfo : IAppInfo
	{
		public string BundleVersion
		{
			get { return "1.0.0"; }
		}

		public string ApplicationId
		{
			get { return "com.example.game"; }
		}
	}
}
