/*
 * Exercises frmMain through its private controls against a temporary top folder holding own.bin of
 * 1000 bytes, alpha with 3000 bytes plus 4000 in alpha/deep, and beta with 2000. Each test gets a
 * new shown form; Dispose closes it unless a test already did and deletes the tree's parent
 * folder. Scans run inside CloseMessageBox, so any message box is closed and its text checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using nsSELTALIADirectoryControl;
using Xunit;

namespace VSizeDir.Tests
{
	// VSizeDir の画面操作 ( frmMain )
	public class VSizeDirTest : IDisposable
	{
		private frmMain m_frmMain = new frmMain();
		private string m_szTop = Path.Combine(TestHelper.MakeTree("top/own.bin=1000", "top/alpha/a.bin=3000", "top/alpha/deep/d.bin=4000", "top/beta/b.bin=2000"), "top");

		public VSizeDirTest()
		{
			m_frmMain.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			if (!m_frmMain.IsDisposed)
			{
				m_frmMain.Close();
			}
			Directory.Delete(Path.GetDirectoryName(m_szTop), true);
		}

		private T Field<T>(string szName)
		{
			return TestHelper.Get<T>(m_frmMain, szName);
		}

		private TreeView Tree
		{
			get { return TestHelper.TreeOf(Field<SELTALIATreeDirectory>("treeDirectory")); }
		}

		// グリッドの行 ( 名前 → 列の値 )
		private object[][] GridRows()
		{
			// The stub grid's only child control is its DataGridView, whose rows exclude the
			// header row.
			DataGridView dgvData = (DataGridView)Field<C1.Win.C1FlexGrid.C1FlexGrid>("gridResult").Controls[0];
			return dgvData.Rows.Cast<DataGridViewRow>().Select(row => row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value).ToArray()).ToArray();
		}

		private void AssertScanRows()
		{
			object[][] aRows = GridRows();
			Assert.Equal(3, aRows.Length);
			long lDriveSize = new DriveInfo(m_szTop).TotalSize;
			// Expected rows give name, bytes, folder count and file count: カレント is the top
			// folder's own file with alpha and beta as folders, and alpha's 7000 bytes include
			// deep, its one folder.
			foreach (object[] aRow in new[] { new object[] { "カレント", 1000L, 2L, 1L }, new object[] { "alpha", 7000L, 1L, 2L }, new object[] { "beta", 2000L, 0L, 1L } })
			{
				object[] aCells = aRows.Single(row => (string)row[0] == (string)aRow[0]);
				Assert.Equal(aRow[1], aCells[1]);
				// Column 2 is the percentage of the drive's total size and column 3 is bytes
				// divided by 100, so alpha expects 70.0; both compared to 9 decimal places.
				Assert.Equal((long)aRow[1] * 100.0 / lDriveSize, (double)aCells[2], 9);
				Assert.Equal((long)aRow[1] / 100.0, (double)aCells[3], 9);
				// Counts are converted to long so the cells' numeric type is not fixed by the
				// test.
				Assert.Equal(aRow[2], Convert.ToInt64(aCells[4]));
				Assert.Equal(aRow[3], Convert.ToInt64(aCells[5]));
			}
		}

		[Fact]
		public void StartListsTheDrivesAsTextAndIcon()
		{
			ComboBox comboInner = TestHelper.Get<ComboBox>(Field<SELTALIAComboDrive>("comboDrive"), "comboDrive");
			Assert.Contains(" / (Fixed)", comboInner.Items.Cast<object>().Select(item => item.ToString()));
			comboInner.SelectedIndex = 0;
			// Refresh repaints the combo so its item drawing runs with an item selected; no error
			// is expected from it.
			comboInner.Refresh();
			Assert.Equal("", Field<SELTALIAComboDrive>("comboDrive").ErrorMessage);
		}

		[Fact]
		public void ChoosingADriveShowsItsFoldersAndSizes()
		{
			SELTALIAComboDrive comboDrive = Field<SELTALIAComboDrive>("comboDrive");
			comboDrive.SelectedIndex = Array.IndexOf(comboDrive.DriveNames, "/");
			Assert.Equal("/", Tree.Nodes[0].Text);
			Assert.Contains("tmp", Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(node => node.Text));
			Assert.Equal(new DriveInfo("/").TotalSize.ToString("#,##0"), Field<Label>("lblDriveTotalSize").Text);
			Assert.NotEqual("", Field<Label>("lblDriveTotalFreeSize").Text);
		}

		[Fact]
		public void ChoosingAFolderInTheTreeShowsItsFilesAndPath()
		{
			SELTALIAComboDrive comboDrive = Field<SELTALIAComboDrive>("comboDrive");
			comboDrive.SelectedIndex = Array.IndexOf(comboDrive.DriveNames, "/");
			TreeNode tnNode = Tree.Nodes[0];
			tnNode.Expand();
			// Walks down from / one folder name of the temporary path at a time, expanding each
			// node and expecting real children rather than the loading placeholder.
			foreach (string szPart in m_szTop.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				tnNode = tnNode.Nodes.Cast<TreeNode>().Single(node => node.Text == szPart);
				tnNode.Expand();
				Assert.DoesNotContain("読み込み中...", tnNode.Nodes.Cast<TreeNode>().Select(node => node.Text));
			}
			Tree.SelectedNode = tnNode;
			Assert.Equal(new[] { "own.bin" }, Field<SELTALIAListFile>("listFile").Filename);
			Assert.Equal(m_szTop, Field<TextBox>("txtDir").Text);
		}

		[Fact]
		public void SetMovesComboAndTreeToTheTypedFolderOrItsNearestParent()
		{
			Field<TextBox>("txtDir").Text = Path.Combine(m_szTop, "alpha", "deep");
			Field<Button>("btnSetDirectoryControl").PerformClick();
			Assert.Equal("/", Field<SELTALIAComboDrive>("comboDrive").SelectedDriveName);
			Assert.Equal(Path.Combine(m_szTop, "alpha", "deep"), Field<SELTALIATreeDirectory>("treeDirectory").SelectedDirectoryFull);

			// A path whose last folder does not exist falls back to its nearest existing parent,
			// beta.
			Field<TextBox>("txtDir").Text = Path.Combine(m_szTop, "beta", "missing");
			Field<Button>("btnSetDirectoryControl").PerformClick();
			Assert.Equal(Path.Combine(m_szTop, "beta"), Field<SELTALIATreeDirectory>("treeDirectory").SelectedDirectoryFull);
		}

		[Fact]
		public void CheckFillsTheGridAndTotalsWithTheInputsLockedWhileItRuns()
		{
			bool bLockedWhileRunning = false;
			// The label changes while the scan runs, so the handler records whether, at any such
			// moment, Stop was enabled and Check, the path box and the tree were disabled.
			Field<Label>("lblCurDirectory").TextChanged += delegate
			{
				bLockedWhileRunning |= Field<Button>("btnStop").Enabled && !Field<Button>("btnCheck").Enabled && !Field<TextBox>("txtDir").Enabled && !Field<SELTALIATreeDirectory>("treeDirectory").Enabled;
			};
			Field<TextBox>("txtDir").Text = m_szTop;
			Assert.Null(TestHelper.CloseMessageBox(() => Field<Button>("btnCheck").PerformClick()));

			Assert.True(bLockedWhileRunning);
			Assert.True(Field<Button>("btnCheck").Enabled);
			Assert.False(Field<Button>("btnStop").Enabled);
			AssertScanRows();
			// Totals: 1000 + 3000 + 4000 + 2000 = 10,000 bytes, 3 folders (alpha, deep, beta) and
			// 4 files.
			Assert.Equal("10,000", Field<Label>("lblTotalFileSize").Text);
			Assert.Equal("3", Field<Label>("lblTotalDirs").Text);
			Assert.Equal("4", Field<Label>("lblTotalFiles").Text);
		}

		[Fact]
		public void GetDirectoryInfoFillsTheSameRows()
		{
			Assert.Null(TestHelper.CloseMessageBox(() => Assert.True(m_frmMain.GetDirectoryInfo(m_szTop))));
			AssertScanRows();
		}

		[Fact]
		public void CheckWithAnEmptyPathDoesNothingAndWithAMissingFolderSaysSo()
		{
			// A blank path shows no message and leaves the grid empty; a missing folder shows a
			// box containing エラー and re-enables Check.
			Field<TextBox>("txtDir").Text = "  ";
			Assert.Null(TestHelper.CloseMessageBox(() => Field<Button>("btnCheck").PerformClick()));
			Assert.Empty(GridRows());

			Field<TextBox>("txtDir").Text = Path.Combine(m_szTop, "missing");
			Assert.Contains("エラー", TestHelper.CloseMessageBox(() => Field<Button>("btnCheck").PerformClick()));
			Assert.True(Field<Button>("btnCheck").Enabled);
		}

		[Fact]
		public void StopEndsTheScan()
		{
			// Stop is clicked as soon as the scan reaches alpha or beta, whichever comes first, so
			// only the カレント row is expected.
			Field<Label>("lblCurDirectory").TextChanged += delegate
			{
				if (Field<Label>("lblCurDirectory").Text.EndsWith("alpha") || Field<Label>("lblCurDirectory").Text.EndsWith("beta"))
				{
					Field<Button>("btnStop").PerformClick();
				}
			};
			Field<TextBox>("txtDir").Text = m_szTop;
			Assert.Null(TestHelper.CloseMessageBox(() => Field<Button>("btnCheck").PerformClick()));
			Assert.Equal(new object[] { "カレント" }, GridRows().Select(row => row[0]));
			Assert.True(Field<Button>("btnCheck").Enabled);
		}

		[Fact]
		public void DroppingAFolderOrAFileShowsTheFolder()
		{
			TextBox txtDir = Field<TextBox>("txtDir");
			foreach (string szDropped in new[] { m_szTop, Path.Combine(m_szTop, "own.bin") })
			{
				// Dropping the folder or a file inside it is expected to put the folder in the
				// path box.
				DataObject doData = new DataObject(DataFormats.FileDrop, new[] { szDropped });
				DragEventArgs deArgs = new DragEventArgs(doData, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
				TestHelper.Call(m_frmMain, "txtDir_DragEnter", txtDir, deArgs);
				Assert.Equal(DragDropEffects.All, deArgs.Effect);
				TestHelper.Call(m_frmMain, "txtDir_DragDrop", txtDir, deArgs);
				Assert.Equal(m_szTop, txtDir.Text);
				txtDir.Text = "";
			}
		}

		[Fact]
		public void EndClosesTheWindow()
		{
			Field<Button>("btnEnd").PerformClick();
			Assert.True(m_frmMain.IsDisposed);
		}

		[Fact]
		public void ExamplePrintsTheFolderChosenWithOK()
		{
			string szFolder = Path.Combine(m_szTop, "alpha");
			StringWriter swOut = new StringWriter();
			TextWriter twOld = Console.Out;
			int iTicks = 0;
			Timer timer = new Timer();
			timer.Interval = 200;
			// The example's entry point opens the dialog, so the timer finds it among the open
			// forms and clicks OK once its path box shows the folder or after 25 ticks of 200 ms.
			timer.Tick += delegate
			{
				// フォルダが出たら OK ( 出ないままでも 5 秒で OK )
				FrmSelectDirectory frmSelect = Application.OpenForms.OfType<FrmSelectDirectory>().FirstOrDefault();
				if (frmSelect != null && (TestHelper.Get<TextBox>(frmSelect, "txtDirectory").Text == szFolder || ++iTicks > 25))
				{
					timer.Stop();
					TestHelper.Get<Button>(frmSelect, "btnOK").PerformClick();
				}
			};
			// Console output is captured so the printed folder can be compared, and restored in
			// finally.
			Console.SetOut(swOut);
			try
			{
				timer.Start();
				System.Reflection.Assembly.Load("SelectDirectoryExample").EntryPoint.Invoke(null, new object[] { new[] { szFolder } });
			}
			finally
			{
				timer.Stop();
				Console.SetOut(twOld);
			}
			Assert.Equal(szFolder + Environment.NewLine, swOut.ToString());
		}
	}
}
