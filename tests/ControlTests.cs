/*
 * Tests for the library controls, mostly without showing them on a form. Raise calls a control's
 * protected handler through reflection, Handled presses one key and reports whether the control
 * refused it, Type appends only the accepted keys as if typed at the end, and Validate reports
 * whether validation cancelled. Validation messages are counted and shut with Dialogs.Close.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using DorsaNor.Controls;

public class ControlTests
{
	/// <summary>
	/// Raises the control's protected handler, as a key press or a focus change would.
	/// </summary>
	private static void Raise(Control C, string Handler, EventArgs e)
	{
		// NonPublic with Instance finds the protected handler inherited from the control's base
		// class; the event args object is passed in so the caller can read back Handled or Cancel.
		C.GetType().GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(C, new object[] { e });
	}

	private static bool Handled(Control C, char Key)
	{
		KeyPressEventArgs e = new KeyPressEventArgs(Key);
		Raise(C, "OnKeyPress", e);
		// True means the control marked the key handled, that is, refused it.
		return e.Handled;
	}

	private static void Type(TextBox Tb, string Keys)
	{
		foreach (char Key in Keys)
		{
			if (!Handled(Tb, Key))
			{
				// A handler can also change Text itself while accepting or refusing a key, as the
				// date and phone boxes do by inserting separators.
				Tb.AppendText(Key.ToString());
			}
		}
	}

	private static bool Validate(Control C)
	{
		CancelEventArgs e = new CancelEventArgs();
		Raise(C, "OnValidating", e);
		return e.Cancel;
	}

	[Fact]
	public void AddToListIfUniqueSkipsAnExistingItem()
	{
		ListBox Lb = new ListBox();
		ldAddToListIfUnique Adder = new ldAddToListIfUnique();
		Adder.AddIfUnique(ref Lb, "a");
		// The second "a" is skipped because the list already holds it.
		Adder.AddIfUnique(ref Lb, "a");
		Adder.AddIfUnique(ref Lb, "b");
		Assert.Equal(new object[] { "a", "b" }, new ArrayList(Lb.Items).ToArray());
	}

	[Fact]
	public void DelListItemsRemovesSelectedOnDeleteOnly()
	{
		ListBox Lb = new ListBox();
		Lb.SelectionMode = SelectionMode.MultiExtended;
		Lb.Items.AddRange(new object[] { "a", "b", "c" });
		Lb.SetSelected(0, true);
		Lb.SetSelected(2, true);
		ldDelListItems Del = new ldDelListItems();
		// 45 is the value of Keys.Insert and removes nothing; 46 is Keys.Delete and removes the
		// selected "a" and "c".
		Del.DeleteSelectedItems(45, Lb);
		Assert.Equal(3, Lb.Items.Count);
		Del.DeleteSelectedItems(46, Lb);
		Assert.Equal(new object[] { "b" }, new ArrayList(Lb.Items).ToArray());
	}

	[Fact]
	public void DigitsOnlyBoxes()
	{
		Control[] Boxes = { new ldComboBox(), new ldNumberOnlyTextBox() };
		foreach (Control C in Boxes)
		{
			// Digits and backspace pass; letters and the decimal point are refused.
			Assert.False(Handled(C, '5'));
			Assert.False(Handled(C, '\b'));
			Assert.True(Handled(C, 'a'));
			Assert.True(Handled(C, '.'));
		}
		Message Msg = new Message();
		// With an empty Message, PreProcessMessage returns false for each of these controls.
		Assert.False(new ldComboBox().PreProcessMessage(ref Msg));
		Assert.False(new ldTextBox().PreProcessMessage(ref Msg));
		Assert.False(new ldFileTextBox().PreProcessMessage(ref Msg));
	}

	/// <summary>
	/// Each case sets text and caret, then presses one key: a third decimal digit is refused at the
	/// end (caret 5) and inside the fraction (caret 4); a second point is refused; a point after
	/// "1" in "12345" would leave four decimals and is refused; backspace always passes.
	/// </summary>
	[Theory]
	[InlineData("12", 2, '3', false)]
	[InlineData("12", 2, '.', false)]
	[InlineData("12", 2, 'a', true)]
	[InlineData("12.3", 4, '4', false)]
	[InlineData("12.34", 5, '5', true)]
	[InlineData("12.34", 4, '5', true)]
	[InlineData("12.3", 1, '.', true)]
	[InlineData("12345", 1, '.', true)]
	[InlineData("12.34", 5, '\b', false)]
	public void DecimalAndCurrencyKeyRules(string Text, int Caret, char Key, bool Refused)
	{
		TextBox[] Boxes = { new ldDecimalTextBox(), new ldCurrencyTextBox() };
		foreach (TextBox Tb in Boxes)
		{
			Tb.Text = Text;
			// The caret is set after the text, so the key is judged at that position.
			Tb.SelectionStart = Caret;
			Assert.Equal(Refused, Handled(Tb, Key));
		}
	}

	[Fact]
	public void CurrencyBoxFormatsOnLeaveAndStripsOnEnter()
	{
		ldCurrencyTextBox Tb = new ldCurrencyTextBox();
		// DataText formats Text as currency with grouping, while DataText itself reads back the
		// plain two-place number; Enter strips Text to that number for editing and Leave formats
		// it again; empty text stays empty.
		Tb.DataText = "1234";
		Assert.Equal("$1,234.00", Tb.Text);
		Assert.Equal("1234.00", Tb.DataText);
		Raise(Tb, "OnEnter", EventArgs.Empty);
		Assert.Equal("1234.00", Tb.Text);
		Raise(Tb, "OnLeave", EventArgs.Empty);
		Assert.Equal("$1,234.00", Tb.Text);
		Tb.DataText = "";
		Raise(Tb, "OnLeave", EventArgs.Empty);
		Assert.Equal("", Tb.Text);
	}

	[Fact]
	public void DateBoxAddsSlashesPadsAndValidates()
	{
		ldDateTextBox Tb = new ldDateTextBox();
		// The 'a' is refused, yet a slash follows the two month digits, giving "12/".
		Type(Tb, "12a");
		Assert.Equal("12/", Tb.Text);
		// The typed '/' after the inserted one is refused, so only one slash appears.
		Type(Tb, "/25/");
		Assert.Equal("12/25/", Tb.Text);
		Handled(Tb, '\b');
		Tb.Text = "12/25";
		Assert.Equal("12/25", Tb.Text);
		Type(Tb, "/2003");
		Assert.Equal("12/25/2003", Tb.Text);
		Assert.False(Validate(Tb));

		// SetTextToData keeps only the date from a date-time string and pads month and day to two
		// digits.
		Tb.SetTextToData = "3/4/2003 12:00:00 AM";
		Assert.Equal("03/04/2003", Tb.Text);
		int Validating = 0;
		Tb.Validating += delegate { Validating++; };
		Tb.Text = "";
		Assert.False(Validate(Tb));
		Tb.Text = "01/01/2003";
		Assert.False(Validate(Tb));
		// Validating is raised for both the empty and the full date, and neither cancels.
		Assert.Equal(2, Validating);
	}

	[Theory]
	[InlineData("3/4/2003", false)]
	[InlineData("12/3/200", true)]
	[InlineData("02/29/2003", false)]
	[InlineData("02/30/2003", true)]
	[InlineData("01/31/2003", false)]
	[InlineData("01/32/2003", true)]
	[InlineData("04/30/2003", false)]
	[InlineData("04/31/2003", true)]
	[InlineData("04/00/2003", true)]
	[InlineData("13/01/2003", true)]
	[InlineData("00/01/2003", true)]
	[InlineData("12-12-2003", true)]
	[InlineData("ab/01/2003", true)]
	public void DateValidationRanges(string Text, bool Refused)
	{
		ldDateTextBox Tb = new ldDateTextBox();
		Tb.Text = Text;
		bool Cancel = false;
		int Shown = Dialogs.Close(delegate { Cancel = Validate(Tb); });
		Assert.Equal(Refused, Cancel);
		// A refused date shows exactly one message, an accepted date none.
		Assert.Equal(Refused ? 1 : 0, Shown);
	}

	[Fact]
	public void PhoneBoxAddsDashesAndChecksLength()
	{
		ldPhoneNumTextBox Tb = new ldPhoneNumTextBox();
		int Changed = 0, Validating = 0;
		Tb.TextChanged += delegate { Changed++; };
		Tb.Validating += delegate { Validating++; };
		Type(Tb, "555x555");
		// Six accepted digits plus two inserted dashes give eight changes; the 'x' is refused.
		Assert.Equal(8, Changed);
		Assert.Equal("555-555-", Tb.Text);
		bool Cancel = false;
		// "555-555-" is too short: one message is shown and validation cancels.
		Assert.Equal(1, Dialogs.Close(delegate { Cancel = Validate(Tb); }));
		Assert.True(Cancel);
		// The typed '-' after the inserted dash is refused, leaving "555-555-0100".
		Type(Tb, "-0100");
		Assert.Equal("555-555-0100", Tb.Text);
		Assert.False(Validate(Tb));
		Assert.Equal(2, Validating);
		Handled(Tb, '\b');
		Tb.Text = "555";
		Assert.Equal("555", Tb.Text);
	}

	[Fact]
	public void FileBoxRefusesCharactersNotAllowedInNames()
	{
		ldFileTextBox Tb = new ldFileTextBox();
		// Letters, digits, space, dot, dash, tilde, backspace and tab pass; the next set, which
		// includes '#', DEL and control characters, is refused.
		foreach (char Key in "aZ9 .-~\b\t")
		{
			Assert.False(Handled(Tb, Key));
		}
		foreach (char Key in ":?<>\"#/\\|\x7f\x01")
		{
			Assert.True(Handled(Tb, Key));
		}
	}

	[Fact]
	public void ListViewRowsSelectionAndColours()
	{
		Form Fm = new Form();
		ldListView Lv = new ldListView();
		Lv.View = View.Details;
		Fm.Controls.Add(Lv);
		Fm.Show();
		try
		{
			ArrayList Al = new ArrayList(new string[] { "a", "b", "c", "d", "e" });
			// Two entries per row: a with b and c with d; the leftover e becomes a row with no
			// subitem.
			Lv.Fill(ref Al, 2);
			Assert.Equal(3, Lv.Items.Count);
			Assert.Equal("b", Lv.Items[0].SubItems[1].Text);
			Assert.Equal("d", Lv.Items[1].SubItems[1].Text);
			Assert.Equal("e", Lv.Items[2].Text);

			ArrayList Row = new ArrayList(new string[] { "f", "g" });
			// One entry per row, in red: f and g become items 3 and 4.
			Lv.Fill(ref Row, 1, Color.Red);
			Assert.Equal(Color.Red, Lv.Items[3].ForeColor);
			Assert.Equal("g", Lv.Items[4].Text);
			// AddToListView makes the whole list one row with subitems; with a colour the subitem
			// itself is coloured, so UseItemStyleForSubItems is false.
			Lv.AddToListView(ref Row, Color.Blue);
			Assert.Equal(Color.Blue, Lv.Items[5].SubItems[1].ForeColor);
			Assert.False(Lv.Items[5].UseItemStyleForSubItems);
			Lv.AddToListView(ref Row);
			Assert.Equal("g", Lv.Items[6].SubItems[1].Text);
			Lv.Fill("h", Color.Green);
			Assert.Equal(Color.Green, Lv.Items[7].ForeColor);

			Lv.Items[1].Selected = true;
			Lv.Items[3].Selected = true;
			Assert.Equal(new object[] { 1, 3 }, Lv.GetSelectedIndexes().ToArray());
			// Removing rows 1 and 3 leaves six; former rows 2 and 4 move up to 1 and 2.
			Lv.RemoveSelected();
			Assert.Equal(6, Lv.Items.Count);
			Assert.Equal("e", Lv.Items[1].Text);
			Assert.Equal("g", Lv.Items[2].Text);
		}
		finally
		{
			Fm.Close();
		}
	}

	[Fact]
	public void DirTreeFillsDrivesAndSubdirectoriesOnDemand()
	{
		ldFillDirTree Filler = new ldFillDirTree();
		TreeView Tv = new TreeView();
		Filler.FillDirTreeView(ref Tv);
		// One top node per logical drive, and the first drive already has children.
		Assert.Equal(Environment.GetLogicalDrives().Length, Tv.Nodes.Count);
		Assert.NotEmpty(Tv.Nodes[0].Nodes);

		string Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		Directory.CreateDirectory(Path.Combine(Root, "a", "b"));
		// "Recycled" is left out by AddDirectories, so only "a" is added.
		Directory.CreateDirectory(Path.Combine(Root, "Recycled"));
		try
		{
			DirectoryNode Node = new DirectoryNode(Root);
			Tv.Nodes.Add(Node);
			Filler.AddDirectories(Node);
			Assert.Equal(1, Node.Nodes.Count);
			// AddDirectories adds one level; "b" appears only after AddSubDirectories.
			Assert.Empty(Node.Nodes[0].Nodes);
			Filler.AddSubDirectories(Node);
			Assert.True(Node.SubDirectoriesAdded);
			// GetPathFromNode rebuilds the full path from the node and its parents.
			Assert.Equal(Path.Combine(Root, "a", "b"), Filler.GetPathFromNode(Node.Nodes[0].Nodes[0]));
		}
		finally
		{
			Directory.Delete(Root, true);
		}
	}

	[Fact]
	public void ComboBoxItemsWrittenAndReadBack()
	{
		string File1 = Path.GetTempFileName();
		try
		{
			ComboBox Cb = new ComboBox();
			Cb.Items.AddRange(new object[] { "one", "two" });
			// The first write (false) replaces the file and the second (true) appends, so four
			// items are read back.
			ldReadFromWriteToComboBox.WriteIt(File1, ref Cb, false);
			ldReadFromWriteToComboBox.WriteIt(File1, ref Cb, true);
			ComboBox Read = new ComboBox();
			Assert.Equal(4, ldReadFromWriteToComboBox.ReadIt(File1, ref Read));
			Assert.Equal(new object[] { "one", "two", "one", "two" }, new ArrayList(Read.Items).ToArray());
		}
		finally
		{
			File.Delete(File1);
		}
		ComboBox Empty = new ComboBox();
		// The file was deleted, so ReadIt adds nothing and returns 0.
		Assert.Equal(0, ldReadFromWriteToComboBox.ReadIt(File1, ref Empty));
	}
}
