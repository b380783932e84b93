// Stand-in for the DevExpress WinForms controls (which can't be had here): shared helper types,
// built on System.Windows.Forms. Only the members that WZStats calls are here.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta)
            : base(buttons, clicks, x, y, delta) { }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
    }

    /// <summary>Font and colour of an element; Changed tells its owner to apply them.</summary>
    public class AppearanceObject
    {
        Font font;
        Color foreColor;
        public event EventHandler Changed;
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public Font Font
        {
            get { return font ?? Control.DefaultFont; }
            set { font = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Skins are not drawn here: the settings are kept and have no effect.</summary>
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.LookAndFeel;
    using DevExpress.XtraEditors.Repository;

    public class XtraForm : Form
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }
    }

    public class MemoEdit : TextBox
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }
        /// <summary>
        /// Properties and MenuManager are only kept: the TextBox never reads them, so settings such
        /// as word wrap have no effect here, while on the real MemoEdit they change the editor.
        /// </summary>
        public RepositoryItemMemoEdit Properties { get; } = new RepositoryItemMemoEdit();
        public object MenuManager { get; set; }
    }

    public class XtraScrollableControl : Panel
    {
        public XtraScrollableControl() { AutoScroll = true; }
    }

    public class StyleController : Component, ISupportInitialize
    {
        public StyleController(IContainer container) { container.Add(this); }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SimpleButton : Button { }

    public class SplitContainerControl : SplitContainer
    {
        /// <summary>The splitter distance, kept inside the control's current size.</summary>
        public int SplitterPosition
        {
            get { return SplitterDistance; }
            set
            {
                int size = Orientation == Orientation.Vertical ? Width : Height;
                SplitterDistance = Math.Max(Panel1MinSize, Math.Min(value, size - Panel2MinSize - SplitterWidth));
            }
        }
    }

    /// <summary>The in-place editor handed to a button click as its sender.</summary>
    public class ButtonEdit : Control
    {
        public object EditValue { get; set; }
        public RepositoryItemButtonEdit Properties { get; set; }
    }

    public class GridLookUpEdit : ButtonEdit { }

    /// <summary>Record navigator: moves the current record of its DataSource in the form's
    /// BindingContext, so controls bound to the same source follow it. Without a DataSource it
    /// keeps the position itself.</summary>
    public class DataNavigator : UserControl
    {
        object dataSource;
        CurrencyManager manager;
        int position = -1;
        readonly Label label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        public event EventHandler PositionChanged;

        public DataNavigator()
        {
            Height = 24;
            Controls.Add(label);
            // Only first, next, previous and last buttons are made here; the real navigator also
            // has page, append, remove and edit buttons.
            string[] captions = { ">|", ">", "<", "|<" };
            for (int i = 0; i < captions.Length; i++)
            {
                int step = i;
                Button b = new Button { Text = captions[i], Width = 28, Dock = DockStyle.Left };
                b.Click += (s, e) => Step(step);
                Controls.Add(b);
            }
        }

        void Step(int button)
        {
            int count = manager == null ? 0 : manager.Count;
            if (count == 0) return;
            int[] targets = { count - 1, Position + 1, Position - 1, 0 };
            Position = Math.Max(0, Math.Min(count - 1, targets[button]));
        }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; Attach(); }
        }

        public int Position
        {
            get { return manager != null ? manager.Position : position; }
            set
            {
                if (manager != null) { manager.Position = value; return; }
                if (position == value) return;
                position = value;
                OnPositionChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            Attach();
        }

        void Attach()
        {
            CurrencyManager cm = dataSource != null && BindingContext != null ? (CurrencyManager)BindingContext[dataSource] : null;
            if (cm == manager) return;
            if (manager != null)
            {
                manager.PositionChanged -= OnPositionChanged;
                manager.ListChanged -= OnListChanged;
            }
            manager = cm;
            if (manager != null)
            {
                manager.PositionChanged += OnPositionChanged;
                manager.ListChanged += OnListChanged;
            }
            UpdateLabel();
        }

        void OnListChanged(object sender, ListChangedEventArgs e) { UpdateLabel(); }

        void OnPositionChanged(object sender, EventArgs e)
        {
            UpdateLabel();
            PositionChanged?.Invoke(this, EventArgs.Empty);
        }

        void UpdateLabel()
        {
            label.Text = "Record " + (Position + 1) + " of " + (manager == null ? 0 : manager.Count);
        }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; }
        public string Description { get; }
    }

    /// <summary>A group of radio buttons, one per item of Properties.Items.</summary>
    public class RadioGroup : Panel
    {
        public RepositoryItemRadioGroup Properties { get; }
        int selectedIndex = -1;

        public RadioGroup()
        {
            Properties = new RepositoryItemRadioGroup();
            Properties.Items.Changed += (s, e) => Rebuild();
        }

        void Rebuild()
        {
            Controls.Clear();
            for (int i = Properties.Items.Count - 1; i >= 0; i--)
            {
                int index = i;
                RadioButton rb = new RadioButton { Text = Properties.Items[i].Description, Dock = DockStyle.Top, AutoSize = true, Checked = i == selectedIndex };
                rb.CheckedChanged += (s, e) => { if (rb.Checked) selectedIndex = index; };
                Controls.Add(rb);
            }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            // Setting the index only rebuilds the buttons, and a click on a button changes the
            // index, both without any change event in this stub; the real RadioGroup raises
            // SelectedIndexChanged for these changes.
            set { selectedIndex = value; Rebuild(); }
        }
    }
}
