/*
 * Wraps an owner-drawn drop-down list that shows local logical drives, network computers found
 * through the Win32 wrapper, or both, depending on the list mode. Each rebuild fills three
 * parallel sequences in one order: the m_aszDrive names, the m_adtiDrive image types and the combo
 * items. DrawItem and SetSelectDrive rely on position i meaning the same entry in all three. A
 * selection change updates m_iSelecedIndex and raises SelectedIndexEvent, and SelectedDriveName
 * reads the name at that index. Failures in list building, font setting and drawing are caught,
 * kept in ErrorMessage and raised through ErrorEvent.
 */
using System;
using System.ComponentModel; 
using System.Windows.Forms; 
using System.Drawing;
using System.IO;
using nsSELTALIAWin32API;

namespace nsSELTALIADirectoryControl {
	//------------------
	// SELTALIAComboDrive
	//------------------
	public class SELTALIAComboDrive : System.Windows.Forms.UserControl {

		// Errorイベントのデリゲート宣言
		public delegate void ErrorEventHandler(string szErrorMessage);
		// SelectedIndexChangedEvnetイベントハンドラの定義
		public delegate void SelectedIndexChangedEventHandler ( object sender, EventArgs e );

		// public型列挙体
		public enum eListMode {OnlyDrive , OnlyNetwork , DriveAndNetwork};
		// private型変数
		private eListMode m_eListMode = eListMode.OnlyDrive;
		/// <summary>
		/// Image type per list entry; its value cast to int is the index into ImageListDrive.
		/// </summary>
		private SELTALIADirectoryControlImage.TyDriveTypeImage[] m_adtiDrive = null;
		/// <summary>
		/// Selectable names in list order: drive roots from GetLogicalDrives, such as C:\, or
		/// network computers stored as \\name.
		/// </summary>
		private string[] m_aszDrive = null;
		private string m_szErrorMessage = "";
		/// <summary>
		/// Index into m_aszDrive of the current selection, or -1 when nothing is selected.
		/// </summary>
		private int m_iSelecedIndex = -1;

		// コントロール
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox comboDrive;
		private SELTALIADirectoryControlImage seltaliaDirectoryControlImage;


		public SELTALIAComboDrive() {
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			// デフォルトはドライブのみ
			SetListAll();
		}

