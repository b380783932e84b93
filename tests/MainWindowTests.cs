/*
 * Starts the program and builds `MainForm` to check what the main window offers. One test launches
 * the program under mono with a user settings file made for it and waits for its window. The other
 * tests build the form in-process through `Env` and check the nav bar, the menus, the table
 * metadata, opening a map, the background stock-stats loader and closing with nothing loaded.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using WZStats;
using Xunit;

public class MainWindowTests
{
    /// <summary>
    /// Starts the program itself with the sample map, the game folder set in its user settings:
    /// the main window comes up with the map's name in its caption.
    /// </summary>
    [Fact]
    public void Start_OpensTheMainWindowWithTheGivenFile()
    {
        string exe = Path.Combine(Env.Dir, "WZStats.exe");
        string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        // The settings folder name is built from a SHA1 hex of the exe's file URL, so that the
        // started program finds this user.config, which sets WZdir to the game folder.
        string hash = string.Concat(new SHA1Managed().ComputeHash(Encoding.UTF8.GetBytes("file://" + exe)).Select(b => b.ToString("x2")));
        string config = Path.Combine(home, "WZStats", "WZStats.exe_Url_" + hash);
        Directory.CreateDirectory(config);
        File.WriteAllText(Path.Combine(config, "user.config"),
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections><sectionGroup name=\"userSettings\" type=\"System.Configuration.UserSettingsGroup, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">"
            + "<section name=\"WZStats.Properties.Settings\" type=\"System.Configuration.ClientSettingsSection, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\" /></sectionGroup></configSections>"
            + "<userSettings><WZStats.Properties.Settings><setting name=\"WZdir\" serializeAs=\"String\"><value>" + Env.WzDir + "</value></setting></WZStats.Properties.Settings></userSettings></configuration>");
        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + Env.Sample + "\"") { UseShellExecute = false };
        // Points the per-user data folder at the fresh temp folder where the settings file was
        // written, so the run neither reads nor changes real user settings.
        start.EnvironmentVariables["XDG_DATA_HOME"] = home;
        string windows = "";
        using (Process program = Process.Start(start))
        {
            try
            {
                DateTime end = DateTime.Now.AddSeconds(60);
                // Lists all windows with xwininfo every half second until the map's name appears
                // in a title. It stops after 60 seconds or when the program exits, whichever comes
                // first.
                while (!windows.Contains("4c-Rush.wz") && DateTime.Now < end && !program.HasExited)
                {
                    Thread.Sleep(500);
                    Process list = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true });
                    windows = list.StandardOutput.ReadToEnd();
                    list.WaitForExit();
                }
            }
            finally
            {
                // The program is killed in `finally` so that a failed or timed-out wait never
                // leaves it running.
                if (!program.HasExited) program.Kill();
            }
        }
        // The title must match exactly, including the two spaces before the file name.
        Assert.Contains("\"Warzone stat editor v.5 [5.0.0.0]  4c-Rush.wz\"", windows);
    }

    /// <summary>
    /// The window's nav groups, links and menus, and the table list that every editor needs.
    /// </summary>
    [Fact]
    public void MainWindow_ShowsGroupsAndMenus_AndKnowsEveryTable()
    {
        using (MainForm form = Env.NewMainForm())
        {
            NavBarControl nav = Env.Find<NavBarControl>(form);
            string[] shown = nav.Controls.Cast<Control>().Select(c => c.Text).ToArray();
            // The first eight and last five nav items are checked by position, so adding, removing
            // or reordering groups or links breaks this test. "Research" appears twice on purpose.
            Assert.Equal(new[] { "Main stats", "Weapons", "Bodies", "Propulsion", "Structures", "Research", "Research", "Functions" }, shown.Take(8));
            Assert.Equal(new[] { "Tools", "Compare two WZ-files (changes logger)", "Stuff", "Body-Propulsion", "Brain (Commander units)" }, shown.Skip(shown.Length - 5));
            Assert.DoesNotContain("stats programming", shown);

            ToolStripItemCollection menu = form.MainMenuStrip.Items;
            Assert.Equal(new[] { "File", "Load", "Settings" }, menu.Cast<ToolStripMenuItem>().Select(i => i.Text));
            Assert.Equal(new[] { "Open", "Save", "Save as...", "Compile", "Check", "Exit" }, ((ToolStripMenuItem)menu[0]).DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.Equal(new[] { "Set path to WZ directory.." }, ((ToolStripMenuItem)menu[2]).DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

            Stats stats = new Stats("filelist.csv", "stats_metadata.csv", form);
            // Every editor table, plus the link, result and map-info tables, must be listed in
            // filelist.csv and have fields in the metadata.
            foreach (string table in Env.EditorTables.Concat(new[] { "prresearch.txt", "resultstructure.txt", "resultcomponent.txt", "wzfileinfo.txt" }))
            {
                Assert.True(stats.FileList.ContainsKey(table), table);
                Assert.NotEmpty(stats.statfields.SelectFields(table));
            }
        }
    }

    [Fact]
    public void OpenFile_LoadsTheMapTablesNamesAndMapName()
    {
        using (MainForm form = Env.NewMainForm())
        {
            form.OpenFile(Env.Sample);
            Assert.Equal(Env.Sample, form.OpenedFile);
            System.Data.DataRow mg = Env.Row(form.OpenedStats, "weapons.txt", "MG1Mk1");
            Assert.Equal(14, mg["Damage"]);
            Assert.Equal("Machinegun", mg["Name"]);
            // Opening a map loads only the tables the map carries. body.txt stays unloaded, while
            // map prefix "4c-" and name "Rush" come from the file name 4c-Rush.wz.
            Assert.False(form.OpenedStats.FileList["body.txt"].Loaded);
            Assert.Equal("Rush", form.OpenedStats.wzfileinfo.original_mapname);
            Assert.Equal("4c-", form.OpenedStats.wzfileinfo.map_prefix);
            Assert.Contains("Loaded WZ-file 4c-Rush.wz", Env.Field<Control>(form, "memoLog").Text);
        }
    }

    /// <summary>
    /// The loader thread publishes the stock stats of the game folder, mp.wz over base.wz.
    /// </summary>
    [Fact]
    public void StockStats_LoadInTheBackground()
    {
        using (MainForm form = Env.NewMainForm())
        {
            // Reading `Handle` creates the log control's window handle before the loader thread is
            // started.
            IntPtr handle = Env.Field<Control>(form, "memoLog").Handle;
            form.StartLoadingOriginalStats(Env.WzDir);
            // Waits until the loader publishes the stats. The `NotNull` check catches a wait that
            // ends without them.
            Env.Pump(() => form.OriginalWzStats != null);
            Assert.NotNull(form.OriginalWzStats);
            Assert.Equal(12, Env.Row(form.OriginalWzStats, "weapons.txt", "MG1Mk1")["Damage"]);
            Assert.True(form.OriginalWzStats.FileList["research.txt"].Loaded);
        }
    }

    [Fact]
    public void Close_WithNothingLoaded_AsksNothing()
    {
        using (MainForm form = Env.NewMainForm())
        {
            // With no stats, and then with empty stats, closing must return true at once, so no
            // prompt can block the test.
            Assert.True(form.ProcCloseFile());
            form.OpenedStats = new Stats("filelist.csv", "stats_metadata.csv", form);
            Assert.True(form.ProcCloseFile());
        }
    }
}
