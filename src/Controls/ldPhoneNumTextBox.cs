/*
 * Text box for phone numbers in the form ddd-ddd-dddd, capped at 12 characters. Typing inserts "-"
 * after the third and seventh characters, and a backspace flag stops that insertion during
 * deletes. Validation refuses any non-empty text shorter than 12 characters.
 */
using System;
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class ldPhoneNumTextBox : TextBox
	{
		public ldPhoneNumTextBox()
		{
			MaxLength = 12;
			Text = "";
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			// Empty text is allowed, while 1 to 11 characters keep focus here. Only the length is
			// checked, so any 12 characters pass.
			if ((Text.Length > 0) && (Text.Length < 12))
			{
				MessageBox.Show("Phone number has an incorrect format.  " +
					"Correct usage example: 555-555-0100", "Error!", 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				e.Cancel = true;
			}
			base.OnValidating(e);
		}


		private bool BackspacePressed=false;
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

			// A typed dash is kept unless the text already ends in one, which stops it from
			// doubling the automatic dash.
			if (e.KeyChar == '-')
			{
				if (!Text.EndsWith("-"))
				{
					e.Handled=false;
				}
			}
			base.OnKeyPress(e);
		}


		protected override void OnTextChanged(EventArgs e)
		{
			// For example, "555" becomes "555-" and "555-555" becomes "555-555-".
			if ((Text.Length==3) || (Text.Length==7))
			{
				if (!BackspacePressed)
				{
					AppendText("-");
				}
			}
			BackspacePressed = false;
			base.OnTextChanged(e);
		}
	}
}
