/*
 * Scans a directory on the UI thread and fills the result grid with one row for the directory's
 * own files and one row per subdirectory. Each row holds the byte size, the share of drive
 * capacity, the share of all scanned bytes, and the directory and file counts. The two-argument
 * GetDirectoryInfo starts a top-level call that clears the grid and totals, reads the drive size
 * and scans each subdirectory through a nested call with its own counter. A second pass then fills
 * the percent columns from the saved per-row sizes. Long loops pump messages so Stop can set
 * m_blAllStop, which every loop and recursion level polls.
 */
using System;

namespace VSizeDir
{
    public partial class frmMain
    {
        /// <summary>
        /// The shared stop flag. Stop sets it, and so do a failed row insert, a failed nested scan
        /// or any caught exception. Only the start of a top-level scan clears it.
        /// </summary>
        private bool m_blAllStop = false;

        /// <summary>
        /// With blRun true it disables End, Check, the path box, the drive combo, the tree and the
        /// file list, and enables Stop; false reverses each setting.
        /// </summary>
        public void EnabledMain(bool blRun)
        {
            btnEnd.Enabled = !blRun;
            btnCheck.Enabled = !blRun;
            btnStop.Enabled = blRun;

            txtDir.Enabled = !blRun;
            comboDrive.Enabled = !blRun;
            treeDirectory.Enabled = !blRun;
            listFile.Enabled = !blRun;
        }

        #region ■表示系

        /// <summary>
        /// A negative iIndex appends a new row with the name in column 0 and blanks elsewhere, and
        /// returns that row's index. Otherwise it overwrites column 0 of the given row. It returns
        /// -1 when the grid throws, which callers treat as a reason to stop.
        /// </summary>
        public int AddGridDataName(int iIndex, string szName)
        {
            int returnIndex = -1;
            try
            {
                if (iIndex < 0)
                {
                    C1.Win.C1FlexGrid.Row row = gridResult.AddItem(new object[] { szName, "", "", "", "", "" });
                    returnIndex = row.Index;
                }
                else
                {
                    gridResult.SetData(iIndex, 0, szName);
                    returnIndex = iIndex;
                }
            }
            catch (Exception err)
            {
                DispMessage("エラー：" + err.Message);
            }

            return returnIndex;
        }

        /// <summary>
        /// Writes column 1 (size). A negative iIndex appends a row that has only this value and
        /// zeros elsewhere. The result is true on every path, so a grid error shows only as a
        /// message box.
        /// </summary>
        public bool AddGridDataSize(int iIndex, long lSize)
        {
            bool blReturn = true;
            try
            {
                if (iIndex < 0)
                {
                    gridResult.AddItem(new object[] { "", lSize, 0.0, 0.0, 0, 0 });
                }
                else
                {
                    gridResult.SetData(iIndex, 1, lSize);
                }
            }
            catch(Exception err)
            {
                DispMessage("エラー：" + err.Message);
            }

            return blReturn;
        }

        /// <summary>
        /// Writes column 2, the share of drive capacity. The index handling matches
        /// AddGridDataSize.
        /// </summary>
        public bool AddGridDataTotalPercent(int iIndex, double dTotalPercent)
        {
            bool blReturn = true;
            try
            {
                if (iIndex < 0)
                {
                    gridResult.AddItem(new object[] { "", 0, dTotalPercent, 0.0, 0, 0 });
                }
                else
                {
                    gridResult.SetData(iIndex, 2, dTotalPercent);
                }
            }
            catch (Exception err)
            {
                DispMessage("エラー：" + err.Message);
            }

            return blReturn;
        }

        /// <summary>
        /// Writes column 3, the share of all bytes counted in the scan.
        /// </summary>
        public bool AddGridDataUsedPercent(int iIndex, double dUsedPercent)
        {
            bool blReturn = true;
            try
            {
                if (iIndex < 0)
                {
                    gridResult.AddItem(new object[] { "", 0, 0.0, dUsedPercent, 0, 0 });
                }
                else
                {
                    gridResult.SetData(iIndex, 3, dUsedPercent);
                }
            }
            catch (Exception err)
            {
                DispMessage("エラー：" + err.Message);
            }

            return blReturn;
        }

