/*
 * Appends a string to an ArrayList only when a BinarySearch of that list finds no match for it.
 */
using System;
using System.Collections;

namespace DorsaNor.Arrays
{
	public class ldAddToArrayIfUnique
	{
		public ldAddToArrayIfUnique()
		{
		}

		public void AddIfUnique(ref ArrayList AL, string AddStr)
		{
			if (AL.BinarySearch(AddStr) < 0)
			{
				AL.Add(AddStr);
			}
		}
	}
}
