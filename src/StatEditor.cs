using System;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace WZStats
{
    class StatEditor
    {
    }

    public class StatAnalys
    {
        private Stats stats;
        public StatAnalys(Stats openedstats)
        {
            this.stats = openedstats;
        }
        /// <summary>
        /// Find names of all parents to item_code intem
        /// </summary>
        /// <param name="item_code">Research code name</param>
        /// <param name="statfile">File, where this research can be find</param>
        /// <returns>DataTable with columns</returns>
        public DataTable ResearchPrereqTree(string item_code, string statfile = "")
        {
            DataTable result = new DataTable();
            // если аргумент statfile не передается, нужно работать с тем файлом
            // в котором есть это исследование
            if (statfile == "")
            {
                // Search runs only when no statfile was passed; a caller-supplied name skips it.
                foreach (string s in stats.FileList.Keys)
                {
                    Stats.StatFile f = this.stats.FileList[s];
                    // ищем только в загруженных файлах с колонкой Code
                    if (f.Loaded && f.data.Columns.Contains("Code"))
                    {
                        // Single quotes are doubled so a code containing an apostrophe stays
                        // inside the quoted literal of the Select filter expression; a null code
                        // yields the filter Code='' instead.
                        string code = item_code == null ? null : item_code.Replace("'", "''");
                        DataRow[] rows = f.data.Select("Code='" + code + "'");
                        if (rows.Length > 0)
                        {
                            statfile = s;
                            // The first loaded file with a matching Code row wins; dictionary key
                            // order decides which file that is when several match.
                            break;
                        }
                    }
                }
            }
            // проверить, а загружен ли нужный объект
            if (!stats.FileList.ContainsKey(statfile)) return result;
            if (!stats.FileList[statfile].Loaded) return result;
            // проверить наличие нужных объектов в контейнере
            // файл исследований должен быть откыыт для  этой функции
            if (!stats.FileList.ContainsKey("research.txt")) return result;
            if (!stats.FileList["research.txt"].Loaded) return result;
            // файл pr_research.txt с веткой исследований должен быть открыт для этой функции
            if (!stats.FileList.ContainsKey("prresearch.txt")) return result;
            if (!stats.FileList["prresearch.txt"].Loaded) return result;
            // Column 0 of prresearch.txt is taken as the item-name column, column 1 as its
            // prerequisite.
            DataColumn ColName = stats.FileList["prresearch.txt"].data.Columns[0];
            DataColumn ColWho = stats.FileList["prresearch.txt"].data.Columns[1];
            DataColumn ColResearchCode = this.stats.FileList["research.txt"].data.Columns["Code"];
            DataRelation rel = new DataRelation("ParentSonRel", ColWho, ColName);
            DataRelation rel2 = new DataRelation("PreResRel", ColResearchCode, ColName);
                        return result;
        }
        /// <summary>
        /// функция суммирует очки исследований
        /// </summary>
        /// <param name="item_code">Код объекта</param>
        /// <param name="statfile"></param>
        /// <returns></returns>
        public int SumResearchPoints(string item_code, string statfile = "")
        {
            DataRow base_item = this.GetRequiredResearch(item_code, statfile);
            // Indexing FileList here throws KeyNotFoundException when research.txt is not in the
            // container.
            DataColumnCollection Cols = this.stats.FileList["research.txt"].data.Columns;
            return 0;
        }
        public DataRow GetRequiredResearch(string item_code, string statfile)
        {
            return null;
        }
    }
}
