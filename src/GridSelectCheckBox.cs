/*
 * Adds an unbound Boolean column to a grid view. Each cell's check state is read from
 * SelectedRows, so checking a row appends its DataRow and unchecking removes it. The grid asks for
 * every cell value through CustomUnboundColumnData, and user edits come back through the same
 * event into SelectRow, which refreshes the view and raises SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace WZStats
{
    /// <summary>
    /// Adds a check column to a grid and keeps the rows checked in it, in the order checked.
    /// </summary>
    public class GridSelectCheckBox
    {
        private GridView view;
        private GridColumn column;
        public List<DataRow> SelectedRows = new List<DataRow>();
        public event EventHandler SelectionChanged;

        public GridSelectCheckBox(GridView view)
        {
            this.view = view;
            column = view.Columns.AddField("CheckMarkSelection");
            column.Caption = "Compare";
            column.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            column.VisibleIndex = 0;
            view.CustomUnboundColumnData += View_CustomUnboundColumnData;
        }

        private void View_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.Column != column)
                return;
            if (e.IsGetData)
                e.Value = SelectedRows.Contains(view.GetDataRow(e.ListSourceRowIndex));
            else
                SelectRow(e.ListSourceRowIndex, (bool)e.Value);
        }

        public void SelectRow(int rowHandle, bool select)
        {
            DataRow row = view.GetDataRow(rowHandle);
            // Returns without refreshing or raising the event when there is no row, or when the
            // row is already in the requested state, so checking a row twice never adds a second
            // entry.
            if (row == null || SelectedRows.Contains(row) == select)
                return;
            if (select)
                SelectedRows.Add(row);
            else
                SelectedRows.Remove(row);
            view.RefreshData();
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }
    }
}
