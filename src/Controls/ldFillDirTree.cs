/*
 * Fills a TreeView with one node per logical drive, each holding its immediate subdirectories.
 * AddSubDirectories loads the next level under a node's children and marks the node. Paths are
 * rebuilt from node texts by walking up to the root, so each node stores only its own folder name.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class DirectoryNode :TreeNode
	{
		/// <summary>
		/// AddSubDirectories sets this flag to true after loading a node's grandchildren.
		/// </summary>
		public bool SubDirectoriesAdded;

		public DirectoryNode(string text) : base(text)
		{
		}
	}

	public class ldFillDirTree
	{
		public void FillDirTreeView(ref TreeView TView)
		{
			foreach(string drive in Environment.GetLogicalDrives())
			{
				DirectoryNode node = new DirectoryNode(drive);
				TView.Nodes.Add(node);
				AddDirectories(node);
			}
		}

		public void AddDirectories(TreeNode node)
		{
			try
			{
				DirectoryInfo Info = new DirectoryInfo(GetPathFromNode(node));
				// A path that does not exist, such as a drive that is not ready, adds no children.
				if (Info.Exists)
				{
					DirectoryInfo[] Dirs = Info.GetDirectories();
					for (int i=0; i < Dirs.Length; i++)
					{
						// Names are compared in upper case, so the excluded folders are skipped
						// whatever their case.
						string UpperName = Dirs[i].Name.ToUpper();
						if (!(UpperName.Equals(".")) && 
							!(UpperName.Equals("..")) && 
							!(UpperName.Equals("RECYCLE")) && 
							!(UpperName.Equals("RECYCLED")) &&
							!(UpperName.Equals("RECYCLER")) &&
							!(UpperName.Equals("SYSTEM VOLUME INFORMATION"))
							)
						{
							node.Nodes.Add(new DirectoryNode(Dirs[i].Name));
						}
					}
				}
			}
			catch (IOException Err)
			{
				MessageBox.Show(Err.ToString());
			}
			catch (Exception Err)
			{
				MessageBox.Show(Err.ToString());
			}
		}

		/// <summary>
		/// Loads one level deeper by filling each existing child of node with that child's own
		/// subdirectories.
		/// </summary>
		public void AddSubDirectories(DirectoryNode node)
		{
			for (int i=0; i < node.Nodes.Count; i++)
			{
				AddDirectories(node.Nodes[i]);
			}
			node.SubDirectoriesAdded = true;
		}


		public string GetPathFromNode(TreeNode node)
		{
			
			if (node.Parent == null)
			{
				return node.Text;
			}
			// For example, a root node "C:\" with a child "Windows" gives "C:\Windows".
			return Path.Combine(GetPathFromNode(node.Parent), node.Text);
		}
	}
}