        /// <summary>
        /// Writes column 4, the directory count.
        /// </summary>
        public bool AddGridDataDirs(int iIndex, long lDirs)
        {
            bool blReturn = true;
            try
            {
                if (iIndex < 0)
                {
                    gridResult.AddItem(new object[] { "", 0, 0.0, 0.0, lDirs, 0 });
                }
                else
                {
                    gridResult.SetData(iIndex, 4, lDirs);
                }
            }
            catch (Exception err)
            {
                DispMessage("エラー：" + err.Message);
            }

            return blReturn;
        }

        /// <summary>
        /// Writes column 5, the file count.
        /// </summary>
        public bool AddGridDataFiles(int iIndex, long lFiles)
        {
            bool blReturn = true;
            try
            {
                if (iIndex < 0)
                {
                    gridResult.AddItem(new object[] { "", 0, 0.0, 0.0, 0, lFiles });
                }
                else
                {
                    gridResult.SetData(iIndex, 5, lFiles);
                }
            }
            catch (Exception err)
            {
                DispMessage("エラー：" + err.Message);
            }

            return blReturn;
        }

        /// <summary>
        /// Appends a whole row at once with the numbers already turned into text. For example,
        /// 1234567 becomes "1,234,567" and 12.3456 becomes "12.35". The setters above store raw
        /// numbers instead.
        /// </summary>
        public bool AddGridData(string szName, long lSize, double dTotalPercent, double dUsedPercent, long lDirs, long lFiles)
        {
            bool blReturn = true;
            object[] objValue = new object[6];

            try
            {
                objValue[0] = szName;
                objValue[1] = lSize.ToString("#,##0");
                objValue[2] = dTotalPercent.ToString("0.00");
                objValue[3] = dUsedPercent.ToString("0.00");
                objValue[4] = lDirs.ToString("#,##0");
                objValue[5] = lFiles.ToString("#,##0");
                gridResult.AddItem(objValue);
            }
            catch (Exception err)
            {
                DispMessage("エラー：" + err.Message);
            }

            return blReturn;
        }

        /// <summary>
        /// グリッドの初期化
        /// </summary>
        private void ClearGridData()
        {
            try
            {
                // Row 0 is the header row (the designer sets Rows.Count to 1), so a count of 1
                // drops every data row and keeps the header.
                gridResult.Rows.Count = 1;
            }
            catch (Exception err)
            {
                DispMessage("エラー：" + err.Message);
            }
        }

        /// <summary>
        /// 総データ数
        /// </summary>
        /// <param name="lData"></param>
        private void DispTotalFileSize(long lData)
        {
            // When called from a thread that does not own the label, the method runs itself again
            // on the owning thread through Invoke and returns. Invoke waits until that call
            // finishes.
            if (lblTotalFileSize.InvokeRequired)
            {
                DispTotalFileSizeDelegate method = new DispTotalFileSizeDelegate(DispTotalFileSize);
                Invoke(method, new object[] { lData });
                return;
            }

            // For example, 1234567 is shown as "1,234,567".
            lblTotalFileSize.Text = lData.ToString("#,##0");
        }

        /// <summary>
        /// 総ディレクトリ数
        /// </summary>
        /// <param name="lData"></param>
        private void DispTotalDirs(long lData)
        {
            // Same marshalling pattern as DispTotalFileSize.
            if (lblTotalDirs.InvokeRequired)
            {
                DispTotalDirsDelegate method = new DispTotalDirsDelegate(DispTotalDirs);
                Invoke(method, new object[] { lData });
                return;
            }

            lblTotalDirs.Text = lData.ToString("#,##0");
        }

