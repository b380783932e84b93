/*
 * Checks the rules the file jobs rely on, without opening any map. These rules are version-name
 * counting, parsing of metadata expressions, reading names files, and link checks that report
 * missing tables.
 */
using System;
using System.Collections.Generic;
using WZStats;
using Xunit;

/// <summary>
/// Rules that the jobs rest on: version names, expressions of the metadata, names files.
/// </summary>
public class RulesTests
{
    [Fact]
    public void NextVersionName_CountsInTheSuffixAlphabet()
    {
        using (MainForm form = Env.NewMainForm())
        {
            Stats.WZFileInfo info = new Stats("filelist.csv", "stats_metadata.csv", form).wzfileinfo;
            info.original_mapname = "Rush";
            // The two-character suffix counts 0–9 then A–Z: 09 becomes 0A, 0Z carries to 10, and
            // ZZ wraps to 01. A name without a suffix starts at 01, even when it is not the
            // original map name.
            Assert.Equal("Rush_01", info.MakeNameAuto("Rush"));
            Assert.Equal("Rush_0A", info.MakeNameAuto("Rush_09"));
            Assert.Equal("Rush_10", info.MakeNameAuto("Rush_0Z"));
            Assert.Equal("Rush_01", info.MakeNameAuto("Rush_ZZ"));
            Assert.Equal("Other_01", info.MakeNameAuto("Other"));
        }
    }

    [Fact]
    public void Expressions_RejectUnknownKeysAndBadParts()
    {
        Stats.Linker linker = new Stats.Linker("link_file=prresearch.txt;lfile=research.txt|body.txt;linkcolumns=Name", "Prerequisites");
        Assert.Equal(new[] { "research.txt", "body.txt" }, linker.lfiles);
        Assert.Equal("Prerequisites", linker.CountColumnName);
        // An unknown key such as colour, or a part with no "=", makes the constructor throw a
        // plain `Exception`.
        Assert.Throws<Exception>(() => new Stats.Linker("link_file=prresearch.txt;colour=red", "Prerequisites"));
        Assert.Throws<Exception>(() => new Stats.ListFromFile("lfile=body.txt;lKeyColumn"));
    }

    [Fact]
    public void NamesFile_DropsCommentsAndKeepsTheFirstName()
    {
        using (MainForm form = Env.NewMainForm())
        {
            Dictionary<string, string> names;
            new Stats("filelist.csv", "stats_metadata.csv", form).ParseNamesFile(out names,
                "/* block\r\n comment */\r\nMG1Mk1\t_(\"Machinegun\") // note\r\nMG1Mk1 _(\"Other\")\r\nLonely\r\nBody1SML   _(\"Viper\")\r\n");
            Assert.Equal(new Dictionary<string, string> { { "MG1Mk1", "Machinegun" }, { "Body1SML", "Viper" } }, names);
        }
    }

    [Fact]
    public void LinkCheck_ReportsEveryMissingPart()
    {
        using (MainForm form = Env.NewMainForm())
        {
            Stats stats = new Stats("filelist.csv", "stats_metadata.csv", form);
            stats.Load(System.IO.Path.Combine(Env.WzDir, "base.wz"), "research.txt", true);
            Stats.Linker linker = new Stats.Linker("link_file=prresearch.txt;lfile=research.txt;rkey=Code;link_rkey=ResearchCode;lkey=Code;link_lkey=PreresearchCode;linkcolumns=Name", "Prerequisites");
            string err;
            Assert.False(linker.CheckLink(stats, "research.txt", out err));
            // The error text starts with a line break and names the missing link table. After
            // prresearch.txt is loaded, the same check passes.
            Assert.Equal("\r\nlink_file was not loaded, filename=prresearch.txt", err);
            stats.Load(System.IO.Path.Combine(Env.WzDir, "base.wz"), "prresearch.txt", true);
            Assert.True(linker.CheckLink(stats, "research.txt", out err));
        }
    }
}
