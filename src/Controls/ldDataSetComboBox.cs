/*
 * Combo box that, on each focus, clears the DataSet the caller supplied and refills it through the
 * caller's OleDbDataAdapter. It sets no DataSource or DisplayMember itself, so binding to that
 * DataSet is left to the caller.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace DorsaNor.Controls
{
	public class ldDataSetComboBox : ldComboBox
	{
		private DataSet ItemDataSet;
		private OleDbDataAdapter ItemAdapter;

		public DataSet CBDataSet
		{
			set 
			{
				ItemDataSet = value;
			}
		}

		public OleDbDataAdapter CBAdapter
		{
			set
			{
				ItemAdapter = value;
			}
		}
	
		protected override void OnGotFocus(EventArgs ea)
		{
			base.OnGotFocus(ea);
			if ((ItemDataSet == null) || (ItemAdapter == null))
			{
				MessageBox.Show("Class lfDataSetComboBox: Missing arguments");
				return;
			}

		
			try
			{
				Text="";
				Cursor.Current = Cursors.WaitCursor;

				// Clear empties every table first, so each refill starts from fresh rows rather
				// than adding to those already held.
				ItemDataSet.Clear();
				ItemAdapter.Fill(ItemDataSet);
				
				Cursor.Current = Cursors.Default;
			}
			catch (Exception Err)
			{
				MessageBox.Show(Err.ToString());
			}
		}
	}
}
