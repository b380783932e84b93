/*
 * Drives the File and Load menu jobs on a working `MainForm` and checks what they write to disk.
 * Each job runs on a copy of the sample map made through `Env`, so the sample itself never
 * changes. Most tests open the file in one form, act, and then open it again in a fresh form, so
 * the asserts read what was stored rather than what stayed in memory. The tests cover Save,
 * Compile and Load mod, the Check report, loading stock stats, and loading single tables and
 * names.
 */
using System.IO;
using System.Linq;
using Ionic.Zip;
using WZStats;
using Xunit;

public class FileMenuTests
{
    [Fact]
    public void Save_ThenReopen_GivesBackTheEditNamesAndMapName()
    {
        // The copy is named like a map archive so that Save has a file of its own to overwrite.
        string crab = Env.Copy(Env.Sample, "4c-Rush.crab");
        using (MainForm form = Env.NewMainForm())
        {
            form.OpenFile(crab);
            System.Data.DataRow mg = Env.Row(form.OpenedStats, "weapons.txt", "MG1Mk1");
            mg["Damage"] = 99;
            mg["Name"] = "Better Machinegun";
            // `SaveCurFile` writes the edits back into the file that was opened, and returns true
            // when the save succeeds.
            Assert.True(form.SaveCurFile());

            // Saved as a name without .crab, the copy of the map gets the suffix and keeps its .lev.
            string copy = Path.Combine(Path.GetDirectoryName(crab), "copy");
            // The name is given without an extension, so the file checked below is `copy` with
            // ".crab" added.
            form.OpenedStats.Save(copy, crab);
            using (ZipFile zip = ZipFile.Read(copy + ".crab"))
                Assert.Contains(zip, e => e.FileName.EndsWith(".lev"));
        }
        // A second form loads the saved file from scratch, so the asserts only pass if the damage,
        // the name and the original map name were all written to disk.
        using (MainForm form = Env.NewMainForm())
        {
            form.OpenFile(crab);
            System.Data.DataRow mg = Env.Row(form.OpenedStats, "weapons.txt", "MG1Mk1");
            Assert.Equal(99, mg["Damage"]);
            Assert.Equal("Better Machinegun", mg["Name"]);
            Assert.Equal("Rush", form.OpenedStats.wzfileinfo.original_mapname);
        }
    }

    [Fact]
    public void Check_ListsTablesOverTheirMaxLines()
    {
        using (MainForm form = Env.NewMainForm())
        {
            form.OpenFile(Env.Sample);
            // With the limits from the metadata, the sample breaks no rule. Lowering the weapons
            // limit to 3 lines must make weapons.txt the only row in the report, identified by its
            // File column.
            Assert.Empty(form.OpenedStats.CheckStats().Rows);
            form.OpenedStats.FileList["weapons.txt"].Checking_MaxLines = 3;
            Assert.Equal("weapons.txt", form.OpenedStats.CheckStats().Rows.Cast<System.Data.DataRow>().Single()["File"]);
        }
    }

    /// <summary>
    /// Compile suggests the next map name and writes a map archive whose .lev carries it; the
    /// original name stays recorded.
    /// </summary>
    [Fact]
    public void Compile_WritesANewMapUnderTheNextVersionName()
    {
        string crab = Env.Copy(Env.Sample, "4c-Rush.crab");
        using (MainForm form = Env.NewMainForm())
        {
            form.OpenFile(crab);
            // For original map name "Rush", the first suggestion is "Rush_01". The output path
            // adds the map prefix, giving 4c-Rush_01.wz next to the copy.
            string name = form.OpenedStats.wzfileinfo.GenerateNextVersionName();
            Assert.Equal("Rush_01", name);
            string wz = Path.Combine(Path.GetDirectoryName(crab), form.OpenedStats.wzfileinfo.map_prefix + name + ".wz");
            form.OpenedStats.CompileMap(name, wz, form.OpenedFile);
            using (ZipFile zip = ZipFile.Read(wz))
            {
                ZipEntry lev = zip.Single(e => e.FileName.EndsWith(".lev"));
                // Inside the archive, both the .lev entry name and its level line carry the new
                // name.
                Assert.Equal("4c-Rush_01.xplayers.lev", lev.FileName);
                Assert.Contains("level\tSk-Rush_01-T1", new StreamReader(lev.OpenReader()).ReadToEnd());
            }
        }
        using (MainForm form = Env.NewMainForm())
        {
            // Opening the compiled map proves that its stats remember "Rush" as the original name,
            // so the next suggestion counts on to "Rush_02".
            form.OpenFile(Path.Combine(Path.GetDirectoryName(crab), "4c-Rush_01.wz"));
            Assert.Equal("Rush", form.OpenedStats.wzfileinfo.original_mapname);
            Assert.Equal("Rush_02", form.OpenedStats.wzfileinfo.GenerateNextVersionName());
        }
    }

