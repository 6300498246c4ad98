/*
 * Tests for ldCommon and ldAddToArrayIfUnique: file writing and reading, number and currency
 * strings, window lookups, timing, and the file dialogs, which Dialogs answers or closes. xUnit
 * builds a new instance for each test, so the constructor and Dispose give every test its own
 * empty temp directory and delete it, with everything in it, afterwards.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Xunit;
using DorsaNor.Arrays;
using DorsaNor.Common;

public class CommonTests : IDisposable
{
	/// <summary>
	/// The Guid name keeps this directory apart from other tests' directories and from files left
	/// over in the temp path.
	/// </summary>
	private string m_Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

	public CommonTests()
	{
		Directory.CreateDirectory(m_Dir);
	}

	public void Dispose()
	{
		Directory.Delete(m_Dir, true);
	}

	[Fact]
	public void AddToArrayIfUniqueSkipsWhatBinarySearchFinds()
	{
		ArrayList Al = new ArrayList();
		ldAddToArrayIfUnique Adder = new ldAddToArrayIfUnique();
		// Input is unsorted and holds duplicates, yet the expected list is sorted, so AddIfUnique
		// keeps the list in order as it inserts: c, a, b, c, a gives a, b, c.
		foreach (string Str in new string[] { "c", "a", "b", "c", "a" })
		{
			Adder.AddIfUnique(ref Al, Str);
		}
		Assert.Equal(new object[] { "a", "b", "c" }, Al.ToArray());
	}

	[Fact]
	public void WritesAppendsAndReadsTextAndBytes()
	{
		string File1 = Path.Combine(m_Dir, "f.txt");
		Assert.True(ldCommon.WriteToFile(File1, "first", false, false));
		// Passing true as the third argument appends, so the file holds "first" then "second"; the
		// write before the last read passes false and replaces the whole file with "only".
		Assert.True(ldCommon.WriteToFile(File1, new ArrayList(new string[] { "second" }), true, false));

		ArrayList Lines = new ArrayList();
		Assert.True(ldCommon.ReadFromFile(File1, ref Lines, false));
		Assert.Equal(new object[] { "first", "second" }, Lines.ToArray());
		string First;
		// The out overload returns only the first line.
		Assert.True(ldCommon.ReadFromFile(File1, out First, false));
		Assert.Equal("first", First);

		ArrayList Bytes = new ArrayList();
		Assert.True(ldCommon.ReadBytesFromFile(File1, ref Bytes, false));
		// Concatenating the entries rebuilds the whole text, with each written line ending in
		// "\n".
		Assert.Equal("first\nsecond\n", string.Concat(Bytes.ToArray()));

		Assert.True(ldCommon.WriteToFile(File1, "only", false, false));
		Assert.True(ldCommon.ReadFromFile(File1, out First, false));
		Assert.Equal("only", First);
	}

	[Fact]
	public void FileErrorsFollowTheDisplayErrFlag()
	{
		string Missing = Path.Combine(m_Dir, "missing.txt");
		ArrayList Al = new ArrayList();
		string First;

		// Without messages a missing file or an empty name counts as a read with nothing read.
		Assert.True(ldCommon.ReadFromFile(Missing, out First, false));
		// First stays null because nothing was read.
		Assert.Null(First);
		Assert.True(ldCommon.ReadFromFile("", ref Al, false));
		Assert.True(ldCommon.ReadBytesFromFile(Missing, ref Al, false));
		Assert.True(ldCommon.ReadBytesFromFile("", ref Al, false));
		Assert.Empty(Al);

		// Other failures return false.
		Assert.False(ldCommon.WriteToFile(Path.Combine(Missing, "x.txt"), "a", false, false));
		// A directory passed as the file name cannot be read.
		Assert.False(ldCommon.ReadFromFile(m_Dir, ref Al, false));
		Assert.False(ldCommon.ReadBytesFromFile(m_Dir, ref Al, false));
		// A list holding an int instead of a string makes the write fail.
		Assert.False(ldCommon.WriteToFile(Path.Combine(m_Dir, "n.txt"), new ArrayList(new object[] { 1 }), false, false));

		// With messages the failure is shown and returns false.
		bool RetVal = true;
		// Close returns how many dialogs it shut, so 1 proves the failure showed exactly one
		// message before returning false; without the flag this same missing file counted as
		// success.
		Assert.Equal(1, Dialogs.Close(delegate { RetVal = ldCommon.ReadFromFile(Missing, ref Al, true); }));
		Assert.False(RetVal);
		Assert.Equal(1, Dialogs.Close(delegate { RetVal = ldCommon.WriteToFile(Path.Combine(Missing, "x.txt"), "a", false, true); }));
		Assert.False(RetVal);
	}

	[Fact]
	public void RptWriteWritesEachTextOnItsOwnLine()
	{
		StringWriter Sw = new StringWriter();
		// A fixed "\n" keeps the expected text the same on every platform.
		Sw.NewLine = "\n";
		// RptWrite takes any number of texts, two here and four on the next call.
		ldCommon.RptWrite(Sw, "a", "b");
		ldCommon.RptWrite(Sw, "c", "d", "e", "f");
		Assert.Equal("a\nb\nc\nd\ne\nf\n", Sw.ToString());
	}

	[Fact]
	public void BlankOrNullChecks()
	{
		Assert.True(ldCommon.IsBlankOrNull(null));
		Assert.True(ldCommon.IsBlankOrNull(""));
		Assert.False(ldCommon.IsBlankOrNull("x"));
		Assert.False(ldCommon.NotBlankNotNull(null));
		Assert.False(ldCommon.NotBlankNotNull(""));
		Assert.True(ldCommon.NotBlankNotNull("x"));
	}

	/// <summary>
	/// Digits are grouped by three from the right: "1234567" splits as 1, 234, 567; an empty string
	/// gives null, not "".
	/// </summary>
	[Theory]
	[InlineData("1234567", "1,234,567")]
	[InlineData("123456", "123,456")]
	[InlineData("12", "12")]
	[InlineData("", null)]
	public void AddCommasToStrNumberGroupsByThree(string Num, string Expected)
	{
		Assert.Equal(Expected, ldCommon.AddCommasToStrNumber(Num));
	}

	[Fact]
	public void DecimalsAndCurrencyStrings()
	{
		// A given fraction is kept as is ("1234.5" stays one place), while a whole number gets
		// ".00".
		Assert.Equal("1,234.5", ldCommon.AddCommasToStrDecimal("1234.5"));
		Assert.Equal("123,456.00", ldCommon.AddCommasToStrDecimal("123456"));
		Assert.Equal("$12.00", ldCommon.DecimalToCurrencyStr(12m));
		// At least two decimal places are shown, and extra places are kept: 12.505 is not rounded.
		Assert.Equal("$12.50", ldCommon.DecimalToCurrencyStr(12.5m));
		Assert.Equal("$12.505", ldCommon.DecimalToCurrencyStr(12.505m));
		Assert.Equal(1234.5m, ldCommon.CurrencyStrToDecimal("$1234.50"));
		// Without the leading "$" the result is 0.
		Assert.Equal(0m, ldCommon.CurrencyStrToDecimal("1234.50"));
	}

	[Fact]
	public void InstancesOfThisProgram()
	{
		ArrayList Al = new ArrayList();
		// Each running instance adds four entries, so the count is a multiple of 4;
		// IsInstanceRunning is expected false under the test runner.
		Assert.True(ldCommon.GetInstancesRunning(ref Al));
		Assert.Equal(0, Al.Count % 4);
		Assert.False(ldCommon.IsInstanceRunning());
	}

	[Fact]
	public void FindsMeasuresAndFlashesAWindow()
	{
		Form Fm = new Form();
		// The Guid makes the title unique, so the lookup by text finds only this form.
		Fm.Text = "DorsaNor window " + Guid.NewGuid();
		Fm.StartPosition = FormStartPosition.Manual;
		Fm.Location = new System.Drawing.Point(40, 30);
		Fm.Show();
		try
		{
			// DoEvents lets the form finish showing before it is searched for by title.
			Application.DoEvents();
			int Handle = ldCommon.GetHandleToWindow(Fm.Text);
			Assert.NotEqual(0, Handle);
			ldCommon.RECT Rc = new ldCommon.RECT();
			// GetWindowRect returns nonzero on success and gives screen coordinates, so left and
			// top equal the manual location 40, 30.
			Assert.NotEqual(0, ldCommon.GetWindowRect(Handle, ref Rc));
			Assert.Equal(40, Rc.left);
			Assert.Equal(30, Rc.top);
			Assert.True(Rc.right > Rc.left && Rc.bottom > Rc.top);
			ldCommon.FlashThisWindow(new IntPtr(Handle));
		}
		finally
		{
			Fm.Close();
		}
		// 0 is the handle returned when no window has the title.
		Assert.Equal(0, ldCommon.GetHandleToWindow("no such window " + Guid.NewGuid()));
	}

	[Fact]
	public void WaitSpinsForTheGivenTime()
	{
		int Start = Environment.TickCount;
		ldCommon.Wait(100);
		Assert.True(Environment.TickCount - Start >= 100);
	}

	[Fact]
	public void BrowseReturnsTheChosenFileOrEmptyWhenCancelled()
	{
		string File1 = Path.Combine(m_Dir, "pick.txt");
		File.WriteAllText(File1, "x");
		string Picked = null;
		// The answer puts the path into the dialog's editable combo box and clicks Open, so
		// BrowseForTextFile returns that path.
		Dialogs.Answer(delegate { Picked = ldCommon.BrowseForTextFile(); }, delegate(Form F)
		{
			foreach (Control C in F.Controls)
			{
				if (C.GetType() == typeof(ComboBox) && ((ComboBox)C).DropDownStyle == ComboBoxStyle.DropDown)
				{
					C.Text = File1;
				}
			}
			foreach (Control C in F.Controls)
			{
				if (C is Button && C.Text == "Open")
				{
					((Button)C).PerformClick();
				}
			}
		});
		Assert.Equal(File1, Picked);

		// Closing the dialog without choosing makes BrowseForFile return "", not null.
		Assert.Equal(1, Dialogs.Close(delegate { Picked = ldCommon.BrowseForFile(); }));
		Assert.Equal("", Picked);
	}

	[Fact]
	public void GetFileNameDirSplitsAtTheLastBackslash()
	{
		string Name = null, Dir = null;
		// The split is at the last backslash and the directory keeps it; a name with no backslash
		// gives an empty directory.
		ldCommon.GetFileNameDir(@"C:\a\b.txt", ref Name, ref Dir);
		Assert.Equal("b.txt", Name);
		Assert.Equal(@"C:\a\", Dir);
		ldCommon.GetFileNameDir("b.txt", ref Name, ref Dir);
		Assert.Equal("b.txt", Name);
		Assert.Equal("", Dir);
	}
}
