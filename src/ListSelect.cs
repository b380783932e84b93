using System.Windows.Forms;

namespace makelist
{
    /// <summary>
    /// A list to pick from: the caller sets gridControl1.DataSource and handles gridView1.RowClick;
    /// dataNavigator1.Position follows the focused row.
    /// </summary>
    public partial class ListSelect : Form
    {
        public ListSelect()
        {
            InitializeComponent();
            gridControl1.DataSourceChanged += (sender, e) => dataNavigator1.DataSource = gridControl1.DataSource;
            gridView1.FocusedRowChanged += (sender, e) => dataNavigator1.Position = gridView1.GetDataSourceRowIndex(e.FocusedRowHandle);
        }
    }
}
