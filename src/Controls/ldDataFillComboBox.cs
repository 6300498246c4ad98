/*
 * Combo box that fills itself from a database each time it gains focus. It runs "SELECT field FROM
 * table" through ldSQLSelect into a new DataSet and binds the result. The connection, field and
 * table must all be set first; otherwise a message is shown and nothing loads. It keeps the
 * digits-only key filter of ldComboBox.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using DorsaNor.Database;

namespace DorsaNor.Controls
{
	public class ldDataFillComboBox : ldComboBox
	{
		private System.Data.OleDb.OleDbConnection m_dbConn;
		private string m_Field;
		private string m_Table;

		public System.Data.OleDb.OleDbConnection dbConn
		{
			set 
			{
				m_dbConn = value;
			}
		}

		public string Field
		{
			set
			{
				m_Field = value;
			}
		}
	
		public string Table
		{
			set
			{
				m_Table = value;
			}
		}

		
		
		protected override void OnGotFocus(EventArgs ea)
		{
			base.OnGotFocus(ea);
			if ((m_dbConn == null) || (m_Field == null) || (m_Table == null))
			{
				MessageBox.Show("Class lfDataFillComboBox: Missing arguments");
				return;
			}

		
			try
			{
				// Clearing Text first and rebuilding the DataSet means each focus reloads the list
				// from the current table contents.
				Text="";
				Cursor.Current = Cursors.WaitCursor;

				ldSQLSelect SelectSql = new ldSQLSelect();
				SelectSql.SqlCmd = "SELECT " + m_Field + " FROM " + m_Table;
				SelectSql.TableName = m_Table;
				DataSet Ds = new DataSet();
		
				if (SelectSql.Execute(m_dbConn, Ds))
				{
					// DisplayMember takes the form table.field, naming the column of table m_Table
					// in the bound DataSet.
					base.DisplayMember = m_Table + "." + m_Field;
					base.DataSource = Ds;
				}
				Cursor.Current = Cursors.Default;
			}
			catch (Exception Err)
			{
				MessageBox.Show(Err.ToString());
			}
		}
	}
}
