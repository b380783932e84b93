/*
 * Compares base.wz with mp.wz through `StatComparer` and checks the exact ordered list of changes.
 * Each change is a file, key, column, old value and new value, and an added row shows "(row)" with
 * "added".
 */
using System.IO;
using System.Linq;
using WZStats;
using Xunit;

public class StatComparerTests
{
    [Fact]
    public void Compare_ListsExactlyTheValuesMpChanges_AndAddedRows()
    {
        // The current directory is set to the program folder, so relative paths the comparer opens
        // resolve there.
        Directory.SetCurrentDirectory(Env.Dir);
        using (StatComparer comparer = new StatComparer(null))
        {
            comparer.LoadFirst(Path.Combine(Env.WzDir, "base.wz"));
            comparer.LoadSecond(Path.Combine(Env.WzDir, "mp.wz"));
            string[] changes = comparer.Compare().Rows.Cast<System.Data.DataRow>().Select(r => string.Join(",", r.ItemArray)).ToArray();
            Assert.Equal(new[]
            {
                "weapons.txt,MG1Mk1,Damage,10,12",
                "weapons.txt,MG3Mk1,(row),,added",
                "body.txt,Body5REC,Hitpoints,120,130",
            }, changes);
        }
    }
}
