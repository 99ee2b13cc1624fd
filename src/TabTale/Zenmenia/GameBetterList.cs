using UnityEngine;
using System;

namespace TabTale.Zenmenia
{
	/// <summary>
	/// Use this instead of List<T> for performance reasons. Unlike List<T>, BetterList<T> will never shrink its size automatically.
	/// </summary>

	public class GameBetterList<T>
	{
		/// <summary>
		/// Number of used slots. buffer.Length is the capacity and can be larger, and Clear only
		/// resets this count.
		/// </summary>
		public int size = 0;

		public T[] buffer = null;

		/// <summary>
		/// Convenience function. I recommend using .buffer instead.
		/// </summary>

		[System.Diagnostics.DebuggerHidden]
		public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

		/// <summary>
		/// Clear the array without resizing it.
		/// </summary>

		public void Clear () { size = 0; }

		/// <summary>
		/// Add the specified item to the end of the list.
		/// </summary>

		public void Add (T item)
		{
			if (buffer == null || size == buffer.Length) AllocateMore();
			buffer[size++] = item;
		}

		/// <summary>
		/// Helper function that expands the size of the array, maintaining the content.
		/// </summary>

		void AllocateMore ()
		{
			// Capacity doubles, with a minimum of 32: none gives 32, 32 gives 64, 100 gives 200.
			T[] newList = (buffer != null) ? new T[Mathf.Max(buffer.Length << 1, 32)] : new T[32];
			// Only the first size items matter, but the whole old buffer is copied.
			if (buffer != null && size > 0) buffer.CopyTo(newList, 0);
			buffer = newList;
		}
	}
}
