/*
 * Text box for dollar amounts. While it has focus it holds plain digits; on leaving it shows
 * commas and a leading "$". Reading DataText returns the text without that formatting, and setting
 * it formats at once. Key presses use the same rules as the decimal box: digits, a single point and
 * at most two decimal places.
 */
using System;
using System.Windows.Forms;
using DorsaNor.Common;

namespace DorsaNor.Controls
{
	public class ldCurrencyTextBox : TextBox
	{
		public string DataText
		{
			get
			{
				// The getter leaves Text as it is, so reading DataText does not change what the
				// control displays.
				string DataStr = Text.Replace("$", "");
				return DataStr.Replace(",", "");
			}

			set
			{
				Text = value;
				// Calling OnLeave directly formats the new value. For example, "1234" shows as
				// "$1,234.00".
				if (Text != "")
					OnLeave(null);
			}
		}


		protected override void OnEnter(EventArgs e)
		{
			Text = Text.Replace("$", "");
			Text = Text.Replace(",", "");
			base.OnEnter(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			if (Text != "")
			{
				Text = ldCommon.AddCommasToStrDecimal(Text);
				Text = '$' + Text;
			}
			// The DataText setter passes null, which formats without raising Leave.
			if (e != null)
			{
				base.OnLeave(e);
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			const char Backspace = (char) 8;
		
			// Text is read before the key takes effect, and OnEnter has already removed the "$"
			// and commas, so indexes here count digits and the point only.
			string theStr = Text;
			int theNumLength = theStr.Length;
			int indexOfDecPoint = theStr.IndexOf('.');

			//Make it so that someone cannot enter more places than the control
			//will handle.
			if ((indexOfDecPoint != -1) && 
				((base.SelectionStart - indexOfDecPoint) >= 3))
			{
				e.Handled = true;
			}

			
			if ((indexOfDecPoint != -1) &&
				(theNumLength - indexOfDecPoint > 2) &&
				(theNumLength - base.SelectionStart < 3))
			{
				e.Handled = true;
			}
		
			int keyVal = e.KeyChar;
			if ((keyVal < 48 ) || (keyVal > 57))
			{				
				switch(keyVal)
				{ 
					case Backspace:
						break;		
					case 46:		//Handle Periods below this switch statement
						break;
					default:
						e.Handled = true;
						break;
				}
			}

			if (keyVal == 46)
			{
				if (indexOfDecPoint != -1)
				{
					e.Handled = true;
				}
				if ((theNumLength - base.SelectionStart) >= 3)
				{
					e.Handled = true;
				}
			}

			// Backspace is let through last, overriding any block set above.
			if (keyVal == Backspace)
			{
				e.Handled = false;
			}
			base.OnKeyPress(e);
		}

	}
}
