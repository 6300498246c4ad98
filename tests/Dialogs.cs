/*
 * Test helper: runs a call that opens modal dialogs and answers each one with a timer on the same
 * thread, so that no dialog is left open.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Dialogs
{
	/// <summary>
	/// Calls Call while every modal form that opens is handed to Answer, which must close it.
	/// Returns how many dialogs were answered.
	/// </summary>
	public static int Answer(Action Call, Action<Form> Answer)
	{
		int Count = 0;
		Timer T = new Timer();
		T.Interval = 100;
		T.Tick += delegate
		{
			foreach (Form F in new ArrayList(Application.OpenForms))
			{
				if (F.Modal && F.Visible)
				{
					Count++;
					Answer(F);
				}
			}
		};
		T.Start();
		try
		{
			Call();
		}
		finally
		{
			T.Stop();
			T.Dispose();
		}
		return Count;
	}

	public static int Close(Action Call)
	{
		return Answer(Call, delegate(Form F) { F.Close(); });
	}
}
