/*
 * Tests the library's file list, folder tree, drive combo and folder dialog against a temporary
 * tree. xUnit builds a new instance for each test, so every test gets its own tree, and Dispose
 * closes the forms collected by Hosted and Dialog before deleting it. Inner WinForms controls and
 * private handlers are reached through TestHelper's reflection helpers to simulate user input.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using nsSELTALIADirectoryControl;
using Xunit;

namespace VSizeDir.Tests
{
	// ライブラリのコントロールとダイアログ
	public class DirectoryControlTest : IDisposable
	{
		/// <summary>
		/// File sizes are distinct byte counts, so a Length of 4 identifies sub/d.txt; leaf is an
		/// empty folder for the childless-node cases.
		/// </summary>
		private string m_szRoot = TestHelper.MakeTree("a.txt=1", "b.txt=2", "c.bin=3", "sub/d.txt=4", "sub/deep/e.txt=5", "leaf");
		private List<Form> m_lstForms = new List<Form>();

		public void Dispose()
		{
			foreach (Form form in m_lstForms)
			{
				form.Close();
			}
			Directory.Delete(m_szRoot, true);
		}

		private T Hosted<T>(T control) where T : Control
		{
			m_lstForms.Add(TestHelper.Host(control));
			return control;
		}

		/// <summary>
		/// Joins parts under the tree root: At("sub", "deep") gives the root followed by sub and
		/// deep.
		/// </summary>
		private string At(params string[] aszParts)
		{
			return Path.Combine(new[] { m_szRoot }.Concat(aszParts).ToArray());
		}

		[Fact]
		public void ListFileListsByPatternAndOptionAndFollowsTheSelection()
		{
			SELTALIAListFile listFile = Hosted(new SELTALIAListFile());
			// With the default search option only the top folder is read, so *.txt matches a.txt
			// and b.txt but not c.bin or the files under sub; AllDirectories then adds d.txt and
			// e.txt.
			listFile.SearchPattern = "*.txt";
			Assert.True(listFile.SetListFiles(m_szRoot));
			Assert.Equal(new[] { "a.txt", "b.txt" }, listFile.Filename.OrderBy(name => name));
			listFile.SearchOption = SearchOption.AllDirectories;
			Assert.True(listFile.SetListFiles(m_szRoot));
			Assert.Equal(new[] { "a.txt", "b.txt", "d.txt", "e.txt" }, listFile.Filename.OrderBy(name => name));

			object objSender = null;
			listFile.SelectedIndexChangedEvent += (sender, e) => objSender = sender;
			// Setting the index on the inner ListBox simulates a click; the event is expected to
			// name the wrapper control, not the inner list, as its sender.
			ListBox listInner = TestHelper.Get<ListBox>(listFile, "listFile");
			listInner.SelectedIndex = Array.IndexOf(listFile.Filename, "d.txt");
			Assert.Same(listFile, objSender);
			Assert.Equal("d.txt", listFile.SelectedFile);
			Assert.Equal(At("sub", "d.txt"), listFile.SelectedFileFull);
			Assert.Equal(4, listFile.SelectedFileInfo.Length);
		}

		[Fact]
		public void ListFileReportsAMissingFolderAndClearsTheErrorOnSuccess()
		{
			SELTALIAListFile listFile = new SELTALIAListFile();
			string szEvent = null;
			listFile.ErrorEvent += szMessage => szEvent = szMessage;
			// A missing folder makes SetListFiles return false with the same text in ErrorMessage
			// and ErrorEvent; a later success resets ErrorMessage to an empty string.
			Assert.False(listFile.SetListFiles(At("missing")));
			Assert.NotEqual("", listFile.ErrorMessage);
			Assert.Equal(listFile.ErrorMessage, szEvent);
			Assert.True(listFile.SetListFiles(m_szRoot));
			Assert.Equal("", listFile.ErrorMessage);
		}

		[Fact]
		public void SetFontSetsEachControlsFontAndReportsANullFont()
		{
			Font fFont = new Font(FontFamily.GenericSansSerif, 14F);
			SELTALIAListFile listFile = new SELTALIAListFile();
			SELTALIATreeDirectory treeDirectory = new SELTALIATreeDirectory();
			SELTALIAComboDrive comboDrive = new SELTALIAComboDrive();
			Assert.True(listFile.SetFont(fFont));
			Assert.True(treeDirectory.SetFont(fFont));
			Assert.True(comboDrive.SetFont(fFont));
			Assert.Equal(14F, TestHelper.Get<ListBox>(listFile, "listFile").Font.Size);
			Assert.Equal(14F, TestHelper.TreeOf(treeDirectory).Font.Size);
			Assert.Equal(14F, TestHelper.Get<ComboBox>(comboDrive, "comboDrive").Font.Size);

			string szEvent = null;
			comboDrive.ErrorEvent += szMessage => szEvent = szMessage;
			// A null font fails with an error, and ClearError empties the message again.
			Assert.False(comboDrive.SetFont(null));
			Assert.Equal(comboDrive.ErrorMessage, szEvent);
			comboDrive.ClearError();
			Assert.Equal("", comboDrive.ErrorMessage);
			Assert.False(listFile.SetFont(null));
			Assert.NotEqual("", listFile.ErrorMessage);
		}

		[Fact]
		public void TreeConstructorsRootTheTreeAndSelectTheInitialFolder()
		{
			// The root is given with a trailing backslash, and RootDirectory and the root node's
			// text are expected without it; SelectedDirectory holds only the last name of the
			// selected folder.
			SELTALIATreeDirectory treeDirectory = Hosted(new SELTALIATreeDirectory(m_szRoot + "\\", At("sub", "deep")));
			Assert.Equal(m_szRoot, treeDirectory.RootDirectory);
			Assert.Equal(m_szRoot, TestHelper.TreeOf(treeDirectory).Nodes[0].Text);
			Assert.Equal(At("sub", "deep"), treeDirectory.SelectedDirectoryFull);
			Assert.Equal("deep", treeDirectory.SelectedDirectory);

			SELTALIATreeDirectory treeRootOnly = Hosted(new SELTALIATreeDirectory(m_szRoot));
			// The root's child nodes are its folders, leaf and sub, and none of its files.
			Assert.Equal(new[] { "leaf", "sub" }, TestHelper.TreeOf(treeRootOnly).Nodes[0].Nodes.Cast<TreeNode>().Select(node => node.Text).OrderBy(name => name));

			// ルートと同じ初期フォルダはルートを選ぶ
			SELTALIATreeDirectory treeSame = Hosted(new SELTALIATreeDirectory(m_szRoot, m_szRoot));
			Assert.Equal("", treeSame.ErrorMessage);
			Assert.Equal(m_szRoot, treeSame.SelectedDirectoryFull);

			// ルートなしの初期フォルダはマイコンピュータのツリーから選ぶ
			SELTALIATreeDirectory treeNoRoot = Hosted(new SELTALIATreeDirectory("", At("sub", "deep")));
			Assert.Equal("マイコンピュータ", TestHelper.TreeOf(treeNoRoot).Nodes[0].Text);
			Assert.Equal(At("sub", "deep"), treeNoRoot.SelectedDirectoryFull);
		}

		[Fact]
		public void ExpandingANodeLoadsItsSubfoldersAndRaisesTheEvents()
		{
			SELTALIATreeDirectory treeDirectory = Hosted(new SELTALIATreeDirectory());
			Assert.True(treeDirectory.SetRootDirecotry(m_szRoot));
			object objExpanded = null;
			object objSelected = null;
			treeDirectory.AfterExpandEvent += (sender, e) => objExpanded = sender;
			treeDirectory.AfterSelectEvent += (sender, e) => objSelected = sender;
			TreeNode tnRoot = TestHelper.TreeOf(treeDirectory).Nodes[0];
			// Expanding the root shows sub with a single placeholder child; expanding sub replaces
			// it with its real folders, whose Tag holds the full path.
			tnRoot.Expand();
			TreeNode tnSub = tnRoot.Nodes.Cast<TreeNode>().Single(node => node.Text == "sub");
			Assert.Equal(new[] { "読み込み中..." }, tnSub.Nodes.Cast<TreeNode>().Select(node => node.Text));
			tnSub.Expand();
			Assert.Same(treeDirectory, objExpanded);
			Assert.Equal(new[] { At("sub", "deep") }, tnSub.Nodes.Cast<TreeNode>().Select(node => (string)node.Tag));

			// Selecting on the inner TreeView raises AfterSelectEvent with the wrapper as sender
			// and updates SelectedDirectoryFull.
			TestHelper.TreeOf(treeDirectory).SelectedNode = tnSub.Nodes[0];
			Assert.Same(treeDirectory, objSelected);
			Assert.Equal(At("sub", "deep"), treeDirectory.SelectedDirectoryFull);
		}

		[Fact]
		public void MyComputerTreeListsTheDrivesAndSelectsAPath()
		{
			SELTALIATreeDirectory treeDirectory = Hosted(new SELTALIATreeDirectory());
			// SetRoot builds one top node with a child per logical drive, in GetLogicalDrives
			// order, tagged with the drive name.
			Assert.True(treeDirectory.SetRoot());
			TreeNode tnTop = TestHelper.TreeOf(treeDirectory).Nodes[0];
			Assert.Equal("マイコンピュータ", tnTop.Text);
			Assert.Equal(Directory.GetLogicalDrives(), tnTop.Nodes.Cast<TreeNode>().Select(node => (string)node.Tag));
			tnTop.Expand();
			Assert.True(treeDirectory.SetSelectDirectory(At("sub", "deep")));
			Assert.Equal(At("sub", "deep"), treeDirectory.SelectedDirectoryFull);
		}

		[Fact]
		public void SelectingBelowAChildlessNodeListsItsOwnFolder()
		{
			SELTALIATreeDirectory treeDirectory = Hosted(new SELTALIATreeDirectory(m_szRoot));
			TreeNode tnRoot = TestHelper.TreeOf(treeDirectory).Nodes[0];
			tnRoot.Expand();
			TreeNode tnLeaf = tnRoot.Nodes.Cast<TreeNode>().Single(node => node.Text == "leaf");
			// Expanding leaf while it is empty leaves it childless, so the later selection must
			// read the folders created afterwards from disk.
			tnLeaf.Expand();
			Assert.Empty(tnLeaf.Nodes);

			// 作業ディレクトリにも同名のフォルダがある
			Directory.CreateDirectory(At("leaf", "later", "last"));
			// A second tree holding leaf/last becomes the working directory, so a lookup relative
			// to it would land in that tree instead; finally restores the directory and deletes
			// the tree even when the assertion fails.
			string szOther = TestHelper.MakeTree("leaf/last/x");
			string szOldDirectory = Environment.CurrentDirectory;
			Environment.CurrentDirectory = szOther;
			try
			{
				Assert.True(treeDirectory.SetSelectDirectory(At("leaf", "later", "last")));
			}
			finally
			{
				Environment.CurrentDirectory = szOldDirectory;
				Directory.Delete(szOther, true);
			}
			Assert.Equal(At("leaf", "later", "last"), treeDirectory.SelectedDirectoryFull);
		}

		[Fact]
		public void APathOutsideTheRootIsNotSelected()
		{
			// ルートを含むがルートで始まらないパス ( ルート以降を切り取ると "sub" になる )
			string szOutside = "x" + m_szRoot + "sub";
			// For a root such as /tmp/vsizedir-abc the path is x/tmp/vsizedir-abcsub; neither the
			// constructor nor SetSelectDirectory may select root/sub from it, and
			// SetSelectDirectory still returns true while the selection stays on leaf.
			SELTALIATreeDirectory treeInit = Hosted(new SELTALIATreeDirectory(m_szRoot, szOutside));
			Assert.NotEqual(At("sub"), treeInit.SelectedDirectoryFull);

			SELTALIATreeDirectory treeDirectory = Hosted(new SELTALIATreeDirectory(m_szRoot, At("leaf")));
			Assert.True(treeDirectory.SetSelectDirectory(szOutside));
			Assert.Equal(At("leaf"), treeDirectory.SelectedDirectoryFull);
		}

		[Fact]
		public void TreeReportsASelectionWithoutATree()
		{
			SELTALIATreeDirectory treeDirectory = new SELTALIATreeDirectory();
			string szEvent = null;
			treeDirectory.ErrorEvent += szMessage => szEvent = szMessage;
			// With no root set there is no tree, so selection fails and reports through
			// ErrorMessage and ErrorEvent.
			Assert.False(treeDirectory.SetSelectDirectory(m_szRoot));
			Assert.NotEqual("", treeDirectory.ErrorMessage);
			Assert.Equal(treeDirectory.ErrorMessage, szEvent);
			treeDirectory.ClearError();
			Assert.Equal("", treeDirectory.ErrorMessage);
		}

		[Fact]
		public void ComboListsTheDrivesAndSelectsTheDriveOfAPath()
		{
			SELTALIAComboDrive comboDrive = Hosted(new SELTALIAComboDrive());
			Assert.Equal(Directory.GetLogicalDrives(), comboDrive.DriveNames);
			int iEvents = 0;
			comboDrive.SelectedIndexEvent += (sender, e) => iEvents++;
			// A path inside the temporary tree raises SelectedIndexEvent exactly once and picks
			// the drive named /; a UNC path to an unlisted computer fails.
			Assert.True(comboDrive.SetSelectDrive(At("sub")));
			Assert.Equal(1, iEvents);
			Assert.Equal("/", comboDrive.SelectedDriveName);
			Assert.False(comboDrive.SetSelectDrive(@"\\NOWHERE\share"));
		}

		private FrmSelectDirectory Dialog(FrmSelectDirectory frmSelect)
		{
			m_lstForms.Add(frmSelect);
			frmSelect.Show();
			Application.DoEvents();
			return frmSelect;
		}

		[Fact]
		public void DialogOpensOnItsFolderAndFollowsTheTreeTheComboAndThePathBox()
		{
			FrmSelectDirectory frmSelect = Dialog(new FrmSelectDirectory(At("sub")));
			SELTALIAComboDrive comboDrive = TestHelper.Get<SELTALIAComboDrive>(frmSelect, "comboDrive");
			SELTALIATreeDirectory treeDirectory = TestHelper.Get<SELTALIATreeDirectory>(frmSelect, "treeDirectory");
			TextBox txtDirectory = TestHelper.Get<TextBox>(frmSelect, "txtDirectory");
			Assert.Equal(At("sub"), frmSelect.InitDirectory);
			Assert.Equal("/", comboDrive.SelectedDriveName);
			Assert.Equal(At("sub"), treeDirectory.SelectedDirectoryFull);
			Assert.Equal(At("sub"), frmSelect.SelectDirectory);

			// パス欄でエンター
			txtDirectory.Text = At("sub", "deep");
			// Calling the private KeyPress handler with a carriage return simulates pressing Enter
			// in the path box.
			TestHelper.Call(frmSelect, "txtDirectory_KeyPress", txtDirectory, new KeyPressEventArgs('\r'));
			Assert.Equal(At("sub", "deep"), treeDirectory.SelectedDirectoryFull);

			// 再びアクティブになっても初期フォルダに戻らない
			TestHelper.Call(frmSelect, "OnActivated", EventArgs.Empty);
			Assert.Equal(At("sub", "deep"), frmSelect.SelectDirectory);

			Assert.True(frmSelect.SetSelectDirectory(At("leaf")));
			Assert.Equal(At("leaf"), frmSelect.SelectDirectory);

			// Moving to -1 first makes the switch to 0 a real change, so the combo's selection
			// handling runs and re-roots the tree at /.
			comboDrive.SelectedIndex = -1;
			comboDrive.SelectedIndex = 0;
			Assert.Equal("/", TestHelper.TreeOf(treeDirectory).Nodes[0].Text);
		}

		[Fact]
		public void DialogHandsOnItsControlsErrors()
		{
			FrmSelectDirectory frmSelect = Dialog(new FrmSelectDirectory());
			string szEvent = null;
			frmSelect.ErrorEvent += szMessage => szEvent = szMessage;
			// The failure arises in the dialog's controls, and the dialog is expected to pass the
			// message on through its own ErrorMessage and ErrorEvent.
			Assert.False(frmSelect.SetSelectDirectory(@"\\NOWHERE\share"));
			Assert.NotEqual("", frmSelect.ErrorMessage);
			Assert.Equal(frmSelect.ErrorMessage, szEvent);
			frmSelect.ClearError();
			Assert.Equal("", frmSelect.ErrorMessage);
		}

		[Fact]
		public void DialogCancelClosesItWithCancel()
		{
			FrmSelectDirectory frmSelect = new FrmSelectDirectory(m_szRoot);
			// ShowDialog blocks in its own message loop, so a timer ticking inside that loop
			// clicks Cancel; it stops first so the click happens once.
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				timer.Stop();
				TestHelper.Get<Button>(frmSelect, "btnCancel").PerformClick();
			};
			timer.Start();
			Assert.Equal(DialogResult.Cancel, frmSelect.ShowDialog());
			// A form closed after ShowDialog is hidden, not disposed, so it is disposed here.
			frmSelect.Dispose();
		}
	}
}
