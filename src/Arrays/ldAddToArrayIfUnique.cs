/*
 * Inserts a string at its sorted place in an ArrayList only when a BinarySearch of that list finds
 * no match for it.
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
			int Idx = AL.BinarySearch(AddStr);
			if (Idx < 0)
			{
				AL.Insert(~Idx, AddStr);
			}
		}
	}
}
