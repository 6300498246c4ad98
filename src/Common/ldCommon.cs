/*
 * Static helpers for Windows Forms programs. Win32 calls find, measure and flash windows, and
 * process lookups by the current process name detect other running copies. Text and byte file
 * routines read into, or write from, ArrayLists; depending on a flag they either show errors in
 * message boxes or report them only through the returned bool. String helpers group digits with
 * commas and convert between decimal values and dollar strings. The single-string ReadFromFile and
 * WriteToFile overloads wrap the ArrayList versions, and FlashThisWindow relies on Wait for its
 * pause.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DorsaNor.Common
{
	public class ldCommon
	{
		/// <summary>
		/// Field layout matches the Win32 RECT that GetWindowRect fills: left, top, right, bottom
		/// as screen coordinates.
		/// </summary>
		public struct RECT
		{ 
			public int left; 
			public int top; 
			public int right; 
			public int bottom; 
		} 

		[DllImport("user32.dll")] 
		public static extern int FlashWindow(
			IntPtr hwnd,  //handle of the window to flash. 
			int state    //nonzero to flash the window, zero to return it to its normal state
			);

		[DllImport("user32.dll")] 
		public static extern int FindWindow(
			string strclassName,   //windows class name
			string strWindowName); //window caption or window name.

		[DllImport("user32.dll")]
		public static extern int GetWindowRect(
			int hwnd,       //Handle to the window.
			ref RECT rc );  //Pointer to a Rect structure that receives the screen coordinates of the upper-left and lower-right corners of the window.
		

		/// <summary>
		/// Returns true when GetProcessesByName finds at least one process, and that list includes
		/// the current process itself. For each process with a main window, it appends four ints to
		/// Al in the order top, left, right, bottom.
		/// </summary>
		public static bool GetInstancesRunning(ref ArrayList Al)
		{
			bool RetVal = false;
			System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
			System.Diagnostics.Process[] allRunningProcesses;
			allRunningProcesses = System.Diagnostics.Process.GetProcessesByName(currentProcess.ProcessName);
			for (int i=0; i< allRunningProcesses.Length; i++)
			{
				if (!RetVal)
				{
					RetVal = true;
				}
			   
				int hWnd = allRunningProcesses[i].MainWindowHandle.ToInt32();
				// A zero handle means the process has no main window, so no rectangle is added for
				// it.
				if (hWnd != 0)
				{
					RECT rct = new RECT();
					GetWindowRect(hWnd,ref rct);
					Al.Add(rct.top);
					Al.Add(rct.left);
					Al.Add(rct.right);
					Al.Add(rct.bottom);
				}
					
			}
			return RetVal;
		}

		/// <summary>
		/// True only when more than one process shares the current process name, meaning another
		/// copy besides this one is running.
		/// </summary>
		public static bool IsInstanceRunning()
		{
			bool RetVal = false;
			System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
			System.Diagnostics.Process[] allRunningProcesses;
			allRunningProcesses = System.Diagnostics.Process.GetProcessesByName(currentProcess.ProcessName);
			if (allRunningProcesses.Length > 1)
			{
				if (!RetVal)
				{
					RetVal = true;
				}
			}
			return RetVal;
		}

		public static int  GetHandleToWindow(string WindowTitle)
		{
			return FindWindow(null, WindowTitle);
		}

		/// <summary>
		/// Turns the flash on, busy-waits half a second, then returns the window to its normal
		/// state.
		/// </summary>
		public static void FlashThisWindow(System.IntPtr hWnd)
		{
			FlashWindow(hWnd,1);
			Wait(500);
			FlashWindow(hWnd,0);
		}

		/// <summary>
		/// Returns only the first line of the file in TextStr, or null when the file is empty or
		/// could not be read.
		/// </summary>
		public static bool ReadFromFile(string FileName, out string TextStr, bool DisplayErr)
		{
			ArrayList Al = new ArrayList();

			bool RetVal = ReadFromFile(FileName, ref Al, DisplayErr);

			if (Al.Count > 0)
			{
				TextStr = Al[0].ToString();
			}
			else
			{
				TextStr = null;
			}

			return RetVal;
		}

		/// <summary>
		/// Appends each line to AList. When DisplayErr is false, a missing file or a bad name
		/// returns true with nothing added. Every other failure returns false.
		/// </summary>
		public static bool ReadFromFile(string FileName, ref ArrayList AList, bool DisplayErr)
		{
			bool RetVal = false;
			string Str = null;
			
			try
			{
				StreamReader Sr;

				Sr = File.OpenText(FileName);

				do
				{
					// ReadLine returns null at the end of the file, which both skips the Add and
					// ends the loop.
					if ((Str = Sr.ReadLine()) != null)
					{
						AList.Add(Str);
					}
				}while (Str != null);	

				Sr.Close();
				RetVal = true;
			}
			catch(FileNotFoundException)
			{
				if (DisplayErr)
				{
					MessageBox.Show("Error: Could not find the file: " + FileName);
				}
				else
				{
					RetVal = true;
				}
			}
			catch(ArgumentException)
			{
				if (DisplayErr)
				{
					MessageBox.Show("Error: No filename or incorrect filename.");
				}
				else
				{
					RetVal = true;
				}
			}
			catch(Exception Err)
			{
				if (DisplayErr)
				{
					MessageBox.Show(Err.ToString());
				}
			}
			return RetVal;
		}

		/// <summary>
		/// Appends each byte of the file to AList as a char, following the same error and return
		/// rules as ReadFromFile.
		/// </summary>
		public static bool ReadBytesFromFile(string FileName, ref ArrayList AList, bool DisplayErr)
		{
			bool RetVal = false;
			
			try
			{
				FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read);
				BinaryReader br = new BinaryReader(fs);
				byte bt = 0;

				try
				{
					for (;;) 
					{
						bt = br.ReadByte();

						AList.Add((char)bt);
					}
				}
				catch (Exception){}

				br.Close();
				RetVal = true;
			}
			catch(FileNotFoundException)
			{
				if (DisplayErr)
				{
					MessageBox.Show("Error: Could not find the file: " + FileName);
				}
				else
				{
					RetVal = true;
				}
			}
			catch(ArgumentException)
			{
				if (DisplayErr)
				{
					MessageBox.Show("Error: No filename or incorrect filename.");
				}
				else
				{
					RetVal = true;
				}
			}
			catch(Exception Err)
			{
				if (DisplayErr)
				{
					MessageBox.Show(Err.ToString());
				}
			}
			return RetVal;
		}

		public static bool WriteToFile(string FileName, string TextStr, bool Append, bool DisplayErr)
		{
			ArrayList Al = new ArrayList();

			Al.Add(TextStr);

			return WriteToFile(FileName, Al, Append, DisplayErr);
		}

		/// <summary>
		/// Writes each element on its own line, either appending or replacing the file. Every
		/// element must be a string or the foreach cast throws, which the general catch turns into
		/// a false result.
		/// </summary>
		public static bool WriteToFile(string FileName, ArrayList AList, bool Append, bool DisplayErr)
		{
			bool RetVal = false;
			StreamWriter Sw = null;

			try
			{
				if (Append)
				{
					Sw = File.AppendText(FileName);
				}
				else
				{
					Sw = new StreamWriter(FileName);
				}

				foreach (string Str in AList)
				{
					Sw.WriteLine(Str);
				}
				
				Sw.Close();
				RetVal = true;
			}
			catch(DirectoryNotFoundException)
			{
				if (DisplayErr)
				{
					MessageBox.Show("Error: Could not find the directory: " + FileName);
				}
			}
			catch(Exception Err)
			{
				if (DisplayErr)
				{
					MessageBox.Show(Err.ToString());
				}
			}
			finally
			{
				if (Sw != null)
				{
					Sw.Close();
				}
			}
			return RetVal;
		}

		public static void RptWrite(TextWriter Tw, string Txt1, string Txt2)
		{
			Tw.WriteLine(Txt1);
			Tw.WriteLine(Txt2);
		}

		public static void RptWrite(TextWriter Tw, string Txt1, string Txt2, string Txt3, string Txt4)
		{
			Tw.WriteLine(Txt1);
			Tw.WriteLine(Txt2);
			Tw.WriteLine(Txt3);
			Tw.WriteLine(Txt4);
		}

		public static bool NotBlankNotNull(string Str)
		{
			if ((Str != null) && (Str != ""))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool IsBlankOrNull(string Str)
		{
			if ((Str == null) || (Str == ""))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Walks the digits from the right and puts a comma before every third one. For example,
		/// "1234567" becomes "1,234,567". "123456" builds ",123,456", and the leading comma is then
		/// removed. An empty string returns null.
		/// </summary>
		public static string AddCommasToStrNumber(string Num)
		{
			string Str = null;
			string RetStr = null;
			

			//Start with the last character
			//and move towards the front of the string
			int j = Num.Length - 1;
			//start with the third number in
			int k = 1;
			while (j >= 0)
			{
				Str = Num[j] + Str;
				if (k == 3)
				{
					Str = "," + Str;
					k = 0;
				}
				--j;
				++k;
			}

			//Remove comma from beginning of string if there is one
			if ((Str != null) && (Str[0] == ','))
			{
				RetStr = Str.Remove(0, 1);
			}
			else
			{
				RetStr = Str;
			}
			
			return RetStr;
		}

		/// <summary>
		/// Groups only the part before the point and keeps the fraction as given. For example,
		/// "1234.5" gives "1,234.5", and "1234" is first extended to "1234.00" and then becomes
		/// "1,234.00".
		/// </summary>
		public static string AddCommasToStrDecimal(string Num)
		{
			string Str = null;
			string Str2 = null;
			string RetStr = null;
			

			int Index = Num.IndexOf(".");
			if (Index == -1)
			{
				Num += ".00";
				Index = Num.IndexOf(".");
			}

			// Str2 runs from the point to the end, so it is ".5" for "1234.5".
			Str2 = Num.Substring(Index, Num.Length - Index); //include the decimal point

			//Start with Num minus the decimal point
			//and move towards the front of the string
			int j = Index - 1; 
			//start with the third number in
			int k = 1;
			while (j >= 0)
			{
				Str = Num[j] + Str;
				if (k == 3)
				{
					Str = "," + Str;
					k = 0;
				}
				--j;
				++k;
			}
			
			//Remove comma from beginning of string if there is one
			if ((Str != null) && (Str[0] == ','))
			{
				RetStr = Str.Remove(0, 1);
			}
			else
			{
				RetStr = Str;
			}
			
			return RetStr + Str2;
		}

		/// <summary>
		/// Pads the fraction to two places and prefixes "$". For example, 12m gives "$12.00", and
		/// 12.5m gives "12.5" with revIndex 4-2=2, so one zero is added for "$12.50". Three or more
		/// places, as in 12.500m, are left unchanged.
		/// </summary>
		public static string DecimalToCurrencyStr(decimal num)
		{
			string theNumber = num.ToString();
		
			int result = theNumber.IndexOf(".",0,theNumber.Length);
			int revIndex = theNumber.Length - result;

			if (result == -1)
			{
				theNumber += ".00";
			}
			else
			{
				//if there is 1 character after the decimal point
				//just add a zero
				switch (revIndex)
				{
					case 1:
						theNumber += "00";
						break;
					case 2:
						theNumber += "0";
						break;
				}
			}

			return "$" + theNumber;
		}

		/// <summary>
		/// Returns 0 when no "$" appears. Otherwise it drops the first character and converts the
		/// rest, so "$12.50" gives 12.50m; this expects the "$" to lead the string.
		/// </summary>
		public static decimal CurrencyStrToDecimal(string num)
		{
			decimal retVal = 0;
			
			int result = num.IndexOf("$",0,num.Length);
			if (result != -1)
			{
				string Str = num.Remove(0, 1);
				
				retVal = Convert.ToDecimal(Str);
			}
			
			return retVal;
		}

		/// <summary>
		/// Spins on the calling thread until the tick count has advanced by the given number of
		/// milliseconds. The thread does no other work meanwhile, so a form on that thread does not
		/// repaint.
		/// </summary>
		public static void Wait(int milliSeconds)
		{
			int start = Environment.TickCount;
			do
			{
			}while (Environment.TickCount - start < milliSeconds);
		}

		public static string BrowseForTextFile()
		{
			OpenFileDialog fd = new OpenFileDialog();
			fd.Filter = "(*.txt|*.txt";
			fd.ShowDialog();

			// FileName is an empty string when the dialog is cancelled.
			return (fd.FileName);
		}

		public static string BrowseForFile()
		{
			OpenFileDialog fd = new OpenFileDialog();
			fd.ShowDialog();

			return (fd.FileName);
		}

		/// <summary>
		/// Splits at the last backslash. For example, "C:\a\b.txt" gives the file name "b.txt" and
		/// the directory "C:\a\". With no backslash, n is -1, so the whole path is the file name
		/// and the directory is "".
		/// </summary>
		public static void GetFileNameDir(string pPath, ref string pFileName, ref string pDir)
		{
			int n = pPath.LastIndexOf(@"\");
			pFileName = pPath.Substring(n + 1, pPath.Length - (n + 1));
			pDir = pPath.Substring(0, n + 1);
		}
	}
}
