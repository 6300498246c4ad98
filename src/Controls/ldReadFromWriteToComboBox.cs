/*
 * Loads a ComboBox's items from a text file, one line per item, and writes all items back out one
 * per line. ReadIt passes false for showing errors, so a missing file silently yields 0 items.
 * WriteIt passes true, so write failures are shown in a message box.
 */
using System.Windows.Forms;
using System.Collections;
using DorsaNor.Common;

namespace DorsaNor.Controls
{
	public class ldReadFromWriteToComboBox
	{
		public static int ReadIt(string Filename, ref ComboBox CB)
		{
			ArrayList Al = new ArrayList();

			ldCommon.ReadFromFile(Filename, ref Al, false);

			foreach(string Str in Al)
			{
				CB.Items.Add(Str);
			}

			// This counts the lines read, not the items now in the box, which may have held items
			// before.
			return Al.Count;
		}

		public static void WriteIt(string Filename, ref ComboBox CB, bool Append)
		{
			ArrayList Al = new ArrayList();

			for (int i=0; i < CB.Items.Count; i++)
			{
				// Items must be strings, because WriteToFile casts each element to string.
				Al.Add(CB.Items[i]);
			}

			ldCommon.WriteToFile(Filename, Al, Append, true);

		}
	}
}
