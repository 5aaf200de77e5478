/*
 * Wires the form's controls to the scan and browsing logic. The drive combo roots the directory
 * tree and fills the drive size labels. Selecting a tree node lists its files and copies its path
 * into txtDir. Check runs the scan on that text with the inputs disabled, and Stop only raises the
 * flag that the scan loops poll.
 */
using System;
using System.Windows.Forms;
using nsSELTALIADirectoryControl;

namespace VSizeDir
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// These delegates let each display helper call itself again through Invoke when it is
        /// reached from a thread other than the one that owns the labels.
        /// </summary>
        private delegate void DispTotalFileSizeDelegate(long lData);
        private delegate void DispTotalDirsDelegate(long lData);
        private delegate void DispTotalFilesDelegate(long lData);
        private delegate void DispCurDirectoryDelegate(string szString);

        /// <summary>
        /// True while the drive combo lists network drives as well as local ones;
        /// btnAddDelNetwork_Click flips it together with the combo's ListMode and button caption.
        /// </summary>
        private bool m_blAllDriveAndNetwork = false;

        //////////////////////////////////////////////////////////////////////////
        // フォームコンストラクタ
        //////////////////////////////////////////////////////////////////////////
        public frmMain()
        {
            InitializeComponent();
        }

        //////////////////////////////////////////////////////////////////////////
        // フォームロードイベント
        //////////////////////////////////////////////////////////////////////////
        private void frmMain_Load(object sender, EventArgs e)
        {
            this.Text = "ディレクトリファイルサイズ取得プログラム VSizeDir for .NET Framework";

            comboDrive.ListMode = SELTALIAComboDrive.eListMode.OnlyDrive;
            // The mode is set before SetListAll; the combo is refilled the same way each time
            // btnAddDelNetwork_Click changes the mode.
            comboDrive.SetListAll();
        }

        //////////////////////////////////////////////////////////////////////////
        // テキスト全選択処理
        //////////////////////////////////////////////////////////////////////////
        private void txtDir_Enter(object sender, EventArgs e)
        {
            this.TextBoxSelectAll((TextBox)sender);
        }

        //////////////////////////////////////////////////////////////////////////
        // テキストドラッグドロップ処理
        //////////////////////////////////////////////////////////////////////////
        private void txtDir_DragDrop(object sender, DragEventArgs e)
        {
            this.TextDragDrop(sender, e);
        }

        //////////////////////////////////////////////////////////////////////////
        // テキストドラッグエンター処理
        //////////////////////////////////////////////////////////////////////////
        private void txtDir_DragEnter(object sender, DragEventArgs e)
        {
            this.TextDragEnter(sender, e);
        }

        private void btnEnd_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // This only raises the flag. The scan loops see it after their Application.DoEvents
            // call, which is what lets this click run while the scan holds the UI thread.
            this.m_blAllStop = true;
        }

        private void btnCheck_Click(object sender, EventArgs e)
        {
            // Whitespace-only or empty text starts nothing.
            string szChk = txtDir.Text.Trim();
            if (szChk.Length > 0)
            {
                // The scan runs synchronously here, so the inputs stay disabled and Stop stays
                // enabled until it returns. GetDirectoryInfo catches its own exceptions, so the
                // controls are re-enabled after a failure or a stop as well.
                this.EnabledMain(true);
                this.GetDirectoryInfo(szChk, true);
                this.EnabledMain(false);
            }
        }

        private void btnSetDirectoryControl_Click(object sender, EventArgs e)
        {
            // The same typed path is pushed into both the drive combo and the tree, so they jump
            // to a directory entered by hand or dropped on the box.
            string szDirectory = txtDir.Text;
            comboDrive.SetSelectDrive(szDirectory);
            treeDirectory.SetSelectDirectory(szDirectory);
        }

        private void btnAddDelNetwork_Click(object sender, EventArgs e)
        {
            // Toggles between listing only drives and listing drives plus network locations,
            // refilling the combo and swapping the caption each time.
            if (m_blAllDriveAndNetwork)
            {
                comboDrive.ListMode = SELTALIAComboDrive.eListMode.OnlyDrive;
                comboDrive.SetListAll();
                btnAddDelNetwork.Text = "ネットワークを追加する";
                m_blAllDriveAndNetwork = false;
            }
            else
            {
                comboDrive.ListMode = SELTALIAComboDrive.eListMode.DriveAndNetwork;
                comboDrive.SetListAll();
                btnAddDelNetwork.Text = "物理ドライブのみ";
                m_blAllDriveAndNetwork = true;
            }
        }

        private void comboDrive_SelectedIndexEvent(object sender, EventArgs e)
        {
            // An empty name, as with no selection, leaves the tree and labels unchanged.
            string szName = ((SELTALIAComboDrive)sender).SelectedDriveName;
            if (szName.Length > 0)
            {
                treeDirectory.SetRootDirecotry(szName);
                long lTotalSize = 0;
                long lTotalFreeSize = 0;
                // If the drive cannot be read, both size labels are blanked instead of keeping the
                // previous drive's values.
                bool blResult = GetDriveTotalSize(szName, ref lTotalSize, ref lTotalFreeSize);
                if (blResult)
                {
                    lblDriveTotalSize.Text = lTotalSize.ToString("#,##0");
                    lblDriveTotalFreeSize.Text = lTotalFreeSize.ToString("#,##0");
                }
                else
                {
                    lblDriveTotalSize.Text = "";
                    lblDriveTotalFreeSize.Text = "";
                }
            }
        }

        private void treeDirectory_AfterSelectEvent(object sender, EventArgs e)
        {
            // Selecting a node fills the file list and puts the full path in txtDir, so Check
            // scans the directory chosen in the tree.
            string szName = ((SELTALIATreeDirectory)sender).SelectedDirectoryFull;
            if (szName.Length > 0)
            {
                listFile.SetListFiles(szName);
                txtDir.Text = szName;
            }
        }
    }
}
