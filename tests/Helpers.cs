using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WZStats;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Paths of the built stand-in game folder and sample map, and small drivers for the forms.
/// </summary>
static class Env
{
    public static string Dir { get { return AppDomain.CurrentDomain.BaseDirectory; } }
    public static string WzDir { get { return Path.Combine(Dir, "wz"); } }
    public static string Sample { get { return Path.Combine(Dir, "4c-Rush.wz"); } }

    /// <summary>The tables of the 17 table links.</summary>
    public static readonly string[] EditorTables = { "weapons.txt", "body.txt", "propulsion.txt", "structures.txt", "research.txt",
        "functions.txt", "weaponmodifier.txt", "structuremodifier.txt", "construction.txt", "repair.txt", "terraintable.txt",
        "templates.txt", "sensor.txt", "features.txt", "weaponsounds.txt", "bodypropulsionimd.txt", "brain.txt" };

    /// <summary>A main window as the program builds it, with the stand-in game folder set; the
    /// current directory is the one holding filelist.csv, as MainForm_Load makes it.</summary>
    public static MainForm NewMainForm()
    {
        Directory.SetCurrentDirectory(Dir);
        WZStats.Properties.Settings.Default.WZdir = WzDir;
        return new MainForm("");
    }

    /// <summary>A copy of a file in a new temporary folder.</summary>
    public static string Copy(string file, string name)
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string copy = Path.Combine(dir, name);
        File.Copy(file, copy);
        return copy;
    }

    public static Stats OriginalStats(MainForm form)
    {
        Stats stats = new Stats("filelist.csv", "stats_metadata.csv", form);
        string err;
        Assert.True(form.TryLoadOriginalStats(WzDir, ref stats, out err), err);
        return stats;
    }

    public static void Pump(Func<bool> done, int seconds = 30)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    public static object Call(object target, string name, params object[] args)
    {
        return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
    }

    public static T Find<T>(Control parent) where T : Control
    {
        foreach (Control c in parent.Controls)
        {
            T found = c as T ?? Find<T>(c);
            if (found != null) return found;
        }
        return null;
    }

    public static System.Data.DataRow Row(Stats stats, string file, string code)
    {
        return stats.FileList[file].data.Select("Code = '" + code + "'").Single();
    }
}