        /// <summary>
        /// 総ファイル数
        /// </summary>
        /// <param name="lData"></param>
        private void DispTotalFiles(long lData)
        {
            // Same marshalling pattern as DispTotalFileSize.
            if (lblTotalFiles.InvokeRequired)
            {
                DispTotalFilesDelegate method = new DispTotalFilesDelegate(DispTotalFiles);
                Invoke(method, new object[] { lData });
                return;
            }

            lblTotalFiles.Text = lData.ToString("#,##0");
        }

        /// <summary>
        /// Shows the path being scanned; GetDirectoryInfo clears it with an empty string when each
        /// call ends.
        /// </summary>
        private void DispCurDirectory(string szString)
        {
            if (lblTotalFiles.InvokeRequired)
            {
                DispCurDirectoryDelegate method = new DispCurDirectoryDelegate(DispCurDirectory);
                Invoke(method, new object[] { szString });
                return;
            }

            lblCurDirectory.Text = szString;
        }

        private void DispMessage(string szMessage)
        {
            // The box is modal and owned by the active form, so a scan that reports an error waits
            // here until it is dismissed.
            System.Windows.Forms.MessageBox.Show(System.Windows.Forms.Form.ActiveForm, szMessage, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        #endregion

        #region ■テキストボックス操作

        /// <summary>
        /// 全選択
        /// </summary>
        /// <param name="sender"></param>
        private void TextBoxSelectAll(System.Windows.Forms.TextBox sender)
        {
            //全選択
            sender.SelectAll();
        }

        /// <summary>
        /// テキストボックスドラッグエンター
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only file-drop data, such as files or folders dragged from Explorer, is accepted;
            // anything else gets the no-drop effect.
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
            {
                e.Effect = System.Windows.Forms.DragDropEffects.All;
            }
            else
            {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
        }

        /// <summary>
        /// テキストボックスドラッグドロップ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                string szValue = "";

                // Only the first dropped item is used.
                string[] items = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop, false);
                // A dropped directory is kept as is, and a dropped file is replaced by its folder,
                // so the box always holds a directory. For example, dropping C:\work\a.txt gives
                // C:\work.
                if ((System.IO.File.GetAttributes(items[0]) & System.IO.FileAttributes.Directory) > 0)
                {
                    szValue = items[0];
                }
                else
                {
                    szValue = System.IO.Path.GetDirectoryName(items[0]);
                }

                ((System.Windows.Forms.TextBox)sender).Text = szValue;
            }
            catch (Exception err)
            {
                // A failure here, such as a dropped path that no longer exists, shows a message
                // and leaves the text unchanged.
                DispMessage("エラー：" + err.Message);
            }
        }
        #endregion

        /// <summary>
        /// ドライブ総データ数の取得
        /// </summary>
        /// <param name="szPath"></param>
        /// <returns></returns>
        public bool GetDriveTotalSize(string szPath, ref long lTotalSize, ref long lTotalFreeSize)
        {
            // A null or empty path still returns true with the ref values untouched. False means
            // DriveInfo threw, for example because the drive is not ready; the refs then keep
            // whatever they held before.
            bool blReturn = true;

            try
            {
                if ((szPath != null) && (szPath.Length > 0))
                {
                    System.IO.DriveInfo info = new System.IO.DriveInfo(szPath);
                    lTotalSize = info.TotalSize;
                    lTotalFreeSize = info.TotalFreeSpace;
                }
            }
            catch
            {
                blReturn = false;
            }

            return blReturn;
        }

        /// <summary>
        /// ドライブ総データ数の取得
        /// </summary>
        /// <param name="szPath"></param>
        /// <returns></returns>
        public long GetDriveTotalSize(string szPath)
        {
            // Returns 0 for an empty path or when DriveInfo throws.
            long lReturn = 0;

            try
            {
                if ((szPath != null) && (szPath.Length > 0))
                {
                    System.IO.DriveInfo info = new System.IO.DriveInfo(szPath);
                    lReturn = info.TotalSize;
                }
            }
            catch
            {
            }

            return lReturn;
        }

