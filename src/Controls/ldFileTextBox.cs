/*
 * Text box that accepts codes 32 to 57 and 64 to 126, that is, printable characters except codes
 * 58 to 63. It then also refuses " # / \ and |, while allowing backspace and tab.
 */
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class ldFileTextBox : TextBox
	{
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			e.Handled=true;

			int key = e.KeyChar;
		
			if ((key>=32) && (key <= 57))
			{
				e.Handled=false;
			}
			else if ((key >=64) && (key<=126))
			{
				e.Handled=false;
			}
		
			// These exclusions run after the range checks, so they override them.
			if ((key == 34) || (key == 35) || (key == 47) || (key == 92) || (key == 124))
			{
				e.Handled=true;
			}
			if (key == 8)
			{
			   e.Handled=false;
			}
			if (key == 9)
			{
				e.Handled=false;
			}
			base.OnKeyPress(e);
		}

		public override bool PreProcessMessage(ref Message msg)
		{
			return false;
		}
	}
}
