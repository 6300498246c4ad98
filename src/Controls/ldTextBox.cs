/*
 * Text box whose PreProcessMessage override returns false for every message without calling the
 * base class.
 */
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class ldTextBox : TextBox
	{
		public override bool PreProcessMessage(ref Message msg)
		{
			return false;
		}
	}
}
