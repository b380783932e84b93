using System.Windows.Forms;

namespace WZStats
{
    /// <summary>
    /// One linked sub-table of the editor: gridControl1 shows the link rows, simpleButton1 deletes
    /// the focused one. A read-only grid offers neither the new-item row nor the delete button.
    /// </summary>
    public partial class LinkGrid : UserControl
    {
        public LinkGrid(bool read_only)
        {
            InitializeComponent();
            if (!read_only)
                gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            simpleButton1.Enabled = !read_only;
        }
    }
}
