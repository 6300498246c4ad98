/*
 * ListView with helpers that report or remove the selected rows and add rows from ArrayLists. An
 * ArrayList can hold a single row, whose first element becomes the item text and whose remaining
 * elements become subitems. Fill instead splits a flat list into rows of a given column count.
 */
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace DorsaNor.Controls
{
	public class ldListView : ListView
	{
		public ArrayList GetSelectedIndexes()
		{
			ArrayList RetAL = new ArrayList();
			
			ListView.SelectedIndexCollection SIC = this.SelectedIndices;
			
			for (int i = 0; i < SIC.Count; i++)
			{
				RetAL.Add(SIC[i]);
			}

			return RetAL;
		}

		public void RemoveSelected()
		{
			ListView.SelectedIndexCollection SIC = this.SelectedIndices;

			for (int i = SIC.Count; i > 0; i--)
			{
				this.Items.RemoveAt(SIC[i - 1]);
			}
		}

		/// <summary>
		/// pArrayList must hold at least one element, because element 0 becomes the item text.
		/// </summary>
		public void AddToListView(ref ArrayList pArrayList)
		{
			ListViewItem LVI = new ListViewItem(pArrayList[0].ToString());
			for (byte i = 1; i < pArrayList.Count; i++)
			{
				LVI.SubItems.Add(pArrayList[i].ToString());
			}
			this.Items.AddRange(new ListViewItem[] {LVI});
		}

		public void AddToListView(ref ArrayList pArrayList, Color pColor)
		{
			ListViewItem LVI = new ListViewItem(pArrayList[0].ToString());
			for (byte i = 1; i < pArrayList.Count; i++)
			{
				// The color is set on each added subitem, not on the item's first column.
				LVI.SubItems.Add(pArrayList[i].ToString()).ForeColor = pColor;
			}
			LVI.UseItemStyleForSubItems = false;
			this.Items.AddRange(new ListViewItem[] {LVI});
		}

		/// <summary>
		/// Appends rows after the existing items. For example, "a","b","c","d","e" with columns 2
		/// gives rows [a,b], [c,d] and [e]. A columns value of 1 or less puts each element in its
		/// own row. Every element must be a string.
		/// </summary>
		public void Fill(ref ArrayList arrayList, int columns)
		{
			int iCount = 1;
			// iRows starts at the current count, so it indexes the row that the next Items.Add
			// creates.
			int iRows  = this.Items.Count;
			foreach (string Str in arrayList)
			{
				if (iCount == 1)
				{
					this.Items.Add(Str);
				}
				else if (iCount <= columns)
				{
					this.Items[iRows].SubItems.Add(Str);
				}
				iCount++;
				if (iCount > columns)
				{
					iCount = 1;
					iRows++;
				}
			}
		}

		public void Fill(ref ArrayList arrayList, int columns, Color pColor)
		{
			int iCount = 1;
			int iRows  = this.Items.Count;
			foreach (string Str in arrayList)
			{
				if (iCount == 1)
				{
					// Only the item created for the first column of each row gets the color.
					this.Items.Add(Str).ForeColor= pColor;
				}
				else if (iCount <= columns)
				{
					this.Items[iRows].SubItems.Add(Str);
				}
				iCount++;
				if (iCount > columns)
				{
					iCount = 1;
					iRows++;
				}
			}
		}

		public void Fill(string pStr, Color pColor)
		{
			this.Items.Add(pStr).ForeColor = pColor;
		}
	}
}
