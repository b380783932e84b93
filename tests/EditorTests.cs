/*
 * xUnit tests that open stat files or the stock stats through Env and MainForm, open an EditorForm
 * on a table, and check its grids, property grid, research tree and comparison grid against the
 * DataTables in main.OpenedStats. The tests act through the controls as a user would, for instance
 * setting a cell of the DataGridView that VGridControl keeps as its only child and then reading
 * the bound DataRow. Every form is closed in finally, because an editor left open keeps its
 * handlers on shared tables; the prerequisite test counts those handlers to check that they go
 * away.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Nodes;
using makelist;
using WZStats;
using Xunit;

public class EditorTests
{
    /// <summary>Runs an action on the calling thread just before the posted work.</summary>
    class ActFirstContext : System.Threading.SynchronizationContext
    {
        /// <summary>
        /// Must be set before the context is used; a null First makes Send throw before the work
        /// runs.
        /// </summary>
        public Action First;
        /// <summary>
        /// The test calls First on every Send, ahead of the work, so it can change a table while
        /// the calculation is in progress.
        /// </summary>
        public override void Send(System.Threading.SendOrPostCallback work, object state) { First(); work(state); }
    }

    [Fact]
    public void Editor_ShowsTheTable_AndAPropertyEditReachesTheDataTable()
    {
        using (MainForm main = Env.NewMainForm())
        {
            main.OpenFile(Env.Sample);
            EditorForm form = main.OpenStatEditor_forCommonFile("weapons.txt", "Cannon1Mk1");
            try
            {
                // The sample holds four weapons; opening on Cannon1Mk1 leaves both the navigator
                // and the grid's focus on its row, index 2, so they share one current position.
                Assert.Equal(4, form.gridControl1.Rows.Count);
                Assert.Equal(2, form.dataNavigator1.Position);
                Assert.Equal(2, form.gridView1.FocusedRowHandle);
                // The check uses display order, not column index: CheckMarkSelection must show
                // before Name and Code.
                Assert.Equal(new[] { "CheckMarkSelection", "Name", "Code" }, form.gridControl1.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Take(3).Select(c => c.Name));

                // Column 0 holds the captions and column 1 the current record's values, one line
                // per vertical-grid row.
                DataGridView properties = (DataGridView)form.vGridControl1.Controls[0];
                string[] captions = properties.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
                Assert.Equal(new[] { "Name", "Main", "Code", "Combat", "Weapon class", "Damage", "Long range", "Research", "Total research points" }, captions);
                Assert.Equal("Cannon1Mk1", properties.Rows[2].Cells[1].Value);

                // Setting the cell raises CellValueChanged, and VGridControl writes the value into
                // the DataRow at once, parsing "40" for the int Damage column, so the table holds
                // 40 without leaving the cell.
                properties.Rows[5].Cells[1].Value = "40";
                Assert.Equal(40, Env.Row(main.OpenedStats, "weapons.txt", "Cannon1Mk1")["Damage"]);
                form.dataNavigator1.Position = 0;
                Assert.Equal(14, properties.Rows[5].Cells[1].Value);

                // Moving the current cell to another line raises FocusedRowChanged, and the form
                // then shows the field's description in memoDescr.
                properties.CurrentCell = properties.Rows[5].Cells[0];
                Assert.Equal("Damage of one shot", form.memoDescr.Text);
            }
            finally { form.Close(); }
        }
    }

    /// <summary>
    /// Each of the 17 table links opens an editor on its table, with the stock stats loaded.
    /// </summary>
    [Fact]
    public void EveryTableLink_OpensAnEditorOnItsTable()
    {
        using (MainForm main = Env.NewMainForm())
        {
            // The stock stats have every table loaded, so each link below has data to show.
            main.OpenedStats = Env.OriginalStats(main);
            foreach (string table in Env.EditorTables)
            {
                EditorForm form = main.OpenStatEditor_forCommonFile(table);
                Assert.Equal("Stat editor for " + table, form.Text);
                // The editor's grid must show one line per row of the table, so no row is filtered
                // out or added.
                Assert.Equal(main.OpenedStats.FileList[table].data.Rows.Count, form.gridControl1.Rows.Count);
                form.Close();
            }
        }
    }

    /// <summary>
    /// For a table the open file lacks, choice 1 of the options dialog loads it from mp.wz.
    /// </summary>
    [Fact]
    public void MissingTable_ChoiceOne_LoadsItFromTheGameFolder()
    {
        // A WinForms Timer ticks on the UI thread, and it keeps ticking inside the modal loop of a
        // dialog shown by OpenStatEditor_forCommonFile, so it can answer that dialog.
        using (MainForm main = Env.NewMainForm())
        using (Timer answer = new Timer { Interval = 200 })
        {
            main.OpenFile(Env.Sample);
            // Answers the options dialog with choice 1 and cancels any other dialog.
            answer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    OptionsMessageForm options = open as OptionsMessageForm;
                    // SelectedIndex 1 is the second radio item, which is choice 1 of the options
                    // dialog.
                    if (options != null) options.radioGroup1.SelectedIndex = 1;
                    // Setting DialogResult on a modal form closes it, which ends the ShowDialog
                    // call waiting inside OpenStatEditor_forCommonFile.
                    open.DialogResult = options != null ? DialogResult.OK : DialogResult.Cancel;
                }
            };
            answer.Start();
            EditorForm form = main.OpenStatEditor_forCommonFile("body.txt");
            // Stopped before the asserts, so no later dialog gets answered.
            answer.Stop();
            Assert.NotNull(form);
            form.Close();
            // The loaded table opens for editing, and its rows reach OpenedStats: Body5REC has 130
            // Hitpoints.
            Assert.False(form.read_only);
            Assert.Equal(130, Env.Row(main.OpenedStats, "body.txt", "Body5REC")["Hitpoints"]);
        }
    }

    /// <summary>
    /// Adds a prerequisite through the picker's double-click handler, then deletes it with the
    /// sub-grid's button: the link table and the count column follow, and the handlers of research
    /// editors opened before, closed or still open, leave their rows' counts right; closed editors
    /// leave no handler on the link table.
    /// </summary>
    [Fact]
    public void Prerequisites_AddAndDeleteLinks_UpdateTheCount()
    {
        using (MainForm main = Env.NewMainForm())
        {
            main.OpenedStats = Env.OriginalStats(main);
            // Counts the delegates in the link table's _onRowDeletedDelegate field, giving 0 when
            // the field is null; this count is compared at the end.
            Func<int> deleteHandlers = () => Env.Field<Delegate>(main.OpenedStats.FileList["prresearch.txt"].data, "_onRowDeletedDelegate")?.GetInvocationList().Length ?? 0;
            int handlersBefore = deleteHandlers();
            // This editor is closed at once, yet the delete below must still leave its row's count
            // right, 0 for R-Sys-Engineering01, and must leave no handler behind.
            main.OpenStatEditor_forCommonFile("research.txt", "R-Sys-Engineering01").Close();
            EditorForm other = main.OpenStatEditor_forCommonFile("research.txt", "R-Wpn-MG1Mk1");
            EditorForm form = main.OpenStatEditor_forCommonFile("research.txt", "R-Struc-Factory");
            try
            {
                DataTable research = main.OpenedStats.FileList["research.txt"].data;
                DataTable links = main.OpenedStats.FileList["prresearch.txt"].data;
                LinkGrid grid = Env.Find<LinkGrid>(form.ContainerForValueList);
                // R-Struc-Factory starts with one prerequisite link.
                Assert.Equal(1, grid.gridControl1.Rows.Count);

                grid.gridView1.FocusedRowHandle = GridControl.NewItemRowHandle;
                ListSelect picker = new ListSelect();
                picker.gridControl1.DataSource = research;
                picker.dataNavigator1.Position = 2;
                // The Linker comes from the Expression of the research.txt stat field captioned
                // Prerequisites.
                Stats.Linker linker = new Stats.Linker((string)main.OpenedStats.statfields.SelectFields("research.txt", "Caption = 'Prerequisites'")[0]["Expression"], "Prerequisites");
                // DXMouseEventArgs with a click count of 2 makes this row click a double-click.
                // LinkSelect_RowClick is called by name on main, with the picker, the sub-grid's
                // and the editor's views, and the form.
                RowClickEventArgs doubleClick = new RowClickEventArgs(new DXMouseEventArgs(MouseButtons.Left, 2, 1, 1, 0), 0);
                Env.Call(main, "LinkSelect_RowClick", picker.gridView1, doubleClick, null, linker, picker, grid.gridView1, form.gridView1, form, 0);

                // The pick adds exactly one link row for R-Vehicle-Body01, the count column goes
                // from 1 to 2, and the sub-grid shows both links.
                Assert.Single(links.Select("ResearchCode = 'R-Struc-Factory' AND PreresearchCode = 'R-Vehicle-Body01'"));
                Assert.Equal(2, Env.Row(main.OpenedStats, "research.txt", "R-Struc-Factory")["Prerequisites"]);
                Assert.Equal(2, grid.gridControl1.Rows.Count);

                grid.gridView1.FocusedRowHandle = 1;
                grid.simpleButton1.PerformClick();
                Assert.Empty(links.Select("ResearchCode = 'R-Struc-Factory' AND PreresearchCode = 'R-Vehicle-Body01'"));
                Assert.Equal(1, Env.Row(main.OpenedStats, "research.txt", "R-Struc-Factory")["Prerequisites"]);
                // The other editors' handlers must leave their own rows alone: R-Sys-Engineering01
                // keeps 0 links and R-Wpn-MG1Mk1 keeps 1.
                Assert.Equal(0, Env.Row(main.OpenedStats, "research.txt", "R-Sys-Engineering01")["Prerequisites"]);
                Assert.Equal(1, Env.Row(main.OpenedStats, "research.txt", "R-Wpn-MG1Mk1")["Prerequisites"]);
            }
            finally { form.Close(); other.Close(); }
            // With both forms closed, the link table must hold as many handlers as it did before
            // any editor opened.
            Assert.Equal(handlersBefore, deleteHandlers());
        }
    }

    /// <summary>
    /// Without the stock stats, a lookup field whose table is not loaded gets a plain editor.
    /// </summary>
    [Fact]
    public void Editor_WithoutStockStats_GivesLookupsAPlainEditor()
    {
        using (MainForm main = Env.NewMainForm())
        {
            // Only names.txt and templates.txt are loaded from base.wz, so the tables that
            // templates' lookup fields point to are absent. The test passes if opening and closing
            // the editor throws nothing.
            main.OpenedStats = new Stats("filelist.csv", "stats_metadata.csv", main);
            main.OpenedStats.Load(Path.Combine(Env.WzDir, "base.wz"), "names.txt", true);
            main.OpenedStats.Load(Path.Combine(Env.WzDir, "base.wz"), "templates.txt", true);
            main.OpenStatEditor_forCommonFile("templates.txt").Close();
        }
    }

    [Fact]
    public void ResearchTree_ShowsTwoLevelsOfPrerequisites()
    {
        using (MainForm main = Env.NewMainForm())
        {
            main.OpenedStats = Env.OriginalStats(main);
            EditorForm form = main.OpenStatEditor_forCommonFile("research.txt", "R-Wpn-MG2Mk1");
            try
            {
                // The tree has a single root, the topic itself; its children are its
                // prerequisites, and their children are the next level down.
                TreeListNode root = (TreeListNode)form.treeList1.Nodes.Cast<TreeNode>().Single();
                Assert.StartsWith("R-Wpn-MG2Mk1", root.Text);
                // Node text begins with the code, the first of the joined cells, so splitting on a
                // space gives the code. The order MG1Mk1, then Body01 is the record order.
                Assert.Equal(new[] { "R-Wpn-MG1Mk1", "R-Vehicle-Body01" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text.Split(' ')[0]));
                // R-Sys-Engineering01 shows up under both prerequisites, so each node comes from
                // its own record, not one record per topic.
                Assert.All(root.Nodes.Cast<TreeNode>(), n => Assert.StartsWith("R-Sys-Engineering01", n.Nodes.Cast<TreeNode>().Single().Text));
                // The record's ParentID 3 is what placed it under R-Vehicle-Body01, whose record
                // must therefore have ID 3.
                DataRowView record = (DataRowView)form.treeList1.GetDataRecordByNode((TreeListNode)root.Nodes[1].Nodes[0]);
                Assert.Equal(3, record["ParentID"]);
            }
            finally { form.Close(); }
        }
    }

    [Fact]
    public void CheckedRows_AreComparedSideBySide()
    {
        using (MainForm main = Env.NewMainForm())
        {
            main.OpenFile(Env.Sample);
            EditorForm form = main.OpenStatEditor_forCommonFile("weapons.txt");
            try
            {
                // Checking rows 0 and 2 puts MG1Mk1 and Cannon1Mk1 into the comparison table, in
                // row order.
                form.SelectionClass.SelectRow(0, true);
                form.SelectionClass.SelectRow(2, true);
                DataTable compared = (DataTable)form.vGridComparison.DataSource;
                Assert.Equal(new object[] { "MG1Mk1", "Cannon1Mk1" }, compared.Rows.Cast<DataRow>().Select(r => r["Code"]));
                DataGridView columns = (DataGridView)form.vGridComparison.Controls[0];
                // The comparison grid is in MultiRecordView, so it gets one caption column plus
                // one column per record: 1 + 2 = 3.
                Assert.Equal(3, columns.Columns.Count);
                // Unchecking row 0 gives a new DataSource that holds only the other row.
                form.SelectionClass.SelectRow(0, false);
                Assert.Single(((DataTable)form.vGridComparison.DataSource).Rows);
            }
            finally { form.Close(); }
        }
    }

    /// <summary>
    /// An item's sum is its own points plus each distinct prerequisite's, once; components and
    /// structures take the sum of the research that gives them.
    /// </summary>
    [Fact]
    public void ResearchPoints_SumDistinctPrerequisites()
    {
        using (MainForm main = Env.NewMainForm())
        {
            Stats stats = Env.OriginalStats(main);
            ClassResearch research = new ClassResearch(stats);
            // MG2Mk1 takes the sum of the research that gives it (750), A0LightFactory the sum of
            // its research (350), and Cannon1Mk1, given by no research here, gets -1.
            Assert.Equal(750, research.ComputeResearchPoints("R-Wpn-MG2Mk1"));
            Assert.Equal(750, research.ComputeResearchPoints("MG2Mk1"));
            Assert.Equal(350, research.ComputeResearchPoints("A0LightFactory"));
            Assert.Equal(-1, research.ComputeResearchPoints("Cannon1Mk1"));

            stats.CodeFunctions_PerformForcedCalculations();
            Assert.Equal(750, Env.Row(stats, "weapons.txt", "MG2Mk1")["Total research points"]);
            // Raising R-Sys-Engineering01 to 200 lifts the sum by 100, from 750 to 850. Its old
            // value was therefore 100, and it counts once even though both of R-Wpn-MG2Mk1's
            // prerequisites lead to it.
            Env.Row(stats, "research.txt", "R-Sys-Engineering01")["Research points"] = 200;
            stats.CodeFunctions_PerformForcedCalculations();
            Assert.Equal(850, Env.Row(stats, "research.txt", "R-Wpn-MG2Mk1")["Total research points"]);
            Assert.Equal(-1, Env.Row(stats, "weapons.txt", "Cannon1Mk1")["Total research points"]);

            // A row added while the sums are calculated is left for the next run.
            DataTable topics = stats.FileList["research.txt"].data;
            // The CodeFunction is fetched by field name and given ActFirstContext, so R-New is
            // added at the first Send, while the run is under way.
            Env.Field<Stats.CodeFunction>(stats, "CodeFunction_ResearchPoints").context = new ActFirstContext { First = () => topics.Rows.Add("R-New", 10, 0, 0) };
            stats.CodeFunctions_PerformForcedCalculations();
            Assert.Equal(DBNull.Value, Env.Row(stats, "research.txt", "R-New")["Total research points"]);

            // Twelve levels of two topics, each needing both topics of the level below, and a side
            // topic needed last: the shared branches are walked far more than 2000 times, and each
            // topic, the side topic's own prerequisite too, counts once.
            DataTable links = stats.FileList["prresearch.txt"].data;
            // The L0 topics have no links. Every higher topic links to both topics of the level
            // below, so from L12-0 the bottom level is reached along 2^12 = 4096 paths.
            topics.Rows.Add("L0-0", 1, 0, 0);
            topics.Rows.Add("L0-1", 1, 0, 0);
            for (int level = 1; level <= 12; level++)
                for (int side = 0; side < 2; side++)
                {
                    topics.Rows.Add("L" + level + "-" + side, 1, 0, 2);
                    links.Rows.Add("L" + level + "-" + side, "L" + (level - 1) + "-0");
                    links.Rows.Add("L" + level + "-" + side, "L" + (level - 1) + "-1");
                }
            topics.Rows.Add("R-Side", 1, 0, 1);
            topics.Rows.Add("R-Side-Base", 1, 0, 0);
            links.Rows.Add("L12-0", "R-Side");
            links.Rows.Add("R-Side", "R-Side-Base");
            // Counted once each, levels 0 to 11 give 12 × 2 = 24 topics, plus L12-0, R-Side and
            // R-Side-Base: 24 + 3 = 27 topics worth 1 each.
            Assert.Equal(27, research.ComputeResearchPoints("L12-0"));
        }
    }
}
