/*
 * Holds the string key IsRestoreInProgress as a shared constant.
 */
namespace TabTale
{
	public class GsdkConstants
	{
		public static readonly string IsRestoreInProgress = "IsRestoreInProgress";
	}
}
