namespace nsSELTALIAFile {
	// ファイル名操作
	public class SELTALIAFile {

		// 末尾の \ を取り除く ( "C:\Data\" → "C:\Data", "C:\" → "C:" )
		public static string CutFilenameEndBackSlash( string szFilename ) {
			if ( szFilename == null ) {
				return "";
			}
			return szFilename.TrimEnd( '\\' );
		}

		// 集計しないディレクトリ名 ( "." と ".." ) か
		public static bool CheckIgnoreName( string szName ) {
			return ( szName == "." || szName == ".." );
		}
	}
}
