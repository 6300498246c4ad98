/*
 * Combo box that discards every typed character except the digits 0 to 9 and backspace, and
 * returns false from PreProcessMessage for every message.
 */
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class ldComboBox : ComboBox
	{

		protected override void OnKeyPress(KeyPressEventArgs e)
		{ 
			// Only numeric data and backspace are allowed
			const char Backspace = (char) 8;
			int key = e.KeyChar;
			if ((key < 48 ) || (key > 57))
			{
				if (key != Backspace)
				{
					e.Handled = true;
				}
			}
			base.OnKeyPress(e);
		}
	
		public override bool PreProcessMessage(ref Message msg)
		{
			return false;
		}
	}
}
