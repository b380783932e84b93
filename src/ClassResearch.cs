/*
 * Works out research costs and prerequisite trees for an item from the research.txt and
 * prresearch.txt tables held by Stats. An item code is first resolved to a research row, through
 * the structure or component result tables or as a research code itself. Prerequisite links are
 * then followed recursively from that row. ComputeResearchPoints adds up the points of the item
 * and of each distinct prerequisite, while MakeResTreeForItem returns the walk as rows joined by
 * ID and ParentID. Each public call resets the shared walk state it uses before starting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace WZStats
{
    public class ClassResearch
    {
        private Stats stats;
        /// <summary>
        /// Counts recursive calls across one whole walk, not its depth; once it passes 2000 every
        /// further call returns null, so even a cyclic prerequisite chain ends.
        /// </summary>
        private int recursion_counter = 0;
        /// <summary>
        /// Codes whose prerequisites ResearchPrerequisites has already listed in this computation.
        /// </summary>
        private HashSet<string> expanded_codes = new HashSet<string>();

        public ClassResearch(Stats s)
        {
            stats = s;
        }

        /// <summary>
        /// Doubles single quotes so a code can sit inside a quoted DataTable.Select literal, e.g.
        /// O'Neil becomes O''Neil; null is returned as is.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns every prerequisite research row, depth first, possibly with repeats when two
        /// branches share a prerequisite, whose own prerequisites are listed only the first time;
        /// null when there are none or the cap is hit.
        /// </summary>
        private List<DataRow> ResearchPrerequisites(DataRow ResearchRow)
        {
            if (recursion_counter > 2000)
                return null;
            recursion_counter++;

            DataTable research_table = stats.FileList["research.txt"].data;
            DataTable prresearch_table = stats.FileList["prresearch.txt"].data;

            // Each matching prresearch row names one direct prerequisite in PreresearchCode;
            // having none gives null rather than an empty list.
            DataRow[] rows_pr = prresearch_table.Select(string.Format("ResearchCode = '{0}'", EscapeFilterValue(ResearchRow["Code"].ToString())));
            if (rows_pr.Length == 0)
                return null;

            List<DataRow> list = new List<DataRow>();

            foreach (DataRow rpr in rows_pr)
            {
                DataRow[] rows = research_table.Select(string.Format("Code = '{0}'", EscapeFilterValue(rpr["PreresearchCode"].ToString())));
                if (rows.Length > 0)
                {
                    list.Add(rows[0]);
                    // The row is always listed, but its own prerequisites are walked only the
                    // first time its code is seen: with A and B both needing C, C appears twice
                    // while C's prerequisites appear once.
                    if (!expanded_codes.Add(rows[0]["Code"].ToString()))
                        continue;

                    List<DataRow> res = ResearchPrerequisites(rows[0]);
                    if (res != null)
                        list.AddRange(res);
                }
            }
            return list;
        }

        //returns the first row containing itemCode
        private DataRow ResearchRow(string itemCode)
        {
            if (!stats.FileList["research.txt"].Loaded)
                return null;
            DataTable research_table = stats.FileList["research.txt"].data;

            // Lookup order matters: a structure result is tried first, then a component result,
            // and only then the code as a research code; the first result row whose ResearchCode
            // exists in research.txt wins.
            if (stats.FileList["resultstructure.txt"].Loaded)
            {
                DataTable result_table = stats.FileList["resultstructure.txt"].data;
                foreach (DataRow row in result_table.Rows)
                    if (row["StructureCode"].ToString() == itemCode)
                    {
                        DataRow[] rows = research_table.Select(string.Format("Code = '{0}'", EscapeFilterValue(row["ResearchCode"].ToString())));
                        if (rows.Length > 0)
                            return rows[0];
                    }
            }
            if (stats.FileList["resultcomponent.txt"].Loaded)
            {
                DataTable result_table = stats.FileList["resultcomponent.txt"].data;

                foreach (DataRow row in result_table.Rows)
                    if (row["ComponentCode"].ToString() == itemCode)
                    {
                        DataRow[] rows = research_table.Select(string.Format("Code = '{0}'", EscapeFilterValue(row["ResearchCode"].ToString())));
                        if (rows.Length > 0)
                            return rows[0];
                    }
            }
            
            // if not in research store
            {
                DataTable table = stats.FileList["research.txt"].data;
                foreach (DataRow row in table.Rows)
                    if (row["Code"].ToString() == itemCode)
                        return row;
            }
            
            return null;
        }

        /// <summary>
        /// Returns -1 when either table is unloaded or the item has no research row.
        /// </summary>
        public int ComputeResearchPoints(string ItemCode)
        {
            if (!stats.FileList["research.txt"].Loaded)
                return -1;
            if (!stats.FileList["prresearch.txt"].Loaded)
                return -1;

            DataRow desired = ResearchRow(ItemCode);
            if (desired == null)
                return -1;

            recursion_counter = 0;
            expanded_codes.Clear();
            List<DataRow> list = ResearchPrerequisites(desired);

            // remove duplicates - shuoldn't be - maybe stats bug
            Dictionary<string, DataRow> distinct = new Dictionary<string, DataRow>();
            if (list != null)
                foreach (DataRow row in list)
                {
                    string code = row["Code"].ToString();
                    // Keeps the first row per code, so shared prerequisites count once: an item
                    // worth 100, with A 50 and B 30 both needing C 20, gives 100 + 50 + 30 + 20 =
                    // 200, not 220.
                    if (!distinct.ContainsKey(code))
                        distinct.Add(code, row);
                }

            int res = Convert.ToInt32(desired["Research points"]);
            foreach (DataRow row in distinct.Values)
            {
                res += Convert.ToInt32(row["Research points"]);
            }
            return res;
        }

        /// <summary>
        /// Returns null if a table is unloaded and an empty tree if the item is unknown; otherwise
        /// the item sits at ID 0.
        /// </summary>
        public DataTable MakeResTreeForItem(string ItemCode)
        {
            if (!stats.FileList["research.txt"].Loaded)
                return null;
            if (!stats.FileList["prresearch.txt"].Loaded)
                return null;
            DataTable table = stats.FileList["research.txt"].data;
            DataTable res_tree = table.Copy();
            res_tree.TableName = "Research Tree for one item";
            res_tree.Rows.Clear();
            res_tree.Columns.Add("ID", typeof(int));
            res_tree.Columns.Add("ParentID", typeof(int));

            // Uniqueness is dropped because a shared prerequisite is added once under each parent
            // that needs it.
            for (int i = 0; i < res_tree.Columns.Count; i++)
                res_tree.Columns[i].Unique = false;

            DataRow desired = ResearchRow(ItemCode);
            if (desired == null)
                return res_tree;

            recursion_counter = 0;
            // The imported item keeps a null ParentID, which marks it as the root.
            res_tree.ImportRow(desired);
            int ID = 0;
            res_tree.Rows[0]["ID"] = ID;
            List<DataRow> L = ResearchPrerequisites_asTree(desired, res_tree, ref ID);
            if (L != null)
                foreach (DataRow row in L)
                    res_tree.Rows.Add(row);

            return res_tree;
        }

        /// <summary>
        /// Unlike ResearchPrerequisites, every occurrence is expanded, so each parent gets its own
        /// copy of a shared subtree.
        /// </summary>
        private List<DataRow> ResearchPrerequisites_asTree(DataRow ResearchRow, DataTable ResTree, ref int ID)
        {
            if (recursion_counter > 2000)
                return null;
            recursion_counter++;
            // ID arrives as the ID of the row being expanded. Trace: the root at 0 calls here, A
            // gets 1 with parent 0, A's walk gives C the ID 2 and C's walk moves ID to 3, so A's
            // sibling B gets 3.
            int ParentID = ID;
            ID++;

            DataTable research_table = stats.FileList["research.txt"].data;
            DataTable prresearch_table = stats.FileList["prresearch.txt"].data;

            DataRow[] rows_pr = prresearch_table.Select(string.Format("ResearchCode = '{0}'", EscapeFilterValue((string)ResearchRow["Code"])));
            if (rows_pr.Length == 0)
                return null;

            List<DataRow> list = new List<DataRow>();

            foreach (DataRow rpr in rows_pr)
            {
                DataRow[] rows = research_table.Select(string.Format("Code = '{0}'", EscapeFilterValue(rpr["PreresearchCode"].ToString())));
                if (rows.Length > 0)
                {
                    DataRow row = rows[0];
                    DataRow newRow = ResTree.NewRow();
                    // Copies by position, which lines up because the tree table is research.txt's
                    // columns with ID and ParentID appended after them.
                    for (int i = 0; i < row.Table.Columns.Count; i++)
                        newRow[i] = row[i];
                    newRow["ParentID"] = ParentID;
                    newRow["ID"] = ID;
                    list.Add(newRow);

                    List<DataRow> res = ResearchPrerequisites_asTree(row, ResTree, ref ID);
                    if (res != null)
                        list.AddRange(res);
                }
            }
            return list;
        }
    }
}