		public SELTALIAComboDrive(eListMode eMode) {

			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			// 指定の表示モード
			SetListAll( eMode );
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
		// 表示モードの設定
		public eListMode ListMode {
			get {
				return m_eListMode;
			}
			// Only stores the mode; the list stays as built until SetListAll is called.
			set {
				m_eListMode = value;
			}
		}
		// ドライブ名群の返却
		public string[] DriveNames {
			get {
				return m_aszDrive;
			}
		}
		// 選択位置の取得、設定
		public int SelectedIndex {
			get {
				return comboDrive.SelectedIndex;
			}
			// Setting it goes to the inner combo, whose change handler, when the index actually
			// changes, updates m_iSelecedIndex and raises SelectedIndexEvent.
			set {
				comboDrive.SelectedIndex = value;
			}
		}
		// 選択中ドライブの取得、設定
		public string SelectedDriveName {
			get {
				// m_iSelecedIndex is reset by a selection change and by a rebuild of the list.
				if ( m_iSelecedIndex >= 0 ) {
					return m_aszDrive[m_iSelecedIndex];
				} else {
					return "";
				}
			}
			set {
				// Assigning a name that is not in the list changes nothing, because SetSelectDrive
				// finds no match.
				SetSelectDrive(value);
			}
		}
		// エラーをクリア
		public void ClearError() {
			m_szErrorMessage = "";
		}

		// リストの作成
		public void SetListAll() {
			SetListAll( m_eListMode );
		}
		// 表示ドライブの設定
		public void SetListAll(eListMode eMode) {
			m_eListMode = eMode;
			// 作り直したリストは未選択
			m_iSelecedIndex = -1;
			switch ( eMode ) {
				case eListMode.OnlyDrive:
					SetAllDrive();
					break;
				case eListMode.OnlyNetwork:
					SetAllNetworkComputer();
					break;
				case eListMode.DriveAndNetwork:
					SetAllDriveAndNetworkComputer();
					break;
				// Reached only for a cast value outside the three modes; it falls back to drives
				// and records OnlyDrive as the mode.
				default:
					SetAllDrive();
					m_eListMode = eListMode.OnlyDrive;
					break;
			}
		}
		// Driveのみを設定
		private bool SetAllDrive() {
			// Rebuilds the list from the logical drives. Each item text is the name plus the
			// DriveType, such as " C:\ (Fixed)", but DrawItem draws only the stored name.
			// EndUpdate sits in finally so redrawing resumes even after an error.
			bool bReturn = true;
			try {
				ClearError();

				// 再描画を止める
				comboDrive.BeginUpdate();

				// すべてのアイテムをクリアする
				comboDrive.Items.Clear(); 

				// ドライブ名群の取得
				string[] aszDrive = System.IO.Directory.GetLogicalDrives();
				if ( aszDrive.Length > 0 ) {
					// ドライブ画像の配列を作る
					m_adtiDrive = new SELTALIADirectoryControlImage.TyDriveTypeImage[aszDrive.Length];
					m_aszDrive = new string[aszDrive.Length];

					for ( int i = 0; i < aszDrive.Length; i++ ) {
						// DriveInfo supplies the drive type used for both the icon and the item
						// text.
						DriveInfo di = new DriveInfo( aszDrive[i] );
						m_adtiDrive[i] = SELTALIADirectoryControlImage.ConvertType(di.DriveType);
						m_aszDrive[i] = aszDrive[i];
						comboDrive.Items.Add( " " + aszDrive[i] + " (" + di.DriveType.ToString() + ")" );
					}
				} else {
					// ドライブ画像の配列を作る
					m_adtiDrive = new SELTALIADirectoryControlImage.TyDriveTypeImage[0];
					m_aszDrive = new string[0];
				}

			} catch (System.Exception ex) {
				m_szErrorMessage = ex.Message;
				bReturn = false;

				// エラーイベント
				OnErrorEvent(m_szErrorMessage);
			} finally {
				// 再描画を再開
				comboDrive.EndUpdate(); 
			}

			return bReturn;
		}
		// Networkコンピュータのみを設定
		private bool SetAllNetworkComputer() {
			// Gets the workgroup name, then the server names for it. If that lookup fails, the
			// list is left empty and the method still returns true.
			bool bReturn = true;

			bool bGetNetServer;
			int i;
			string szWorkgroup = "";
			string[] aNetServer = null;
			int nMaxDominCount = 10;

			try {
				ClearError();

				// 再描画を止める
				comboDrive.BeginUpdate();

				// すべてのアイテムをクリアする
				comboDrive.Items.Clear(); 

				// ワークグループの取得
				szWorkgroup = nsSELTALIAWin32API.SELTALIAWin32API.GetWorkgroupName();

				// ネットワークコンピュータ名一覧取得
				bGetNetServer = nsSELTALIAWin32API.SELTALIAWin32API.GetNetServerName(szWorkgroup , ref nMaxDominCount, ref aNetServer );

				// ネットワークコンピュータがあるかチェック
				if ( bGetNetServer && aNetServer.Length > 0 ) {
					// ドライブ画像の配列を作る
					m_adtiDrive = new SELTALIADirectoryControlImage.TyDriveTypeImage[aNetServer.Length];
					m_aszDrive = new string[aNetServer.Length];

					for ( i = 0; i < aNetServer.Length; i++ ) {
						m_adtiDrive[i] = SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkComputer;
						// The leading \\ lets these names match the server part of UNC paths in
						// SetSelectDrive.
						m_aszDrive[i] = "\\\\" + aNetServer[i];
						comboDrive.Items.Add( " \\\\" + aNetServer[i] + " (" + m_adtiDrive[i].ToString() + ")" );
					}
				} else {
					// ドライブ画像の配列を作る
					m_adtiDrive = new SELTALIADirectoryControlImage.TyDriveTypeImage[0];
					m_aszDrive = new string[0];
				}

			} catch (System.Exception ex) {
				m_szErrorMessage = ex.Message;
				bReturn = false;

				// エラーイベント
				OnErrorEvent(m_szErrorMessage);
			} finally {
				// 再描画を再開
				comboDrive.EndUpdate(); 
			}
			return bReturn;
		}
		// DriveとNetworkコンピュータを設定
		private bool SetAllDriveAndNetworkComputer() {
			// Drives come first, then network computers. A failed server lookup is treated as zero
			// servers, so the drives still appear.
			bool bReturn = true;

			bool bGetNetServer;
			int i;
			string szWorkgroup = "";
			string[] aNetServer = null;
			int nMaxDominCount = 10;
			int nDriveCount = 0;
			int nPoint = 0;

			try {
				ClearError();

				// 再描画を止める
				comboDrive.BeginUpdate();

				// すべてのアイテムをクリアする
				comboDrive.Items.Clear(); 

				// ドライブ名群の取得
				string[] aszDrive = System.IO.Directory.GetLogicalDrives();
				nDriveCount = aszDrive.Length;

				// ワークグループの取得
				szWorkgroup = nsSELTALIAWin32API.SELTALIAWin32API.GetWorkgroupName();

				// ネットワークコンピュータ名一覧取得
				bGetNetServer = nsSELTALIAWin32API.SELTALIAWin32API.GetNetServerName(szWorkgroup , ref nMaxDominCount, ref aNetServer );

				// ネットワークコンピュータが取得できない時はドライブのみ
				if ( !bGetNetServer ) {
					aNetServer = new string[0];
				}

				// ドライブかネットワークコンピュータがあるかチェック
				if ( nDriveCount + aNetServer.Length > 0 ) {

					// nDriveCount becomes the combined total. For example, 2 drives and 3 servers
					// give 5 slots, with drives at 0–1 and servers at 2–4; nPoint is the shared
					// write position that keeps the arrays and combo items aligned.
					nDriveCount += aNetServer.Length;
					nPoint = 0;

					// ドライブ画像の配列を作る
					m_adtiDrive = new SELTALIADirectoryControlImage.TyDriveTypeImage[nDriveCount];
					m_aszDrive = new string[nDriveCount];

					// ドライブ
					for ( i = 0; i < aszDrive.Length; i++ ) {
						DriveInfo di = new DriveInfo( aszDrive[i] );
						m_adtiDrive[nPoint] = SELTALIADirectoryControlImage.ConvertType(di.DriveType);
						m_aszDrive[nPoint] = aszDrive[i];
						comboDrive.Items.Add( " " + aszDrive[i] + " (" + di.DriveType.ToString() + ")" );
						nPoint++;
					}
					// ネットワーク
					for ( i = 0; i < aNetServer.Length; i++ ) {
						m_adtiDrive[nPoint] = SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkComputer;
						m_aszDrive[nPoint] = "\\\\" + aNetServer[i];
						comboDrive.Items.Add( " \\\\" + aNetServer[i] + " (" + m_adtiDrive[nPoint].ToString() + ")" );
						nPoint++;
					}
				} else {
					// ドライブ画像の配列を作る
					m_adtiDrive = new SELTALIADirectoryControlImage.TyDriveTypeImage[0];
					m_aszDrive = new string[0];
				}

			} catch (System.Exception ex) {
				m_szErrorMessage = ex.Message;
				bReturn = false;

				// エラーイベント
				OnErrorEvent(m_szErrorMessage);
			} finally {
				// 再描画を再開
				comboDrive.EndUpdate(); 
			}

			return bReturn;
		}

		// Fontの設定
		public bool SetFont( Font fFont ) {
			// Copies the given font to both the control and the inner combo. A null font throws
			// inside the try, is reported as an error and returns false.
			bool bReturn = true;
			try {
				ClearError();

				this.Font = new Font( fFont, fFont.Style);
				comboDrive.Font = new Font(fFont, fFont.Style);
			} catch (System.Exception ex) {
				bReturn = false;
				m_szErrorMessage = ex.Message;

				// エラーイベント
				OnErrorEvent(m_szErrorMessage);
			}

			return bReturn;
		}

		// 選択ディレクトリの設定
		public bool SetSelectDrive( string szSelectDrive ) {
			// Returns true only when an entry is found; null, empty or unmatched input leaves the
			// selection untouched and returns false.
			bool bReturn = false;
			if ( szSelectDrive != null && szSelectDrive.Length > 0 ) {
				// ドライブ？
				if ( !szSelectDrive.StartsWith("\\\\", StringComparison.Ordinal) ) {
					for ( int i = 0; i < m_aszDrive.Length; i++ ) {
						// Local paths match on the first character only, ignoring case, so
						// "d:\work" selects "D:\".
						if ( szSelectDrive.Substring(0, 1).ToUpper() == m_aszDrive[i].Substring(0, 1).ToUpper() ) {
							bReturn = true;
							// Changing the inner index fires its change handler, which raises
							// SelectedIndexEvent before this method returns.
							comboDrive.SelectedIndex = i;
							m_iSelecedIndex = i;
							break;
						}
					}
				} else {
					// Networkコンピュータ
					string szServerName = "";
					// For a UNC path, the server part ends at the first backslash after the
					// leading pair: \\srv\share\x gives \\srv, while a bare \\srv is used whole.
					int nPoint = szSelectDrive.IndexOf("\\" , 2);
					if ( nPoint >= 0 ) {
						szServerName = szSelectDrive.Substring(0, nPoint );
					} else {
						szServerName = szSelectDrive;
					}

					// 検索
					if ( szServerName.Length > 0 ) {
						for ( int i = 0; i < m_aszDrive.Length; i++ ) {
							if ( szServerName.ToUpper() == m_aszDrive[i].ToUpper() ) {
								bReturn = true;
								comboDrive.SelectedIndex = i;
								m_iSelecedIndex = i;
								break;
							}
						}
					}
				}
			}

			return bReturn;
		}



		private void SELTALIAComboDrive_Layout(object sender, System.Windows.Forms.LayoutEventArgs e) {
			// Stretches the inner combo over the control, then copies the combo's resulting height
			// back, so the control's height follows what the combo box accepts.
			this.comboDrive.Width = this.Width;
			this.comboDrive.Height = this.Height;
			this.Height = this.comboDrive.Height;
		}
		private void comboDrive_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e) {
			// Draws the entry's icon at the left, vertically centred: bounds of 20 and an icon of
			// 16 give an offset of 2, clamped at 0. The stored name is then drawn to its right. If
			// the index is past m_adtiDrive, no icon is drawn and iIndex stays 0, so the width of
			// image 0 still sets the text offset.
			int nIndex = 0;
			int iIndex = 0;
			Graphics gra = null;

			try {
				// デフォルトの背景色を描画
				e.DrawBackground(); 

				// 項目番号を取得
				nIndex = e.Index;

				if ( m_adtiDrive != null && nIndex >= 0 ) {
					gra = e.Graphics;
					float fPointY;
					// 画像を表示
					if ( m_adtiDrive.Length > nIndex ) {
						iIndex = (int)m_adtiDrive[nIndex];
						fPointY = (e.Bounds.Height - seltaliaDirectoryControlImage.ImageListDrive.Images[iIndex].Height) / 2.0f;
						if ( fPointY < 0 ) {
							fPointY = 0;
						}
						seltaliaDirectoryControlImage.ImageListDrive.Draw(gra, e.Bounds.X, e.Bounds.Y + (int)fPointY, iIndex );
					}

					// 文字列と位置を決定
					string szDrive = m_aszDrive[nIndex];
					Font fFont = new Font(this.Font , this.Font.Style);
					SolidBrush brShell = new SolidBrush( e.ForeColor );

					// 描画位置（文字列の描画は少し下から描画されるので、センターより２ドット上で補正する）
					if ( (fFont.Height + 2) < 16 ) {
						// Small fonts are centred as if they were 18 pixels tall: a font height of
						// 12 in bounds of 20 gives (20 - 18) / 2 = 1.
						fPointY = (e.Bounds.Height - 18) / 2.0f;
					} else {
						fPointY = (e.Bounds.Height - fFont.Height) / 2.0f;
					}
					if ( fPointY < 0 ) {
						fPointY = 0;
					}
					RectangleF rcText = new RectangleF( e.Bounds.X + seltaliaDirectoryControlImage.ImageListDrive.Images[iIndex].Size.Width, 
						e.Bounds.Y + fPointY , 
						e.Bounds.Width - seltaliaDirectoryControlImage.ImageListDrive.Images[iIndex].Size.Width, 
						e.Bounds.Height );

					gra.DrawString( szDrive , fFont , brShell, rcText );
					fFont.Dispose();
					brShell.Dispose();
				}

			} catch (System.Exception ex) {
				m_szErrorMessage = ex.Message;
				// エラーイベント
				OnErrorEvent(m_szErrorMessage);
			}
		}


