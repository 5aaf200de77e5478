/*
 * Shows a folder tree inside a WinForms user control. The tree is rooted either at one directory
 * or at a "マイコンピュータ" node that lists the logical drives. Every drive and folder node keeps its
 * display name in Text and its full path in Tag, and gets a placeholder child so that it shows an
 * expand button. When a node is expanded, treeData_AfterExpand calls SetSubNode, which replaces
 * the node's children with the real subfolders read from its Tag. SetRootDirecotry or SetRoot
 * builds the top of the tree and sets m_szRootDirectory; SetSelectDirectory reads that field to
 * decide how to walk a path down the tree, expanding each level as it goes. Failures are stored in
 * ErrorMessage, and some methods also raise them as ErrorEvent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using nsSELTALIAFile;
using nsSELTALIADirectoryControl;
using nsSELTALIAWin32API;

namespace nsSELTALIADirectoryControl
{
    /// <summary>
    /// SELTALIATreeDirectory Control
    /// 更新 2013/10/26
    /// </summary>
    public partial class SELTALIATreeDirectory : UserControl
    {

        /// <summary>
        /// エラーイベントデリゲート
        /// </summary>
        /// <param name="szErrorMessage">エラーメッセージ</param>
        public delegate void ErrorEventHandler( string szErrorMessage );

        /// <summary>
        /// 選択イベントデリゲート
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void AfterSelectEventHandler( object sender, EventArgs e );

        /// <summary>
        /// 展開イベントデリゲート
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void AfterExpandEventHandler( object sender, EventArgs e );

        /// <summary>
        /// エラーイベント
        /// </summary>
        public event ErrorEventHandler ErrorEvent;

        /// <summary>
        /// 選択イベント
        /// </summary>
        public event AfterSelectEventHandler AfterSelectEvent;

        /// <summary>
        /// 展開イベント
        /// </summary>
        public event AfterExpandEventHandler AfterExpandEvent;

        /// <summary>
        /// Holds the last failure message. ClearError resets it, and most public operations call
        /// ClearError first, so it only reflects the latest call.
        /// </summary>
        private string m_szErrorMessage = "";          // エラーメッセージ

        /// <summary>
        /// An empty value means the tree is in drive-list mode. SetSelectDirectory uses this field
        /// to choose between its rooted branch and its drive branch, and SetSubNode overwrites it
        /// whenever it builds a new top node.
        /// </summary>
        private string m_szRootDirectory = "";      // ルートディレクトリ
        /// <summary>
        /// Read only by InitMember, which runs from the constructors that take arguments.
        /// InitMember selects this directory only when it is non-empty and, in rooted mode, lies
        /// under the root.
        /// </summary>
        private string m_szInitDirectory = "";      // 初期化ディレクトリ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SELTALIATreeDirectory()
        {
            // No tree is built here. The tree stays empty until SetRoot or SetRootDirecotry is
            // called, and SetSelectDirectory fails on an empty tree because it reads
            // treeData.Nodes[0].
            InitializeComponent();
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="szRootDirectory">ルートとするディレクトリ</param>
        public SELTALIATreeDirectory( string szRootDirectory )
        {

            InitializeComponent();

            // The root is passed through CutFilenameEndBackSlash before InitMember reads it.
            // InitMember must come after InitializeComponent, because it fills treeData and sets
            // images from ilistData.
            m_szRootDirectory = SELTALIAFile.CutFilenameEndBackSlash( szRootDirectory );

            InitMember();

        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="szRootDirectory">ルートとするディレクトリ</param>
        /// <param name="szInitDirctory">初期化表示するディレクトリ</param>
        public SELTALIATreeDirectory( string szRootDirectory, string szInitDirctory )
        {

            InitializeComponent();

            m_szRootDirectory = SELTALIAFile.CutFilenameEndBackSlash( szRootDirectory );
            m_szInitDirectory = SELTALIAFile.CutFilenameEndBackSlash( szInitDirctory );

            // The return value of InitMember is dropped. No handler can be attached to ErrorEvent
            // while the constructor is still running, so a failure here is visible only through
            // ErrorMessage.
            InitMember();

        }

        /// <summary>
        /// エラーメッセージプロパティ
        /// </summary>
        public string ErrorMessage
        {
            // Returns the text saved by the last failing call. ClearError and most public methods
            // reset it to an empty string.
            get { return m_szErrorMessage; }
        }

        /// <summary>
        /// ルートディレクトリプロパティ
        /// </summary>
        public string RootDirectory
        {
            get { return m_szRootDirectory; }
            // The setter only stores the value; it does not rebuild the tree. SetSelectDirectory
            // picks its mode from this field, so after changing it, call SetRootDirecotry or
            // SetRoot to bring the tree in line.
            set { m_szRootDirectory = SELTALIAFile.CutFilenameEndBackSlash( value ); }
        }

        /// <summary>
        /// 初期化ディレクトリプロパティ
        /// </summary>
        public string InitDirectory
        {
            get { return m_szInitDirectory; }
            // Setting this after construction does not select anything. Only InitMember reads the
            // field, and only the constructors call InitMember.
            set { m_szInitDirectory = SELTALIAFile.CutFilenameEndBackSlash( value ); }
        }

        /// <summary>
        /// 選択されたディレクトリ
        /// </summary>
        public string SelectedDirectory
        {
            // Returns the Text of the selected node, which is only the last path part. For
            // example, the node for "C:\Data\a\b" gives "b", and a drive node gives a string such
            // as "C:\".
            get { return GetSelecedDirectory(); }
        }
        /// <summary>
        /// 選択されたディレクトリ
        /// </summary>
        public string SelectedDirectoryFull
        {
            // Returns the Tag of the selected node, which holds its full path. The "マイコンピュータ" node
            // never gets a Tag, so this is null while that node is selected, and an empty string
            // when nothing is selected.
            get { return GetSelecedDirectoryFull(); }
        }

        /// <summary>
        /// エラーメッセージ初期化
        /// </summary>
        public void ClearError()
        {
            m_szErrorMessage = "";
        }

        /// <summary>
        /// メンバー初期化
        /// </summary>
        /// <returns></returns>
        private bool InitMember()
        {

            // Returns false only when SetRootDirecotry fails or an exception is caught. The result
            // of SetSelectDirectory does not change it. If neither the root nor the init directory
            // is set, the tree stays empty and the method returns true.
            bool bRetBool = true;

            try
            {

                bool bValue;

                // ルートディレクトリが指定されていたら
                if ( m_szRootDirectory.Length > 0 )
                {

                    // ツリーのセットを行う
                    bValue = SetRootDirecotry( m_szRootDirectory );
                    // SetSubNode catches its own exceptions and does not raise ErrorEvent, so a
                    // failed build shows up here only as a false return and as ErrorMessage.
                    if ( !bValue )
                    {
                        bRetBool = false;
                    }

                    // 指定されているルートディレクトリ内のものであるか
                    if ( m_szInitDirectory.Length > 0 && m_szInitDirectory.StartsWith( m_szRootDirectory ) )
                    {
                        // StartsWith here is the culture-sensitive, case-sensitive overload. For
                        // example, with root "C:\Data", an init directory of "c:\data\x" is not
                        // selected.
                        bValue = SetSelectDirectory( m_szInitDirectory );
                    }

                }
                else
                {
                    // ツリーのセットを行う ( マイコンピュータのツリーから選ぶ )
                    if ( m_szInitDirectory.Length > 0 )
                    {
                        // SetRoot clears m_szRootDirectory and lists the drives. This makes
                        // SetSelectDirectory take its drive branch and match the path's root, such
                        // as "C:\", against a drive node.
                        SetRoot();
                        bValue = SetSelectDirectory( m_szInitDirectory );
                    }
                }

            }
            catch ( Exception ex )
            {

                // エラーメッセージ保存と表示
                m_szErrorMessage = ex.Message;
                bRetBool = false;
                // Raised for exceptions thrown outside SetRootDirecotry and SetSelectDirectory,
                // since both of those catch their own.
                OnErrorEvent( m_szErrorMessage );

            }

            return bRetBool;

        }

        /// <summary>
        /// コントロールに対してのフォント設定
        /// </summary>
        /// <param name="fFont">フォント</param>
        /// <returns>実行結果</returns>
        public bool SetFont( Font fFont )
        {

            // Both the control and the tree get their own new Font objects built from fFont and
            // its style. A failure, such as a null fFont, only sets ErrorMessage and returns
            // false; it does not raise ErrorEvent.
            bool bRetBool = true;

            try
            {

                // フォントのセットを行う
                ClearError();

                // フォームのの設定
                this.Font = new Font( fFont, fFont.Style );
                // TreeView のの設定
                treeData.Font = new Font( fFont, fFont.Style );

            }
            catch ( Exception ex )
            {
                bRetBool = false;
                m_szErrorMessage = ex.Message;
            }

            return bRetBool;

        }

        /// <summary>
        /// ツリー初期化 ( マイコンピュータ )
        /// </summary>
        /// <returns></returns>
        public bool SetRoot()
        {

            // Rebuilds the whole tree as a "マイコンピュータ" node with one child per logical drive. It
            // also switches the control into drive-list mode.
            bool bRetBool = true;

            try
            {

                // ツリーのセットを行う
                ClearError();

                // ルートディレクトリ初期化
                m_szRootDirectory = "";

                // Clearing the root above switches SetSelectDirectory to its drive branch.
                // BeginUpdate is paired with EndUpdate in the finally block, so the tree redraws
                // even after an exception.
                treeData.BeginUpdate();
                treeData.Nodes.Clear();

                // The ImageIndex values set below are indexes into this list, so it is assigned
                // before any node is added.
                treeData.ImageList = ilistData.ImageListDrive;

                // This node becomes Nodes[0], whose children SetSelectDirectory enumerates. It has
                // no Tag, so expanding it makes SetSubNode fail before it touches the drive nodes.
                TreeNode tnCurrent = treeData.Nodes.Add( "マイコンピュータ" );
                tnCurrent.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Computer;
                tnCurrent.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Computer;

                string[] szDrives = System.IO.Directory.GetLogicalDrives();

                TreeNode tnNew;
                System.IO.DriveInfo dirDrive;

                foreach( string szDrive in szDrives )
                {
                    // The Text is the drive string, such as "C:\". SetSelectDirectory compares it,
                    // ignoring case, with Path.GetPathRoot of the target path.
                    tnNew = tnCurrent.Nodes.Add( szDrive );

                    dirDrive = new System.IO.DriveInfo( szDrive );

                    // ConvertType turns the drive's DriveType into the icon index. The same index
                    // is used for both the normal and the selected image.
                    tnNew.ImageIndex = (int)SELTALIADirectoryControlImage.ConvertType( dirDrive.DriveType );
                    tnNew.SelectedImageIndex = (int)SELTALIADirectoryControlImage.ConvertType( dirDrive.DriveType );
                    tnNew.Tag = szDrive;
                    // This placeholder only makes the expand button appear. When the drive is
                    // expanded, SetSubNode clears it and adds the real folders from the Tag.
                    tnNew.Nodes.Add( "読み込み中..." );

                }

            }
            catch ( Exception objException )
            {

                // エラーメッセージ保存と表示
                m_szErrorMessage = objException.Message;
                bRetBool = false;
                OnErrorEvent( m_szErrorMessage );
            
            }
            finally
            {
                
                // 表示を有効にする
                treeData.EndUpdate();

            }

            // Returns false only when an exception was caught. In that case the nodes added so far
            // stay in the tree.
            return bRetBool;

        }

        /// <summary>
        /// ツリー初期化 ( szFullPath パス )
        /// </summary>
        /// <param name="szFullPath">ドライブ名</param>
        /// <returns>執行結果</returns>
        public bool SetRootDirecotry( string szFullPath )
        {

            // Passing a null node makes SetSubNode build a new top node from szFullPath and update
            // m_szRootDirectory. Failures are reported only through this return value and
            // ErrorMessage.
            bool bRetBool = SetSubNode( treeData, null, szFullPath );

            return bRetBool;

        }

        /// <summary>
        /// ツリー指定ドライブ初期化
        /// </summary>
        /// <param name="szFullPath"></param>
        /// <returns>チェック有無</returns>
        public bool SetSelectDirectory( string szFullPath )
        {

            // Returns true whenever no exception occurs, including when the path is empty, lies
            // outside the root, or is only partly found. In a partial match, the deepest node that
            // matched is selected. It returns false, and raises ErrorEvent, when an exception such
            // as a missing Nodes[0] on an empty tree occurs.
            bool bRetBool = true;

            int iBack;
            bool bBack;
            int iValue;
            string szRootDrive;
            string szBuilder;
            string szOne;
            string szValue;

            // tnTemp follows the deepest node matched so far. tnNode receives the node that
            // matches the last path part.
            TreeNode tnNode = null;
            TreeNode tnTemp = null;

            try
            {

                if ( szFullPath.Length > 0 )
                {

                    // ドライブ文字取得
                    szRootDrive = System.IO.Path.GetPathRoot( szFullPath );

                    ClearError();

                    // In rooted mode the walk starts at the single root node. Otherwise it starts
                    // at the drive node under "マイコンピュータ" whose text equals the path's root.
                    if ( m_szRootDirectory.Length > 0 )
                    {

                        // ルートディレクトリで始まるパスのみ ( 以下の Substring は先頭一致が前提 )
                        if ( szFullPath.StartsWith( m_szRootDirectory ) )
                        {

                            // 登録用ネームの取得
                            tnTemp = treeData.Nodes[0];
                            // treeData.Nodes[0] above is the root node built by SetSubNode. The
                            // separator handling below strips the root prefix, so the rest of the
                            // path can be split into folder names.
                            szRootDrive = m_szRootDirectory;
                            szRootDrive = nsSELTALIAFile.SELTALIAFile.CutFilenameEndBackSlash( szRootDrive );
                            // Normalises to exactly one trailing separator, so the remainder
                            // starts at the first folder name. For root "C:\Data" and path
                            // "C:\Data\a\b", the remainder is "a\b"; a root "/" keeps its one.
                            if ( !szRootDrive.EndsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) )
                            {
                                szRootDrive += System.IO.Path.DirectorySeparatorChar;
                            }
                            szBuilder = szRootDrive;

                            // 対象の展開
                            tnTemp.Expand();

                            // 対象を削除する ( ルートそのものなら残りはなし )
                            szValue = ( szFullPath.Length > szRootDrive.Length ) ? szFullPath.Substring( szRootDrive.Length, szFullPath.Length - szRootDrive.Length ) : "";

                            // Each pass takes the part before the next separator and descends one
                            // level. For example, the remainder "a\b\c" consumes "a", then "b",
                            // then breaks with "c" left for the final match below.
                            while ( true )
                            {

                                // 次に当たるディレクトリ文字を検索する
                                iValue = szValue.IndexOf( System.IO.Path.DirectorySeparatorChar );

                                if ( iValue < 0 )
                                {
                                    break;
                                }

                                szOne = szValue.Substring( 0, iValue );
                                // Drops the part just taken and its separator. For example,
                                // "a\b\c" becomes "b\c".
                                szValue = szValue.Substring( iValue + 1, szValue.Length - ( iValue + 1 ) );

                                // 子ノードがあるのか
                                if ( tnTemp.Nodes.Count > 0 )
                                {

                                    // リストで存在するのか
                                    bBack = false;
                                    // Matching ignores case by comparing ToUpper forms. Expanding
                                    // a collapsed node raises AfterExpand, whose handler reloads
                                    // that node's children from disk, so the next part is matched
                                    // against real folder names rather than the placeholder.
                                    foreach ( TreeNode tnOne in tnTemp.Nodes )
                                    {

                                        // 大文字判断で同じなら
                                        if ( tnOne.Text.ToUpper() == szOne.ToUpper() )
                                        {

                                            // 対象の展開
                                            tnOne.Expand();
                                            tnTemp = tnOne;
                                            bBack = true;
                                            break;

                                        }

                                    }

                                    // なかったら
                                    if ( !bBack )
                                    {

                                        // ここにルートがある
                                        tnTemp.Expand();
                                        // A folder that is not in the tree is not treated as an
                                        // error. The deepest matched node is selected and made
                                        // visible, and the method returns true.
                                        treeData.SelectedNode = tnTemp;
                                        tnTemp.EnsureVisible();
                                        return bRetBool;

                                    }
                                    else
                                    {

                                        szBuilder = szBuilder + "\\" + szOne;

                                    }

                                    // 展開されていない場合
                                }
                                else
                                {

                                    // The node has no children at all, so it is filled on the spot
                                    // from its own folder ( its Tag ).
                                    iBack = SearchDirectoryTreeOne( tnTemp );

                                    // When SearchDirectoryTreeOne returns 0 (no subfolders, or a
                                    // read failure), tnTemp stays put while the part is consumed.
                                    // Later parts are then tested against the same childless node,
                                    // and the walk ends by selecting it.
                                    if ( iBack > 0 )
                                    {

                                        // リストで存在するのか
                                        bBack = false;
                                        foreach ( TreeNode tnOne in tnTemp.Nodes )
                                        {

                                            // 大文字判断で同じなら
                                            if ( tnOne.Text.ToUpper() == szOne.ToUpper() )
                                            {

                                                // 対象の展開
                                                tnOne.Expand();
                                                tnTemp = tnOne;
                                                bBack = true;
                                                break;

                                            }
                                        }

                                        // なかったら
                                        if ( !bBack )
                                        {

                                            // ここにルートがある
                                            tnTemp.Expand();
                                            treeData.SelectedNode = tnTemp;
                                            tnTemp.EnsureVisible();
                                            return bRetBool;

                                        }
                                        else
                                        {

                                            szBuilder = szBuilder + "\\" + szOne;

                                        }

                                    }

                                }

                            }

                            // 最後の文字列
                            szOne = szValue;

                            // リストで存在するのか
                            bBack = false;
                            // The last part is empty when the path equals the root or ends with a
                            // separator. Then no child matches, and tnTemp itself is selected.
                            foreach ( TreeNode tnOne in tnTemp.Nodes )
                            {

                                // 大文字判断で同じなら
                                if ( tnOne.Text.ToUpper() == szOne.ToUpper() )
                                {
                                    tnNode = tnOne;

                                    // 対象の展開
                                    tnOne.Expand();
                                    bBack = true;
                                    break;

                                }

                            }

                            // なかったら
                            if ( !bBack )
                            {

                                // ここにルートがある
                                tnTemp.Expand();
                                treeData.SelectedNode = tnTemp;
                                tnTemp.EnsureVisible();

                            }
                            else
                            {

                                // ここにルートがある
                                treeData.SelectedNode = tnNode;
                                // The matched last node was expanded above and is now selected.
                                // EnsureVisible scrolls the tree and expands its parents so the
                                // node is on screen.
                                tnNode.EnsureVisible();

                            }

                        }

                    }
                    else
                    {

                        // Drive-list branch. szRootDrive comes from Path.GetPathRoot. For example,
                        // "D:\Work\x" gives "D:\", which must equal a drive node's Text, ignoring
                        // case.
                        foreach ( TreeNode tnOne in ( this.treeData.Nodes[0].Nodes ) )
                        {

                            tnTemp = tnOne;

                            // 存在したら
                            if ( szRootDrive.ToUpper() == tnTemp.Text.ToUpper() )
                            {

                                // OS表記の決定
                                szBuilder = szRootDrive.Substring( 0, szRootDrive.Length - 1 );

                                // 対象の展開
                                tnTemp.Expand();

                                // 対象を削除する
                                szValue = szFullPath.Substring( szRootDrive.Length, szFullPath.Length - szRootDrive.Length );

                                // 途中で見つからなかった場合は次のドライブへ
                                bool bSkip = false;

                                while ( true )
                                {

                                    // 次に当たるディレクトリ文字を検索する
                                    iValue = szValue.IndexOf( System.IO.Path.DirectorySeparatorChar );

                                    // Unlike the rooted branch, a separator at position 0 also
                                    // ends the walk. For example, a remainder of "\a" breaks at
                                    // once, the whole "\a" is matched as the last name, and the
                                    // drive node is selected.
                                    if ( iValue <= 0 )
                                    {
                                        break;
                                    }

                                    szOne = szValue.Substring( 0, iValue );
                                    szValue = szValue.Substring( iValue + 1, szValue.Length - ( iValue + 1 ) );

                                    // 子ノードがあるのか
                                    if ( tnTemp.Nodes.Count > 0 )
                                    {

                                        // リストで存在するのか
                                        bBack = false;
                                        foreach ( TreeNode tnOne2 in tnTemp.Nodes )
                                        {

                                            // 大文字判断で同じなら
                                            if ( tnOne2.Text.ToUpper() == szOne.ToUpper() )
                                            {

                                                // 対象の展開
                                                tnOne2.Expand();
                                                tnTemp = tnOne2;
                                                bBack = true;
                                                break;

                                            }

                                        }

                                        // なかったら
                                        if ( !bBack )
                                        {

                                            // ここにルートがある
                                            tnTemp.Expand();
                                            treeData.SelectedNode = tnTemp;
                                            tnTemp.EnsureVisible();
                                            // bSkip skips the final match below, because the
                                            // deepest matched node has already been selected.
                                            bSkip = true;
                                            break;

                                        }
                                        else
                                        {

                                            szBuilder = szBuilder + "\\" + szOne;

                                        }

                                        // 展開されていない場合
                                    }
                                    else
                                    {

                                        // This is the same on-the-spot fill as in the rooted
                                        // branch: the node's folders are read from its Tag before
                                        // the part is matched.
                                        iBack = SearchDirectoryTreeOne( tnTemp );

                                        if ( iBack > 0 )
                                        {

                                            // リストで存在するのか
                                            bBack = false;
                                            foreach ( TreeNode tnOne2 in tnTemp.Nodes )
                                            {

                                                // 大文字判断で同じなら
                                                if ( tnOne2.Text.ToUpper() == szOne.ToUpper() )
                                                {

                                                    // 対象の展開
                                                    tnOne2.Expand();
                                                    tnTemp = tnOne2;
                                                    bBack = true;
                                                    break;

                                                }
                                            }

                                            // なかったら
                                            if ( !bBack )
                                            {

                                                // ここにルートがある
                                                tnTemp.Expand();
                                                treeData.SelectedNode = tnTemp;
                                                tnTemp.EnsureVisible();
                                                bSkip = true;
                                                break;

                                            }
                                            else
                                            {

                                                szBuilder = szBuilder + "\\" + szOne;

                                            }

                                        }

                                    }

                                }

                                if ( bSkip )
                                {
                                    // Moves on to the next drive node. Its Text would have to
                                    // equal the same path root to be walked again.
                                    continue;
                                }

                                // 最後の文字列
                                szOne = szValue;

                                // リストで存在するのか
                                bBack = false;
                                // Matches the last path part among the children of the deepest
                                // node, ignoring case, as in the rooted branch.
                                foreach ( TreeNode tnOne2 in tnTemp.Nodes )
                                {

                                    // 大文字判断で同じなら
                                    if ( tnOne2.Text.ToUpper() == szOne.ToUpper() )
                                    {
                                        tnNode = tnOne2;

                                        // 対象の展開
                                        tnOne2.Expand();
                                        bBack = true;
                                        break;

                                    }

                                }

                                // なかったら
                                if ( !bBack )
                                {

                                    // ここにルートがある
                                    tnTemp.Expand();
                                    treeData.SelectedNode = tnTemp;
                                    tnTemp.EnsureVisible();

                                }
                                else
                                {

                                    // ここにルートがある
                                    treeData.SelectedNode = tnNode;
                                    // If no drive node's Text matches the path's root, this point
                                    // is never reached and nothing is selected, yet the method
                                    // still returns true.
                                    tnNode.EnsureVisible();

                                }

                            }

                        }

                    }

                }

            }
            catch ( Exception ex )
            {

                // エラーメッセージ保存と表示
                m_szErrorMessage = ex.Message;
                bRetBool = false;
                // Unlike SetSubNode, this method raises ErrorEvent as well as storing the message.
                OnErrorEvent( m_szErrorMessage );

            }

            return bRetBool;

        }

        /// <summary>
        /// ツリー1階層の取得
        /// </summary>
        /// <param name="tnRoot">ルート</param>
        /// <returns></returns>
        private int SearchDirectoryTreeOne( TreeNode tnRoot )
        {

            // 戻り値
            int iBackValue = 0;

            // The Tag holds the full folder path of the node. It is null for the "マイコンピュータ" node
            // and for placeholders, and then the Length check below throws inside the try and ends
            // with 0.
            string szDirectory = ( string )tnRoot.Tag;

            try
            {

                ClearError();

                // BeginUpdate is paired with EndUpdate in the finally block, so a failed read
                // still lets the tree redraw.
                tnRoot.TreeView.BeginUpdate();

                if ( szDirectory.Length > 0 )
                {
                    // The old children are removed before GetDirectories runs. If the read then
                    // throws, the node is left with no children.
                    tnRoot.Nodes.Clear();

                    string szOne;
                    string[] szDirectories = System.IO.Directory.GetDirectories( szDirectory );

                    TreeNode tnNew;

                    foreach ( string sdir in szDirectories )
                    {

                        // GetFileName gives the last part of the path, for example "C:\Data\a"
                        // becomes "a". That part becomes the Text, while the full path goes into
                        // the Tag.
                        szOne = System.IO.Path.GetFileName( sdir );
                        tnNew = tnRoot.Nodes.Add( szOne );
                        tnNew.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Close;
                        tnNew.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Open;
                        tnNew.Tag = sdir;
                        tnNew.Nodes.Add( "読み込み中..." );

                    }

                    // Returns the number of subfolders, which equals the number of real children
                    // added. Callers treat 0 as nothing to match.
                    iBackValue = szDirectories.Length;

                }

            }
            catch ( Exception ex )
            {

                // エラーメッセージ保存と表示
                m_szErrorMessage = ex.Message;
                iBackValue = 0;
                OnErrorEvent( m_szErrorMessage );

            }
            finally
            {
                tnRoot.TreeView.EndUpdate();
            }

            // The number of subfolders found; 0 on failure.
            return iBackValue;

        }

        /// <summary>
        /// 選択ノード列の取得
        /// </summary>
        /// <returns></returns>
        public string GetSelecedDirectory()
        {

            string szBack = "";

            TreeNode tnNode = treeData.SelectedNode;

            ClearError();

            if ( tnNode != null )
            {
                // Returns the Text of the selected node; the full path is available through
                // GetSelecedDirectoryFull.
                szBack = tnNode.Text;
            }

            return szBack;

        }

        /// <summary>
        /// 選択ノード列の取得
        /// </summary>
        /// <returns></returns>
        public string GetSelecedDirectoryFull()
        {

            string szBack = "";

            TreeNode tnNode = treeData.SelectedNode;

            ClearError();

            if ( tnNode != null )
            {
                // The cast yields null for a node without a Tag, such as the "マイコンピュータ" node.
                szBack = ( string )tnNode.Tag;
            }

            return szBack;

        }

        /// <summary>
        /// ツリーの子ノード設定 ( szRoot の配下 )
        /// tnCurrent がない場合は szRoot の配下ドライブ検索
        /// </summary>
        /// <param name="tvData"></param>
        /// <param name="tnCurrent"></param>
        /// <param name="szRoot"></param>
        /// <returns>実行結果</returns>
        private bool SetSubNode( TreeView tvData, TreeNode tnCurrent, string szRoot )
        {

            // With tnCurrent null, this builds a new single top node from szRoot. Otherwise it
            // reloads tnCurrent's children from its own Tag and ignores szRoot. Each mode handles
            // three cases: a local path, "\\server\share" (a folder listing), and "\\server" (a
            // share listing through GetNetShareName). Errors only set ErrorMessage and the return
            // value.
            bool bRetBool = true;

            bool bRetValue;
            string szDirectory;
            TreeNode tnNew;

            string[] arrDirectorys;
            TreeNode tnChild;

            string[] arrDirectorysEx;
            TreeNode tnChildEx;

            string[] arrSlashs;

            string[] arrDirectorysNetwork = null;
            TreeNode tnChildNetwork;

            string[] arrDirectorysNetworkEx = null;
            TreeNode tnChildNetworkEx;

            try
            {

                ClearError();

                // Paired with EndUpdate in the finally block. Calls that arrive through Expand in
                // SetSelectDirectory redraw once this call ends.
                tvData.BeginUpdate();

                // 現在位置が指定されてない場合
                if ( tnCurrent == null )
                {
                    // ローカルパスで来た場合
                    if ( !szRoot.StartsWith( @"\\" ) )
                    {

                        // The trailing backslash is trimmed first, so a drive root such as "C:\"
                        // arrives here as "C:".
                        szRoot = nsSELTALIAFile.SELTALIAFile.CutFilenameEndBackSlash( szRoot );

                        // C の形式の時は \ を後に付け加えるする
                        if ( szRoot.Substring( szRoot.Length - 1 ) == ":" )
                        {
                            // "C:" becomes "C:\". On Windows, a bare drive like "C:" means the
                            // current directory of that drive, not its root.
                            szRoot = szRoot + @"\";
                        }

                        if ( szRoot.Length > 0 )
                        {

                            // The normalised path becomes the root, so SetSelectDirectory takes
                            // its rooted branch and strips this prefix.
                            m_szRootDirectory = szRoot;

                            tvData.ImageList = ilistData.ImageListDrive;
                            tvData.Nodes.Clear();

                            // This top node is Nodes[0], which SetSelectDirectory starts from. Its
                            // Text and Tag are both the root path.
                            tnNew = tvData.Nodes.Add( szRoot );
                            tnNew.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Close;
                            tnNew.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Open;
                            tnNew.Tag = szRoot;

                            // 初期位置
                            arrDirectorys = System.IO.Directory.GetDirectories( szRoot );

                            if ( arrDirectorys.Length > 0 )
                            {
                                foreach ( string szSaveDirectory in arrDirectorys )
                                {

                                    szDirectory = System.IO.Path.GetFileName( szSaveDirectory );

                                    tnChild = tnNew.Nodes.Add( szDirectory );
                                    tnChild.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Close;
                                    tnChild.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Open;
                                    tnChild.Tag = szSaveDirectory;

                                    // The placeholder gives each folder an expand button. It is
                                    // replaced when that folder is expanded.
                                    tnChild.Nodes.Add( "読み込み中..." );

                                }
                            }

                        }
                        else
                        {

                            m_szErrorMessage = "ルートディレクトリが設定されていません";
                            bRetBool = false;

                        }

                        // "\\server\share\" この形式で来た場合
                    }
                    else if ( szRoot.IndexOf( @"\", 2 ) > 0 )
                    {

                        // This branch handles "\\server\share". IndexOf starts at 2 to skip the
                        // leading pair, so for example "\\srv\docs" finds a separator at 5 and
                        // comes here.
                        szRoot = nsSELTALIAFile.SELTALIAFile.CutFilenameEndBackSlash( szRoot );

                        // C の形式の時は \ を後に付け加えるする
                        if ( szRoot.Substring( szRoot.Length - 1 ) == ":" )
                        {
                            szRoot = szRoot + @"\";
                        }

                        if ( szRoot.Length > 0 )
                        {

                            m_szRootDirectory = szRoot;

                            tvData.ImageList = ilistData.ImageListDrive;
                            tvData.Nodes.Clear();

                            tnNew = tvData.Nodes.Add( szRoot );
                            tnNew.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Close;
                            tnNew.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Open;
                            tnNew.Tag = szRoot;

                            // 初期位置
                            arrDirectorys = System.IO.Directory.GetDirectories( szRoot );

                            if ( arrDirectorys.Length > 0 )
                            {
                                foreach ( string szSaveDirectory in arrDirectorys )
                                {

                                    szDirectory = System.IO.Path.GetFileName( szSaveDirectory );

                                    tnChild = tnNew.Nodes.Add( szDirectory );
                                    tnChild.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Close;
                                    tnChild.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Open;
                                    tnChild.Tag = szSaveDirectory;

                                    tnChild.Nodes.Add( "読み込み中..." );

                                }
                            }

                        }
                        else
                        {

                            m_szErrorMessage = "ルートディレクトリが設定されていません";
                            bRetBool = false;

                        }

                        // ネットワークディレクトリ
                    }
                    else
                    {

                        // Server-only root such as "\\srv". Its children are shares rather than
                        // folders, so they are read through GetNetShareName instead of
                        // GetDirectories.
                        tvData.ImageList = ilistData.ImageListDrive;
                        tvData.Nodes.Clear();

                        tnNew = tvData.Nodes.Add( szRoot );
                        tnNew.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkComputer;
                        tnNew.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkComputer;
                        tnNew.Tag = szRoot;
                        m_szRootDirectory = szRoot;

                        // 前後の \ を取り除いたサーバー名
                        arrSlashs = szRoot.Trim( new char[] { '\\' } ).Split( new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries );

                        // Trimming and splitting "\\srv" gives ["srv"], and the last element is
                        // passed on as the server name.
                        if ( arrSlashs.Length > 0 )
                        {

                            // 初期位置
                            bRetValue = SELTALIAWin32API.GetNetShareName( arrSlashs[arrSlashs.Length - 1], false, ref arrDirectorysNetwork );
                            // Children are added only when the share lookup reports success and
                            // returns at least one name. Otherwise the server node stays without
                            // children.
                            if ( bRetValue && arrDirectorysNetwork.Length > 0 )
                            {
                                foreach ( string szSaveDirectory in arrDirectorysNetwork )
                                {

                                    tnChildNetwork = tnNew.Nodes.Add( szSaveDirectory );
                                    tnChildNetwork.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkFolder;
                                    tnChildNetwork.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkFolder;
                                    // Builds each share's path, for example "\\srv" + "\" + "docs"
                                    // = "\\srv\docs". On a later expand, that Tag takes the
                                    // "\\server\share" branch and lists its folders.
                                    tnChildNetwork.Tag = szRoot + @"\" + szSaveDirectory;

                                    tnChildNetwork.Nodes.Add( "読み込み中..." );

                                }
                            }
                        }

                    }
                    // 現在位置が指定されてる場合
                }
                else
                {

                    // On expand, the path comes from the node's Tag. For the "マイコンピュータ" node the
                    // Tag is null, so StartsWith throws, and its drive children are kept because
                    // Clear is never reached.
                    szRoot = ( string )tnCurrent.Tag;

                    // ローカルパスで来た場合
                    if ( !szRoot.StartsWith( @"\\" ) )
                    {

                        szRoot = nsSELTALIAFile.SELTALIAFile.CutFilenameEndBackSlash( szRoot );

                        // C の形式の時は \ を後に付け加えるする
                        if ( szRoot.Substring( szRoot.Length - 1 ) == ":" )
                        {
                            szRoot = szRoot + @"\";
                        }

                        if ( szRoot.Length > 0 )
                        {

                            tnNew = tnCurrent;
                            // Clearing removes the placeholder and any subtree loaded before.
                            // Every expand re-reads the folder, so deeper levels that were open
                            // are closed again.
                            tnNew.Nodes.Clear();

                            // 初期位置
                            arrDirectorysEx = System.IO.Directory.GetDirectories( szRoot );

                            if ( arrDirectorysEx.Length > 0 )
                            {

                                foreach ( string szOriginal in arrDirectorysEx )
                                {

                                    szDirectory = System.IO.Path.GetFileName( szOriginal );

                                    tnChildEx = tnNew.Nodes.Add( szDirectory );
                                    tnChildEx.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Close;
                                    tnChildEx.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Open;
                                    tnChildEx.Tag = szOriginal;

                                    tnChildEx.Nodes.Add( "読み込み中..." );

                                }
                            }

                        }
                        else
                        {

                            m_szErrorMessage = "ルートディレクトリが設定されていません";
                            bRetBool = false;

                        }

                        // "\\server\share\" この形式で来た場合
                    }
                    else if ( szRoot.IndexOf( @"\", 2 ) > 0 )
                    {

                        // Same share-path handling as in the top-node case, but the folders are
                        // added under the expanded node.
                        szRoot = nsSELTALIAFile.SELTALIAFile.CutFilenameEndBackSlash( szRoot );

                        // C の形式の時は \ を後に付け加えるする
                        if ( szRoot.Substring( szRoot.Length - 1 ) == ":" )
                        {
                            szRoot = szRoot + @"\";
                        }

                        if ( szRoot.Length > 0 )
                        {

                            tnNew = tnCurrent;
                            // The expanded node's old children are replaced by the folders read
                            // below.
                            tnNew.Nodes.Clear();

                            // 初期位置
                            arrDirectorysEx = System.IO.Directory.GetDirectories( szRoot );

                            if ( arrDirectorysEx.Length > 0 )
                            {
                                foreach ( string szOriginal in arrDirectorysEx )
                                {

                                    szDirectory = System.IO.Path.GetFileName( szOriginal );

                                    tnChildEx = tnNew.Nodes.Add( szDirectory );
                                    tnChildEx.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Close;
                                    tnChildEx.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.Open;
                                    tnChildEx.Tag = szOriginal;

                                    tnChildEx.Nodes.Add( "読み込み中..." );

                                }
                            }

                        }
                        else
                        {

                            m_szErrorMessage = "ルートディレクトリが設定されていません";
                            bRetBool = false;

                        }

                        // ネットワークディレクトリ
                    }
                    else
                    {

                        tnNew = tnCurrent;
                        // Expanding a server node replaces its share list with a fresh one from
                        // GetNetShareName.
                        tnNew.Nodes.Clear();

                        // 前後の \ を取り除いたサーバー名
                        arrSlashs = szRoot.Trim( new char[] { '\\' } ).Split( new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries );

                        if ( arrSlashs.Length > 0 )
                        {

                            // 初期位置
                            bRetValue = SELTALIAWin32API.GetNetShareName( arrSlashs[arrSlashs.Length - 1], false, ref arrDirectorysNetworkEx );
                            if ( bRetValue && arrDirectorysNetworkEx.Length > 0 )
                            {
                                foreach ( string szSaveDirectory in arrDirectorysNetworkEx )
                                {

                                    tnChildNetworkEx = tnNew.Nodes.Add( szSaveDirectory );
                                    tnChildNetworkEx.ImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkFolder;
                                    tnChildNetworkEx.SelectedImageIndex = (int)SELTALIADirectoryControlImage.TyDriveTypeImage.NetworkFolder;
                                    // Builds the share path the same way as in the top-node case,
                                    // so a later expand of this share lists its folders.
                                    tnChildNetworkEx.Tag = szRoot + @"\" + szSaveDirectory;

                                    tnChildNetworkEx.Nodes.Add( "読み込み中..." );

                                }
                            }
                        }

                    }

                }

            }
            catch ( Exception ex )
            {

                // エラーメッセージ保存と表示
                m_szErrorMessage = ex.Message;
                // No ErrorEvent is raised here. Callers see the failure only through the return
                // value and ErrorMessage, and AfterExpand ignores both.
                bRetBool = false;

            }
            finally
            {

                // 表示を有効にする
                tvData.EndUpdate();

            }

            return bRetBool;

        }


        /// <summary>
        /// コントロールのサイズ変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SELTALIATreeDirectory_Layout( object sender, LayoutEventArgs e )
        {

            // The tree is kept the same size as the control. Its Location stays at (0, 0), as set
            // by the designer.
            treeData.Width = this.Width;
            treeData.Height = this.Height;
            this.Height = treeData.Height;

        }

        /// <summary>
        /// ノードが選択された場合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeData_AfterSelect( object sender, TreeViewEventArgs e )
        {
            // The TreeViewEventArgs is not passed on. Subscribers read SelectedDirectory or
            // SelectedDirectoryFull to learn which node was chosen.
            OnAfterSelectEvent( this, EventArgs.Empty );
        }

        /// <summary>
        /// ノード展開後に処理を行う
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeData_AfterExpand( object sender, TreeViewEventArgs e )
        {
            // The node is refilled before AfterExpandEvent is raised, so subscribers already see
            // its real children.
            SetSubNode( ( TreeView )sender, e.Node, "" );
            OnAfterExpandEvent( this, EventArgs.Empty );
        }

        /// <summary>
        /// エラーイベント発生
        /// </summary>
        /// <param name="szErrorMessage">エラーメッセージ</param>
        private void OnErrorEvent( string szErrorMessage )
        {
            // Handlers are called only when at least one is attached.
            if ( ErrorEvent != null )
            {
                ErrorEvent( szErrorMessage );
            }
        }

        /// <summary>
        /// 選択イベント発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAfterSelectEvent( object sender, EventArgs e )
        {
            if ( AfterSelectEvent != null )
            {
                AfterSelectEvent( sender, e );
            }
        }

        /// <summary>
        /// 展開イベント発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAfterExpandEvent( object sender, EventArgs e )
        {
            if ( AfterExpandEvent != null )
            {
                AfterExpandEvent( sender, e );
            }
        }

    }

}
