/*
 * Text box for mm/dd/yyyy dates capped at 10 characters. While typing, it inserts "/" after the
 * second and fifth characters, and a backspace flag stops that insertion during deletes. On
 * validation it pads a one-digit month or day, then checks the layout, the year digits and the
 * month and day ranges, keeping focus until the date passes.
 */
using System;
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class ldDateTextBox : TextBox
	{
		public ldDateTextBox() 
		{
			MaxLength=10;
			Text="";
		}
		
		/// <summary>
		/// Removes the midnight time suffix and pads the date. For example, "3/4/2003 12:00:00 AM"
		/// becomes "3/4/2003", then "03/4/2003", then "03/04/2003".
		/// </summary>
		public string SetTextToData
		{
			set
			{
				Text = FormatDate(value.Replace(" 12:00:00 AM", ""));
			}
		}

		/// <summary>
		/// Set by OnKeyPress and read by OnTextChanged, so a backspace that leaves 2 or 5
		/// characters does not get a "/" added back.
		/// </summary>
		private bool BackspacePressed=false;

		/// <summary>
		/// Expects month/day/year input. Strings too short for index 4 throw.
		/// </summary>
		private string FormatDate(string DateStr)
		{
			if (DateStr[1] == '/')
			{
				DateStr = "0" + DateStr;
			}
			if (DateStr[4] == '/')
			{
				string SubStr = DateStr.Substring(3);
				DateStr = DateStr.Remove(3);
				DateStr = DateStr + "0" + SubStr;
			}
			return DateStr;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if ((e.KeyChar < '0') || (e.KeyChar > '9'))
			{
				e.Handled=true;
			}
			BackspacePressed=false;
			if (e.KeyChar==8) // Test if it is the backspace key
			{
				BackspacePressed=true;
				e.Handled=false;
			}

			// A typed "/" is only kept where the automatic one would go, after the month or after
			// the day.
			if (e.KeyChar == '/')
			{
				if ((Text.Length==2) || (Text.Length == 5))
				{
					e.Handled=false;
				}
			}
			base.OnKeyPress(e);
		}


		/// <summary>
		/// For example, typing "1" then "2" reaches length 2 and appends "/" to give "12/".
		/// AppendText raises TextChanged again at length 3, which appends nothing.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			if ((Text.Length==2) || (Text.Length==5))
			{
				if (!BackspacePressed)
				{
					AppendText("/");
				}
			}
			BackspacePressed = false;
			base.OnTextChanged(e);
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			// Lengths 8 and 9 are unpadded forms such as "3/4/2003", which FormatDate expands to
			// 10 characters.
			if (Text.Length >= 8)
			{
				Text = FormatDate(Text);
			}

			if (Text.Length == 0)
			{
				base.OnValidating(e);
				return;
			}

			try
			{
				if ((Text.Length != 10) && (Text.Length != 0))
				{
					throw new Exception();
				}
				if ((Text[2]!='/') ||(Text[5]!='/'))
				{
					throw new Exception();
				}
				// The year must be four digits.
				for (int i = 6; i < 10; i++)
				{
					if ((Text[i] < '0') || (Text[i] > '9'))
					{
						throw new Exception();
					}
				}
				// A non-digit in these positions makes Convert throw, which leads to the same
				// error message.
				if ((Convert.ToInt32(Text[0].ToString()+Text[1].ToString())>12) || 
					(Convert.ToInt32(Text[0].ToString()+Text[1].ToString())<1))
				{
					throw new Exception();
				}
				// February allows up to 29 days in any year. The listed months allow 31, and all
				// other months allow 30, so "04/31/2003" is rejected.
				switch(Convert.ToInt32(Text[0].ToString()+Text[1].ToString()))
				{
					case 2:
						if ((Convert.ToInt32(Text[3].ToString()+Text[4].ToString())>29) ||(Convert.ToInt32(Text[3].ToString()+Text[4].ToString())<1))
							throw new Exception();
						break;
					case 1:
					case 3:
					case 5:
					case 7:
					case 8:
					case 10:
					case 12:
						if ((Convert.ToInt32(Text[3].ToString()+Text[4].ToString())>31) ||(Convert.ToInt32(Text[3].ToString()+Text[4].ToString())<1))
							throw new Exception();
						break;
					default:
						if ((Convert.ToInt32(Text[3].ToString()+Text[4].ToString())>30) ||(Convert.ToInt32(Text[3].ToString()+Text[4].ToString())<1))
							throw new Exception();
						break;

				}
			}
			catch (Exception)
			{
				// Cancelling validation keeps focus in the box until the date is fixed or cleared.
				e.Cancel=true; // Prevent validation
				MessageBox.Show("Date not properly formated.  Proper use example: 12/12/2003");
			}
			base.OnValidating(e);
		}
	}
}
