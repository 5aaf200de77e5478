/*
 * Dialog for choosing a directory, with a drive combo on top, a directory tree below, an editable
 * path box, and OK and Cancel buttons. Picking a drive re-roots the tree, and picking a tree node
 * writes its full path into the box. Pressing Enter in the box, or setting InitDirectory before
 * the first show, moves both controls to a path, drive first and then tree. SelectDirectory
 * returns the box text, and errors from both child controls are stored and forwarded through
 * ErrorEvent.
 */
using System;
using System.Windows.Forms; 
using System.IO;
using System.Drawing;
using nsSELTALIAWin32API;

namespace nsSELTALIADirectoryControl {
	// Directory選択コンビボックス in FrameWindow
	public class FrmSelectDirectory : System.Windows.Forms.Form {
		// エラーイベントのデリゲート宣言
		public delegate void ErrorEventHandler(string szErrorMessage);

		// private型変数
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private SELTALIAComboDrive comboDrive;
		private SELTALIATreeDirectory treeDirectory;
		private System.Windows.Forms.TextBox txtDirectory;
		private System.ComponentModel.IContainer components;

		private string m_szErrorMessage = "";
		private string m_szInitDirectory = "";


		public FrmSelectDirectory() {
			InitializeComponent();
		}

		public FrmSelectDirectory( string szInitDirectory ) {
			InitializeComponent();
			
			// 表示時にドライブとツリーをこのパスに合わせる
			m_szInitDirectory = szInitDirectory;
		}


		//==============
		//  public関数
		//==============

		// エラーメッセージの返却
		public string ErrorMessage {
			get {
				return m_szErrorMessage;
			}
		}
		// 初期表示パスの設定
		public string InitDirectory {
			get {
				return m_szInitDirectory;
			}
			set {
				m_szInitDirectory = value;
			}
		}
		// 選択ディレクトリの返却
		public string SelectDirectory {
			// Returns whatever is in the path box, including text typed by hand without pressing
			// Enter.
			get {
				return txtDirectory.Text;
			}
		}

		// エラーをクリア
		public void ClearError() {
			m_szErrorMessage = "";
		}

		// 選択ディレクトリの設定
		public bool SetSelectDirectory( string szDirectory ) {
			// An empty path selects nothing and returns true; otherwise both selections must succeed.
			bool bReturn = true;
			if ( szDirectory != null && szDirectory.Length > 0 ) {
				// ドライブ、ネットワーク欄のドライブを選択
				bool bSelectDrive = comboDrive.SetSelectDrive( szDirectory );

				// ツリーのルート設定
				bool bSelectTree = treeDirectory.SetSelectDirectory( szDirectory );
				// Both selections run before their results are combined, so a failed drive match
				// still lets the tree try.
				bReturn = bSelectDrive && bSelectTree;
			}
			return bReturn;
		}


		// ドライブ選択時のイベント
		private void comboDrive_SelectedIndexEvent(object sender, System.EventArgs e) {
			// 選択ドライブのフォルダをシステムイメージリストの参照先に設定し、フォルダコンボボックスの先頭のルートフォルダの画像を指定されたドライブのイメージに設定する 
			// ツリーの最上段をルートに入れ替える
			treeDirectory.SetRootDirecotry( comboDrive.SelectedDriveName );
		}
		// ツリーのノードが選択された時
		private void treeDirectory_AfterSelectEvent(object sender, System.EventArgs e) {
			// Keeps the path box in step with the tree; within this form, this is the only code
			// that writes the box.
			txtDirectory.Text = treeDirectory.SelectedDirectoryFull;
		}