    [Fact]
    public void LoadMod_WritesTheModTablesIntoTheOpenProject()
    {
        string crab = Env.Copy(Env.Sample, "4c-Rush.crab");
        string mod = Env.Copy(Path.Combine(Env.WzDir, "mp.wz"), "mod.wz");
        // 1024 bytes that cycle through every byte value, so the comparison below catches any
        // change to the entry on its way into the project.
        byte[] page = Enumerable.Range(0, 1024).Select(i => (byte)i).ToArray();
        using (ZipFile zip = ZipFile.Read(mod))
        {
            zip.AddEntry("texpages/page-99.png", page);
            zip.Save();
        }
        using (MainForm form = Env.NewMainForm())
        {
            form.OpenFile(crab);
            // `LoadMod` writes into the archive at `crab`. That is why the check below reads the
            // zip directly after the form is disposed.
            form.OpenedStats.LoadMod(mod, crab);
        }
        using (ZipFile zip = ZipFile.Read(crab))
        {
            MemoryStream copied = new MemoryStream();
            zip["texpages/page-99.png"].Extract(copied);
            Assert.Equal(page, copied.ToArray());
        }
        using (MainForm form = Env.NewMainForm())
        {
            form.OpenFile(crab);
            // These values are the mp.wz ones that the mod copy carries, and they now sit in the
            // reopened project. The map name is still kept.
            Assert.Equal(12, Env.Row(form.OpenedStats, "weapons.txt", "MG1Mk1")["Damage"]);
            Assert.Equal(130, Env.Row(form.OpenedStats, "body.txt", "Body5REC")["Hitpoints"]);
            Assert.Equal("Rush", form.OpenedStats.wzfileinfo.original_mapname);
        }
    }

    [Fact]
    public void IncludeOriginalStats_LoadsBaseThenMp()
    {
        using (MainForm form = Env.NewMainForm())
        {
            form.OpenFile(Env.Sample);
            Stats stats = form.OpenedStats;
            string err;
            // Loading stock stats from the game folder gives mp.wz values where it has them,
            // base.wz values otherwise, and filled Name columns. `Env.Dir` holds no game data, so
            // the second call reports failure through its return value.
            Assert.True(form.TryLoadOriginalStats(Env.WzDir, ref stats, out err));
            Assert.Equal(12, Env.Row(stats, "weapons.txt", "MG1Mk1")["Damage"]);
            Assert.Equal(100, Env.Row(stats, "research.txt", "R-Sys-Engineering01")["Research points"]);
            Assert.Equal("Machinegun Research", Env.Row(stats, "research.txt", "R-Wpn-MG1Mk1")["Name"]);
            Assert.False(form.TryLoadOriginalStats(Env.Dir, ref stats, out err));
        }
    }

    /// <summary>
    /// Load one file takes only the chosen table; Load names fills the Name columns.
    /// </summary>
    [Fact]
    public void LoadOneTable_AndLoadNames()
    {
        using (MainForm form = Env.NewMainForm())
        {
            Stats stats = new Stats("filelist.csv", "stats_metadata.csv", form);
            // The final `true` argument is passed for every single-table load in these tests. Only
            // body.txt is marked loaded, and it has no Name column until a names file has been
            // read.
            stats.Load(Path.Combine(Env.WzDir, "base.wz"), "body.txt", true);
            Assert.True(stats.FileList["body.txt"].Loaded);
            Assert.False(stats.FileList["weapons.txt"].Loaded);
            Assert.False(stats.FileList["body.txt"].data.Columns.Contains("Name"));

            stats.Load(Env.Sample, "names.txt", true);
            // `UpdateNames` matches names.txt keys against the loaded tables, so Body5REC gets the
            // name "Cobra".
            stats.UpdateNames();
            Assert.Equal("Cobra", Env.Row(stats, "body.txt", "Body5REC")["Name"]);

            // A plain table whose last line has no line break loads whole, and the loaded tables
            // it is tried against first stay as they were.
            string txt = Path.GetTempFileName();
            // Two comma-separated template rows. The second has no trailing line break.
            File.WriteAllText(txt, "ViperMG,Body1SML,wheeled01,MG1Mk1\nCobraMG,Body5REC,wheeled01,MG1Mk1");
            stats.Load(txt, "templates.txt", true);
            Assert.Equal(2, stats.FileList["templates.txt"].data.Rows.Count);
            Assert.Equal(2, stats.FileList["body.txt"].data.Rows.Count);
            Assert.Equal("", stats.FileList["body.txt"].stored_first_line);
        }
    }
}
