/*
 * Runs a SELECT statement on an open or closed OleDb connection and fills the result into a
 * DataSet under a given table name, so that callers can bind "table.field". Errors are reported
 * only through the returned bool.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace DorsaNor.Database
{
	public class ldSQLSelect
	{
		private string m_SqlCmd;
		private string m_TableName;

		public string SqlCmd
		{
			set
			{
				m_SqlCmd = value;
			}
		}

		public string TableName
		{
			set
			{
				m_TableName = value;
			}
		}

		public bool Execute(OleDbConnection dbConn, DataSet Ds)
		{
			bool RetVal = false;

			try
			{
				OleDbDataAdapter Adapter = new OleDbDataAdapter(m_SqlCmd, dbConn);
				Adapter.Fill(Ds, m_TableName);
				RetVal = true;
			}
			catch (Exception)
			{
			}
			return RetVal;
		}
	}
}
