// Stand-in for the publisher SDK's application singleton.
namespace TabTale
{
	public interface IGameApplication
	{
	}

	public class GameApplication : IGameApplication
	{
		static GameApplication s_Instance;

		public static IGameApplication Instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = new GameApplication();
				}
				return s_Instance;
			}
		}
	}
}
