/*
 * Loads and saves a comma-separated metadata file that describes the columns of each stat file,
 * and answers per-file queries over it. Load builds eleven file-backed columns, then adds ExType,
 * IsInteger and CodeFunctionType, derived from the ExpressionType, DataType and Expression text.
 * Column_Changed keeps the two enum columns current. Int columns are parsed on load and blank ints
 * stay null. Save writes back only the eleven file-backed columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;


namespace WZStats
{
    public class StatMetadata
    {
        /// <summary>
        /// Holds one row per described stat column.
        /// </summary>
        public DataTable data;
        public enum ExType
        {
            Unspecified,
            List,
            Expression,
            CodeFunction,
            LinkTable, //aka reference to another table - must be defined by "Tables: fileTableName1,fileTableName2"
            ListFromFile
        };
        public enum FuncType
        {
            Unspecified,
            ResearchPoints,
            ResearchPriceSum,
        }

        /// <summary>
        /// Number of file-backed columns (11); Load checks each line against it and Save writes
        /// only that many, so the derived columns are never saved.
        /// </summary>
        private int col_count;

        public void Load(string filename)
        {
            data = new DataTable();
            DataColumn c = new DataColumn("filename", System.Type.GetType("System.String"));      data.Columns.Add(c);
            c = new DataColumn("Header column name", System.Type.GetType("System.String"));       data.Columns.Add(c);
            c = new DataColumn("DataType", System.Type.GetType("System.String"));                 data.Columns.Add(c);
            c = new DataColumn("ExpressionType", System.Type.GetType("System.String"));           data.Columns.Add(c);
            c = new DataColumn("Expression", System.Type.GetType("System.String"));               data.Columns.Add(c);
            c = new DataColumn("Caption", System.Type.GetType("System.String"));                  data.Columns.Add(c);
            c = new DataColumn("Description", System.Type.GetType("System.String"));               data.Columns.Add(c);
            c = new DataColumn("ColumnWidth", System.Type.GetType("System.Int32"));                data.Columns.Add(c);
            c = new DataColumn("CategoryName", System.Type.GetType("System.String"));             data.Columns.Add(c);
            c = new DataColumn("ColumnVisibleIndex", System.Type.GetType("System.Int32"));         data.Columns.Add(c);
            c = new DataColumn("CategoryVisibleIndex", System.Type.GetType("System.Int32"));       data.Columns.Add(c);
            col_count = data.Columns.Count;

            c = new DataColumn("ExType", typeof(ExType));                      data.Columns.Add(c);
            {
                // Computed by the table itself, true when DataType is 'int'.
                c = new DataColumn("IsInteger", typeof(bool));

                c.Expression = @"DataType = 'int'";
                data.Columns.Add(c);
            }
            {
                c = new DataColumn("CodeFunctionType", typeof(FuncType));
                data.Columns.Add(c);
            }

            // Attached before any rows are read, so cells assigned during loading also fill ExType
            // and CodeFunctionType.
            data.ColumnChanged += this.Column_Changed;

            // Load file contens, split them by commas, convert
            // and write the results to the DataTable
            string[] all_lines = File.ReadAllLines(filename);
            foreach (string line in all_lines)
            {
                // A plain comma split with no quoting, so no field may contain a comma. Every
                // line, blank ones included, must give exactly 11 fields or loading stops with an
                // exception.
                string[] strings = line.Split(new []{','});
                if (strings.Length != col_count)
                {
                    throw new Exception("Error loading stat files metadata. Filename: " + filename + "\r\n" + "Error: invalid number of columns in csv file. Expected number: " + col_count.ToString());
                }
                
                DataRow r = data.NewRow();
                for (int i = 0; i < col_count; i++)
                {
                    //convert the int columns of the metadata file to int
                    if (data.Columns[i].DataType == typeof(int))
                    {
                        int res = 0;
                        // A blank number leaves that cell DBNull and loading carries on with the
                        // rest of the row; any other unparsable number throws.
                        if (Int32.TryParse( strings[i], out res))
                            r[i] = res;
                        else if (strings[i].Trim() != "")
                            throw new Exception("Error loading stat files metadata. Filename: " + filename + "\r\n" + "Error: cannot convert value to Int32. Column: " + i.ToString() + " Row = " + line );
                    }
                    else
                        r[i] = strings[i];
                }
                data.Rows.Add(r);
            }
        }

        /// <summary>
        /// A DBNull int becomes an empty field, which Load reads back as a blank cell, so nulls
        /// survive a save and reload.
        /// </summary>
        public void Save(string filename)
        {
            string[] all_lines = new string[data.Rows.Count];
            for (int row_num = 0; row_num < data.Rows.Count; row_num++)
            {
                string[] strings = new string[col_count];
                for (int col_num = 0; col_num < col_count; col_num++)
                {
                    strings[col_num] = data.Rows[row_num][col_num].ToString();
                }
                all_lines[row_num] = String.Join(",", strings);
            }

            File.WriteAllLines(filename, all_lines);
        }

        /// <summary>
        /// Returns the rows for one stat file; quotes in the filename are doubled, while
        /// additional_where_str goes into the filter as written, in parentheses and joined with
        /// AND.
        /// </summary>
        public DataRow[] SelectFields( string filename, string additional_where_str="" ) 
        {
            string escaped_filename = filename == null ? filename : filename.Replace("'", "''");
            if (additional_where_str == "")
                return data.Select("filename = '" + escaped_filename + "'");
            else
                return data.Select("filename = '" + escaped_filename + "' AND (" + additional_where_str + ")");
        }

        public static string GetExType(ExType extype)
        {
            switch (extype)
            {
                case ExType.Unspecified:    return "";   
                case ExType.List:           return "list";
                case ExType.ListFromFile:   return "list from file";
                case ExType.LinkTable:    return "link table";
                case ExType.Expression:     return "expression";
                case ExType.CodeFunction:    return "code function";
                default: return "";
            }
        }

        /// <summary>
        /// Inverse of the static overload for its six names; matching is case-sensitive and any
        /// other text yields Unspecified.
        /// </summary>
        public ExType GetExType(string extype)
        {
            switch (extype)
            {
                case "": return ExType.Unspecified;
                case "list": return ExType.List;
                case "list from file": return ExType.ListFromFile;
                case "link table": return ExType.LinkTable;
                case "expression": return ExType.Expression;
                case "code function": return ExType.CodeFunction;
                default: return ExType.Unspecified;
            }
        }

        public FuncType GetFuncType( string func_type )
        {
            // Normalises case and spaces before matching: 'Function:Research Points' becomes
            // 'function:research_points' and maps to ResearchPoints, but 'Function: Research
            // Points' gains an underscore after the colon and maps to Unspecified.
            func_type = func_type.ToLower().Replace(" ", "_");
            switch (func_type)
            {   
                case "function:research_points":    return FuncType.ResearchPoints;   
                case "function:research_price_sum":    return FuncType.ResearchPriceSum;   
                default: return FuncType.Unspecified;
            }
        }


        /// <summary>
        /// Keeps the derived enum columns in step with their text sources whenever ExpressionType
        /// or Expression changes.
        /// </summary>
        private void Column_Changed(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName == "ExpressionType")
            {
                e.Row["ExType"] = GetExType( (string)e.Row["ExpressionType"]);
            }

            if (e.Column.ColumnName == "Expression")
            {
                e.Row["CodeFunctionType"] = GetFuncType((string)e.Row["Expression"]);
            }
        }
    }

    

}
