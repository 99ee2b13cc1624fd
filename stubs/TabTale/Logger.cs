// Stand-in for the publisher SDK's Logger (prints through Debug.Log).
namespace TabTale
{
	using UnityEngine;

	public static class Logger
	{
		public static void LogDebug(string tag, string message)
		{
			Debug.Log(tag + ": " + message);
		}
	}
}
