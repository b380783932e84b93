/*
 * Holds the stat tables of an archive, either a zip or a bare text file, as DataTables keyed by
 * short file name. The constructor builds that list from a CSV file list and types the columns
 * from a metadata file. Load parses each listed entry into a table, or into a key-to-name
 * dictionary for names files, reads map info from the .lev entry, fills the Name columns and
 * starts the research-points calculation. Save and CompileMap go through UpdateStatFile, which
 * renames the map in the .lev entry, writes each loaded table back as comma-separated text, merges
 * edited names into their names files and saves the archive. CodeFunction recomputes derived
 * columns on a worker thread after edits and writes the results on the UI thread, while WZFileInfo
 * tracks the original and current map names. The constructor must run before any other call,
 * because every load and save reads FileList and statfields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Ionic.Zip;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Timers;
using System.Threading;

namespace WZStats
{
    /// <summary>
    /// The nested helper classes reach the tables through a Stats instance they are given, so they
    /// all see the same FileList and statfields.
    /// </summary>
    public class Stats
    {
        /// <summary>
        /// Created in the constructor and filled by Load from the .lev entry and the wzfileinfo.txt
        /// table; UpdateStatFile writes its current_mapname into the archive.
        /// </summary>
        public WZFileInfo wzfileinfo;
        /// <summary>
        /// Set by Load when a names file is parsed and cleared at the end of UpdateNames, so true
        /// means Name columns may not yet reflect the names dictionaries.
        /// </summary>
        public bool NeedUpdateNames;

        /// <summary>
        /// One row of the file list: where an entry lives in the archive and how to parse it, and,
        /// once loaded, either its table in data or, for names files, its dictionary in names_data.
        /// </summary>
        public class StatFile
        {
            /// <summary>
            /// Full entry path inside the archive. Load only accepts an entry whose path equals
            /// this exactly, and the constructor rejects two list rows with the same path.
            /// </summary>
            public String path;
            /// <summary>
            /// False until a load succeeds or, for names files and wzfileinfo.txt, until the
            /// dictionary or table is built in code. Readers such as UpdateNames, CheckStats and
            /// UpdateStatFile skip an entry while it is false.
            /// </summary>
            public bool Loaded;
            /// <summary>
            /// When true, LoadStats skips the first non-blank line and UpdateStatFile writes a
            /// header made from the metadata 'Header column name' values.
            /// </summary>
            public bool HaveHeader;
            public DataTable data;
            /// <summary>
            /// Names files go into names_data instead of data and are written back as key, tab,
            /// _("name") lines.
            /// </summary>
            public bool IsNames;
            public Dictionary<string, string> names_data;
            /// <summary>
            /// Key in FileList of the names file that supplies this table's Name column. An empty
            /// string turns off name lookup and name saving for the table.
            /// </summary>
            public string NamesFile;
            /// <summary>
            /// Forces a names file to be written on save even when no name in it changed. LoadMod
            /// sets it for every entry.
            /// </summary>
            public bool NeedSaveInAnyCase;
            /// <summary>
            /// Column indexes parsed from the list's pipe-separated key cell, where an unparsable
            /// part becomes 0. Only a single key column is made unique.
            /// </summary>
            public int[] KeyColumns;
            /// <summary>
            /// Row limit checked by CheckStats; Int32.MaxValue when the list gives no valid
            /// MaxLines.
            /// </summary>
            public int Checking_MaxLines;
            public string FileDescription;
            public bool GhostFileFromOriginalWz;
            /// <summary>
            /// The first line of a headerless file that failed to parse as data, kept so
            /// UpdateStatFile can write it back unchanged; empty when there was none.
            /// </summary>
            public string stored_first_line;
        }
        /// <summary>
        /// Keyed by the short file name from the first list column. The constructor fills it, and
        /// no code here adds or removes keys later.
        /// </summary>
        public Dictionary<string, StatFile> FileList;


        /// <summary>
        /// Describes a link between a right-hand file, one or more left-hand files and a link table
        /// through key columns, parsed from a 'name=value;name=value' string.
        /// </summary>
        public class Linker
        {
            /// <summary>
            /// lfiles, linkcolumns and linkTypes stay null unless the source string sets them;
            /// CheckLink reports the first two when missing.
            /// </summary>
            public string[] lfiles;
            public string[] linkcolumns;
            public string[] linkTypes;

            public string link_file = "";
            public string rkey = "";
            public string link_rkey = "";

            public string link_lkey = "";
            public string lkey = "";
            public string CountColumnName = "";
            public string linkTypeFieldName = "";

            /// <summary>
            /// Each ';'-separated part must be exactly one name=value pair. An empty part, such as
            /// one after a trailing ';', or a value that itself contains '=' gives a count other
            /// than two and throws. Example: 'link_file=a.txt; lfile=b.txt|c.txt' sets link_file to
            /// 'a.txt' and lfiles to {'b.txt','c.txt'}. A repeated name overwrites the earlier
            /// value.
            /// </summary>
            public Linker(string source, string count_column_name)
            {
                string[] values = source.Split(new char[] { ';' });
                foreach (string value in values)
                {
                    string[] cells = value.Trim().Split(new char[] { '=' });
                    if (cells.Length != 2)
                    {
                        throw new Exception("Invalid format of value_list (cells.Lenght != 2). value_list=" + source);
                    }
                    cells[0] = cells[0].Trim();
                    cells[1] = cells[1].Trim();
                    switch (cells[0])
                    {
                        case "link_file":
                            this.link_file = cells[1].Trim();
                            break;
                        case "lfile":
                            this.lfiles = cells[1].Split(new char[] { '|' });
                            break;
                        case "rkey":
                            this.rkey = cells[1];
                            break;
                        case "link_rkey":
                            this.link_rkey = cells[1];
                            break;
                        case "link_lkey":
                            this.link_lkey = cells[1];
                            break;
                        case "lkey":
                            this.lkey = cells[1];
                            break;
                        case "linkcolumns":
                            this.linkcolumns = cells[1].Split(new char[] { '|' });
                            break;
                        case "linkTypeFieldName":
                            this.linkTypeFieldName = cells[1];
                            break;
                        case "linkTypes":
                            this.linkTypes = cells[1].Split(new char[] { '|' });
                            break;
                        // Unknown names throw, so a misspelt name fails here rather than leaving a
                        // field at its default.
                        default:
                            throw new Exception("Invalid field name '" + cells[0] + "' in value_list. value_list=" + source);
                    }
                }
                this.CountColumnName = count_column_name;
            }

            /// <summary>
            /// Checks that every file the link names is in FileList, and that RFile, each loaded
            /// lfile and link_file have the key columns the link uses. Each problem appends a line
            /// to ErrMsg, so all problems come back from one pass, and the result is true only when
            /// ErrMsg stays empty. An lfile that is listed but not loaded is passed over without an
            /// error, unlike RFile and link_file.
            /// </summary>
            public bool CheckLink(Stats stats, string RFile, out string ErrMsg)
            {
                ErrMsg = "";
                if (this.lfiles == null)
                {
                    ErrMsg += "\r\nL-files was not found";
                }
                if (this.linkcolumns == null)
                {
                    ErrMsg += "\r\nLink columns was not found";
                }
                // Falls back to an empty array so the column loops below run zero times instead of
                // failing on null.
                string[] linkcolumns = this.linkcolumns ?? new string[0];

                List<string> linked_column_in_others_files = new List<string>(20);

                if (!stats.FileList.ContainsKey(RFile))
                {
                    ErrMsg += "\r\nRFile was not found in filelist, filename=" + RFile;
                }
                else if (!stats.FileList[RFile].Loaded)
                {
                    ErrMsg += "\r\nRFile was not loaded, filename=" + RFile;
                }
                else
                {
                    foreach (string linkcol in linkcolumns)
                    {
                        if (!linked_column_in_others_files.Contains(linkcol) && stats.FileList[RFile].data.Columns.Contains(linkcol))
                        {
                            linked_column_in_others_files.Add(linkcol);
                        }
                    }
                    if (!stats.FileList[RFile].data.Columns.Contains(this.rkey))
                    {
                        ErrMsg += "\r\nRFile doesn't contain column rkey=" + this.rkey + ", filename=" + RFile;
                    }
                }

                if (this.lfiles != null)
                {
                    foreach (string lfile in this.lfiles)
                    {
                        if (!stats.FileList.ContainsKey(lfile))
                        {
                            ErrMsg += "\r\nLFile was not found in filelist, filename=" + lfile;
                        }
                        else if (stats.FileList[lfile].Loaded)
                        {
                            foreach (string linkcol in linkcolumns)
                            {
                                if (!linked_column_in_others_files.Contains(linkcol) && stats.FileList[lfile].data.Columns.Contains(linkcol))
                                {
                                    linked_column_in_others_files.Add(linkcol);
                                }
                            }
                            if (!stats.FileList[lfile].data.Columns.Contains(this.lkey))
                            {
                                ErrMsg += "\r\nLFile doesn't contain column lkey=" + this.lkey + ", filename=" + lfile;
                            }
                        }
                    }
                }

                // link_file defaults to an empty string, which is reported here as not found
                // unless FileList has an empty key.
                if (!stats.FileList.ContainsKey(this.link_file))
                {
                    ErrMsg += "\r\nlink_file was not found in filelist, filename=" + this.link_file;
                }
                else if (!stats.FileList[this.link_file].Loaded)
                {
                    ErrMsg += "\r\nlink_file was not loaded, filename=" + this.link_file;
                }
                else
                {
                    foreach (string linkcol in linkcolumns)
                    {
                        if (!linked_column_in_others_files.Contains(linkcol) && stats.FileList[this.link_file].data.Columns.Contains(linkcol))
                        {
                            linked_column_in_others_files.Add(linkcol);
                        }
                    }
                    if (!stats.FileList[this.link_file].data.Columns.Contains(this.link_rkey))
                    {
                        ErrMsg += "\r\nLlink_file doesn't contain column link_rkey=" + this.link_rkey + ", filename=" + this.link_file;
                    }
                    if (!stats.FileList[this.link_file].data.Columns.Contains(this.link_lkey))
                    {
                        ErrMsg += "\r\nLlink_file doesn't contain column link_lkey=" + this.link_lkey + ", filename=" + this.link_file;
                    }
                }
                return ErrMsg == "";
            }

            /// <summary>
            /// Adds every source column missing from the destination. Then, for each destination
            /// row, it finds the source rows whose lkey equals that row's link_lkey value and
            /// copies the first match into it. Example: lkey 'Code' and a destination row whose
            /// link_lkey cell holds 'A1' give the filter "Code= 'A1'". Rows with no match keep
            /// their values. Both tables are passed by ref, but neither reference is replaced.
            /// </summary>
            public void Join(Stats stats, string destination_filename, ref DataTable destination_table, ref DataTable source_table)
            {
                foreach (DataColumn column in source_table.Columns)
                {
                    if (!destination_table.Columns.Contains(column.ColumnName))
                    {
                        destination_table.Columns.Add(column.ColumnName, column.DataType);
                    }
                }
                // Move data
                bool IsCalculatedField;
                // Metadata rows for the destination file. Any source column whose name matches one
                // of their captions is left untouched, so only columns the destination metadata
                // does not describe receive data.
                DataRow[] fields_meta = stats.statfields.SelectFields(destination_filename);
                foreach (DataRow item_row in destination_table.Rows)
                {
                    DataRow[] rows = source_table.Select(String.Concat(
                        this.lkey, "= '", item_row[this.link_lkey], "'"));
                    if (rows.Length > 0)
                    {
                        foreach (DataColumn column in source_table.Columns)
                        {
                            IsCalculatedField = false;
                            foreach (DataRow item in fields_meta)
                            {
                                if (item["Caption"].ToString() == column.ColumnName)
                                {
                                    IsCalculatedField = true;
                                    break;
                                }
                            }
                            if (!IsCalculatedField)
                            {
                                // Only rows[0] is used when several source rows share the key.
                                item_row[column.ColumnName] = rows[0][column];
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Parsed from 'lfile=...; lKeyColumn=...; lNameColumn=...' with the same rules as the
        /// Linker constructor: every part must be one name=value pair, and unknown names throw.
        /// Fields that are not given stay null.
        /// </summary>
        public class ListFromFile
        {
            public string lfile;
            public string lKeyColumn;
            public string lNameColumn;

            public ListFromFile(string expression)
            {
                string[] values = expression.Split(new char[] { ';' });
                foreach (string value in values)
                {
                    string[] cells = value.Trim().Split(new char[] { '=' });
                    if (cells.Length != 2)
                    {
                        throw new Exception("StatsMetadata error: Invalid format of expression (cells.Lenght != 2). expression=" + expression);
                    }
                    cells[0] = cells[0].Trim();
                    cells[1] = cells[1].Trim();

                    switch (cells[0])
                    {
                        case "lfile":
                            this.lfile = cells[1].Trim();
                            break;
                        case "lKeyColumn":
                            this.lKeyColumn = cells[1].Trim();
                            break;
                        case "lNameColumn":
                            this.lNameColumn = cells[1].Trim();
                            break;
                        default:
                            throw new Exception("StatsMetadata error: Invalid field name '" + cells[0] + "' in value_list. value_list=" + expression);
                    }
                }
            }
        }


        /// <summary>
        /// Map naming state for the loaded archive. original_mapname is the name recorded in
        /// wzfileinfo.txt, and current_mapname is the name in the .lev entry, or the name to be
        /// written there. Load fills both through UpdateFileInfoRecord, and UpdateStatFile writes
        /// current_mapname into the archive.
        /// </summary>
        public class WZFileInfo
        {
            Stats stats;
            public string current_mapname;
            public string original_mapname;
            /// <summary>
            /// Archive file name without extension, set by Load when it is not loading a mod.
            /// </summary>
            public string clear_filename;
            public string map_prefix;
            /// <summary>
            /// Digit alphabet for GenUniqNum in ascending order; a suffix character's index here is
            /// its value.
            /// </summary>
            string version_chars = "0123456789ABCDEFGHIJKLMNOPQRSTUWXYZ";

            public WZFileInfo(Stats openedstats)
            {
                this.stats = openedstats;
                this.current_mapname = this.original_mapname = this.clear_filename = this.map_prefix = "";
            }

            /// <summary>
            /// Requires a 'wzfileinfo.txt' key in FileList. When that table is not loaded, it
            /// builds the table from the metadata with one 'original map name' row holding the
            /// current map name, so the first map seen becomes the original. Later calls read the
            /// original back from that row, and fall back to the current name when the row is
            /// absent or empty.
            /// </summary>
            public void UpdateFileInfoRecord(string lev_file_name, string lev_file_content)
            {
                this.current_mapname = ExtractMapName(lev_file_name, lev_file_content);
                if (!this.stats.FileList["wzfileinfo.txt"].Loaded)
                {
                    Stats.StatFile filerecord = this.stats.FileList["wzfileinfo.txt"];
                    filerecord.data = new DataTable("wzfileinfo.txt");
                    DataRow[] fields_meta = this.stats.statfields.SelectFields("wzfileinfo.txt");
                    this.stats.SetDataColumns(ref filerecord.data, fields_meta);
                    // row0[0] and row0[1] assume the metadata gives wzfileinfo.txt an attribute
                    // column followed by a value column.
                    DataRow row0 = filerecord.data.NewRow();
                    row0[0] = "original map name";
                    row0[1] = this.current_mapname;
                    this.original_mapname = row0[1].ToString();

                    filerecord.data.Rows.Add(row0);
                    this.stats.FileList["wzfileinfo.txt"].Loaded = true;
                }
                else
                {
                    string attrib;
                    string val;
                    foreach (DataRow row in this.stats.FileList["wzfileinfo.txt"].data.Rows)
                    {
                        attrib = row[0].ToString();
                        val = row[1].ToString();
                        if (attrib == "original map name")
                        {
                            this.original_mapname = val;
                        }
                    }
                    if (this.original_mapname == "") { this.original_mapname = this.current_mapname; }
                }
                // Always the first three characters of the .lev file name; a shorter name throws.
                this.map_prefix = ExtractMapPrefix(lev_file_name);
            }

            /// <summary>
            /// This increments a two-character version suffix over the version_chars alphabet. The
            /// second character carries into the first, and the top value wraps to "01". Examples: "01"
            /// -&gt; "02", "09" -&gt; "0A", "0Z" -&gt; "10", "ZZ" -&gt; "01". A second character
            /// outside the alphabet becomes "1" after the first, so "0_" -&gt; "01".
            /// </summary>
            public string GenUniqNum(string input)
            {
                int last_index = version_chars.Length - 1;
                int f1 = version_chars.IndexOf(input[0]);
                int f2 = version_chars.IndexOf(input[1]);
                // Any input that is not exactly two characters, or whose first character is not in
                // version_chars, restarts numbering at "01".
                if (f1 > last_index || f1 < 0 || input.Length != 2 || f2 > last_index) { return "01"; }// incorrect map name handler

                if (f2 < 0)// 2 last chars not found - add "1"
                {
                    return input[0].ToString() + "1";
                }
                else if (f2 == last_index)//  Z
                {
                    if (f1 == last_index)
                    {
                        return "01";
                    }
                    else
                    {
                        return version_chars[f1 + 1].ToString() + "0";
                    }
                }
                else//  0-8Y
                {
                    return input[0].ToString() + version_chars[f2 + 1];
                }
            }

            /// <summary>
            /// Builds the next name from the given one. The original name gets '_01' appended. A
            /// name of five or more characters ending in '_' plus two characters has that pair
            /// advanced by GenUniqNum, and any other name gets '_01'. Examples: original 'Map'
            /// gives 'Map_01'; 'Map_01' gives 'Map_02'; 'Map_0Z' gives 'Map_10'; 'a_01' is only
            /// four characters long, so it gives 'a_01_01'.
            /// </summary>
            public string MakeNameAuto(string current_name)
            {
                if (current_name == this.original_mapname)
                {
                    return this.original_mapname + "_01";
                }
                else if (Regex.IsMatch(current_name, ".+[_]..$") && current_name.Length > 4)
                {
                    return current_name.Remove(current_name.Length - 2) + GenUniqNum(current_name.Substring(current_name.Length - 2, 2));
                }
                else
                {
                    return current_name + "_01";
                }
            }

            string ExtractMapPrefix(string level_filename)
            {
                return level_filename.Substring(0, 3);
            }

            /// <summary>
            /// Parses the .lev contents with the names-file parser, so on the 'level' line the
            /// first word is the key and the rest of the line, with quotes removed, is the value. A
            /// missing 'level' key throws. Example: the value 'Sk-Map-T2' becomes 'Map'.
            /// </summary>
            public string ExtractMapName(string level_filename, string level_file_contents)
            {
                Dictionary<string, string> names;
                stats.ParseNamesFile(out names, level_file_contents);
                if (!names.ContainsKey("level"))
                {
                    throw new Exception("ExtractMapName: level key not found in file: " + level_filename);
                }
                string mapname = names["level"];
                // Drops a leading 'Sk-' with S and K in either letter case.
                mapname = Regex.Replace(mapname, "^(S|s)(K|k)[-]", "");
                // Drops a trailing '-T' or '-t' followed by a single digit from 1 to 7; '-T8'
                // stays.
                mapname = Regex.Replace(mapname, "[-]([t]|[T])([1]|[2]|[3]|[4]|[5]|[6]|[7])$", "");
                return mapname;
            }

            /// <summary>
            /// Replaces every occurrence of the current map name, as ExtractMapName reads it, with
            /// new_name. This happens in each line that contains 'level' followed by whitespace and
            /// text, anywhere in the line, and in the file name. Splitting and rejoining on '\n'
            /// keeps '\r\n' endings intact, because each '\r' stays at the end of its line.
            /// </summary>
            public void UpdateMapName(string new_name, ref string level_filename, ref string level_file_contents)
            {
                string current_name = ExtractMapName(level_filename, level_file_contents);
                string[] rows = level_file_contents.Split(new char[] { '\n' });
                for (int i = 0; i < rows.Length; i++)
                {
                    if (Regex.IsMatch(rows[i], "level[\\s].+"))
                    {
                        rows[i] = rows[i].Replace(current_name, new_name);
                    }
                }
                // String.Replace changes every occurrence in the file name, not only a whole-name
                // match.
                level_filename = level_filename.Replace(current_name, new_name);
                level_file_contents = string.Join("\n", rows);
            }

            /// <summary>
            /// Returns an empty string until a map has been loaded. While the current name equals
            /// the original, or is empty, the next name comes from the original. Otherwise it comes
            /// from the current name, so repeated saves step through 'Map_01', 'Map_02' and so on.
            /// </summary>
            public string GenerateNextVersionName()
            {
                if (original_mapname == "") { return ""; }
                if (current_mapname == original_mapname || current_mapname == "")
                {
                    return MakeNameAuto(original_mapname);
                }
                else if (current_mapname != original_mapname)
                {
                    return MakeNameAuto(current_mapname);
                }
                return "";
            }
        }


        /// <summary>
        /// Keeps one set of calculated columns up to date. ResultingFields lists, per file, the
        /// columns that receive CalculateFuncRef's result for each row, and DependentFiles and
        /// DependentFields list what to watch. Edits to watched tables restart a debounce timer.
        /// When it fires, the calculation runs on a worker thread, and its results are written on
        /// the UI thread through context.
        /// </summary>
        public class CodeFunction
        {
            Stats stats;
            /// <summary>
            /// File name to destination column names; every column of a file gets the same per-row
            /// result.
            /// </summary>
            Dictionary<string, List<string>> ResultingFields;
            /// <summary>
            /// File name to the set of watched column names. The bool values are always true; only
            /// the keys are used.
            /// </summary>
            Dictionary<string, Dictionary<string, bool>> DependentFields;
            /// <summary>
            /// Files where any row change triggers an update. The int values are always 0; only the
            /// keys are used.
            /// </summary>
            Dictionary<string, int> DependentFiles;
            /// <summary>
            /// One handler per file, kept so that the exact delegate that was attached can be
            /// detached later. A new anonymous delegate would not equal the attached one and would
            /// not remove it.
            /// </summary>
            Dictionary<string, DataColumnChangeEventHandler> ColumnChangedHandlers;
            public CalculateFuncRef_Method CalculateFuncRef;
            public delegate object CalculateFuncRef_Method(DataRow row);
            /// <summary>
            /// Time of the latest change or timer run; the timer waits until 4 seconds have passed
            /// since then.
            /// </summary>
            public DateTime LastUpdateTry;
            /// <summary>
            /// True from the first change after a run until the timer runs the update, so only the
            /// first change in a burst starts the timer.
            /// </summary>
            public bool UpdateTimerStarted;
            /// <summary>
            /// Files whose table currently has a handler attached. It prevents attaching twice and
            /// detaching a handler that was never attached.
            /// </summary>
            public Dictionary<string, bool> AttachedEvents;

            /// <summary>
            /// Context of the thread that last called UpdateCalculationResults, used to send
            /// results back. It is a plain SynchronizationContext when that thread has none, and
            /// its Send runs the delegate on the calling thread.
            /// </summary>
            public SynchronizationContext context;
            public System.Timers.Timer UpdaterTimer;

            /// <summary>
            /// Registers itself in stats._codeFunctions so that
            /// CodeFunctions_PerformForcedCalculations reaches it. The Stats instance must already
            /// have _codeFunctions and SynchronizingObjectForm set, as the Stats constructor does
            /// before creating one.
            /// </summary>
            public CodeFunction(Stats stats, CalculateFuncRef_Method CalculateFieldMethod)
            {
                this.context = SynchronizationContext.Current ?? new SynchronizationContext();
                this.stats = stats;
                DependentFiles = new Dictionary<string, int>();
                ResultingFields = new Dictionary<string, List<string>>();
                DependentFields = new Dictionary<string, Dictionary<string, bool>>();
                ColumnChangedHandlers = new Dictionary<string, DataColumnChangeEventHandler>();
                this.CalculateFuncRef = CalculateFieldMethod;
                this.UpdaterTimer = new System.Timers.Timer();
                this.UpdaterTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.ElapsedEvent_RunUpdaterByTimer);
                // With an ISynchronizeInvoke form, Elapsed runs on the form's thread, so
                // UpdateCalculationResults captures the UI context there. Any other object gives
                // null here, and Elapsed then runs on a thread-pool thread.
                this.UpdaterTimer.SynchronizingObject = this.stats.SynchronizingObjectForm as System.ComponentModel.ISynchronizeInvoke;
                UpdateTimerStarted = false;
                LastUpdateTry = DateTime.MinValue;
                AttachedEvents = new Dictionary<string, bool>();
                if (!this.stats._codeFunctions.Contains(this))
                {
                    this.stats._codeFunctions.Add(this);
                }
            }

            /// <summary>
            /// Repeated calls with the same file and field add nothing, so LoadStats can call this
            /// once per row.
            /// </summary>
            public void AddDestinationField(string filename, string fieldname)
            {
                if (!this.ResultingFields.ContainsKey(filename))
                {
                    this.ResultingFields.Add(filename, new List<string>());
                }
                if (!this.ResultingFields[filename].Contains(fieldname))
                {
                    this.ResultingFields[filename].Add(fieldname);
                }
            }

            public void AddDependentField(string filename, string fieldname)
            {
                if (!this.DependentFields.ContainsKey(filename))
                {
                    this.DependentFields.Add(filename, new Dictionary<string, bool>());
                }
                if (!this.DependentFields[filename].ContainsKey(fieldname))
                {
                    this.DependentFields[filename].Add(fieldname, true);
                }
            }

            /// <summary>
            /// Adding a file that is already known changes nothing, as in AddDependentFiles.
            /// </summary>
            public void AddDependentFile(string filename)
            {
                if (!this.DependentFiles.ContainsKey(filename))
                {
                    this.DependentFiles.Add(filename, 0);
                }
            }

            public void AddDependentFiles(string[] filenames)
            {
                foreach (string filename in filenames)
                {
                    if (!this.DependentFiles.ContainsKey(filename))
                    {
                        this.DependentFiles.Add(filename, 0);
                    }
                }
            }

            /// <summary>
            /// Runs in two phases. First, on the calling thread, it calls CalculateFuncRef once per
            /// row of each loaded destination file and caches the result under the row object and
            /// destination index. Then it hands a delegate to context.Send, which writes the cached
            /// values into the tables while the loading panel shows. The first phase only reads the
            /// tables; all writes happen in the second.
            /// </summary>
            private void CalculateInThread()
            {
                Dictionary<string, Dictionary<DataRow, Dictionary<int, object>>> ResultsByFile = new Dictionary<string, Dictionary<DataRow, Dictionary<int, object>>>();
                // put results into array then apply results
                List<string> BuildList;
                DataTable UTable;
                Dictionary<DataRow, Dictionary<int, object>> CacheArray;
                foreach (string ufilename in ResultingFields.Keys)
                {
                    BuildList = ResultingFields[ufilename];
                    if (stats.FileList[ufilename].Loaded && !ResultsByFile.ContainsKey(ufilename))
                    {
                        UTable = stats.FileList[ufilename].data;
                        // The cache is keyed by the rows present at calculation time. The apply
                        // step skips rows added since, and files loaded since.
                        CacheArray = new Dictionary<DataRow, Dictionary<int, object>>();
                        object calculated_result;
                        for (int irecord = 0; irecord < UTable.Rows.Count; irecord++)
                        {
                            CacheArray[UTable.Rows[irecord]] = new Dictionary<int, object>();
                            // One call per row; the same result goes into every destination column
                            // of that file.
                            calculated_result = CalculateFuncRef(UTable.Rows[irecord]);
                            for (int ifield = 0; ifield < BuildList.Count; ifield++)
                            {
                                CacheArray[UTable.Rows[irecord]].Add(ifield, calculated_result);
                            }
                        }
                        ResultsByFile.Add(ufilename, CacheArray);
                    }
                }
                // apply cached results in the UI (main) thread
                try
                {
                    // Send blocks this thread until the delegate finishes on the context's thread.
                    // If the form behind that thread is gone, InvalidAsynchronousStateException is
                    // caught and the results are dropped.
                    this.context.Send(delegate(object s)
                    {
                        VirtualForm form = this.stats.SynchronizingObjectForm as VirtualForm;
                        form.ShowLoadingPanel("");
                        List<string> ResultCachedList;
                        bool NotNeedChangedEvents;
                        DataTable UTable2;
                        foreach (string ufilename2 in ResultingFields.Keys)
                        {
                            ResultCachedList = ResultingFields[ufilename2];
                            if (stats.FileList[ufilename2].Loaded && ResultsByFile.ContainsKey(ufilename2))
                            {
                                // Handlers on watched files are detached while results are
                                // written, so these writes do not start another update for the
                                // same table.
                                NotNeedChangedEvents = DependentFiles.ContainsKey(ufilename2) || DependentFields.ContainsKey(ufilename2);
                                UTable2 = stats.FileList[ufilename2].data;
                                if (NotNeedChangedEvents) { DetachEventsFromFile(ufilename2); }
                                for (int irecord = 0; irecord < UTable2.Rows.Count; irecord++)
                                {
                                    DataRow cached_row = UTable2.Rows[irecord];
                                    // Rows added after the first phase have no cache entry and are
                                    // skipped; they get values on the next run.
                                    if (!ResultsByFile[ufilename2].ContainsKey(cached_row)) { continue; }
                                    for (int ifield = 0; ifield < ResultCachedList.Count; ifield++)
                                    {
                                        // A null result, which GetResearchPoints returns for a
                                        // non-positive count or a table without Code, is stored as
                                        // -1.
                                        if (ResultsByFile[ufilename2][cached_row][ifield] == null)
                                        {
                                            UTable2.Rows[irecord][ResultCachedList[ifield]] = -1;
                                        }
                                        else
                                        {
                                            UTable2.Rows[irecord][ResultCachedList[ifield]] = ResultsByFile[ufilename2][cached_row][ifield];
                                        }
                                    }
                                }
                                if (NotNeedChangedEvents) { AttachEventsToFile(ufilename2); }
                            }
                        }
                        form.HideLoadingPanel("");
                    }, null);
                }
                catch (System.ComponentModel.InvalidAsynchronousStateException)
                {
                    // Form is closed
                }
            }
            
            /// <summary>
            /// Starts CalculateInThread on a new thread and returns at once. The context is
            /// captured first, on the calling thread, so the worker can send its results back to
            /// that thread.
            /// </summary>
            public void UpdateCalculationResults()
            {
                this.context = SynchronizationContext.Current ?? new SynchronizationContext();
                System.Threading.Thread thread = new System.Threading.Thread(new ThreadStart(CalculateInThread));
                thread.Start();
            }


            /// <summary>
            /// Starts a lazy update only when the changed column is watched for this file and its
            /// value differs from the original version. Any row state other than Modified counts as
            /// a change.
            /// </summary>
            private void Column_Changed(object sender, System.Data.DataColumnChangeEventArgs e, string filename)
            {
                if (!this.DependentFields.ContainsKey(filename)) { return; }
                Dictionary<string, bool> dfields = this.DependentFields[filename];
                if (!dfields.ContainsKey(e.Column.ColumnName)) { return; }
                bool is_value_change = false;

                if (e.Row.RowState == DataRowState.Modified)
                {
                    if (e.Row[e.Column, DataRowVersion.Original] == null)
                    {
                        is_value_change = true;
                    }
                    else
                    {
                        // Int and string columns are compared by value after casting.
                        if (e.Column.DataType == typeof(int))
                        {
                            is_value_change = (int)e.Row[e.Column] != (int)e.Row[e.Column, DataRowVersion.Original];
                        }
                        else if (e.Column.DataType == typeof(string))
                        {
                            is_value_change = (string)e.Row[e.Column] != (string)e.Row[e.Column, DataRowVersion.Original];
                        }
                        else
                        {
                            is_value_change = e.Row[e.Column] != e.Row[e.Column, DataRowVersion.Original];
                        }
                    }
                }
                else
                {
                    is_value_change = true;
                }
                if (is_value_change)
                {
                    PerformLazyUpdate();
                }
            }

            /// <summary>
            /// Debounce: the timer, started with a 5-second interval, keeps firing, and each tick
            /// within 4 seconds of the last change is ignored. Example: with changes at 0 s and 3
            /// s, the tick at 5 s comes 2 s after the last change and is skipped, and the tick at
            /// 10 s comes 7 s after and runs the update. The timer is then stopped and the flag
            /// cleared, so the next change starts it again.
            /// </summary>
            private void ElapsedEvent_RunUpdaterByTimer(object source, ElapsedEventArgs e)
            {
                if ((System.DateTime.Now - LastUpdateTry).TotalSeconds < 4) { return; }
                // A forced update clears this flag, so a tick still pending after it does nothing.
                if (!this.UpdateTimerStarted) { return; }
                LastUpdateTry = System.DateTime.Now;
                this.UpdaterTimer.Stop();
                UpdateCalculationResults();
                UpdateTimerStarted = false;
            }

            /// <summary>
            /// Each call pushes LastUpdateTry forward. Only the first call while no update is
            /// pending starts the timer.
            /// </summary>
            private void PerformLazyUpdate()
            {

                LastUpdateTry = System.DateTime.Now;
                if (!UpdateTimerStarted)
                {
                    UpdateTimerStarted = true;
                    UpdaterTimer.Interval = 5000;
                    UpdaterTimer.Start();
                }
            }

            /// <summary>
            /// Runs the calculation on the calling thread and clears the pending flag, so a timer
            /// tick that is already scheduled does nothing. The apply phase still goes through
            /// context.Send.
            /// </summary>
            public void PerformForcedUpdate()
            {
                UpdateTimerStarted = false;
                CalculateInThread();
            }

            /// <summary>
            /// Any row change in a watched file triggers an update, whatever column changed.
            /// </summary>
            void Row_Changed(object sender, DataRowChangeEventArgs e)
            {
                PerformLazyUpdate();
            }

            /// <summary>
            /// Does nothing for a file that is not marked as attached. A file listed in
            /// DependentFiles loses its RowChanged handler. Otherwise the file's ColumnChanged
            /// handler is removed, but only if the table has at least one watched column, the same
            /// condition AttachEventsToFile used when attaching it.
            /// </summary>
            private void DetachEventsFromFile(string filename)
            {
                if (!this.AttachedEvents.ContainsKey(filename)) { return; }                
                if (this.DependentFiles.ContainsKey(filename))
                {
                    // A new delegate for the same instance and method equals the attached one, so
                    // this removes it.
                    this.stats.FileList[filename].data.RowChanged -= new System.Data.DataRowChangeEventHandler(this.Row_Changed);
                    this.AttachedEvents.Remove(filename);
                    return;
                }
                if (this.DependentFields.ContainsKey(filename))
                {
                    foreach (string DependentField in this.DependentFields[filename].Keys)
                    {
                        DataTable DependentTable = this.stats.FileList[filename].data;
                        if (!DependentTable.Columns.Contains(DependentField)) { continue; }
                        if (this.ColumnChangedHandlers.ContainsKey(filename))
                        {
                            DependentTable.ColumnChanged -= this.ColumnChangedHandlers[filename];
                        }
                        this.AttachedEvents.Remove(filename);
                        break;
                    }
                }
            }

            /// <summary>
            /// Skips files that are already attached or not yet loaded. DependentFiles takes
            /// priority: such a file gets a RowChanged handler and no column handler. Otherwise, if
            /// the table has any watched column, one ColumnChanged handler is attached for the
            /// file, and Column_Changed checks the column itself.
            /// </summary>
            private void AttachEventsToFile(string filename)
            {
                if (this.AttachedEvents.ContainsKey(filename)) { return; }
                if (!this.stats.FileList[filename].Loaded) { return; }
                if (this.DependentFiles.ContainsKey(filename))
                {
                    this.stats.FileList[filename].data.RowChanged += new System.Data.DataRowChangeEventHandler(this.Row_Changed);
                    this.AttachedEvents.Add(filename, true);
                    return;
                }
                if (this.DependentFields.ContainsKey(filename))
                {
                    foreach (string DependentField in this.DependentFields[filename].Keys)
                    {
                        DataTable DependentTable = this.stats.FileList[filename].data;
                        if (!DependentTable.Columns.Contains(DependentField)) { continue; }
                        if (!this.ColumnChangedHandlers.ContainsKey(filename))
                        {
                            // The file name is captured so that the shared Column_Changed knows
                            // which table the event came from.
                            this.ColumnChangedHandlers.Add(filename, delegate(object sender, DataColumnChangeEventArgs e) { Column_Changed(sender, e, filename); });
                        }
                        DependentTable.ColumnChanged += this.ColumnChangedHandlers[filename];
                        this.AttachedEvents.Add(filename, true);
                        break;
                    }
                }
            }

            /// <summary>
            /// With a file name, it watches only that file, as Load does after reading a single
            /// entry; otherwise it watches all files. Either way it schedules a recalculation
            /// through the debounce timer. Files that are not yet loaded are skipped here and are
            /// picked up by a later call.
            /// </summary>
            public void Start_Automatic_Calculation(string _only_one_filename = "")
            {
                if (_only_one_filename != "")
                {
                    AttachEventsToFile(_only_one_filename);

                }
                else
                {
                    foreach (string ufilename in DependentFiles.Keys)
                    {
                        AttachEventsToFile(ufilename);
                    }
                    foreach (string ufilename in DependentFields.Keys)
                    {
                        AttachEventsToFile(ufilename);
                    }
                }
                PerformLazyUpdate();
            }

        }
        /// <summary>
        /// Field metadata loaded from the metadata file. The order of the rows SelectFields returns
        /// for a file is the column order of that file's table, on load and on save.
        /// </summary>
        public StatMetadata statfields;
        /// <summary>
        /// Fills CodeFunction destination columns of loaded tables through GetResearchPoints, and
        /// watches the four research-related files.
        /// </summary>
        private CodeFunction CodeFunction_ResearchPoints;

        /// <summary>
        /// Used both as the ISynchronizeInvoke for CodeFunction timers and as the VirtualForm that
        /// shows the loading panel.
        /// </summary>
        public object SynchronizingObjectForm;

        /// <summary>
        /// Every CodeFunction created for this instance; the CodeFunction constructor adds itself
        /// here.
        /// </summary>
        private List<CodeFunction> _codeFunctions;

        /// <summary>
        /// Reads the file list line by line. Each line needs exactly seven comma-separated cells:
        /// name, path in the archive, flags, names file, key columns, checking parameters and
        /// description. A blank line, a wrong cell count, or a repeated name or path throws with
        /// the 1-based row number. After that it loads the metadata and sets up the research-points
        /// CodeFunction.
        /// </summary>
        public Stats(string FilesListcsv_filename, string StatsMetadata_filename, object SynchronizingObjectForm)
        {
            this.SynchronizingObjectForm = SynchronizingObjectForm;
            this._codeFunctions = new List<CodeFunction>();

            this.FileList = new Dictionary<string, StatFile>(30);

            string[] FilesList_container = File.ReadAllLines(FilesListcsv_filename);
            int int_csvrow = 1;
            foreach (string FilesList_line in FilesList_container)
            {
                string[] cells = FilesList_line.Split(new char[] { ',' });
                if (cells.Length != 7)
                {
                    throw new Exception("Loading list of files error: Invalid format of csv-file " + FilesListcsv_filename + " File should have 4 columns. Row number: " + int_csvrow.ToString());
                }
                if (FileList.ContainsKey(cells[0]))
                {
                    throw new Exception("Loading list of files error: Filename used more than 1 time " + FilesListcsv_filename + " Both columns in file should have unique values. Row number: " + int_csvrow.ToString());
                }
                StatFile statfile = new StatFile();
                statfile.Loaded = false;
                statfile.path = cells[1];
                // Substring tests in any letter case, so a flags cell such as 'Header Names' sets
                // both flags.
                statfile.HaveHeader = cells[2].ToLower().Contains("header");
                statfile.IsNames = cells[2].ToLower().Contains("names");
                statfile.NamesFile = cells[3];
                statfile.NeedSaveInAnyCase = false;
                statfile.names_data = null;
                statfile.data = null;
                statfile.stored_first_line = "";

                string[] key_columns_str = cells[4].Split(new char[] { '|' });

                // Only 'MaxLines=<int>' is recognised, and other or malformed parameters are
                // ignored. Example: 'MaxLines=500' limits the file to 500 rows in CheckStats.
                string[] checking_params = cells[5].Split(new char[] { ';' });
                statfile.Checking_MaxLines = Int32.MaxValue;
                foreach (string checking_param in checking_params)
                {
                    string[] cell = checking_param.Split(new char[] { '=' });
                    if (cell.Length == 2)
                    {
                        string param_name = cell[0].Trim();
                        string param_value = cell[1].Trim();
                        int intparvalue;
                        if (param_name == "MaxLines" && Int32.TryParse(param_value, out intparvalue))
                        {
                            statfile.Checking_MaxLines = intparvalue;
                        }
                    }
                }

                statfile.FileDescription = cells[6];
                statfile.KeyColumns = new int[key_columns_str.Length];
                for (int i = 0; i < key_columns_str.Length; i++)
                {
                    int key_index;
                    // A key part that is not an integer becomes column 0, so an empty cell gives
                    // {0}.
                    if (!Int32.TryParse(key_columns_str[i], out key_index))
                    {
                        key_index = 0;
                    }
                    statfile.KeyColumns[i] = key_index;
                }


                // Paths are compared exactly, so two paths that differ only in letter case are
                // both accepted.
                if (FileList.Values.Any(f => f.path == statfile.path))
                {
                    throw new Exception("Loading list of files error: Path of file used more than 1 time " + FilesListcsv_filename + " Both columns in file should have unique values. Row number: " + int_csvrow.ToString());
                }
                FileList.Add(cells[0], statfile);
                int_csvrow++;
            }

            //  Load metadata for stat-files
            this.statfields = new StatMetadata();
            statfields.Load(StatsMetadata_filename);

            this.wzfileinfo = new WZFileInfo(this);

            // Must come after the file list and statfields exist, because the loop below reads
            // metadata for the research files.
            this.CodeFunction_ResearchPoints = new CodeFunction(this, this.GetResearchPoints);

            // INITIALIZE DEPENDENT FIELDS
            string[] researchfiles = new string[]{ "research.txt", "prresearch.txt", "resultstructure.txt", "resultcomponent.txt"
            };
            foreach (string csv_filename in researchfiles)
            {
                DataRow[] fields_to_check = this.statfields.SelectFields(csv_filename);
                foreach (DataRow field_to_check in fields_to_check)
                {
                    StatMetadata.ExType field_to_check_extype = (StatMetadata.ExType)field_to_check["ExType"];
                    // CodeFunction columns are not watched, so writing computed results does not
                    // count as a dependency change. Every other column of the four files is
                    // watched.
                    if (field_to_check_extype != StatMetadata.ExType.CodeFunction)
                    {
                        this.CodeFunction_ResearchPoints.AddDependentField(csv_filename, (string)field_to_check["Caption"]);
                    }
                }
            }

        }

        /// <summary>
        /// Throws unless DotNetZip recognises the file as a zip archive; with the second argument
        /// true, it also test-extracts the entries.
        /// </summary>
        public void CheckZipFile(string WZzip_filepath)
        {
            if (!ZipFile.IsZipFile(WZzip_filepath, true))
            {
                throw new System.Exception("Error loading data: Invalid zip-archive. Filename = " + WZzip_filepath);
            }
        }

        /// <summary>
        /// The mod's tables are loaded over the current ones without touching map info, and every
        /// table is marked for saving. They are written into the current archive, and then every
        /// other mod entry is copied across byte for byte. Entries that are stat tables, map folders or
        /// .lev files are skipped.
        /// </summary>
        public void LoadMod(string mod_filename, string current_file)
        {
            // Reads the mod's tables over the current ones. The empty name loads all listed
            // entries, and true skips the .lev map info.
            Load(mod_filename, "", true);
            foreach (string filename in this.FileList.Keys)
            {
                this.FileList[filename].NeedSaveInAnyCase = true;
            }
            this.Save(current_file);

            // Both archives are opened after Save has finished writing current_file.
            ZipFile modfile = ZipFile.Read(mod_filename);
            ZipFile wzfile = ZipFile.Read(current_file);
            foreach (ZipEntry entry in modfile)
            {
                if (!entry.IsDirectory)
                {
                    string filename = Path.GetFileName(entry.FileName);
                    if (!FileList.ContainsKey(filename)
                        && !Regex.IsMatch(entry.FileName, @"^multiplay.maps.+$")
                        && !Regex.IsMatch(entry.FileName, @".+\.lev$"))
                    {
                        MemoryStream source = new MemoryStream();
                        entry.Extract(source);
                        wzfile.UpdateEntry(entry.FileName, source.ToArray());
                    }
                }
            }
            wzfile.Save();
            modfile.Dispose();
            wzfile.Dispose();
        }

        /// <summary>
        /// Treats a file that is not a zip as one bare table. It offers the whole text to each
        /// non-names table in FileList order, keeps the first one LoadStats accepts and returns
        /// true. LoadStats throws on text that does not fit a table's columns, and that is caught
        /// here, so the first table whose columns fit wins. A table without metadata fields is
        /// rejected through a false result.
        /// </summary>
        public bool TryLoadTextFile(string txt_filename)
        {
            string txt_content = File.ReadAllText(txt_filename);
            foreach (string filename in FileList.Keys)
            {
                StatFile statfile = FileList[filename];
                string first_line = statfile.stored_first_line;
                try
                {
                    if (!FileList[filename].IsNames)
                    {
                        DataTable data = new DataTable(filename);
                        if (LoadStats(filename, ref data, txt_content, statfile.HaveHeader))
                        {
                            statfile.data = data;
                            statfile.Loaded = true;
                            return true;
                        }
                    }
                }
                catch (System.Exception)
                {
                    // A table that was already loaded keeps its data.
                    if (!statfile.Loaded)
                    {
                        statfile.data = null;
                    }
                }
                // A failed attempt leaves the table's stored first line as it was.
                statfile.stored_first_line = first_line;
            }
            return false;
        }

        /// <summary>
        /// Loads each entry whose file name is in FileList and whose full path equals the listed
        /// path, as a names file or a stat table. OnlyOne_filename limits this to one table. Unless
        /// IsModLoading is set, every .lev entry updates the map info in archive order. After that,
        /// names are refreshed and automatic calculation is started, either for all tables or for
        /// the one loaded.
        /// </summary>
        public void Load(string WZzip_filepath, string OnlyOne_filename = "", bool IsModLoading = false)
        {
            try
            {
                CheckZipFile(WZzip_filepath);
            }
            catch (System.Exception e)
            {
                // A file that is not a zip is retried as a bare text table, unless its extension
                // says it should have been an archive; then the zip error is rethrown.
                string extension = Path.GetExtension(WZzip_filepath).ToLower();
                if (extension == ".wz" || extension == ".crab")
                {
                    throw e;
                }
                else
                {
                    if (TryLoadTextFile(WZzip_filepath))
                    {
                        return;
                    }
                    else
                    {
                        throw e;
                    }
                }
            }

            ZipFile WZ_container = ZipFile.Read(WZzip_filepath);
            foreach (ZipEntry entry in WZ_container)
            {
                if (!entry.IsDirectory)
                {
                    string filename = Path.GetFileName(entry.FileName);
                    // Both the short name and the full path must match, so an entry with the same
                    // name in another folder is ignored.
                    if (FileList.ContainsKey(filename) && FileList[filename].path == entry.FileName)
                    {
                        if (OnlyOne_filename == "" || filename == OnlyOne_filename)
                        {

                            Ionic.Crc.CrcCalculatorStream str = entry.OpenReader();
                            StreamReader rdr = new StreamReader(str);
                            string source = rdr.ReadToEnd();

                            StatFile statfile = FileList[filename];
                            statfile.data = new DataTable(filename);
                            try
                            {
                                if (statfile.IsNames)
                                {
                                    // Re-reading a names file that was already loaded marks it to
                                    // be written on the next save.
                                    if (statfile.names_data != null) { statfile.NeedSaveInAnyCase = true; }
                                    ParseNamesFile(out statfile.names_data, source);
                                    statfile.Loaded = true;
                                    NeedUpdateNames = true;
                                }
                                else
                                {
                                    // Loaded takes LoadStats's result, which is false only when
                                    // the metadata has no fields for the table while its text has
                                    // cells.
                                    statfile.Loaded = LoadStats(filename, ref statfile.data, source, statfile.HaveHeader);
                                }
                            }
                            catch (System.Exception e)
                            {
                                // Any parse error is rethrown with the table name, after disposing
                                // the archive. At this point the table's data has already been
                                // replaced by the partly filled new table, while Loaded keeps its
                                // previous value, and tables read earlier in this call keep their
                                // new data.
                                System.Exception e2 =
                                    new System.Exception("Error: loading stat file failed\r\n"+
                                                        "                                              FileName=" + filename + "\r\n"+
                                                        "Error message: " + e.Message);
                                WZ_container.Dispose();
                                throw e2;
                            }
                            FileList[filename] = statfile;
                        }
                    }
                }
            }
            if (!IsModLoading)
            {
	            foreach (ZipEntry entry in WZ_container)
	            {
	                if (!entry.IsDirectory)
	                {
	                    string filename = Path.GetFileName(entry.FileName);
	                    if (Regex.IsMatch(filename, @".+\.lev$"))
	                    {
	                        Ionic.Crc.CrcCalculatorStream str = entry.OpenReader();
	                        StreamReader rdr = new StreamReader(str);
	                        string source = rdr.ReadToEnd();
	
	                        this.wzfileinfo.UpdateFileInfoRecord(filename, source);
	                    }
	                }
	            }
	            this.wzfileinfo.clear_filename = Path.GetFileNameWithoutExtension(WZzip_filepath);
            }
            WZ_container.Dispose();

            if (OnlyOne_filename == "")
            {
                UpdateNames();
                this.CodeFunction_ResearchPoints.Start_Automatic_Calculation();
            }
            else
            {
                UpdateNames("", OnlyOne_filename);
                this.CodeFunction_ResearchPoints.Start_Automatic_Calculation(OnlyOne_filename);
            }
        }

        /// <summary>
        /// Fills the Name column from the Code column. Each code is looked up in every loaded names
        /// file in FileList order, not only in the table's own NamesFile, and the first match wins;
        /// codes found nowhere get 'name not found'. A table without Code is left alone, and Name
        /// is added as a string column when missing.
        /// </summary>
        private void UpdateNameColumn(string stat_filename)
        {
            if (FileList[stat_filename].NamesFile == "") { return; }
            DataTable stat_table = FileList[stat_filename].data;
            if (!stat_table.Columns.Contains("Code")) { return; }
            if (!stat_table.Columns.Contains("Name"))
            {
                stat_table.Columns.Add("Name", typeof(string));
            }
            string current_key, current_name;
            foreach (DataRow stat_row in stat_table.Rows)
            {
                current_key = stat_row["Code"].ToString();
                current_name = "name not found";
                foreach (string filename in FileList.Keys)
                {
                    if (FileList[filename].IsNames
                        && FileList[filename].Loaded
                        && FileList[filename].names_data.ContainsKey(current_key))
                    {
                        current_name = FileList[filename].names_data[current_key];
                        break;
                    }
                }
                stat_row["Name"] = current_name;
            }
        }

        /// <summary>
        /// Refreshes the Name columns of loaded tables whose NamesFile is a loaded names entry. The
        /// two optional arguments narrow this to one names file, one table, or both.
        /// NeedUpdateNames is cleared even when the refresh was narrowed.
        /// </summary>
        public void UpdateNames(string OnlyOneNameFile = "", string OnlyOneStatFile = "")
        {
            string nfilename;
            foreach (string statfilename in FileList.Keys)
            {
                if (OnlyOneStatFile == "" || statfilename == OnlyOneStatFile)
                {
                    if (FileList[statfilename].Loaded)
                    {
                        nfilename = FileList[statfilename].NamesFile;

                        // A NamesFile that is not a FileList key, including an empty one, skips
                        // the table.
                        if (FileList.ContainsKey(nfilename))
                        {
                            if (OnlyOneNameFile == "" || OnlyOneNameFile == nfilename)
                            {
                                if (FileList[nfilename].IsNames && FileList[nfilename].Loaded)
                                {
                                    UpdateNameColumn(statfilename);
                                }
                            }
                        }
                    }
                }

            }
            NeedUpdateNames = false;
        }

        /// <summary>
        /// Turns names-file text into a key-to-name dictionary. Comments are removed, whitespace
        /// runs shrink to one space, the _(" and ") wrappers and all quotes are dropped, and each
        /// line splits at its first space into key and name. Example: 'KEY1&lt;TAB&gt;_("Some
        /// name")' gives 'KEY1' -&gt; 'Some name'. Lines without a space are skipped, and a
        /// repeated key keeps the earlier name unless that name is empty.
        /// </summary>
        public void ParseNamesFile(out Dictionary<string, string> names_data, string file)
        {
            names_data = new Dictionary<string, string>(2000);
            file = System.Text.RegularExpressions.Regex.Replace(file, @"(/\*([^*]|[\r\n]|(\*+([^*/]|[\r\n])))*\*+/)|(//.*)", "");
            // Collapses every run of '\r' and '\n' into a single '\n', which also removes blank
            // lines.
            file = System.Text.RegularExpressions.Regex.Replace(file, @"(([\r]|[\n]|[\r\n])+)|(^([\r]|[\n]|[\r\n]))", "\n");
            file = Regex.Replace(file, @"([\t]|[ ])+", " ");
            file = Regex.Replace(file, "[\t]([\r]|[\n]|[\r\n])", "\n");
            file = file.Trim();
            file = file.Replace("_(\"", "").Replace("\")", "").Replace("\"", "");
            string[] rows = file.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            string row;
            int keyend;
            string current_keyvalue;
            string current_nametext;
            foreach (string onerow in rows)
            {                
                row = onerow.Trim();
                if (row == "") { continue; }
                keyend = row.IndexOf(' ');
                if (keyend >= 0)
                {
                    current_keyvalue = row.Substring(0, keyend);
                    current_nametext = "name loading error";
                    if (row.Length >= keyend + 1)
                    {
                        current_nametext = row.Substring(keyend + 1);
                    }

                    if (names_data.ContainsKey(current_keyvalue))
                    {
                        if (names_data[current_keyvalue] == "")
                        {
                            names_data[current_keyvalue] = current_nametext;
                        }
                    }
                    else
                    {
                        names_data.Add(current_keyvalue, current_nametext);
                    }
                }
            }
        }


        /// <summary>
        /// Adds one column per metadata row, in the given order, named by Caption: Int32 when
        /// IsInteger is set, otherwise String. Expression fields become computed DataColumn
        /// expressions. The metadata separates their arguments with ';', which is turned into the
        /// ',' that DataColumn expressions use.
        /// </summary>
        protected void SetDataColumns(ref DataTable data, DataRow[] fields)
        {
            int indxExType = statfields.data.Columns.IndexOf("ExType");
            int indxIsInteger = statfields.data.Columns.IndexOf("IsInteger");
            for (int i = 0; i < fields.Length; ++i)
            {
                DataColumn dataColumn = new DataColumn();
                dataColumn.ColumnName = fields[i]["Caption"].ToString();
                if ((bool)fields[i][indxIsInteger])
                {
                    dataColumn.DataType = typeof(Int32);
                }
                else
                {
                    dataColumn.DataType = typeof(String);
                }
                StatMetadata.ExType extype = (StatMetadata.ExType)fields[i][indxExType];
                switch (extype)
                {
                    case StatMetadata.ExType.Expression:
                        dataColumn.Expression = fields[i]["Expression"].ToString().Replace(';', ',');
                        break;
                }
                data.Columns.Add(dataColumn);
            }
        }

        /// <summary>
        /// Puts cell i into column i, which depends on the table's columns having been built from
        /// the same field rows in the same order. Integer cells that are blank or whitespace are
        /// left unset. Any other non-integer cell fails with a message naming the value and the
        /// line. Columns past the last cell are left unset.
        /// </summary>
        private bool TryLoadRow(string[] cells, DataRow row, DataRow[] fields, out string err_text)
        {
            err_text = "";
            for (int i = 0; i < cells.Length; ++i)
            {
                if ((bool)fields[i]["IsInteger"])
                {
                    int intvalue = 0;
                    if (Int32.TryParse(cells[i], out intvalue))
                    {
                        row[i] = intvalue;
                    }
                    else if (cells[i].Trim() != "")
                    {
                        err_text = "Error loading data (LoadStats): Cannot convert value to type Int. Value=" + cells[i]
                            + " Line= '" + string.Join(",", cells) + "'";
                        return false;
                    }
                }
                else
                {
                    row[i] = cells[i];
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the table's columns from the metadata, then reads the comma-separated lines.
        /// Blank lines are skipped anywhere, and with HeaderRow the first non-blank line is
        /// dropped. A line with more cells than fields throws, except that a table without fields
        /// returns false. Without a header, a physical first line that does not parse is kept in
        /// stored_first_line and skipped, while any later bad line throws.
        /// </summary>
        public bool LoadStats(string filename, ref DataTable data, string filecontent, bool HeaderRow)
        {
            DataRow[] fields = statfields.SelectFields(filename);
            SetDataColumns(ref data, fields);

            // Lines are split on '\n' only, so with '\r\n' text the last cell of each line keeps
            // its '\r'. Integer parsing accepts that as trailing whitespace.
            string[] rows = filecontent.Split(new string[] { "\n" }, StringSplitOptions.None);
            // Cleared first so a reload does not keep the line from an earlier load; filename must
            // be a FileList key.
            FileList[filename].stored_first_line = "";
            //LOAD data
            for (int row = 0; row < rows.Length; ++row)
            {
                string rowcontent = rows[row];
                if (rowcontent.Trim() == "") { continue; }
                // HeaderRow is a by-value parameter, so turning it off here affects only this
                // call.
                if (HeaderRow) { HeaderRow = false; continue; }
                string[] cells = rowcontent.Split(new char[] { ',' });

                // Check errors
                if (cells.Length > fields.Length)
                {
                    if (fields.Length == 0) { return false; }
                    string message = String.Format(
                        "Error loading data (LoadStats): Invalid number of columns in csv-file. \r\nNumber of columns should be lesser or equal to number of columns in field description file (stats_metadata.csv)"
                      + "\r\nLine number = {1}, Expected columns count: {2},\r\nline={3}",
                        filename, row, fields.Length, rowcontent);
                    throw new System.Exception(message);
                }

                // Filling the new row
                DataRow current_row = data.NewRow();
                int indxExType = statfields.data.Columns.IndexOf("ExType");
                int indxCodeFunctionType = statfields.data.Columns.IndexOf("CodeFunctionType");

                string err_message = "";
                if (row == 0 && !TryLoadRow(cells, current_row, fields, out err_message))
                {
                    FileList[filename].stored_first_line = rowcontent;
                    continue;
                }

                // Parses again into the same row. The first attempt may have filled it partly, but
                // a successful pass overwrites every cell it reads.
                if (!TryLoadRow(cells, current_row, fields, out err_message))
                {
                    throw new System.Exception(err_message);
                }
                // Fields beyond this line's cells are not read from the file. Those of type
                // CodeFunction with the ResearchPoints function type are registered as destination
                // columns on every row, and AddDestinationField ignores the repeats.
                for (int celli = cells.Length; celli < fields.Length; ++celli)
                {
                    StatMetadata.ExType extype = (StatMetadata.ExType)fields[celli][indxExType];
                    switch (extype)
                    {
                        case StatMetadata.ExType.CodeFunction:
                            {
                                string fieldname = (string)fields[celli]["Caption"];
                                switch ((StatMetadata.FuncType)fields[celli][indxCodeFunctionType])
                                {
                                    case StatMetadata.FuncType.ResearchPoints:
                                        this.CodeFunction_ResearchPoints.AddDestinationField(filename, fieldname);
                                        break;
                                }
                            }
                            break;
                    }
                }

                data.Rows.Add(current_row);
            }
            //Set Unique for Unique columns
            if (FileList[filename].KeyColumns != null)
            {
                // Only a single key column is enforced. If setting Unique fails, for example on
                // duplicate keys or an index past the last column, the error is ignored and the
                // table stays without the constraint.
                if (FileList[filename].KeyColumns.Length == 1)
                {
                    int indx = FileList[filename].KeyColumns[0];
                    try
                    {
                        data.Columns[indx].Unique = true;
                    }
                    catch (System.Exception)
                    {
                        ;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Incremented once for each row GetResearchPoints evaluates.
        /// </summary>
        public int calls;

        /// <summary>
        /// CalculateFuncRef for the research CodeFunction. It runs once per row during
        /// recalculation and returns the positive count from ClassResearch, or null otherwise,
        /// which the apply step stores as -1.
        /// </summary>
        private object GetResearchPoints(DataRow item_row)
        {
            calls++;
            if (!item_row.Table.Columns.Contains("Code")) { return null; }
            ClassResearch research = new ClassResearch(this);
            int result = research.ComputeResearchPoints(item_row["Code"].ToString());
            if (result > 0)
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Replaces wz_filename with a copy of crab_filename when the two paths differ, then writes
        /// the current tables and the new map name into it. If crab_filename does not exist, the
        /// old wz file is still deleted, and UpdateStatFile starts a new archive.
        /// </summary>
        public void CompileMap(string new_mapname, string wz_filename, string crab_filename)
        {
            this.wzfileinfo.current_mapname = new_mapname;
            if (File.Exists(wz_filename))
            {
                if (wz_filename != crab_filename)
                {
                    File.Delete(wz_filename);
                }
            }
            if (File.Exists(crab_filename))
            {
                if (wz_filename != crab_filename)
                {
                    File.Copy(crab_filename, wz_filename);
                }
            }

            this.wzfileinfo.current_mapname = new_mapname;
            UpdateStatFile(wz_filename);
        }

        public void Save(string wzfilename, string sourcewzfile = "")
        {
            // The target always gets a ".crab" extension when it lacks one, so "map.wz" is saved
            // as "map.wz.crab", and the source is copied there.
            if (!Regex.IsMatch(wzfilename, @".+\.crab$"))
            {
                wzfilename += ".crab";
            }
            if (sourcewzfile != "" && sourcewzfile != wzfilename)
            {
                // File.Copy without overwrite, so an existing target raises an IOException.
                File.Copy(sourcewzfile, wzfilename);
            }
            UpdateStatFile(wzfilename);
        }

        /// <summary>
        /// Opens the archive, or starts a new one when the file is missing, and renames the map
        /// inside the first .lev entry whose name changes. Each loaded stat table is then written
        /// in metadata column order, edited names are merged into their names files, and the names
        /// files that changed or are marked are written. Finally the archive is saved with Deflate.
        /// </summary>
        private void UpdateStatFile(string wzfilename, bool newfile = false)
        {
            ZipFile wzfilezip;
            if (File.Exists(wzfilename))
            {
                wzfilezip = ZipFile.Read(wzfilename);
            }
            else
            {
                wzfilezip = new ZipFile(wzfilename);
            }
            foreach (ZipEntry entry in wzfilezip)
            {
                if (!entry.IsDirectory)
                {
                    string filename = Path.GetFileName(entry.FileName);
                    if (Regex.IsMatch(filename, @".+\.lev$"))
                    {
                        Ionic.Crc.CrcCalculatorStream str = entry.OpenReader();
                        StreamReader rdr = new StreamReader(str);
                        string source = rdr.ReadToEnd();

                        string new_filename = filename;
                        this.wzfileinfo.UpdateMapName(this.wzfileinfo.current_mapname, ref new_filename, ref source);
                        // Only a changed name is written back. The loop ends after the first
                        // renamed .lev entry, and the map info is refreshed from the renamed
                        // contents.
                        if (new_filename != filename)
                        {
                            wzfilezip.RemoveEntry(filename);
                            wzfilezip.AddEntry(new_filename, source);
                            this.wzfileinfo.UpdateFileInfoRecord(new_filename, source);
                            break;
                        }
                    }
                }
            }

            // Filling of stat files to write in 1 string
            List<string> names_files_to_write = new List<string>(10);
            int indxcaption = statfields.data.Columns.IndexOf("Caption");
            int indxExType = statfields.data.Columns.IndexOf("ExType");
            foreach (string filename in FileList.Keys)
            {
                StatFile statfile = FileList[filename];
                // The filter drops metadata rows whose ExpressionType is the CodeFunction type, so
                // those computed columns are not written to the file.
                string selectstr = String.Format("filename = '{0}' AND ExpressionType<>'{1}'", filename, StatMetadata.GetExType(StatMetadata.ExType.CodeFunction));
                DataRow[] filerows = statfields.data.Select(selectstr);

                if (!statfile.IsNames && statfile.Loaded)
                {
                    StringBuilder sb = new StringBuilder();
                    int indxCode = -1; int indxNameValue = -1; StatFile namefilerecord = null;
                    string current_namefilename = statfile.NamesFile;
                    // Name syncing needs both Code and Name columns and a names file. That names
                    // file must be listed and flagged 'names', or saving throws.
                    bool writes_names = statfile.data.Columns.Contains("Code") && statfile.data.Columns.Contains("Name") && statfile.NamesFile != "";
                    if (writes_names)
                    {
                        if (!FileList.ContainsKey(current_namefilename))
                        {
                            throw new System.Exception(
                                "Error save stats: names file " +
                                current_namefilename +
                                " not found for stat file " +
                                filename);
                        }
                        namefilerecord = FileList[current_namefilename];
                        if (!namefilerecord.IsNames)
                        {
                            throw new System.Exception("Error save stats: names file " + current_namefilename + " should have flag 'names' into file table ");
                        }
                        // An unloaded names file gets an empty dictionary so that edited names can
                        // be collected into it; it is marked loaded below.
                        if (namefilerecord.names_data == null) { namefilerecord.names_data = new Dictionary<string, string>(); }
                        indxCode = statfile.data.Columns.IndexOf("Code");
                        indxNameValue = statfile.data.Columns.IndexOf("Name");
                    }

                    // Header cells come from the metadata 'Header column name' values, in the same
                    // field order as the data cells.
                    if (statfile.HaveHeader)
                    {
                        string[] csvrow = new string[filerows.Length];
                        for (int i = 0; i < filerows.Length; ++i)
                        {
                            if ((StatMetadata.ExType)filerows[i][indxExType] != StatMetadata.ExType.CodeFunction)
                            {
                                csvrow[i] = (string)filerows[i][statfields.data.Columns.IndexOf("Header column name")];
                            }
                        }
                        sb.AppendLine(String.Join(",", csvrow));
                    }
                    else
                    {
                        // A headerless table writes back the unparsed first line that LoadStats
                        // kept, so that line survives a load and save.
                        if (statfile.stored_first_line != "")
                        {
                            sb.AppendLine(statfile.stored_first_line);
                        }
                    }

                    foreach (DataRow row in statfile.data.Rows)
                    {
                        string[] csvrow = new string[filerows.Length];
                        for (int i = 0; i < filerows.Length; ++i)
                        {
                            if ((StatMetadata.ExType)filerows[i][indxExType] != StatMetadata.ExType.CodeFunction)
                            {
                                // Values are written with ToString and joined with commas, with no
                                // quoting; an unset cell becomes an empty cell.
                                csvrow[i] = row[filerows[i][indxcaption].ToString()].ToString();
                            }
                        }
                        sb.AppendLine(String.Join(",", csvrow));

                        if (writes_names)
                        {
                            string current_key = row[indxCode].ToString();
                            string current_namevalue = row[indxNameValue].ToString();
                            bool name_changed = false;
                            // An existing key is updated only when the name differs, so unchanged
                            // names do not force the file to be written.
                            if (namefilerecord.names_data.ContainsKey(current_key))
                            {
                                if (namefilerecord.names_data[current_key] != current_namevalue)
                                {
                                    namefilerecord.names_data[current_key] = current_namevalue;
                                    name_changed = true;
                                }
                            }
                            else
                            {
                                // A new key is added to this table's names file unless the first
                                // other loaded names file, in FileList order, already has it. The
                                // loop stops at that first file whatever it finds.
                                bool check_doubling = false;
                                foreach (string searchfile in this.FileList.Keys)
                                {
                                    if (this.FileList[searchfile].IsNames && searchfile != current_namefilename && this.FileList[searchfile].Loaded)
                                    {
                                        check_doubling = this.FileList[searchfile].names_data.ContainsKey(current_key);
                                        break;
                                    }
                                }
                                if (!check_doubling)
                                {
                                    namefilerecord.names_data.Add(current_key, current_namevalue);
                                    name_changed = true;
                                }

                            }
                            if (name_changed && !names_files_to_write.Contains(current_namefilename))
                            {
                                names_files_to_write.Add(current_namefilename);
                            }
                            if (!namefilerecord.Loaded)
                            {
                                namefilerecord.Loaded = true;
                            }
                        }
                    }

                    wzfilezip.UpdateEntry(statfile.path, sb.ToString());
                }
                // Names files flagged NeedSaveInAnyCase are written even if nothing in them
                // changed.
                if (statfile.IsNames && statfile.NeedSaveInAnyCase)
                {
                    if (!names_files_to_write.Contains(filename))
                    {
                        names_files_to_write.Add(filename);
                    }
                }
            }

            // Writes each names file in the 'key<TAB>_("name")' form that ParseNamesFile reads,
            // one line per key. A blank name is written as 'Error: name not found'.
            foreach (string filename in names_files_to_write)
            {
                if (FileList[filename].Loaded)
                {
                    string nfilepath = FileList[filename].path;
                    string per_row_name = "";
                    foreach (string key in FileList[filename].names_data.Keys)
                    {
                        string nvalue= FileList[filename].names_data[key].Trim();
                        if (nvalue == "") { nvalue = "Error: name not found"; }
                        per_row_name += key + "\t_(\"" + nvalue + "\")\n";
                    }
                    wzfilezip.UpdateEntry(nfilepath, per_row_name);
                }
            }

            wzfilezip.UseZip64WhenSaving = Zip64Option.Default;
            wzfilezip.CompressionMethod = CompressionMethod.Deflate;
            wzfilezip.Save(wzfilename);
            wzfilezip.Dispose();
        }

        /// <summary>
        /// True as soon as any listed entry is loaded, names files and wzfileinfo.txt included.
        /// </summary>
        public bool CheckForLoadedFiles()
        {
            foreach (string filename in FileList.Keys)
            {
                if (FileList[filename].Loaded)
                {
                    return true;
                }
            }
            return false;
        }

        private void SetLogging(string statfilename)
        {
            if (!FileList.ContainsKey("stateditor_Changelog.txt"))
            {
                throw new System.Exception(
                    "File stateditor_Changelog.txt was not found in file table. You should add this file to filelist.csv");
            }
            StatFile statfile = FileList["stateditor_Changelog.txt"];
            if (!statfile.Loaded)
            {
                statfile.data = new DataTable("Operations log");
                statfile.data.Columns.Add("filename", typeof(string));
                statfile.data.Columns.Add("filename", typeof(string));
            }
        }

        public bool CheckLinks(out string ErrorMessages)
        {
            ErrorMessages = "";
            return true;
        }

        /// <summary>
        /// Returns one File/Text row for each loaded stat table whose row count exceeds its
        /// MaxLines. Example: with MaxLines=500, a table of 501 rows gives one row and a table of
        /// exactly 500 gives none. Names files are not checked.
        /// </summary>
        public DataTable CheckStats()
        {
            DataTable error_table = new DataTable();
            error_table.Columns.Add("File", typeof(string));
            error_table.Columns.Add("Text", typeof(string));
            DataRow rowerror;
            foreach (string filename in FileList.Keys)
            {
                    if (FileList[filename].Loaded && !FileList[filename].IsNames)
                    {
                        if (FileList[filename].data.Rows.Count > FileList[filename].Checking_MaxLines)
                        {
                            rowerror = error_table.NewRow();
                            rowerror["File"] = filename;
                            rowerror["Text"] = "This mod will not work! " +
                            "\nExceeded maximum size " + this.FileList[filename].Checking_MaxLines.ToString() + " of stat-file. \nFile description:" +
                            FileList[filename].FileDescription;
                            error_table.Rows.Add(rowerror);
                        }
                    }
            }
            return error_table;
        }

        /// <summary>
        /// Runs every registered CodeFunction's calculation on the calling thread, one after
        /// another. Each still writes its results through its own captured context.
        /// </summary>
        public void CodeFunctions_PerformForcedCalculations()
        {
            foreach (CodeFunction cfunc in _codeFunctions)
            {
                cfunc.PerformForcedUpdate();
            }
        }

    }


}
