/*
 * Removes all selected items from a ListBox when the given key code is that of the Delete key.
 */
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class ldDelListItems
	{
		public ldDelListItems()
		{
		}

		public void DeleteSelectedItems(int KeyVal, ListBox LB)
		{
			if (KeyVal == (int)Keys.Delete)
			{
				// Going from the last index down keeps the lower indexes valid after each
				// RemoveAt.
				for (int i=LB.Items.Count-1; i>=0; i--)
				{
					if (LB.GetSelected(i))
					{
						LB.Items.RemoveAt(i);
					}
				}
			}
		}
	}
}
