namespace WZStats
{
    partial class EditorForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.dataNavigator1 = new DevExpress.XtraEditors.DataNavigator();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabProperties = new System.Windows.Forms.TabPage();
            this.splitContainerControl3 = new DevExpress.XtraEditors.SplitContainerControl();
            this.vGridControl1 = new DevExpress.XtraVerticalGrid.VGridControl();
            this.memoDescr = new DevExpress.XtraEditors.MemoEdit();
            this.ContainerForValueList = new DevExpress.XtraEditors.XtraScrollableControl();
            this.tabResearchTree = new System.Windows.Forms.TabPage();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.tabComparison = new System.Windows.Forms.TabPage();
            this.vGridComparison = new DevExpress.XtraVerticalGrid.VGridControl();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.gridControl1);
            this.splitContainerControl1.Panel1.Controls.Add(this.dataNavigator1);
            this.splitContainerControl1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainerControl1.Size = new System.Drawing.Size(1000, 560);
            this.splitContainerControl1.SplitterPosition = 560;
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            // 
            // dataNavigator1
            // 
            this.dataNavigator1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataNavigator1.Name = "dataNavigator1";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabProperties);
            this.tabControl1.Controls.Add(this.tabResearchTree);
            this.tabControl1.Controls.Add(this.tabComparison);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(436, 560);
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.splitContainerControl3);
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.Size = new System.Drawing.Size(428, 534);
            this.tabProperties.Text = "Properties";
            // 
            // splitContainerControl3
            // 
            this.splitContainerControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerControl3.Name = "splitContainerControl3";
            this.splitContainerControl3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerControl3.Panel1.Controls.Add(this.vGridControl1);
            this.splitContainerControl3.Panel1.Controls.Add(this.memoDescr);
            this.splitContainerControl3.Panel2.Controls.Add(this.ContainerForValueList);
            this.splitContainerControl3.Size = new System.Drawing.Size(428, 534);
            this.splitContainerControl3.SplitterPosition = 454;
            // 
            // vGridControl1
            // 
            this.vGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vGridControl1.Name = "vGridControl1";
            this.vGridControl1.Size = new System.Drawing.Size(428, 394);
            // 
            // memoDescr
            // 
            this.memoDescr.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.memoDescr.Name = "memoDescr";
            this.memoDescr.ReadOnly = true;
            this.memoDescr.Size = new System.Drawing.Size(428, 60);
            // 
            // ContainerForValueList
            // 
            this.ContainerForValueList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContainerForValueList.Name = "ContainerForValueList";
            // 
            // tabResearchTree
            // 
            this.tabResearchTree.Controls.Add(this.treeList1);
            this.tabResearchTree.Name = "tabResearchTree";
            this.tabResearchTree.Text = "Research tree";
            // 
            // treeList1
            // 
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.KeyFieldName = "ID";
            this.treeList1.Name = "treeList1";
            this.treeList1.ParentFieldName = "ParentID";
            // 
            // tabComparison
            // 
            this.tabComparison.Controls.Add(this.vGridComparison);
            this.tabComparison.Name = "tabComparison";
            this.tabComparison.Text = "Comparison of checked rows";
            // 
            // vGridComparison
            // 
            this.vGridComparison.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vGridComparison.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.MultiRecordView;
            this.vGridComparison.Name = "vGridComparison";
            // 
            // EditorForm
            // 
            this.ClientSize = new System.Drawing.Size(1000, 560);
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "EditorForm";
            this.Text = "Stat editor";
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        public DevExpress.XtraGrid.GridControl gridControl1;
        public DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        public DevExpress.XtraEditors.DataNavigator dataNavigator1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabProperties;
        public DevExpress.XtraEditors.SplitContainerControl splitContainerControl3;
        public DevExpress.XtraVerticalGrid.VGridControl vGridControl1;
        public DevExpress.XtraEditors.MemoEdit memoDescr;
        public DevExpress.XtraEditors.XtraScrollableControl ContainerForValueList;
        private System.Windows.Forms.TabPage tabResearchTree;
        public DevExpress.XtraTreeList.TreeList treeList1;
        private System.Windows.Forms.TabPage tabComparison;
        public DevExpress.XtraVerticalGrid.VGridControl vGridComparison;
    }
}