		// 選択位置が変更された時のイベント(パス含む)
		public event SelectedIndexChangedEventHandler SelectedIndexEvent;
		// エラーイベント
		public event ErrorEventHandler ErrorEvent;

		// 選択位置が変更された時のイベントを発生
		private void comboDrive_SelectedIndexChanged(object sender, System.EventArgs e) {
			// sender is the inner combo. Its index is copied first so that SelectedDriveName is
			// already current when subscribers run.
			m_iSelecedIndex = ((ComboBox)sender).SelectedIndex;

			// The event is raised with this control as sender, not the inner combo.
			OnSelectedIndexEvent(this, EventArgs.Empty );
		}
		// 選択位置が変更された時のイベントを発行
		private void OnSelectedIndexEvent(object sender , EventArgs e ) {
			if ( SelectedIndexEvent != null ) {
				// 選択位置が変更された時のイベントを発行
				SelectedIndexEvent(sender, e);
			}
		}
		// エラーイベントを発行する
		private void OnErrorEvent( string szErrorMessage ) {
			if ( ErrorEvent != null ) {
				// エラーイベントを発行する
				ErrorEvent( szErrorMessage );
			}
		}

		// ItemHeight=0へ変更する為には、DropDownStyleをDropDownListにしておかないと、選択時にてYサイズが２倍にならない。
		// ［Height = Font.Height + 2］
		// このMeasureItemイベントに応じないとだめ
		private void comboDrive_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e) {
			int nHeight = this.Font.Height + 2;
			// アイコン文のアイテムの高さを16にしている。
			if ( nHeight < 16 ) {
				nHeight = 18;
			}
			// Item height is taken from the control's height, which the Layout handler keeps equal
			// to the combo's height.
			e.ItemHeight = this.Height;
		}


