// Stand-in for the publisher SDK's List<T> extension (FirstIndex).
namespace TabTale
{
	using System;
	using System.Collections.Generic;

	public static class ListExtensions
	{
		/// <summary>
		/// Index of the first element that matches, or -1.
		/// </summary>
		public static int FirstIndex<T>(this List<T> list, Func<T, bool> predicate)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (predicate(list[i]))
				{
					return i;
				}
			}
			return -1;
		}
	}
}
