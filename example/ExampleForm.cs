/*
 * Example program: one form holding the library's controls as a program would use them. The combo
 * box items come from the text file named on the command line, if any.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using DorsaNor.Common;
using DorsaNor.Controls;

namespace DorsaNor.Example
{
	public class ExampleForm : Form
	{
		/// <summary>
		/// Every caption and control is added to this panel, not directly to the form.
		/// </summary>
		private FlowLayoutPanel m_Panel = new FlowLayoutPanel();
		private ldFileTextBox m_FileName = new ldFileTextBox();
		private ListBox m_List = new ListBox();
		private ldFillDirTree m_DirTree = new ldFillDirTree();

		[STAThread]
		public static void Main(string[] args)
		{
			// The first command-line argument names the items file; with no arguments null is
			// passed and the combo box is left empty.
			Application.Run(new ExampleForm(args.Length > 0 ? args[0] : null));
		}

		public ExampleForm(string ItemsFile)
		{
			Text = "DorsaNor example";
			Width = 760;
			Height = 560;
			m_Panel.Dock = DockStyle.Fill;
			m_Panel.FlowDirection = FlowDirection.TopDown;
			Controls.Add(m_Panel);

			AddLabelled("Currency", new ldCurrencyTextBox());
			AddLabelled("Decimal", new ldDecimalTextBox());
			AddLabelled("Date (mm/dd/yyyy)", new ldDateTextBox());
			AddLabelled("Phone", new ldPhoneNumTextBox());
			AddLabelled("Number", new ldNumberOnlyTextBox());

			// Typed as ComboBox because a ref argument must match ReadIt's parameter type exactly.
			ComboBox Items = new ldComboBox();
			if (ItemsFile != null)
			{
				ldReadFromWriteToComboBox.ReadIt(ItemsFile, ref Items);
			}
			AddLabelled("Items", Items);

			AddLabelled("File name", m_FileName);
			Button AddButton = new Button();
			AddButton.Text = "Add to list";
			AddButton.Click += new EventHandler(AddButton_Click);
			m_Panel.Controls.Add(AddButton);
			m_List.SelectionMode = SelectionMode.MultiExtended;
			m_List.KeyDown += new KeyEventHandler(List_KeyDown);
			AddLabelled("List (Delete removes)", m_List);

			ldListView Files = new ldListView();
			Files.View = View.Details;
			Files.Columns.Add("File", 150, HorizontalAlignment.Left);
			Files.Columns.Add("Bytes", 80, HorizontalAlignment.Right);
			// Name and size are added alternately, two entries per file, and Fill with 2 turns
			// each pair into a row: name as item text, size as subitem.
			ArrayList Al = new ArrayList();
			foreach (FileInfo Info in new DirectoryInfo(Environment.CurrentDirectory).GetFiles())
			{
				Al.Add(Info.Name);
				// Sizes are shown with thousands separators: 1234567 bytes becomes "1,234,567".
				Al.Add(ldCommon.AddCommasToStrNumber(Info.Length.ToString()));
			}
			Files.Fill(ref Al, 2);
			Files.Width = 250;
			AddLabelled("Files here", Files);

			TreeView Tree = new TreeView();
			Tree.Height = 250;
			Tree.Width = 250;
			// Only the drives are filled here; each directory's subdirectories are added when its
			// node is first expanded.
			m_DirTree.FillDirTreeView(ref Tree);
			Tree.BeforeExpand += new TreeViewCancelEventHandler(Tree_BeforeExpand);
			AddLabelled("Directories", Tree);
		}

		/// <summary>
		/// Each caption label goes in just before its control, so in the top-down panel the label
		/// sits above it.
		/// </summary>
		private void AddLabelled(string Caption, Control Ctrl)
		{
			Label Lbl = new Label();
			Lbl.Text = Caption;
			Lbl.AutoSize = true;
			m_Panel.Controls.Add(Lbl);
			m_Panel.Controls.Add(Ctrl);
		}

		private void AddButton_Click(object sender, EventArgs e)
		{
			// Empty or null text is ignored, and AddIfUnique skips a name the list already holds.
			if (ldCommon.NotBlankNotNull(m_FileName.Text))
			{
				new ldAddToListIfUnique().AddIfUnique(ref m_List, m_FileName.Text);
			}
		}

		private void List_KeyDown(object sender, KeyEventArgs e)
		{
			// Every key is passed on; DeleteSelectedItems itself checks the key value and removes
			// the selected items only for Delete.
			new ldDelListItems().DeleteSelectedItems(e.KeyValue, m_List);
		}

		private void Tree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			DirectoryNode Node = (DirectoryNode)e.Node;
			// SubDirectoriesAdded stops later expansions from adding the same subdirectories
			// again.
			if (!Node.SubDirectoriesAdded)
			{
				m_DirTree.AddSubDirectories(Node);
			}
		}
	}
}
