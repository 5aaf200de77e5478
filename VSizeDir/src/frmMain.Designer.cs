namespace VSizeDir
{
    partial class frmMain
    {
        private C1.Win.C1FlexGrid.C1FlexGrid gridResult;
        private nsSELTALIADirectoryControl.SELTALIAListFile listFile;
        private nsSELTALIADirectoryControl.SELTALIAComboDrive comboDrive;
        private nsSELTALIADirectoryControl.SELTALIATreeDirectory treeDirectory;

        private System.ComponentModel.IContainer components = null;

        //////////////////////////////////////////////////////////////////////////
        // フォームデストラクタ
        //////////////////////////////////////////////////////////////////////////
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.txtDir = new System.Windows.Forms.TextBox();
            this.btnEnd = new System.Windows.Forms.Button();
            this.comboDrive = new nsSELTALIADirectoryControl.SELTALIAComboDrive();
            this.treeDirectory = new nsSELTALIADirectoryControl.SELTALIATreeDirectory();
            this.listFile = new nsSELTALIADirectoryControl.SELTALIAListFile();
            this.gridResult = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnCheck = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblDriveTotalSize = new System.Windows.Forms.Label();
            this.lblDriveTotalFreeSize = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.lblTotalFileSize = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblTotalDirs = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblTotalFiles = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btnSetDirectoryControl = new System.Windows.Forms.Button();
            this.btnAddDelNetwork = new System.Windows.Forms.Button();
            this.lblCurDirectory = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridResult)).BeginInit();
            this.SuspendLayout();
            // 
            // txtDir
            // 
            this.txtDir.AllowDrop = true;
            this.txtDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDir.Location = new System.Drawing.Point(10, 10);
            this.txtDir.Margin = new System.Windows.Forms.Padding(2);
            this.txtDir.Name = "txtDir";
            this.txtDir.Size = new System.Drawing.Size(631, 19);
            this.txtDir.TabIndex = 0;
            this.txtDir.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtDir_DragDrop);
            this.txtDir.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtDir_DragEnter);
            this.txtDir.Enter += new System.EventHandler(this.txtDir_Enter);
            // 
            // btnEnd
            // 
            this.btnEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnd.Location = new System.Drawing.Point(752, 10);
            this.btnEnd.Margin = new System.Windows.Forms.Padding(2);
            this.btnEnd.Name = "btnEnd";
            this.btnEnd.Size = new System.Drawing.Size(90, 48);
            this.btnEnd.TabIndex = 7;
            this.btnEnd.Text = "終了";
            this.btnEnd.UseVisualStyleBackColor = true;
            this.btnEnd.Click += new System.EventHandler(this.btnEnd_Click);
            // 
            // comboDrive
            // 
            this.comboDrive.ListMode = nsSELTALIADirectoryControl.SELTALIAComboDrive.eListMode.OnlyDrive;
            this.comboDrive.Location = new System.Drawing.Point(10, 34);
            this.comboDrive.Margin = new System.Windows.Forms.Padding(2);
            this.comboDrive.Name = "comboDrive";
            this.comboDrive.SelectedDriveName = "";
            this.comboDrive.SelectedIndex = -1;
            this.comboDrive.Size = new System.Drawing.Size(357, 20);
            this.comboDrive.TabIndex = 1;
            this.comboDrive.SelectedIndexEvent += new nsSELTALIADirectoryControl.SELTALIAComboDrive.SelectedIndexChangedEventHandler(this.comboDrive_SelectedIndexEvent);
            // 
            // treeDirectory
            // 
            this.treeDirectory.InitDirectory = "";
            this.treeDirectory.Location = new System.Drawing.Point(10, 58);
            this.treeDirectory.Margin = new System.Windows.Forms.Padding(2);
            this.treeDirectory.Name = "treeDirectory";
            this.treeDirectory.RootDirectory = "";
            this.treeDirectory.Size = new System.Drawing.Size(378, 231);
            this.treeDirectory.TabIndex = 2;
            this.treeDirectory.AfterSelectEvent += new nsSELTALIADirectoryControl.SELTALIATreeDirectory.AfterSelectEventHandler(this.treeDirectory_AfterSelectEvent);
            // 
            // listFile
            // 
            this.listFile.Location = new System.Drawing.Point(393, 58);
            this.listFile.Margin = new System.Windows.Forms.Padding(2);
            this.listFile.Name = "listFile";
            this.listFile.SearchOption = System.IO.SearchOption.TopDirectoryOnly;
            this.listFile.SearchPattern = "*.*";
            this.listFile.Size = new System.Drawing.Size(345, 232);
            this.listFile.TabIndex = 3;
            // 
            // gridResult
            // 
            this.gridResult.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridResult.AllowEditing = false;
            this.gridResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridResult.ColumnInfo = resources.GetString("gridResult.ColumnInfo");
            this.gridResult.Location = new System.Drawing.Point(10, 343);
            this.gridResult.Margin = new System.Windows.Forms.Padding(2);
            this.gridResult.Name = "gridResult";
            this.gridResult.Rows.Count = 1;
            this.gridResult.Rows.DefaultSize = 18;
            this.gridResult.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.MultiRange;
            this.gridResult.Size = new System.Drawing.Size(728, 302);
            this.gridResult.TabIndex = 4;
            // 
            // btnCheck
            // 
            this.btnCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCheck.Location = new System.Drawing.Point(752, 343);
            this.btnCheck.Margin = new System.Windows.Forms.Padding(2);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(90, 48);
            this.btnCheck.TabIndex = 5;
            this.btnCheck.Text = "Check";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 303);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 15);
            this.label1.TabIndex = 12;
            this.label1.Text = "TotalSize(Bytes)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDriveTotalSize
            // 
            this.lblDriveTotalSize.BackColor = System.Drawing.Color.White;
            this.lblDriveTotalSize.ForeColor = System.Drawing.Color.Black;
            this.lblDriveTotalSize.Location = new System.Drawing.Point(131, 303);
            this.lblDriveTotalSize.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDriveTotalSize.Name = "lblDriveTotalSize";
            this.lblDriveTotalSize.Size = new System.Drawing.Size(173, 15);
            this.lblDriveTotalSize.TabIndex = 13;
            this.lblDriveTotalSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDriveTotalFreeSize
            // 
            this.lblDriveTotalFreeSize.BackColor = System.Drawing.Color.White;
            this.lblDriveTotalFreeSize.ForeColor = System.Drawing.Color.Black;
            this.lblDriveTotalFreeSize.Location = new System.Drawing.Point(131, 325);
            this.lblDriveTotalFreeSize.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDriveTotalFreeSize.Name = "lblDriveTotalFreeSize";
            this.lblDriveTotalFreeSize.Size = new System.Drawing.Size(173, 15);
            this.lblDriveTotalFreeSize.TabIndex = 15;
            this.lblDriveTotalFreeSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 325);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 15);
            this.label3.TabIndex = 14;
            this.label3.Text = "TotalFreeSize(Bytes)";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStop.Enabled = false;
            this.btnStop.Location = new System.Drawing.Point(752, 396);
            this.btnStop.Margin = new System.Windows.Forms.Padding(2);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(90, 48);
            this.btnStop.TabIndex = 6;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // lblTotalFileSize
            // 
            this.lblTotalFileSize.BackColor = System.Drawing.Color.White;
            this.lblTotalFileSize.ForeColor = System.Drawing.Color.Black;
            this.lblTotalFileSize.Location = new System.Drawing.Point(503, 303);
            this.lblTotalFileSize.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTotalFileSize.Name = "lblTotalFileSize";
            this.lblTotalFileSize.Size = new System.Drawing.Size(173, 15);
            this.lblTotalFileSize.TabIndex = 18;
            this.lblTotalFileSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(380, 303);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 15);
            this.label2.TabIndex = 17;
            this.label2.Text = "TotalFileSize(Bytes)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTotalDirs
            // 
            this.lblTotalDirs.BackColor = System.Drawing.Color.White;
            this.lblTotalDirs.ForeColor = System.Drawing.Color.Black;
            this.lblTotalDirs.Location = new System.Drawing.Point(503, 325);
            this.lblTotalDirs.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTotalDirs.Name = "lblTotalDirs";
            this.lblTotalDirs.Size = new System.Drawing.Size(96, 15);
            this.lblTotalDirs.TabIndex = 20;
            this.lblTotalDirs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(467, 325);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 15);
            this.label5.TabIndex = 19;
            this.label5.Text = "Dirs";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTotalFiles
            // 
            this.lblTotalFiles.BackColor = System.Drawing.Color.White;
            this.lblTotalFiles.ForeColor = System.Drawing.Color.Black;
            this.lblTotalFiles.Location = new System.Drawing.Point(642, 325);
            this.lblTotalFiles.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTotalFiles.Name = "lblTotalFiles";
            this.lblTotalFiles.Size = new System.Drawing.Size(96, 15);
            this.lblTotalFiles.TabIndex = 22;
            this.lblTotalFiles.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(605, 325);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(32, 15);
            this.label7.TabIndex = 21;
            this.label7.Text = "Files";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnSetDirectoryControl
            // 
            this.btnSetDirectoryControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetDirectoryControl.Location = new System.Drawing.Point(645, 8);
            this.btnSetDirectoryControl.Margin = new System.Windows.Forms.Padding(2);
            this.btnSetDirectoryControl.Name = "btnSetDirectoryControl";
            this.btnSetDirectoryControl.Size = new System.Drawing.Size(56, 22);
            this.btnSetDirectoryControl.TabIndex = 23;
            this.btnSetDirectoryControl.Text = "設定";
            this.btnSetDirectoryControl.UseVisualStyleBackColor = true;
            this.btnSetDirectoryControl.Click += new System.EventHandler(this.btnSetDirectoryControl_Click);
            // 
            // btnAddDelNetwork
            // 
            this.btnAddDelNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddDelNetwork.Location = new System.Drawing.Point(371, 32);
            this.btnAddDelNetwork.Margin = new System.Windows.Forms.Padding(2);
            this.btnAddDelNetwork.Name = "btnAddDelNetwork";
            this.btnAddDelNetwork.Size = new System.Drawing.Size(120, 22);
            this.btnAddDelNetwork.TabIndex = 24;
            this.btnAddDelNetwork.Text = "ネットワークを追加する";
            this.btnAddDelNetwork.UseVisualStyleBackColor = true;
            this.btnAddDelNetwork.Click += new System.EventHandler(this.btnAddDelNetwork_Click);
            // 
            // lblCurDirectory
            // 
            this.lblCurDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCurDirectory.BackColor = System.Drawing.Color.White;
            this.lblCurDirectory.ForeColor = System.Drawing.Color.Black;
            this.lblCurDirectory.Location = new System.Drawing.Point(10, 647);
            this.lblCurDirectory.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCurDirectory.Name = "lblCurDirectory";
            this.lblCurDirectory.Size = new System.Drawing.Size(728, 15);
            this.lblCurDirectory.TabIndex = 25;
            this.lblCurDirectory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(852, 671);
            this.Controls.Add(this.lblCurDirectory);
            this.Controls.Add(this.btnAddDelNetwork);
            this.Controls.Add(this.btnSetDirectoryControl);
            this.Controls.Add(this.lblTotalFiles);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lblTotalDirs);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblTotalFileSize);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.lblDriveTotalFreeSize);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblDriveTotalSize);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.gridResult);
            this.Controls.Add(this.listFile);
            this.Controls.Add(this.treeDirectory);
            this.Controls.Add(this.comboDrive);
            this.Controls.Add(this.btnEnd);
            this.Controls.Add(this.txtDir);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ディレクトリファイルサイズ取得プログラム VSizeDir for .NET Framework";
            this.Load += new System.EventHandler(this.frmMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridResult)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TextBox txtDir;
        private System.Windows.Forms.Button btnEnd;
        private System.Windows.Forms.Button btnCheck;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblDriveTotalSize;
        private System.Windows.Forms.Label lblDriveTotalFreeSize;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label lblTotalFileSize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblTotalDirs;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblTotalFiles;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnSetDirectoryControl;
        private System.Windows.Forms.Button btnAddDelNetwork;
        private CTotalCount m_cTotalCount = new CTotalCount();
        private System.Windows.Forms.Label lblCurDirectory;
    }
}
