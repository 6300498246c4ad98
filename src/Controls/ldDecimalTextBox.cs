/*
 * Text box limited to digits, one decimal point and at most two digits after it. Each key press is
 * judged against the current text and caret position, and backspace is always allowed.
 */
using System;
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class ldDecimalTextBox : TextBox
	{
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			const char Backspace = (char) 8;
		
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

			
			// Blocks typing inside a fraction that already has two digits. With "12.34" and the
			// caret at 4, the length minus the point's index is 3, more than 2, and 5-4=1 is under
			// 3.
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

			// A point is refused if one exists or if three or more characters follow the caret.
			// For example, "12345" with the caret at 1 leaves 4 characters after it, so the point
			// is refused.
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

			if (keyVal == Backspace)
			{
				e.Handled = false;
			}
			base.OnKeyPress(e);
		}

	}
}
