// Stand-in for the DevExpress WinForms controls (which can't be had here): the vertical grid, one
// line per row (field). SingleRecordView edits the current record of its DataSource, shared with
// the grid and navigator bound to the same source; MultiRecordView shows each record as a column.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class RowProperties
    {
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        public RepositoryItem RowEdit { get; set; }
    }

    public class BaseRow
    {
        public RowProperties Properties { get; } = new RowProperties();
        public string Name { get; set; }
    }

    public class EditorRow : BaseRow { }

    public class CategoryRow : BaseRow
    {
        public CategoryRow(string caption) { Properties.Caption = caption; }
    }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(BaseRow row, BaseRow oldRow) { Row = row; OldRow = oldRow; }
        public BaseRow Row { get; }
        public BaseRow OldRow { get; }
    }
}

namespace DevExpress.XtraVerticalGrid
{
    public enum LayoutViewStyle { BandsView, SingleRecordView, MultiRecordView }

    public class VGridRows : List<BaseRow>
    {
        internal event EventHandler Changed;
        /// <summary>
        /// Only Add raises Changed and refills the grid. Rows inserted or removed through the other
        /// List methods show after the next DataSource or binding change, whereas DevExpress
        /// updates the control at once.
        /// </summary>
        public new void Add(BaseRow row)
        {
            base.Add(row);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class VGridControl : UserControl
    {
        readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            ColumnHeadersVisible = false, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.CellSelect,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        object dataSource;
        CurrencyManager manager;
        bool filling;
        BaseRow focusedRow;

        public VGridControl()
        {
            Controls.Add(grid);
            Rows.Changed += (s, e) => Fill();
            grid.CurrentCellChanged += (s, e) =>
            {
                BaseRow row = grid.CurrentCell == null ? null : Rows[grid.CurrentCell.RowIndex];
                if (row == focusedRow || filling) return;
                BaseRow old = focusedRow;
                focusedRow = row;
                if (row != null) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(row, old));
            };
            grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (grid.CurrentCell is DataGridViewComboBoxCell) grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            grid.CellValueChanged += (s, e) =>
            {
                if (!filling && e.RowIndex >= 0 && e.ColumnIndex == 1)
                    Write(Rows[e.RowIndex], grid.Rows[e.RowIndex].Cells[1].Value);
            };
            grid.CellFormatting += (s, e) =>
            {
                RepositoryItemGridLookUpEdit lookup = e.RowIndex >= 0 && e.ColumnIndex > 0 ? Rows[e.RowIndex].Properties.RowEdit as RepositoryItemGridLookUpEdit : null;
                if (lookup != null) e.Value = lookup.GetDisplayText(e.Value);
            };
            grid.CellPainting += (s, e) =>
            {
                if (e.RowIndex >= 0 && e.ColumnIndex == 1 && LayoutStyle != LayoutViewStyle.MultiRecordView)
                {
                    IList<EditorButton> buttons = ButtonsOf(Rows[e.RowIndex]);
                    if (buttons.Count > 0) EditorButtonPainter.Paint(e, buttons);
                }
            };
            grid.CellMouseClick += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex != 1 || LayoutStyle == LayoutViewStyle.MultiRecordView) return;
                EditorButton button = EditorButtonPainter.HitTest(grid.Columns[1].Width, e.X, ButtonsOf(Rows[e.RowIndex]));
                if (button == null) return;
                // A click on the current cell has opened its text box; closed first, it can't write the old value back.
                grid.EndEdit();
                PressButton(e.RowIndex, button);
            };
            grid.DataError += (s, e) => e.ThrowException = false;
        }

