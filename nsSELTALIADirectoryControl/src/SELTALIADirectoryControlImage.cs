/*
 * Holds one image list of drive and folder icons loaded from the component's resources.
 * ConvertType turns System.IO.DriveType values into TyDriveTypeImage members, whose numeric values
 * serve directly as image indexes.
 */
using System.ComponentModel; 
using System.Windows.Forms; 
using System.Drawing;
using System.IO;
using nsSELTALIAWin32API;

namespace nsSELTALIADirectoryControl {
	// イメージ格納用コンポーネント
	public class SELTALIADirectoryControlImage : System.ComponentModel.Component {

		/// <summary>
		/// Member order must match image list positions 0 to 13 set in InitializeComponent, because
		/// callers cast a member to int to pick its icon.
		/// </summary>
		public enum TyDriveTypeImage {Computer ,
			Floppy35 , // 3.5インチFDD
			Floppy525 , // 5.25インチFDD
			CD ,  // CD-ROM
			HDD ,  // HDD
			NetworkDrive ,  // Network Drive
			Unknown ,  // Unknown
			RAM , // RAM
			Close , // Folder Close
			Open , // Folder Open
			NetworkFolder,
			Stuffed,
			Workgroup,
			NetworkComputer
		}

		// コンポーネント
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList ilistDrive;

		public SELTALIADirectoryControlImage() {
			// Windows.Forms クラス コンポーネント デザイナ サポートに必要です。
			InitializeComponent();
		}

		/// <summary>
		/// Adding itself to the container lets the owner's container dispose it together with the
		/// owner.
		/// </summary>
		public SELTALIADirectoryControlImage(System.ComponentModel.IContainer container) {
			// Windows.Forms クラス コンポーネント デザイナ サポートに必要です。
			container.Add( this);
			InitializeComponent();
		}

		//==============
		//  Properties
		//==============
		public System.Windows.Forms.ImageList ImageListDrive {
			get {
				return this.ilistDrive;
			}
		}

		/// <summary>
		/// Removable drives map to Floppy35 and any unlisted type maps to Unknown; for example,
		/// DriveType.Fixed gives HDD, which is image 4.
		/// </summary>
		public static TyDriveTypeImage ConvertType( DriveType dtData ) {
			TyDriveTypeImage ReturnType = TyDriveTypeImage.Unknown;

			switch ( dtData ) {
				case DriveType.CDRom:
					ReturnType = TyDriveTypeImage.CD;
					break;
				case DriveType.Fixed:
					ReturnType = TyDriveTypeImage.HDD;
					break;
				case DriveType.Network:
					ReturnType = TyDriveTypeImage.NetworkDrive;
					break;
				case DriveType.NoRootDirectory:
					ReturnType = TyDriveTypeImage.Unknown;
					break;
				case DriveType.Ram:
					ReturnType = TyDriveTypeImage.RAM;
					break;
				case DriveType.Removable:
					ReturnType = TyDriveTypeImage.Floppy35;
					break;
				case DriveType.Unknown:
					ReturnType = TyDriveTypeImage.Unknown;
					break;
				default:
					ReturnType = TyDriveTypeImage.Unknown;
					break;
			}
			return ReturnType;
		}


		// 使用中のリソースをすべてクリーンアップします。
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナ生成のコード 
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SELTALIADirectoryControlImage));
			this.ilistDrive = new System.Windows.Forms.ImageList( components);
			// 
			// ilistDrive
			// 
			this.ilistDrive.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilistDrive.ImageStream")));
			this.ilistDrive.TransparentColor = System.Drawing.Color.Transparent;
			this.ilistDrive.Images.SetKeyName(0, "computer16x16x32.ico");
			this.ilistDrive.Images.SetKeyName(1, "3.5_Disk_Drive16x16x32.ico");
			this.ilistDrive.Images.SetKeyName(2, "525_DiskDrive16x16x32.ico");
			this.ilistDrive.Images.SetKeyName(3, "CD_Drive16x16x32.ico");
			this.ilistDrive.Images.SetKeyName(4, "Hard_Drive16x16x32.ico");
			this.ilistDrive.Images.SetKeyName(5, "Network_Drive16x16x32.ico");
			this.ilistDrive.Images.SetKeyName(6, "UnknownDrive16x16x32.ico");
			this.ilistDrive.Images.SetKeyName(7, "ram16x16x32.ico");
			this.ilistDrive.Images.SetKeyName(8, "folder_closed_16x16x32.ico");
			this.ilistDrive.Images.SetKeyName(9, "folder_open16X16x32.ico");
			this.ilistDrive.Images.SetKeyName(10, "Network_Folder16x16x32.ico");
			this.ilistDrive.Images.SetKeyName(11, "Folder_stuffed16X16X32.ico");
			this.ilistDrive.Images.SetKeyName(12, "group16x16x32.ico");
			this.ilistDrive.Images.SetKeyName(13, "Network16x16x32.ico");
		}
		#endregion
	}
}
