// Stand-in for the DevExpress WinForms controls (which can't be had here): editor settings
// (repository items) and editor buttons. The grids read them to choose and draw their editors.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Ellipsis, Combo, SpinUp, SpinDown }
    public enum SpinStyles { Horizontal, Vertical }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }
    }

    public class EditorButtonCollection : List<EditorButton> { }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }

    /// <summary>Draws editor buttons at the right of a grid cell and finds the one under a point.</summary>
    static class EditorButtonPainter
    {
        const int ButtonWidth = 18;

        static Rectangle Bounds(Rectangle cell, int count, int index)
        {
            return new Rectangle(cell.Right - ButtonWidth * (count - index) - 1, cell.Top + 1, ButtonWidth, cell.Height - 3);
        }

        public static void Paint(DataGridViewCellPaintingEventArgs e, IList<EditorButton> buttons)
        {
            e.Paint(e.CellBounds, DataGridViewPaintParts.All);
            for (int i = 0; i < buttons.Count; i++)
            {
                Rectangle r = Bounds(e.CellBounds, buttons.Count, i);
                ControlPaint.DrawButton(e.Graphics, r, ButtonState.Normal);
                EditorButton b = buttons[i];
                string mark = b.Kind == ButtonPredefines.Ellipsis ? "..." : b.Kind == ButtonPredefines.Combo ? "v"
                    : b.Kind == ButtonPredefines.SpinUp ? "+" : b.Kind == ButtonPredefines.SpinDown ? "-" : "";
                if (b.Image != null)
                    e.Graphics.DrawImage(b.Image, r.X + (r.Width - Math.Min(b.Image.Width, r.Width)) / 2, r.Y + (r.Height - Math.Min(b.Image.Height, r.Height)) / 2, Math.Min(b.Image.Width, r.Width), Math.Min(b.Image.Height, r.Height));
                TextRenderer.DrawText(e.Graphics, mark, e.CellStyle.Font, r, SystemColors.ControlText);
            }
            e.Handled = true;
        }

        /// <summary>The button under x, counted from the cell's left edge, or null.</summary>
        public static EditorButton HitTest(int cellWidth, int x, IList<EditorButton> buttons)
        {
            Rectangle cell = new Rectangle(0, 0, cellWidth, 20);
            for (int i = 0; i < buttons.Count; i++)
            {
                Rectangle r = Bounds(cell, buttons.Count, i);
                if (x >= r.Left && x < r.Right) return buttons[i];
            }
            return null;
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public bool ReadOnly { get; set; }
        /// <summary>
        /// BeginInit and EndInit do nothing in this stub; in DevExpress they suspend and then
        /// resume the item's change notifications around initialization.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem { }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public bool WordWrap { get; set; } = true;
    }

    public class RepositoryItemSpinEdit : RepositoryItemTextEdit
    {
        public SpinStyles SpinStyle { get; set; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit() { Buttons.Add(new EditorButton()); }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>Raises ButtonClick for the button as pressed in the given editor.</summary>
        public void PerformClick(ButtonEdit editor, EditorButton button)
        {
            editor.Properties = this;
            ButtonClick?.Invoke(editor, new ButtonPressedEventArgs(button));
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox() { Buttons[0].Kind = ButtonPredefines.Combo; }
        /// <summary>
        /// Items is a plain List&lt;object&gt; here, where DevExpress uses its own
        /// ComboBoxItemCollection.
        /// </summary>
        public List<object> Items { get; } = new List<object>();
    }

    /// <summary>Picks a row of DataSource in the View's grid: stores ValueMember, shows DisplayMember.</summary>
    public class RepositoryItemGridLookUpEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemGridLookUpEdit()
        {
            Buttons[0].Kind = ButtonPredefines.Combo;
            new GridControl { Width = 400, Height = 200, BindingContext = new BindingContext() }.MainView = View;
        }
        public object DataSource { get; set; }
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }
        public GridView View { get; } = new GridView();

        public void PopulateViewColumns()
        {
            View.GridControl.DataSource = DataSource;
            View.PopulateColumns();
        }

        /// <summary>The DisplayMember text of the row whose ValueMember equals value.</summary>
        public string GetDisplayText(object value)
        {
            // Only a DataTable source holding both members is searched, matching values by their
            // string form; for any other source the raw value's text is shown, whereas DevExpress
            // looks the value up in any list source.
            System.Data.DataTable table = DataSource as System.Data.DataTable;
            if (table != null && table.Columns.Contains(ValueMember) && table.Columns.Contains(DisplayMember))
                foreach (System.Data.DataRow row in table.Rows)
                    if (row[ValueMember].ToString() == Convert.ToString(value))
                        return row[DisplayMember].ToString();
            return Convert.ToString(value);
        }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
    }

    public class RadioGroupItemCollection : Collection<RadioGroupItem>
    {
        public event EventHandler Changed;
        public void AddRange(RadioGroupItem[] items)
        {
            foreach (RadioGroupItem item in items) Items.Add(item);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