		// OKボタンの処理
		private void btnOK_Click(object sender, System.EventArgs e) {
			// OKボタンが押された時に、Disk選択ダイアログがCloseされる
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		// キャンセルボタンの処理
		private void btnCancel_Click(object sender, System.EventArgs e) {
			// キャンセルボタンが押された時に、Disk選択ダイアログがCloseされる
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		// エラーイベント
		public event ErrorEventHandler ErrorEvent;
		// エラーイベントを発行する
		private void OnErrorEvent( string szErrorMessage ) {
			if ( ErrorEvent != null ) {
				// エラーイベントを発行する
				ErrorEvent( szErrorMessage );
			}
		}
		// ドライブ、ツリーのエラーを引き継ぐ
		private void control_ErrorEvent( string szErrorMessage ) {
			// Shared by the combo and tree ErrorEvents; the latest message replaces any earlier
			// one and stays until ClearError.
			m_szErrorMessage = szErrorMessage;
			OnErrorEvent( szErrorMessage );
		}


		// パス欄でエンターキーされた
		private void txtDirectory_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			// Enter arrives as '\r'. The results of the selection calls are ignored, so a path
			// with no matching drive leaves the combo unchanged.
			if ( e.KeyChar == '\r' ) {
				string szPath = ((TextBox)sender).Text;
				if ( szPath != null && szPath.Length > 0 ) {
					comboDrive.SetSelectDrive( szPath );
					treeDirectory.SetSelectDirectory( szPath );
				}
			}
		}
		// このフォームが表示された時 ( 一度だけ )
		private void FrmSelectDirectory_Shown(object sender, System.EventArgs e) {
			// Shown fires once, so an InitDirectory set after the dialog is visible is not
			// applied. The drive is selected first because its change handler re-roots the tree
			// before the tree selection.
			if ( m_szInitDirectory.Length > 0 ) {
				comboDrive.SetSelectDrive( m_szInitDirectory );
				treeDirectory.SetSelectDirectory( m_szInitDirectory );
			}
		}


		protected override void Dispose(bool disposing) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Both child ErrorEvents are routed to control_ErrorEvent, and the combo is set to list
		/// local drives only.
		/// </summary>
		private void InitializeComponent() {
			this.txtDirectory = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.treeDirectory = new nsSELTALIADirectoryControl.SELTALIATreeDirectory();
			this.comboDrive = new nsSELTALIADirectoryControl.SELTALIAComboDrive();
			this.SuspendLayout();
			// 
			// txtDirectory
			// 
			this.txtDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDirectory.Location = new System.Drawing.Point(10, 338);
			this.txtDirectory.Margin = new System.Windows.Forms.Padding(2);
			this.txtDirectory.Name = "txtDirectory";
			this.txtDirectory.Size = new System.Drawing.Size(381, 19);
			this.txtDirectory.TabIndex = 2;
			this.txtDirectory.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDirectory_KeyPress);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(323, 361);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(68, 24);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(249, 361);
			this.btnOK.Margin = new System.Windows.Forms.Padding(2);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(68, 24);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// treeDirectory
			// 
			this.treeDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.treeDirectory.InitDirectory = "";
			this.treeDirectory.Location = new System.Drawing.Point(11, 38);
			this.treeDirectory.Margin = new System.Windows.Forms.Padding(2);
			this.treeDirectory.Name = "treeDirectory";
			this.treeDirectory.RootDirectory = "";
			this.treeDirectory.Size = new System.Drawing.Size(381, 295);
			this.treeDirectory.TabIndex = 1;
			this.treeDirectory.AfterSelectEvent += new nsSELTALIADirectoryControl.SELTALIATreeDirectory.AfterSelectEventHandler(this.treeDirectory_AfterSelectEvent);
			this.treeDirectory.ErrorEvent += new nsSELTALIADirectoryControl.SELTALIATreeDirectory.ErrorEventHandler(this.control_ErrorEvent);
			// 
			// comboDrive
			// 
			this.comboDrive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.comboDrive.ListMode = nsSELTALIADirectoryControl.SELTALIAComboDrive.eListMode.OnlyDrive;
			this.comboDrive.Location = new System.Drawing.Point(11, 14);
			this.comboDrive.Margin = new System.Windows.Forms.Padding(2);
			this.comboDrive.Name = "comboDrive";
			this.comboDrive.SelectedDriveName = "";
			this.comboDrive.SelectedIndex = -1;
			this.comboDrive.Size = new System.Drawing.Size(383, 20);
			this.comboDrive.TabIndex = 0;
			this.comboDrive.SelectedIndexEvent += new nsSELTALIADirectoryControl.SELTALIAComboDrive.SelectedIndexChangedEventHandler(this.comboDrive_SelectedIndexEvent);
			this.comboDrive.ErrorEvent += new nsSELTALIADirectoryControl.SELTALIAComboDrive.ErrorEventHandler(this.control_ErrorEvent);
			// 
			// FrmSelectDirectory
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(404, 394);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.txtDirectory);
			this.Controls.Add(this.treeDirectory);
			this.Controls.Add(this.comboDrive);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "FrmSelectDirectory";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FrmSelectDirectory";
			this.Shown += new System.EventHandler(this.FrmSelectDirectory_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
