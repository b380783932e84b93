using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;

namespace WZStats
{
    /// <summary>
    /// Changes logger: lists what differs between two sets of stat tables. The first set is the
    /// original WZ stats, or a file picked when those are not loaded; the second is a picked
    /// .wz or .crab file. Rows are matched by their key columns.
    /// </summary>
    public partial class StatComparer : Form, VirtualForm
    {
        private Stats firstStats;
        private Stats secondStats;

        public StatComparer(Stats original)
        {
            InitializeComponent();
            firstStats = original;
            btFirst.Enabled = original == null;
            labelFirst.Text = original == null ? "First: original WZ stats are not loaded yet, pick a file" : "First: original WZ stats";
        }

        private Stats LoadStats(string filename)
        {
            Stats stats = new Stats("filelist.csv", "stats_metadata.csv", this);
            stats.Load(filename);
            return stats;
        }

        public void LoadFirst(string filename)
        {
            firstStats = LoadStats(filename);
            labelFirst.Text = "First: " + filename;
        }

        /// <summary>
        /// Loads the second file and shows its differences from the first set.
        /// </summary>
        public void LoadSecond(string filename)
        {
            secondStats = LoadStats(filename);
            labelSecond.Text = "Second: " + filename;
            if (firstStats != null)
                gridChanges.DataSource = Compare();
        }

        /// <summary>
        /// One row per changed value of a row found on both sides, and one per row found on one
        /// side only, for every table loaded on both sides. Computed columns are left out.
        /// </summary>
        public DataTable Compare()
        {
            DataTable changes = new DataTable("Changes");
            foreach (string column in new string[] { "Table", "Key", "Field", "First value", "Second value" })
                changes.Columns.Add(column);
            foreach (string filename in firstStats.FileList.Keys)
            {
                Stats.StatFile first = firstStats.FileList[filename];
                Stats.StatFile second = secondStats.FileList[filename];
                if (!first.Loaded || !second.Loaded || first.IsNames)
                    continue;
                Dictionary<string, DataRow> firstRows = RowsByKey(first);
                Dictionary<string, DataRow> secondRows = RowsByKey(second);
                DataRow[] fields = firstStats.statfields.SelectFields(filename, "ExpressionType <> 'code function'");
                foreach (KeyValuePair<string, DataRow> pair in firstRows)
                {
                    DataRow other;
                    if (!secondRows.TryGetValue(pair.Key, out other))
                    {
                        changes.Rows.Add(filename, pair.Key, "(row)", "exists", "removed");
                        continue;
                    }
                    foreach (DataRow field in fields)
                    {
                        string name = field["Caption"].ToString();
                        string firstValue = pair.Value[name].ToString();
                        string secondValue = other[name].ToString();
                        if (firstValue != secondValue)
                            changes.Rows.Add(filename, pair.Key, name, firstValue, secondValue);
                    }
                }
                foreach (string key in secondRows.Keys)
                    if (!firstRows.ContainsKey(key))
                        changes.Rows.Add(filename, key, "(row)", "", "added");
            }
            return changes;
        }

        private static Dictionary<string, DataRow> RowsByKey(Stats.StatFile file)
        {
            Dictionary<string, DataRow> rows = new Dictionary<string, DataRow>();
            foreach (DataRow row in file.data.Rows)
            {
                List<string> key = new List<string>();
                foreach (int column in file.KeyColumns)
                    key.Add(row[column].ToString());
                string joined = string.Join("|", key);
                if (!rows.ContainsKey(joined))
                    rows.Add(joined, row);
            }
            return rows;
        }

        private void btFirst_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                LoadFirst(openFileDialog1.FileName);
        }

        private void btSecond_Click(object sender, EventArgs e)
        {
            if (firstStats == null)
            {
                MessageBox.Show("First pick the file to compare with.");
                return;
            }
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                LoadSecond(openFileDialog1.FileName);
        }

        public void ShowLoadingPanel(string message = "")
        {
            SplashScreenManager.ShowForm(typeof(WaitForm1));
        }

        public void HideLoadingPanel(string message = "")
        {
            SplashScreenManager.CloseForm();
        }
    }
}
