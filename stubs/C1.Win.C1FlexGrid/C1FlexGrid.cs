// Stand-in for the commercial grid C1.Win.C1FlexGrid, which no package registry here serves.
// Only the members that VSizeDir's frmMain uses; the cells are shown in a WinForms DataGridView.
// Grid row 0 is the fixed header row (the DataGridView's column headers), so grid row r is
// DataGridView row r - 1.
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public enum AllowDraggingEnum { None, Columns }

	public enum SelectionModeEnum { Default, MultiRange }

	public class Row
	{
		private int m_iIndex;

		internal Row(int iIndex)
		{
			m_iIndex = iIndex;
		}

		public int Index
		{
			get { return m_iIndex; }
		}
	}

	public class RowCollection
	{
		private DataGridView m_dgvData;

		internal RowCollection(DataGridView dgvData)
		{
			m_dgvData = dgvData;
		}

		// 固定行 ( 見出し ) を含む行数
		public int Count
		{
			get { return m_dgvData.Rows.Count + 1; }
			set
			{
				int iRows = Math.Max(value - 1, 0);
				while (m_dgvData.Rows.Count > iRows)
				{
					m_dgvData.Rows.RemoveAt(m_dgvData.Rows.Count - 1);
				}
				if (m_dgvData.Rows.Count < iRows)
				{
					m_dgvData.Rows.Add(iRows - m_dgvData.Rows.Count);
				}
			}
		}

		public int DefaultSize
		{
			get { return m_dgvData.RowTemplate.Height; }
			set { m_dgvData.RowTemplate.Height = value; }
		}
	}

	public class C1FlexGrid : Control, ISupportInitialize
	{
		private DataGridView m_dgvData = new DataGridView();
		private RowCollection m_rcRows;
		private string m_szColumnInfo = "";
		private AllowDraggingEnum m_eAllowDragging = AllowDraggingEnum.Columns;
		private SelectionModeEnum m_eSelectionMode = SelectionModeEnum.Default;

		public C1FlexGrid()
		{
			m_dgvData.Dock = DockStyle.Fill;
			m_dgvData.AllowUserToAddRows = false;
			m_dgvData.AllowUserToDeleteRows = false;
			m_dgvData.RowHeadersVisible = false;
			m_rcRows = new RowCollection(m_dgvData);
			Controls.Add(m_dgvData);
		}

		public AllowDraggingEnum AllowDragging
		{
			get { return m_eAllowDragging; }
			set
			{
				m_eAllowDragging = value;
				m_dgvData.AllowUserToOrderColumns = (value != AllowDraggingEnum.None);
			}
		}

		public bool AllowEditing
		{
			get { return !m_dgvData.ReadOnly; }
			set { m_dgvData.ReadOnly = !value; }
		}

		public SelectionModeEnum SelectionMode
		{
			get { return m_eSelectionMode; }
			set
			{
				m_eSelectionMode = value;
				m_dgvData.MultiSelect = (value == SelectionModeEnum.MultiRange);
			}
		}

		public RowCollection Rows
		{
			get { return m_rcRows; }
		}

		// 列の定義 ( "列数,固定列数,…,Columns:0{Width:200;Caption:"名前";}<TAB>1{…}<TAB>" )
		public string ColumnInfo
		{
			get { return m_szColumnInfo; }
			set
			{
				// This stub applies only the column count before the first comma and each column's
				// Width and Caption, ignoring the fixed-column count and other settings, whereas
				// C1FlexGrid restores its whole column layout from this string.
				m_szColumnInfo = value;
				m_dgvData.Columns.Clear();
				m_dgvData.ColumnCount = int.Parse(value.Substring(0, value.IndexOf(',')));
				foreach (Match mColumn in Regex.Matches(value, @"(\d+)\{([^}]*)\}"))
				{
					DataGridViewColumn dgvcColumn = m_dgvData.Columns[int.Parse(mColumn.Groups[1].Value)];
					Match mWidth = Regex.Match(mColumn.Groups[2].Value, @"Width:(\d+);");
					Match mCaption = Regex.Match(mColumn.Groups[2].Value, "Caption:\"([^\"]*)\";");
					if (mWidth.Success)
					{
						dgvcColumn.Width = int.Parse(mWidth.Groups[1].Value);
					}
					if (mCaption.Success)
					{
						dgvcColumn.HeaderText = mCaption.Groups[1].Value;
					}
				}
			}
		}

		// 行の追加 ( 追加した行を返す )
		public Row AddItem(object[] items)
		{
			int iRow = m_dgvData.Rows.Add(items);
			return new Row(iRow + 1);
		}

		public void SetData(int iRow, int iCol, object objValue)
		{
			m_dgvData.Rows[iRow - 1].Cells[iCol].Value = objValue;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
