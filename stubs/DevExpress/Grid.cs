// Stand-in for the DevExpress WinForms controls (which can't be had here): the data grid, a
// DataGridView whose GridView keeps the columns, the focused row and the editors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>Shows its DataSource through MainView. A string[] is shown as one column of the
    /// strings; DataSource gives back what was set.</summary>
    public class GridControl : DataGridView
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;
        object dataSource;
        GridView mainView;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            MultiSelect = false;
            RowHeadersWidth = 24;
        }

        public GridView MainView
        {
            get { return mainView; }
            set { mainView = value; value.Attach(this); }
        }

        public new object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                string[] strings = value as string[];
                if (strings != null)
                {
                    DataTable table = new DataTable();
                    table.Columns.Add("Value");
                    foreach (string s in strings) table.Rows.Add(s);
                    value = table;
                }
                // The new-item row is the grid's own: rows are only added by the view's handlers.
                if (value is DataView) ((DataView)value).AllowNew = false;
                base.DataSource = value;
                if (mainView != null && mainView.Columns.Count == 0) mainView.PopulateColumns();
            }
        }

        internal object BoundSource { get { return base.DataSource; } }

        /// <summary>The rows as shown: a DataView over the bound table.</summary>
        internal IList List
        {
            get
            {
                object source = base.DataSource;
                return source as DataView ?? (source as DataTable)?.DefaultView ?? source as IList;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        internal DataGridViewColumn Column;
        RepositoryItem columnEdit;
        UnboundColumnType unboundType;

        readonly GridView view;

        internal GridColumn(GridView view, string fieldName, DataGridViewColumn column)
        {
            this.view = view;
            FieldName = fieldName;
            Column = column;
            Column.Name = fieldName;
            Column.DataPropertyName = fieldName;
            Column.HeaderText = fieldName;
            // A header click never sorts a column here, while the real grid sorts on such a click
            // by default.
            Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            AppearanceCell.Changed += (s, e) => Column.DefaultCellStyle.Font = AppearanceCell.Font;
        }

        public string FieldName { get; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();

        public string Caption
        {
            get { return Column.HeaderText; }
            set { Column.HeaderText = value; }
        }

        public bool Visible
        {
            get { return Column.Visible; }
            set { Column.Visible = value; view.SyncNewItemRow(); }
        }

        /// <summary>
        /// Here VisibleIndex is the index in the column collection, hidden columns included, both
        /// when read through DisplayIndex and when set; the real grid counts only visible columns.
        /// So with a hidden first column, setting 1 here shows this column first.
        /// </summary>
        public int VisibleIndex
        {
            get { return Column.Visible ? Column.DisplayIndex : -1; }
            set
            {
                // Columns are shown in collection order: the column is moved in the collection and
                // every DisplayIndex set to match, which Mono's DataGridView follows too.
                Column.Visible = value >= 0;
                DataGridView grid = Column.DataGridView;
                if (value >= 0)
                {
                    grid.Columns.Remove(Column);
                    grid.Columns.Insert(Math.Min(value, grid.Columns.Count), Column);
                    foreach (DataGridViewColumn column in grid.Columns) column.DisplayIndex = column.Index;
                }
                view.SyncNewItemRow();
            }
        }

        public int Width
        {
            get { return Column.Width; }
            set { Column.Width = Math.Max(value, Column.MinimumWidth); view.SyncNewItemRow(); }
        }

        public void Resize(int width) { Width = width; }

        public RepositoryItem ColumnEdit
        {
            get { return columnEdit; }
            // Setting null throws here, since value is read at once; the real grid accepts null to
            // go back to the default editor.
            set
            {
                columnEdit = value;
                RepositoryItemButtonEdit buttons = value as RepositoryItemButtonEdit;
                Column.ReadOnly = value.ReadOnly || (buttons != null && buttons.TextEditStyle == TextEditStyles.HideTextEditor);
                if (value is RepositoryItemMemoEdit)
                    Column.DefaultCellStyle.WrapMode = ((RepositoryItemMemoEdit)value).WordWrap ? DataGridViewTriState.True : DataGridViewTriState.False;
                view.SyncNewItemRow();
            }
        }

        /// <summary>An unbound Boolean column is a check box column whose values come from the
        /// view's CustomUnboundColumnData.</summary>
        public UnboundColumnType UnboundType
        {
            get { return unboundType; }
            // Any value here swaps in a read-only check box column, whether Bound, Integer or
            // Boolean. The new column has no DataPropertyName, gets a width of 30 and drops the
            // old visibility and wrap settings. In the real grid the editor follows the unbound
            // type.
            set
            {
                unboundType = value;
                DataGridView grid = Column.DataGridView;
                int index = Column.Index;
                DataGridViewColumn check = new DataGridViewCheckBoxColumn { Name = FieldName, HeaderText = Column.HeaderText, ReadOnly = true, Width = 30, SortMode = DataGridViewColumnSortMode.NotSortable };
                grid.Columns.RemoveAt(index);
                grid.Columns.Insert(index, check);
                Column = check;
            }
        }
    }

    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        readonly List<GridColumn> list = new List<GridColumn>();
        readonly GridView view;
        internal GridColumnCollection(GridView view) { this.view = view; }

        public int Count { get { return list.Count; } }
        /// <summary>
        /// An index out of range gives null here; the real collection throws.
        /// </summary>
        public GridColumn this[int index] { get { return index >= 0 && index < list.Count ? list[index] : null; } }
        public GridColumn this[string fieldName] { get { return list.Find(c => c.FieldName == fieldName); } }

        /// <summary>Adds a column for the field, bound when the data source has it.</summary>
        public GridColumn AddField(string fieldName)
        {
            GridColumn column = new GridColumn(view, fieldName, new DataGridViewTextBoxColumn());
            list.Add(column);
            view.GridControl.Columns.Add(column.Column);
            return column;
        }

        internal void Clear()
        {
            list.Clear();
            view.GridControl.Columns.Clear();
        }

        public IEnumerator<GridColumn> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component
    {
        public GridControl GridControl { get; protected set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object value, bool isGetData)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            Value = value;
            IsGetData = isGetData;
        }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public bool IsGetData { get; }
        public bool IsSetData { get { return !IsGetData; } }
        public object Value { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum NewItemRowPosition { None, Top, Bottom }

    public class GridOptionsView
    {
        readonly GridView view;
        NewItemRowPosition newItemRowPosition;
        bool rowAutoHeight;
        internal GridOptionsView(GridView view) { this.view = view; }
        /// <summary>
        /// ColumnAutoWidth is only kept here: columns are not stretched to the grid's width, as the
        /// real grid does when it is true.
        /// </summary>
        public bool ColumnAutoWidth { get; set; } = true;

        public bool RowAutoHeight
        {
            get { return rowAutoHeight; }
            set { rowAutoHeight = value; view.GridControl.AutoSizeRowsMode = value ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None; }
        }

        public NewItemRowPosition NewItemRowPosition
        {
            get { return newItemRowPosition; }
            set { newItemRowPosition = value; view.UpdateNewItemRow(); }
        }
    }

    public class GridOptionsBehavior
    {
        readonly GridView view;
        DefaultBoolean allowAddRows = DefaultBoolean.Default;
        internal GridOptionsBehavior(GridView view) { this.view = view; }

        public bool Editable
        {
            get { return !view.GridControl.ReadOnly; }
            set { view.GridControl.ReadOnly = !value; }
        }

        public DefaultBoolean AllowAddRows
        {
            get { return allowAddRows; }
            set { allowAddRows = value; view.UpdateNewItemRow(); }
        }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class RowClickEventArgs : DXMouseEventArgs
    {
        public RowClickEventArgs(DXMouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            RowHandle = rowHandle;
        }
        public int RowHandle { get; }
    }

    /// <summary>Row handles are the indexes of the shown rows (no sorting). The new-item row, with
    /// GridControl.NewItemRowHandle, is a strip under the grid: a link added through it is added
    /// by the view's handlers, so the grid itself never adds rows.</summary>
    public class GridView : BaseView
    {
        int focusedRowHandle = GridControl.InvalidRowHandle;
        DataGridView newItemRow;
        bool newItemFocused;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            OptionsView = new GridOptionsView(this);
            OptionsBehavior = new GridOptionsBehavior(this);
        }

        public GridColumnCollection Columns { get; }
        public GridOptionsView OptionsView { get; }
        public GridOptionsBehavior OptionsBehavior { get; }
        public string ViewCaption { get; set; }
        public event RowClickEventHandler RowClick;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;

        internal void Attach(GridControl grid)
        {
            GridControl = grid;
            grid.CellMouseClick += (s, e) =>
            {
                newItemFocused = false;
                OnCellMouseClick(e, 1);
            };
            grid.CellMouseDoubleClick += (s, e) => OnCellMouseClick(e, 2);
            grid.CurrentCellChanged += (s, e) =>
            {
                newItemFocused = false;
                int previous = focusedRowHandle;
                focusedRowHandle = FocusedRowHandle;
                if (previous != focusedRowHandle)
                    FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, focusedRowHandle));
            };
            grid.DataBindingComplete += (s, e) =>
            {
                RefreshData();
                if (OptionsView.RowAutoHeight) AutoHeightRows();
            };
            grid.CellPainting += PaintButtons;
            grid.DataError += (s, e) => e.ThrowException = false;
        }

        void PaintButtons(object sender, DataGridViewCellPaintingEventArgs e)
        {
            RepositoryItemButtonEdit edit = ColumnAt(e.ColumnIndex)?.ColumnEdit as RepositoryItemButtonEdit;
            if (edit != null && e.RowIndex >= 0)
                EditorButtonPainter.Paint(e, edit.Buttons);
        }

        GridColumn ColumnAt(int index)
        {
            if (index < 0) return null;
            foreach (GridColumn column in Columns)
                if (column.Column.Index == index) return column;
            return null;
        }

        object UnboundData(GridColumn column, int row, object value, bool get)
        {
            CustomColumnDataEventArgs args = new CustomColumnDataEventArgs(column, row, value, get);
            CustomUnboundColumnData?.Invoke(this, args);
            return args.Value;
        }

        void OnCellMouseClick(DataGridViewCellMouseEventArgs e, int clicks)
        {
            if (e.RowIndex < 0) return;
            int handle = newItemFocused ? GridControl.NewItemRowHandle : e.RowIndex;
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (clicks == 1 && column != null)
            {
                if (column.UnboundType == UnboundColumnType.Boolean && handle >= 0)
                {
                    UnboundData(column, handle, !Convert.ToBoolean(UnboundData(column, handle, null, true)), false);
                }
                RepositoryItemButtonEdit edit = column.ColumnEdit as RepositoryItemButtonEdit;
                EditorButton button = edit == null ? null : EditorButtonPainter.HitTest(GridControl.Columns[e.ColumnIndex].Width, e.X, edit.Buttons);
                if (button != null)
                    edit.PerformClick(new ButtonEdit { EditValue = newItemFocused ? null : GridControl.Rows[e.RowIndex].Cells[e.ColumnIndex].Value }, button);
            }
            RowClick?.Invoke(this, new RowClickEventArgs(new DXMouseEventArgs(e.Button, clicks, e.X, e.Y, 0), handle));
        }

        /// <summary>Shows the current values of the unbound columns.</summary>
        public void RefreshData()
        {
            foreach (GridColumn column in Columns)
                if (column.UnboundType != UnboundColumnType.Bound)
                    foreach (DataGridViewRow row in GridControl.Rows)
                        row.Cells[column.Column.Index].Value = UnboundData(column, row.Index, null, true);
        }

        /// <summary>Mono rebinds the rows one line high when the window is shown, and its measure
        /// leaves out the 4 pixels that the cell's painting keeps free, hiding a last line.</summary>
        void AutoHeightRows()
        {
            GridControl.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
            foreach (DataGridViewRow row in GridControl.Rows) row.Height += 4;
        }

        bool NewItemRowShown
        {
            get { return OptionsView.NewItemRowPosition != NewItemRowPosition.None && OptionsBehavior.AllowAddRows != DefaultBoolean.False; }
        }

        /// <summary>
        /// The new-item row here is a read-only strip with empty cells, so nothing can be typed
        /// into it; the real grid lets the user enter the new row's values in its cells.
        /// </summary>
        internal void UpdateNewItemRow()
        {
            if (NewItemRowShown && newItemRow == null)
            {
                newItemRow = new DataGridView
                {
                    Dock = DockStyle.Bottom, Height = 24, ColumnHeadersVisible = false, AllowUserToAddRows = false, ReadOnly = true,
                    ScrollBars = ScrollBars.None, RowHeadersWidth = GridControl.RowHeadersWidth
                };
                newItemRow.CellPainting += PaintButtons;
                newItemRow.CellMouseClick += (s, e) =>
                {
                    FocusedRowHandle = GridControl.NewItemRowHandle;
                    OnCellMouseClick(e, 1);
                };
                GridControl.Parent.Controls.Add(newItemRow);
                SyncNewItemRow();
            }
            if (newItemRow != null) newItemRow.Visible = NewItemRowShown;
            if (!NewItemRowShown) newItemFocused = false;
        }

        /// <summary>Gives the new-item row the grid's columns.</summary>
        internal void SyncNewItemRow()
        {
            if (newItemRow == null) return;
            newItemRow.Rows.Clear();
            newItemRow.Columns.Clear();
            foreach (DataGridViewColumn column in GridControl.Columns)
                newItemRow.Columns.Add(new DataGridViewTextBoxColumn { Width = column.Width, Visible = column.Visible });
            if (newItemRow.Columns.Count > 0) newItemRow.Rows.Add();
        }

        public void PopulateColumns()
        {
            IList list = GridControl.List;
            DataView view = list as DataView;
            if (view != null) PopulateColumns(view.Table);
        }

        public void PopulateColumns(DataTable table)
        {
            Columns.Clear();
            foreach (DataColumn column in table.Columns)
                Columns.AddField(column.ColumnName);
            SyncNewItemRow();
        }

        public int FocusedRowHandle
        {
            get
            {
                IList list = GridControl.List;
                if (newItemFocused || (NewItemRowShown && (list == null || list.Count == 0))) return GridControl.NewItemRowHandle;
                DataGridViewRow row = GridControl.CurrentRow;
                if (row != null) return row.Index;
                if (list == null || list.Count == 0) return GridControl.InvalidRowHandle;
                CurrencyManager manager = GridControl.BindingContext == null ? null : GridControl.BindingContext[GridControl.BoundSource] as CurrencyManager;
                return manager == null ? 0 : manager.Position;
            }
            set
            {
                if (value >= 0 && value < GridControl.Rows.Count)
                    foreach (DataGridViewColumn column in GridControl.Columns)
                        if (column.Visible)
                        {
                            GridControl.CurrentCell = GridControl.Rows[value].Cells[column.Index];
                            break;
                        }
                // Focusing the new-item row through this setter raises no FocusedRowChanged here,
                // since only the grid's CurrentCellChanged raises it; the real grid raises the
                // event for this change too.
                newItemFocused = value == GridControl.NewItemRowHandle && NewItemRowShown;
                if (newItemFocused) GridControl.ClearSelection();
            }
        }

        public int TopRowIndex
        {
            get { return Math.Max(0, GridControl.FirstDisplayedScrollingRowIndex); }
            set
            {
                if (GridControl.IsHandleCreated && value >= 0 && value < GridControl.Rows.Count)
                    GridControl.FirstDisplayedScrollingRowIndex = value;
            }
        }

        public void SelectRow(int rowHandle)
        {
            if (rowHandle >= 0 && rowHandle < GridControl.Rows.Count)
                GridControl.Rows[rowHandle].Selected = true;
        }

        public DataRow GetDataRow(int rowHandle)
        {
            IList list = GridControl.List;
            if (list == null || rowHandle < 0 || rowHandle >= list.Count) return null;
            return (list[rowHandle] as DataRowView)?.Row;
        }

        /// <summary>
        /// Row handles map straight to list indexes here; the real grid maps them through sorting,
        /// grouping and filtering.
        /// </summary>
        public int GetDataSourceRowIndex(int rowHandle) { return rowHandle; }

        public bool IsNewItemRow(int rowHandle) { return rowHandle == GridControl.NewItemRowHandle; }

        public void DeleteRow(int rowHandle)
        {
            IList list = GridControl.List;
            if (list != null && rowHandle >= 0 && rowHandle < list.Count)
                list.RemoveAt(rowHandle);
        }

        public void CloseEditor() { GridControl.EndEdit(); }
    }
}
