/*
 * Checks how computers and shares appear in the drive combo, the folder tree and frmMain. Each
 * test points NETAPI32_NETWORK at the WG folder of a fresh temporary tree and clears it in
 * Dispose; the assertions treat WG's subfolders SRV and PC2 as computers and their subfolders as
 * shares, with admin$ a hidden one.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using nsSELTALIADirectoryControl;
using Xunit;

namespace VSizeDir.Tests
{
	// ネットワークコンピュータと共有 ( stubs/netapi32 のネットワーク )
	public class NetworkTest : IDisposable
	{
		private string m_szNetwork = TestHelper.MakeTree("WG/SRV/docs", "WG/SRV/admin$", "WG/PC2/pub");

		public NetworkTest()
		{
			Environment.SetEnvironmentVariable("NETAPI32_NETWORK", Path.Combine(m_szNetwork, "WG"));
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("NETAPI32_NETWORK", null);
			Directory.Delete(m_szNetwork, true);
		}

		private static string[] Items(SELTALIAComboDrive comboDrive)
		{
			return TestHelper.Get<ComboBox>(comboDrive, "comboDrive").Items.Cast<object>().Select(item => item.ToString()).ToArray();
		}

		[Fact]
		public void ComboListsTheComputersAfterTheDrivesAndSelectsOneByUncPath()
		{
			SELTALIAComboDrive comboDrive = new SELTALIAComboDrive(SELTALIAComboDrive.eListMode.OnlyNetwork);
			// Computers are expected in the order PC2 then SRV, each item with a leading space and
			// the (NetworkComputer) suffix.
			Assert.Equal(new[] { @" \\PC2 (NetworkComputer)", @" \\SRV (NetworkComputer)" }, Items(comboDrive));

			comboDrive.SetListAll(SELTALIAComboDrive.eListMode.DriveAndNetwork);
			// With drives and network together, the logical drives come first and the computers
			// follow as UNC names.
			Assert.Equal(Directory.GetLogicalDrives().Concat(new[] { @"\\PC2", @"\\SRV" }), comboDrive.DriveNames);
			Assert.Equal(@" \\SRV (NetworkComputer)", Items(comboDrive).Last());
			Assert.True(comboDrive.SetSelectDrive(@"\\SRV\docs"));
			Assert.Equal(@"\\SRV", comboDrive.SelectedDriveName);

			// 一覧を作り直すと未選択 ( 短くなった一覧の外を指さない )
			comboDrive.SetListAll(SELTALIAComboDrive.eListMode.OnlyDrive);
			Assert.Equal("", comboDrive.SelectedDriveName);
		}

		[Fact]
		public void TreeRootedAtAComputerListsItsVisibleShares()
		{
			SELTALIATreeDirectory treeDirectory = new SELTALIATreeDirectory();
			// Rooting the tree at a computer lists its shares as children, leaving out admin$,
			// with each Tag holding the full UNC path.
			Assert.True(treeDirectory.SetRootDirecotry(@"\\SRV"));
			TreeNode tnRoot = TestHelper.TreeOf(treeDirectory).Nodes[0];
			Assert.Equal(@"\\SRV", tnRoot.Text);
			Assert.Equal(new[] { "docs" }, tnRoot.Nodes.Cast<TreeNode>().Select(node => node.Text));
			Assert.Equal(@"\\SRV\docs", tnRoot.Nodes[0].Tag);
		}

		[Fact]
		public void VSizeDirAddsAndRemovesTheComputers()
		{
			frmMain form = new frmMain();
			form.Show();
			try
			{
				Button btnAddDelNetwork = TestHelper.Get<Button>(form, "btnAddDelNetwork");
				SELTALIAComboDrive comboDrive = TestHelper.Get<SELTALIAComboDrive>(form, "comboDrive");
				// The button toggles: the first click adds the computers and changes its caption,
				// the second removes them and restores it.
				btnAddDelNetwork.PerformClick();
				Assert.Equal("物理ドライブのみ", btnAddDelNetwork.Text);
				Assert.Equal(Directory.GetLogicalDrives().Concat(new[] { @"\\PC2", @"\\SRV" }), comboDrive.DriveNames);

				// Index 0 is chosen first so that moving to the last entry, \\SRV, is a change
				// that re-roots the tree; a computer has no drive sizes, so both size labels stay
				// empty.
				comboDrive.SelectedIndex = 0;
				comboDrive.SelectedIndex = comboDrive.DriveNames.Length - 1;
				TreeNode tnRoot = TestHelper.TreeOf(TestHelper.Get<SELTALIATreeDirectory>(form, "treeDirectory")).Nodes[0];
				Assert.Equal(@"\\SRV", tnRoot.Text);
				Assert.Equal(new[] { "docs" }, tnRoot.Nodes.Cast<TreeNode>().Select(node => node.Text));
				Assert.Equal("", TestHelper.Get<Label>(form, "lblDriveTotalSize").Text);
				Assert.Equal("", TestHelper.Get<Label>(form, "lblDriveTotalFreeSize").Text);

				btnAddDelNetwork.PerformClick();
				Assert.Equal("ネットワークを追加する", btnAddDelNetwork.Text);
				Assert.Equal(Directory.GetLogicalDrives(), comboDrive.DriveNames);
			}
			finally
			{
				form.Close();
			}
		}

		[Fact]
		public void AFailedComputerListStillListsTheDrives()
		{
			// A missing folder makes the computer list fail; the combo still lists the drives, and
			// Set with a folder path still selects the drive /.
			Environment.SetEnvironmentVariable("NETAPI32_NETWORK", Path.Combine(m_szNetwork, "missing"));
			frmMain form = new frmMain();
			form.Show();
			try
			{
				TestHelper.Get<Button>(form, "btnAddDelNetwork").PerformClick();
				Assert.Equal(Directory.GetLogicalDrives(), TestHelper.Get<SELTALIAComboDrive>(form, "comboDrive").DriveNames);

				TestHelper.Get<TextBox>(form, "txtDir").Text = m_szNetwork;
				TestHelper.Get<Button>(form, "btnSetDirectoryControl").PerformClick();
				Assert.Equal("/", TestHelper.Get<SELTALIAComboDrive>(form, "comboDrive").SelectedDriveName);
			}
			finally
			{
				form.Close();
			}
		}
	}
}