        public VGridRows Rows { get; } = new VGridRows();
        /// <summary>
        /// Setting LayoutStyle by itself neither rebuilds the columns nor rebinds; it takes effect
        /// at the next DataSource, binding or Rows change. The DevExpress control lays itself out
        /// again when this property changes.
        /// </summary>
        public LayoutViewStyle LayoutStyle { get; set; } = LayoutViewStyle.SingleRecordView;
        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; Attach(); Fill(); }
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            Attach();
            Fill();
        }

        void Attach()
        {
            CurrencyManager cm = dataSource != null && BindingContext != null && LayoutStyle != LayoutViewStyle.MultiRecordView
                ? (CurrencyManager)BindingContext[dataSource] : null;
            if (cm == manager) return;
            if (manager != null)
            {
                manager.PositionChanged -= OnManagerChanged;
                manager.ListChanged -= OnManagerChanged;
            }
            manager = cm;
            if (manager != null)
            {
                manager.PositionChanged += OnManagerChanged;
                manager.ListChanged += OnManagerChanged;
            }
        }

        void OnManagerChanged(object sender, EventArgs e)
        {
            if (!filling && !grid.IsCurrentCellInEditMode) FillValues();
        }

        /// <summary>The records shown: the current one, or all of them in MultiRecordView.</summary>
        List<DataRow> Records()
        {
            List<DataRow> records = new List<DataRow>();
            if (LayoutStyle == LayoutViewStyle.MultiRecordView)
            {
                IList list = dataSource as DataView ?? (dataSource as DataTable)?.DefaultView;
                if (list != null) foreach (DataRowView view in list) records.Add(view.Row);
            }
            else if (manager != null && manager.Position >= 0 && manager.Position < manager.Count)
                records.Add(((DataRowView)manager.Current).Row);
            return records;
        }

        void Fill()
        {
            filling = true;
            grid.Rows.Clear();
            grid.Columns.Clear();
            grid.Columns.Add("Caption", "");
            grid.Columns[0].ReadOnly = true;
            grid.Columns[0].FillWeight = 40;
            int records = LayoutStyle == LayoutViewStyle.MultiRecordView ? Records().Count : 1;
            for (int i = 0; i < records; i++) grid.Columns.Add("Record" + i, "");
            foreach (BaseRow row in Rows)
            {
                int index = grid.Rows.Add();
                DataGridViewRow line = grid.Rows[index];
                line.Cells[0].Value = row.Properties.Caption;
                if (row is CategoryRow)
                {
                    line.ReadOnly = true;
                    line.DefaultCellStyle.BackColor = SystemColors.ControlLight;
                    line.DefaultCellStyle.Font = new Font(grid.Font, FontStyle.Bold);
                    continue;
                }
                RepositoryItemComboBox combo = row.Properties.RowEdit as RepositoryItemComboBox;
                if (combo != null && !combo.ReadOnly && LayoutStyle != LayoutViewStyle.MultiRecordView)
                    line.Cells[1] = new DataGridViewComboBoxCell { DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing };
                // In this stub every line is read-only in MultiRecordView, whereas DevExpress lets
                // records be edited in that view.
                line.ReadOnly = LayoutStyle == LayoutViewStyle.MultiRecordView || row.Properties.RowEdit == null || row.Properties.RowEdit.ReadOnly
                    || row.Properties.RowEdit is RepositoryItemGridLookUpEdit;
                line.Cells[0].ReadOnly = true;
            }
            filling = false;
            FillValues();
        }

        void FillValues()
        {
            filling = true;
            List<DataRow> records = Records();
            for (int r = 0; r < Rows.Count && r < grid.Rows.Count; r++)
            {
                string field = Rows[r].Properties.FieldName;
                for (int c = 1; c < grid.Columns.Count; c++)
                {
                    DataRow record = c - 1 < records.Count ? records[c - 1] : null;
                    object value = record != null && field != "" && record.Table.Columns.Contains(field) ? record[field] : null;
                    DataGridViewComboBoxCell comboCell = grid.Rows[r].Cells[c] as DataGridViewComboBoxCell;
                    if (comboCell != null)
                    {
                        comboCell.Items.Clear();
                        foreach (object item in ((RepositoryItemComboBox)Rows[r].Properties.RowEdit).Items) comboCell.Items.Add(item.ToString());
                        if (value != null && !comboCell.Items.Contains(value.ToString())) comboCell.Items.Add(value.ToString());
                        value = value?.ToString();
                    }
                    grid.Rows[r].Cells[c].Value = value == DBNull.Value ? null : value;
                }
            }
            filling = false;
        }

        IList<EditorButton> ButtonsOf(BaseRow row)
        {
            RepositoryItem edit = row.Properties.RowEdit;
            if (edit is RepositoryItemGridLookUpEdit) return ((RepositoryItemGridLookUpEdit)edit).Buttons;
            if (edit is RepositoryItemSpinEdit && !edit.ReadOnly)
                return new[] { new EditorButton(ButtonPredefines.SpinUp), new EditorButton(ButtonPredefines.SpinDown) };
            return new EditorButton[0];
        }

        void PressButton(int rowIndex, EditorButton button)
        {
            BaseRow row = Rows[rowIndex];
            object value = grid.Rows[rowIndex].Cells[1].Value;
            if (button.Kind == ButtonPredefines.SpinUp || button.Kind == ButtonPredefines.SpinDown)
            {
                int number;
                int.TryParse(Convert.ToString(value), out number);
                // Spin buttons always step by 1 and parse the value as an int, so a non-integer
                // value starts from 0; DevExpress's spin edit steps by its Increment and keeps
                // decimals.
                Write(row, number + (button.Kind == ButtonPredefines.SpinUp ? 1 : -1));
                return;
            }
            RepositoryItemGridLookUpEdit lookup = (RepositoryItemGridLookUpEdit)row.Properties.RowEdit;
            if (button.Kind == ButtonPredefines.Combo)
            {
                if (!lookup.ReadOnly) ShowLookUp(lookup, row, grid.GetCellDisplayRectangle(1, rowIndex, false));
                return;
            }
            lookup.PerformClick(new GridLookUpEdit { EditValue = value }, button);
        }

        /// <summary>Drops the lookup's grid under the cell; a click on a row stores its ValueMember.</summary>
        void ShowLookUp(RepositoryItemGridLookUpEdit lookup, BaseRow row, Rectangle cell)
        {
            ToolStripDropDown drop = new ToolStripDropDown { Padding = Padding.Empty };
            Control view = lookup.View.GridControl;
            drop.Items.Add(new ToolStripControlHost(view) { Padding = Padding.Empty, AutoSize = false, Size = view.Size });
            DevExpress.XtraGrid.Views.Grid.RowClickEventHandler pick = null;
            pick = (s, e) =>
            {
                DataRow picked = lookup.View.GetDataRow(e.RowHandle);
                lookup.View.RowClick -= pick;
                drop.Close();
                if (picked != null) Write(row, picked[lookup.ValueMember]);
            };
            lookup.View.RowClick += pick;
            drop.Closed += (s, e) => lookup.View.RowClick -= pick;
            drop.Show(grid, new Point(cell.Left, cell.Bottom));
        }

        /// <summary>Writes the value into the current record's DataRow at once.</summary>
        void Write(BaseRow row, object value)
        {
            List<DataRow> records = Records();
            if (records.Count == 0 || LayoutStyle == LayoutViewStyle.MultiRecordView) return;
            DataRow record = records[0];
            DataColumn column = record.Table.Columns[row.Properties.FieldName];
            if (column == null) return;
            string text = Convert.ToString(value);
            int number;
            if (text == "") value = DBNull.Value;
            else if (column.DataType == typeof(int))
            {
                if (!int.TryParse(text, out number)) { FillValues(); return; }
                value = number;
            }
            else value = text;
            filling = true;
            record[column] = value;
            filling = false;
            FillValues();
        }
    }
}
