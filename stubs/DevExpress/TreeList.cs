// Stand-in for the DevExpress WinForms controls (which can't be had here): a tree of the records
// of a flat table, each record under the one whose KeyFieldName equals its ParentFieldName.
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode : TreeNode
    {
        internal TreeListNode(DataRowView record, string text) : base(text) { Record = record; }
        internal DataRowView Record { get; }
    }
}

namespace DevExpress.XtraTreeList
{
    using DevExpress.XtraTreeList.Nodes;

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
    }

    public class TreeList : TreeView
    {
        object dataSource;
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; Build(); }
        }

        void Build()
        {
            BeginUpdate();
            Nodes.Clear();
            DataView view = dataSource as DataView ?? (dataSource as DataTable)?.DefaultView;
            if (view != null)
            {
                Dictionary<string, TreeListNode> byKey = new Dictionary<string, TreeListNode>();
                List<TreeListNode> nodes = new List<TreeListNode>();
                foreach (DataRowView record in view)
                {
                    List<string> cells = new List<string>();
                    foreach (DataColumn column in view.Table.Columns)
                        if (column.ColumnName != KeyFieldName && column.ColumnName != ParentFieldName)
                            cells.Add(record[column.ColumnName].ToString());
                    // Each record becomes a single node whose text joins its non-key cells with "
                    // |  ", where DevExpress shows the cells in columns.
                    TreeListNode node = new TreeListNode(record, string.Join("  |  ", cells));
                    byKey[record[KeyFieldName].ToString()] = node;
                    nodes.Add(node);
                }
                foreach (TreeListNode node in nodes)
                {
                    TreeListNode parent;
                    if (byKey.TryGetValue(node.Record[ParentFieldName].ToString(), out parent) && parent != node)
                        parent.Nodes.Add(node);
                    else
                        Nodes.Add(node);
                }
                ExpandAll();
            }
            EndUpdate();
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            return new TreeListHitInfo { Node = GetNodeAt(point) as TreeListNode };
        }

        public object GetDataRecordByNode(TreeListNode node)
        {
            return node?.Record;
        }
    }
}
