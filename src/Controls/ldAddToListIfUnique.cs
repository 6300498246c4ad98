/*
 * Adds a string to a ListBox only when FindStringExact finds no item with exactly that text.
 */
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class ldAddToListIfUnique
	{
		public ldAddToListIfUnique()
		{
		}

		public void AddIfUnique(ref ListBox LB, string AddStr)
		{
			if (LB.FindStringExact(AddStr) == -1)
			{
				LB.Items.Add(AddStr);
			}	
		}
	}
}