		// 使用中のリソースをすべてクリーンアップします。
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナ生成のコード 
		/// <summary>
		/// OwnerDrawVariable hands all item drawing and sizing to DrawItem and MeasureItem.
		/// DropDownList stops free text entry, so only listed entries can be chosen.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.comboDrive = new System.Windows.Forms.ComboBox();
			this.seltaliaDirectoryControlImage = new nsSELTALIADirectoryControl.SELTALIADirectoryControlImage(this.components);
			this.SuspendLayout();
			// 
			// comboDrive
			// 
			this.comboDrive.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.comboDrive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDrive.FormattingEnabled = true;
			this.comboDrive.Location = new System.Drawing.Point(0, 0);
			this.comboDrive.Margin = new System.Windows.Forms.Padding(2);
			this.comboDrive.Name = "comboDrive";
			this.comboDrive.Size = new System.Drawing.Size(200, 20);
			this.comboDrive.TabIndex = 0;
			this.comboDrive.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboDrive_DrawItem);
			this.comboDrive.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.comboDrive_MeasureItem);
			this.comboDrive.SelectedIndexChanged += new System.EventHandler(this.comboDrive_SelectedIndexChanged);
			// 
			// SELTALIAComboDrive
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.comboDrive);
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "SELTALIAComboDrive";
			this.Size = new System.Drawing.Size(229, 21);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.SELTALIAComboDrive_Layout);
			this.ResumeLayout(false);
		}
		#endregion

	}
}