        /// <summary>
        /// ディレクトリフリースペースの取得
        /// </summary>
        /// <param name="szPath"></param>
        /// <returns></returns>
        public long GetDriveTotalFreeSpace(string szPath)
        {
            // Returns 0 for an empty path or when DriveInfo throws.
            long lReturn = 0;

            try
            {
                if ((szPath != null) && (szPath.Length > 0))
                {
                    System.IO.DriveInfo info = new System.IO.DriveInfo(szPath);
                    lReturn = info.TotalFreeSpace;
                }
            }
            catch
            {
            }

            return lReturn;
        }

        /// <summary>
        /// ディレクトリファイルデータ数の取得
        /// </summary>
        /// <param name="szFullPath"></param>
        public bool GetDirectoryInfo(string szFullPath)
        {
            // This overload does the scan without recursion. It takes the directory's own
            // top-level files, then each subdirectory's whole tree in one AllDirectories listing,
            // then fills the percents in a second pass.
            bool blReturn = true;

            try
            {
                // Cleared first so a Stop from an earlier scan does not end this one at once.
                m_blAllStop = false;
                long lTotalFileSize = 0;    // ディレクトリファイルデータ数合計
                long lTotalDirs = 0;        // ディレクトリ数合計
                long lTotalFiles = 0;       // ファイル数合計

                ClearGridData();

                long lTotalSize = 0;
                long lTotalFreeSize = 0;
                // The result is ignored; on failure lTotalSize stays 0 and every total-percent
                // value becomes 0.
                GetDriveTotalSize(szFullPath, ref lTotalSize, ref lTotalFreeSize);

                // カレントディレクトリのファイルデータ数
                System.IO.DirectoryInfo currentDirectory = new System.IO.DirectoryInfo(szFullPath);
                System.IO.FileInfo[] arrFileInfo = currentDirectory.GetFiles("*.*", System.IO.SearchOption.TopDirectoryOnly);
                long lCurrentFiles = arrFileInfo.Length;                    // ファイル数(カレント)
                long lCurrentFileSize = 0;                                  // ファイル容量(カレント)
                lTotalFiles += lCurrentFiles;
                DispTotalFiles(lTotalFiles);
                foreach (System.IO.FileInfo fileInfo in arrFileInfo)
                {
                    // DoEvents lets a Stop click be handled while this loop holds the UI thread.
                    // Sleep(1) adds at least a millisecond per file, so large trees scan slowly.
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(1);
                    if (m_blAllStop == true)
                    {
                        break;
                    }
                    lCurrentFileSize += fileInfo.Length;
                    lTotalFileSize += fileInfo.Length;
                }
                DispTotalFileSize(lTotalFileSize);

                if (m_blAllStop == false)
                {
                    // カレントディレクトリのディレクトリ数
                    int iIndex = 0; // (-1 は新規追加)
                    int iArrIndex = 0;
                    System.IO.DirectoryInfo[] arrDirectoryInfo = currentDirectory.GetDirectories("*.*", System.IO.SearchOption.TopDirectoryOnly);
                    long lDirs = arrDirectoryInfo.Length;
                    lTotalDirs += lDirs;
                    DispTotalDirs(lTotalDirs);

                    // Slot 0 holds the current directory's size, then one slot per non-ignored
                    // subdirectory in enumeration order. The length covers the case where none is
                    // ignored.
                    long[] arrTotalSize = new long[lDirs + 1];
                    arrTotalSize[iArrIndex++] = lCurrentFileSize;

                    int iRet = AddGridDataName(-1, "カレント");
                    if (iRet < 0)
                    {
                        m_blAllStop = true;
                        DispMessage("行の追加に失敗しました");
                    }
                    else
                    {
                        iIndex = iRet;
                    }

                    AddGridDataDirs(iIndex, lDirs);
                    AddGridDataFiles(iIndex, lCurrentFiles);
                    AddGridDataSize(iIndex, lCurrentFileSize);

                    foreach (System.IO.DirectoryInfo dirInfo in arrDirectoryInfo)
                    {
                        // ディレクトリファイルデータ数の取得
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(1);
                        if (m_blAllStop == true)
                        {
                            break;
                        }

                        // Names for which CheckIgnoreName is true get no row and are not scanned.
                        // They still count in lDirs, taken from the full listing above.
                        if (false == nsSELTALIAFile.SELTALIAFile.CheckIgnoreName(dirInfo.Name))
                        {
                            iIndex = AddGridDataName(-1, dirInfo.Name);
                            if (iIndex < 0)
                            {
                                m_blAllStop = true;
                                DispMessage("行の追加に失敗しました");
                                break;
                            }

                            // AllDirectories lists the whole subtree in one call, so one
                            // unreadable folder anywhere below makes it throw, and the catch ends
                            // the whole scan.
                            arrFileInfo = dirInfo.GetFiles("*.*", System.IO.SearchOption.AllDirectories);
                            lCurrentFileSize = 0;
                            lCurrentFiles = arrFileInfo.Length;
                            lTotalFiles += lCurrentFiles;
                            DispTotalFiles(lTotalFiles);
                            foreach (System.IO.FileInfo fileInfo in arrFileInfo)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                System.Threading.Thread.Sleep(1);
                                if (m_blAllStop == true)
                                {
                                    break;
                                }

                                lCurrentFileSize += fileInfo.Length;
                                lTotalFileSize += fileInfo.Length;
                            }
                            DispTotalFileSize(lTotalFileSize);
                            if (m_blAllStop == true)
                            {
                                break;
                            }

                            arrTotalSize[iArrIndex++] = lCurrentFileSize;

                            AddGridDataFiles(iIndex, lCurrentFiles);
                            AddGridDataSize(iIndex, lCurrentFileSize);

                            // The row's directory count is every directory nested under this
                            // subdirectory, not counting itself; it was already counted at the
                            // listing above.
                            System.IO.DirectoryInfo[] arrDirectoryInfCurrent = dirInfo.GetDirectories("*.*", System.IO.SearchOption.AllDirectories);
                            lDirs = arrDirectoryInfCurrent.Length;
                            lTotalDirs += arrDirectoryInfCurrent.Length;
                            DispTotalDirs(lTotalDirs);
                            AddGridDataDirs(iIndex, lDirs);
                        }
                    }
                    DispTotalFileSize(lTotalFileSize);

                    // Row 1 is the first data row. Rows were appended in the same order as the
                    // arrTotalSize slots, and the loop below applies the same CheckIgnoreName
                    // test, so each row index and slot advance together.
                    iIndex = 1;
                    iArrIndex = 0;
                    lCurrentFileSize = arrTotalSize[iArrIndex];

                    double dTotalPercent = 0.0;
                    if (lTotalSize != 0)
                    {
                        // For example, 2,500,000 bytes on a drive of 100,000,000 bytes gives 2.5.
                        dTotalPercent = (double)(lCurrentFileSize) / (double)lTotalSize;
                        dTotalPercent *= 100.0;
                    }
                    else
                    {
                        dTotalPercent = 0.0;
                    }
                    AddGridDataTotalPercent(iIndex, dTotalPercent);

                    double dUsedPercent = 0.0;
                    if (lTotalFileSize != 0)
                    {
                        // This share is relative to all bytes counted in this scan; for example,
                        // 2,500,000 of 10,000,000 gives 25.
                        dUsedPercent = (double)(lCurrentFileSize) / (double)lTotalFileSize;
                        dUsedPercent *= 100.0;
                    }
                    else
                    {
                        dUsedPercent = 0.0;
                    }
                    AddGridDataUsedPercent(iIndex, dUsedPercent);

                    iIndex++;
                    iArrIndex++;
                    foreach (System.IO.DirectoryInfo dirInfo in arrDirectoryInfo)
                    {
                        // ディレクトリファイルデータ数の取得
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(1);
                        if (m_blAllStop == true)
                        {
                            break;
                        }

                        if (false == nsSELTALIAFile.SELTALIAFile.CheckIgnoreName(dirInfo.Name))
                        {
                            lCurrentFileSize = arrTotalSize[iArrIndex];

                            if (lTotalSize != 0)
                            {
                                dTotalPercent = (double)(lCurrentFileSize) / (double)lTotalSize;
                                dTotalPercent *= 100.0;
                            }
                            else
                            {
                                dTotalPercent = 0.0;
                            }
                            AddGridDataTotalPercent(iIndex, dTotalPercent);

                            if (lTotalFileSize != 0)
                            {
                                dUsedPercent = (double)(lCurrentFileSize) / (double)lTotalFileSize;
                                dUsedPercent *= 100.0;
                            }
                            else
                            {
                                dUsedPercent = 0.0;
                            }
                            AddGridDataUsedPercent(iIndex, dUsedPercent);

                            iIndex++;
                            iArrIndex++;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                DispMessage("エラー：" + err.Message);
                blReturn = false;
            }

            return blReturn;
        }

        /// <summary>
        /// ディレクトリ情報の取得。
        /// </summary>
        public bool GetDirectoryInfo(string szFullPath, bool blRecursive)
        {
            // A fresh counter starts a top-level call; the results reach the user through the
            // labels and grid, and the counter is then discarded.
            CTotalCount cTotalCount = new CTotalCount();
            return GetDirectoryInfo(szFullPath, true, blRecursive, ref cTotalCount);
        }

        /// <summary>
        /// ディレクトリ情報の取得。
        /// </summary>
        public bool GetDirectoryInfo(string szFullPath, bool blTop, bool blRecursive, ref CTotalCount cTotalCount)
        {
            // With blTop true, the call resets the stop flag, counters and grid, reads the drive
            // size, and writes rows and percents. Nested calls pass false and only add their
            // files, sizes and subdirectory counts into the caller's cTotalCount. It returns false
            // after a stop or an error.
            bool blReturn = true;

            try
            {
                DispCurDirectory(szFullPath);

                long lTotalSize = 0;
                long lTotalFreeSize = 0;
                if (blTop == true)
                {
                    m_blAllStop = false;
                    cTotalCount.Clear();
                    ClearGridData();

                    // Only the top call needs the drive capacity; lTotalSize stays 0 in nested
                    // calls, which never use it.
                    GetDriveTotalSize(szFullPath, ref lTotalSize, ref lTotalFreeSize);
                }

                System.IO.DirectoryInfo currentDirectory = new System.IO.DirectoryInfo(szFullPath);

                System.IO.FileInfo[] arrFileInfo = null;
                System.IO.DirectoryInfo[] arrDirectoryInfo = null;
                CTotalCount[] arrTotalCount = null;
                long lAllCurFiles = 0;
                long lAllCurSize = 0;
                long lAllCurDirs = 0;
                double dTotalPercent = 0.0;
                double dUsedPercent = 0.0;
                int iIndex = 0;
                int iArrIndex = 0;
                bool blRc = true;

                // Each phase checks the flag, so a stop during the file loop also skips listing
                // subdirectories.
                if (m_blAllStop == false)
                {
                    // カレントディレクトリのファイルデータ数
                    arrFileInfo = currentDirectory.GetFiles("*.*", System.IO.SearchOption.TopDirectoryOnly);
                    lAllCurFiles = arrFileInfo.Length;                    // ファイル数(カレント)
                    lAllCurSize = 0;                                    // ファイル容量(カレント)
                    // The file count is added before the sizes are summed, so after a stop
                    // mid-loop the count includes files whose sizes were never added.
                    cTotalCount.FileCount += lAllCurFiles;
                    // In a nested call cTotalCount is that subtree's counter, so the labels show
                    // the subtree's running totals until the top call rewrites the grand totals
                    // after its loop.
                    DispTotalFiles(cTotalCount.FileCount);
                    foreach (System.IO.FileInfo fileInfo in arrFileInfo)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(1);
                        if (m_blAllStop == true)
                        {
                            break;
                        }
                        lAllCurSize += fileInfo.Length;
                        cTotalCount.FileSize += fileInfo.Length;
                    }
                    DispTotalFileSize(cTotalCount.FileSize);
                }

                if (m_blAllStop == false)
                {
                    // カレントディレクトリのディレクトリ数
                    arrDirectoryInfo = currentDirectory.GetDirectories("*.*", System.IO.SearchOption.TopDirectoryOnly);
                    lAllCurDirs = arrDirectoryInfo.Length;
                    // Every immediate subdirectory is counted here, ignored names included. Each
                    // level adds its own children, so the grand total covers every directory below
                    // the starting path but not the path itself.
                    cTotalCount.DirCount += lAllCurDirs;
                    DispTotalDirs(cTotalCount.DirCount);
                    if (blTop == true)
                    {
                        // The trailing "\." marks that the current directory's own files are being
                        // reported.
                        DispCurDirectory(szFullPath + @"\.");

                        // Top
                        arrTotalCount = new CTotalCount[arrDirectoryInfo.Length + 1];
                        for (int i = 0; i <= arrDirectoryInfo.Length; i++)
                        {
                            arrTotalCount[i] = new CTotalCount();
                        }

                        // (-1 は新規追加)
                        iIndex = 0;
                        iArrIndex = 0;

                        int iRet = AddGridDataName(-1, "カレント");
                        if (iRet < 0)
                        {
                            m_blAllStop = true;
                            DispMessage("行の追加に失敗しました");
                        }
                        else
                        {
                            iIndex = iRet;
                        }

                        blRc = AddGridDataDirs(iIndex, lAllCurDirs);
                        blRc = AddGridDataFiles(iIndex, lAllCurFiles);
                        blRc = AddGridDataSize(iIndex, lAllCurSize);

                        arrTotalCount[iArrIndex].DirCount = lAllCurDirs;
                        arrTotalCount[iArrIndex].FileCount = lAllCurFiles;
                        arrTotalCount[iArrIndex].FileSize = lAllCurSize;
                        iArrIndex++;
                    }

                    foreach (System.IO.DirectoryInfo dirInfo in arrDirectoryInfo)
                    {
                        DispCurDirectory(szFullPath + @"\" + dirInfo.Name);

                        // ディレクトリファイルデータ数の取得
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(1);
                        if (m_blAllStop == true)
                        {
                            blReturn = false;
                            break;
                        }

                        // 再帰あり
                        if (false == nsSELTALIAFile.SELTALIAFile.CheckIgnoreName(dirInfo.Name))
                        {
                            // Each scanned subdirectory gets its row before its subtree is read,
                            // so the row exists even if the nested scan stops or fails.
                            if (blTop == true)
                            {
                                iIndex = AddGridDataName(-1, dirInfo.Name);
                                if (iIndex < 0)
                                {
                                    m_blAllStop = true;
                                    DispMessage("行の追加に失敗しました");
                                    blReturn = false;
                                    break;
                                }
                            }

                            if (blTop == true)
                            {
                                // A separate counter per subdirectory lets its totals be written
                                // to its own row and kept for the percent pass. They are then
                                // added to the grand totals.
                                CTotalCount cTotalCountCur = new CTotalCount();
                                // The nested call always reads this subdirectory's own files and
                                // children. blRecursive decides whether deeper levels are walked;
                                // with false, a row covers only the subdirectory's top-level files
                                // and its immediate subdirectory count.
                                blRc = GetDirectoryInfo(dirInfo.FullName, false, blRecursive, ref cTotalCountCur);
                                if (blRc == false)
                                {
                                    // A failed subtree stops the rest of the scan, but its partial
                                    // counts are still written to its row below.
                                    m_blAllStop = true;
                                }

                                AddGridDataFiles(iIndex, cTotalCountCur.FileCount);
                                AddGridDataSize(iIndex, cTotalCountCur.FileSize);
                                AddGridDataDirs(iIndex, cTotalCountCur.DirCount);

                                cTotalCount.FileCount += cTotalCountCur.FileCount;
                                cTotalCount.FileSize += cTotalCountCur.FileSize;
                                cTotalCount.DirCount += cTotalCountCur.DirCount;

                                // The subtree's totals go into the slot that matches this row, for
                                // the percent pass below.
                                arrTotalCount[iArrIndex].Copy(cTotalCountCur);
                                iArrIndex++;
                            }
                            else if (blRecursive == true)
                            {
                                // Deeper levels add straight into the counter they were handed, so
                                // a whole subtree ends up in the counter the top call created for
                                // that subdirectory.
                                blRc = GetDirectoryInfo(dirInfo.FullName, false, blRecursive, ref cTotalCount);
                                if (blRc == false)
                                {
                                    m_blAllStop = true;
                                }
                            }
                        }
                    }
                    // The labels are rewritten here because nested calls left them showing subtree
                    // totals.
                    if (blTop == true)
                    {
                        DispTotalDirs(cTotalCount.DirCount);
                        DispTotalFiles(cTotalCount.FileCount);
                        DispTotalFileSize(cTotalCount.FileSize);

                        // Row 1 pairs with slot 0, and both advance only for non-ignored names, as
                        // when the rows were added.
                        iIndex = 1;
                        iArrIndex = 0;

                        lAllCurSize = arrTotalCount[iArrIndex].FileSize;

                        dTotalPercent = 0.0;
                        if (lTotalSize != 0)
                        {
                            dTotalPercent = (double)(lAllCurSize) / (double)lTotalSize;
                            dTotalPercent *= 100.0;
                        }
                        else
                        {
                            dTotalPercent = 0.0;
                        }
                        blRc = AddGridDataTotalPercent(iIndex, dTotalPercent);

                        dUsedPercent = 0.0;
                        if (cTotalCount.FileSize != 0)
                        {
                            // For example, if the current directory's own files take 500,000 of
                            // 2,000,000 scanned bytes, this gives 25.
                            dUsedPercent = (double)(lAllCurSize) / (double)cTotalCount.FileSize;
                            dUsedPercent *= 100.0;
                        }
                        else
                        {
                            dUsedPercent = 0.0;
                        }
                        blRc = AddGridDataUsedPercent(iIndex, dUsedPercent);

                        iIndex++;
                        iArrIndex++;
                        foreach (System.IO.DirectoryInfo dirInfo in arrDirectoryInfo)
                        {
                            // ディレクトリファイルデータ数の取得
                            System.Windows.Forms.Application.DoEvents();
                            System.Threading.Thread.Sleep(1);
                            // A stop here leaves the percent columns of the remaining rows as the
                            // blanks they were created with.
                            if (m_blAllStop == true)
                            {
                                break;
                            }

                            if (false == nsSELTALIAFile.SELTALIAFile.CheckIgnoreName(dirInfo.Name))
                            {
                                lAllCurSize = arrTotalCount[iArrIndex].FileSize;

                                dTotalPercent = 0.0;
                                if (lTotalSize != 0)
                                {
                                    dTotalPercent = (double)(lAllCurSize) / (double)lTotalSize;
                                    dTotalPercent *= 100.0;
                                }
                                else
                                {
                                    dTotalPercent = 0.0;
                                }
                                blRc = AddGridDataTotalPercent(iIndex, dTotalPercent);

                                dUsedPercent = 0.0;
                                if (cTotalCount.FileSize != 0)
                                {
                                    dUsedPercent = (double)(lAllCurSize) / (double)cTotalCount.FileSize;
                                    dUsedPercent *= 100.0;
                                }
                                else
                                {
                                    dUsedPercent = 0.0;
                                }
                                blRc = AddGridDataUsedPercent(iIndex, dUsedPercent);

                                iIndex++;
                                iArrIndex++;
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                DispMessage("エラー：" + err.Message);
                // Setting the flag at any depth makes every level above stop as well. The nested
                // call's false result also sets the flag in its caller.
                m_blAllStop = true;
                blReturn = false;
            }

            // This runs after success, stop or error alike, so the label is empty once each call
            // returns.
            DispCurDirectory("");
            return blReturn;
        }
    }
}
