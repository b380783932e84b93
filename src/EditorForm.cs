using System;
using System.Data;

namespace WZStats
{
    /// <summary>
    /// Editor of one stat table. The grid, the navigator and the property grid share the current
    /// record; beside them are the linked sub-tables, the research tree of the record and the
    /// side-by-side comparison of the rows checked in the grid.
    /// </summary>
    public partial class EditorForm : DevExpress.XtraEditors.XtraForm
    {
        public Stats stats;
        public bool read_only;
        private GridSelectCheckBox selectionClass;

        public EditorForm(Stats stats, bool read_only = false)
        {
            this.stats = stats;
            this.read_only = read_only;
            InitializeComponent();
            dataNavigator1.PositionChanged += (sender, e) => ShowResearchTree();
            Shown += (sender, e) => ShowResearchTree();
        }

        public GridSelectCheckBox SelectionClass
        {
            get { return selectionClass; }
            set
            {
                selectionClass = value;
                selectionClass.SelectionChanged += (sender, e) => ShowComparison();
            }
        }

        /// <summary>
        /// Shows in treeList1 the research tree of the focused record's Code.
        /// </summary>
        public void ShowResearchTree()
        {
            DataTable tbl = dataNavigator1.DataSource as DataTable;
            int pos = dataNavigator1.Position;
            if (tbl == null || !tbl.Columns.Contains("Code") || pos < 0 || pos >= tbl.Rows.Count)
                return;
            treeList1.DataSource = new ClassResearch(stats).MakeResTreeForItem(tbl.Rows[pos]["Code"].ToString());
        }

        /// <summary>
        /// Shows the checked rows in vGridComparison, one column each.
        /// </summary>
        private void ShowComparison()
        {
            DataTable compared = (gridControl1.DataSource as DataTable).Clone();
            foreach (DataRow row in selectionClass.SelectedRows)
                compared.ImportRow(row);
            vGridComparison.DataSource = compared;
        }
    }
}
