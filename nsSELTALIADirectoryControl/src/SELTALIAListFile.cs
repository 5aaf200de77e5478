/*
 * A Windows Forms user control that lists the files of one directory in a ListBox and keeps three
 * parallel arrays (file names, full paths and FileInfo objects) whose index i describes list item
 * i. SetListFiles reads SearchPattern and SearchOption at call time, so they must be set before it
 * is called, and it rebuilds both the list and the arrays. The selection getters read the
 * ListBox's SelectedIndex and look it up in the matching array. Caught exceptions are stored in
 * m_szErrorMessage, and every path except SetFont also raises ErrorEvent. ListBox selection
 * changes are re-raised as SelectedIndexChangedEvent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace nsSELTALIADirectoryControl
{
    public partial class SELTALIAListFile : UserControl
    {
        public delegate void ErrorEventHandler(string szErrorMessage);
        public delegate void SelectedIndexChangedEventHandler(Object sender, EventArgs e);

        /// <summary>
        /// Holds only the message of the most recent failure, because each public operation calls
        /// ClearError before it starts work.
        /// </summary>
        private String m_szErrorMessage = "";

        // エラー発生時の処理
        public event ErrorEventHandler ErrorEvent;

        // 選択文字変更時の処理
        public event SelectedIndexChangedEventHandler SelectedIndexChangedEvent;

        /// <summary>
        /// The three arrays are always replaced together by SetListFiles and share one length; all
        /// three stay null when the directory is null or empty, holds no matching files, or
        /// GetFiles throws.
        /// </summary>
        private String[] m_aszFilename;      // ファイル名だけのリスト
        private String[] m_aszFullPathname;  // フルパス名のリスト
        private FileInfo[] m_afiFileInfo = null;

        /// <summary>
        /// The defaults match every file in the top directory only; changing either value does not
        /// refresh an already filled list.
        /// </summary>
        private String m_szSearchPattern = "*.*";
        private SearchOption m_soSearchOption = SearchOption.TopDirectoryOnly;


        //------------------------------------------------------------------
        // ErrorMessage プロパティ
        public String ErrorMessage
        {
            get
            {
                return m_szErrorMessage;
            }
        }


        //------------------------------------------------------------------
        // Filename プロパティ
        public String[] Filename
        {
            // Returns the internal array itself, which may be null when nothing has been listed.
            get
            {
                return m_aszFilename;
            }
        }


        //------------------------------------------------------------------
        // FullPathname プロパティ
        public String[] FullPathname
        {
            get
            {
                return m_aszFullPathname;
            }
        }


        //------------------------------------------------------------------
        // FileInfo プロパティ
        public FileInfo[] FileInfo
        {
            get
            {
                return m_afiFileInfo;
            }
        }

        
        //------------------------------------------------------------------
        // SelectedFile プロパティ
        public String SelectedFile
        {
            get
            {
                // Returns "" when no item is selected.
                return GetSelecedFile();
            }
        }

        
        //------------------------------------------------------------------
        // SelectedFileFull プロパティ
        public String SelectedFileFull
        {
            get
            {
                return GetSelecedFileFull();
            }
        }

        
        //------------------------------------------------------------------
        // SelectedFileInfo プロパティ
        public FileInfo SelectedFileInfo
        {
            get
            {
                return GetSelecedFileInfo();
            }
        }

        
        //------------------------------------------------------------------
        // SearchPattern プロパティ
        public String SearchPattern
        {
            get
            {
                return m_szSearchPattern;
            }
            set
            {
                m_szSearchPattern = value;
            }
        }


        //------------------------------------------------------------------
        // SearchOption プロパティ
        public SearchOption SearchOption
        {
            get
            {
                return m_soSearchOption;
            }
            set
            {
                m_soSearchOption = value;
            }
        }


        //------------------------------------------------------------------
        // イベント SelectedIndexChanged が発生した。
        private void OnSelectedIndexChangedEvent(Object sender, EventArgs e)
        {
            // The null check lets the control run with no subscribers attached.
            if( SelectedIndexChangedEvent != null )
            {
                SelectedIndexChangedEvent( sender, e );
            }
        }


        //------------------------------------------------------------------
        // エラーメッセージをクリアする
        public void ClearError()
        {
            m_szErrorMessage = "";
        }


        //------------------------------------------------------------------
        // フォントを設定する
        public bool SetFont( Font fFont )
        {
            bool bRet = true;

            try
            {
                ClearError();
                // A null fFont throws here and is caught, so SetFont returns false with the
                // message stored, but it does not raise ErrorEvent.
                this.Font = new Font(fFont , fFont.Style);
                this.listFile.Font = new Font(fFont , fFont.Style);
            }
            catch (Exception ex)
            {
                bRet = false;
                m_szErrorMessage = ex.Message;
            }
                        
            return bRet;
        }


        //------------------------------------------------------------------
        // SELTALIAListFile クラスのコンストラクタ
        public SELTALIAListFile()
        {
            InitializeComponent();
            InitMember();
        }


        //------------------------------------------------------------------
        // メンバーの初期化
        bool InitMember()
        {
            bool bRet = true;
            return bRet;
        }


        //------------------------------------------------------------------
        /// <summary>
        /// 指定したディレクトリのファイルをリストに表示します。
        /// </summary>
        public bool SetListFiles(String szDirectory)
        {
            bool bRet = true;

            try
            {
                ClearError();

                // 指定したフォルダーのファイル一覧をリストに追加する
                this.listFile.Items.Clear();
                // The list and the arrays are reset before the directory is read, so a failed call
                // leaves no entries from the previous directory.
                m_aszFilename = null;
                m_aszFullPathname = null;
                m_afiFileInfo = null;

                // A null or empty directory returns true with an empty list and null arrays.
                if (szDirectory != null)
                {
                    if (szDirectory.Length > 0)
                    {
                        String szFileName;

                        // ファイルを取得する
                        String[] szDirectoryEnty = System.IO.Directory.GetFiles(szDirectory, m_szSearchPattern, m_soSearchOption);

                        int iCnt, iMax;
                        iMax = szDirectoryEnty.Length;
                        // With zero matches the arrays stay null rather than becoming empty
                        // arrays.
                        if (iMax > 0)
                        {
                            m_aszFilename = new String[iMax];
                            m_aszFullPathname = new String[iMax];
                            m_afiFileInfo = new FileInfo[iMax];

                            for (iCnt = 0; iCnt < iMax; iCnt++)
                            {
                                szFileName = szDirectoryEnty[iCnt];

                                m_aszFullPathname[iCnt] = szFileName;

                                FileInfo fiFileInfo = new FileInfo(szFileName);
                                m_afiFileInfo[iCnt] = fiFileInfo;

                                // For example, "C:\data\sub\a.txt" is shown as "a.txt", while
                                // m_aszFullPathname keeps the full path that GetFiles returned.
                                m_aszFilename[iCnt] = System.IO.Path.GetFileName( szFileName );

                                // Items are added in the same order as the arrays are filled,
                                // which keeps the list index and array index aligned.
                                this.listFile.Items.Add(m_aszFilename[iCnt]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                bRet = false;
                m_szErrorMessage = ex.Message;
                OnErrorEvent(m_szErrorMessage);
            }

            return bRet;
        }


        //------------------------------------------------------------------
        /// <summary>
        /// 選択したファイル名を返す。
        /// </summary>
        public String GetSelecedFile()
        {
            String szResult = "";

            // SelectedIndex is -1 when nothing is selected, and the check below then leaves the
            // result as "".
            int iSelectedIndex = listFile.SelectedIndex;
            ClearError();
            try
            {
                if (iSelectedIndex >= 0)
                {
                    // If the lookup throws, the exception is reported through ErrorEvent and "" is
                    // returned.
                    szResult = m_aszFilename[iSelectedIndex];
                }
            }
            catch (Exception ex)
            {
                m_szErrorMessage = ex.Message;
                OnErrorEvent(m_szErrorMessage);
            }

            return szResult;
        }


        //------------------------------------------------------------------
        /// <summary>
        /// 選択したファイルのフルパス名を返す。
        /// </summary>
        public String GetSelecedFileFull()
        {
            String szResult = "";

            int iSelectedIndex = listFile.SelectedIndex;
            ClearError();
            try
            {
                if (iSelectedIndex >= 0)
                {
                    // This works like GetSelecedFile but returns the full path that GetFiles
                    // produced.
                    szResult = m_aszFullPathname[iSelectedIndex];
                }
            }
            catch (Exception ex)
            {
                m_szErrorMessage = ex.Message;
                OnErrorEvent(m_szErrorMessage);
            }

            return szResult;
        }


        //------------------------------------------------------------------
        /// <summary>
        /// 選択したファイルの情報を返す。
        /// </summary>
        public FileInfo GetSelecedFileInfo()
        {
            FileInfo fiResult = null;

            int iSelectedIndex = listFile.SelectedIndex;
            ClearError();
            try
            {
                if (iSelectedIndex >= 0)
                {
                    // This works like GetSelecedFile but returns the FileInfo built during
                    // listing, and null when nothing is selected or the lookup fails.
                    fiResult = m_afiFileInfo[iSelectedIndex];
                }
            }
            catch (Exception ex)
            {
                m_szErrorMessage = ex.Message;
                OnErrorEvent(m_szErrorMessage);
            }

            return fiResult;
        }


        //------------------------------------------------------------------
        // コントロールのレイアウトが更新された
        private void SELTALIAListFile_Layout(object sender, LayoutEventArgs e)
        {
            // The ListBox is stretched to fill the control. Because ListBox.IntegralHeight
            // defaults to true, the list may round its height to whole rows, so the control's
            // height is then set back to the list's actual height. For example, with ItemHeight 12
            // the list can end up shorter than the height requested for it.
            this.listFile.Width = this.Width;
            this.listFile.Height = this.Height;
            this.Height = this.listFile.Height;
        }


        //------------------------------------------------------------------
        // リストの選択されているアイテムのインデックスが変更された
        private void listFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event is re-raised with the user control as sender and EventArgs.Empty, so
            // subscribers never see the inner ListBox.
            OnSelectedIndexChangedEvent(this , EventArgs.Empty);
        }


        //------------------------------------------------------------------
        // 他オブジェクトへイベントメッセージを転送する
        private void OnErrorEvent(String szErrorMessage)
        {
            // Without subscribers the error is still kept in ErrorMessage for callers to read.
            if (ErrorEvent != null)
            {
                ErrorEvent(szErrorMessage);
            }
        }
    }
}
