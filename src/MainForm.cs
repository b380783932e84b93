/*
 * Runs the main window of the stat editor. It opens and saves a project, loads stat tables from
 * the game's mp.wz and base.wz archives, and builds one editor window per stat table from the
 * field metadata. A worker thread fills OriginalWzStats with the unmodified game tables, and it
 * hands its log lines and its result back to the UI thread through Invoke and the captured
 * SynchronizationContext. Editors fall back on those tables when a table is not in the open
 * project. OpenStatEditor_forCommonFile is the hub: the navigation links, the research tree and
 * the eye buttons all call it, and it calls AdjustEditorForm to bind the grids and link grids to
 * one DataTable. ProcCloseFile runs before opening another file and before the window closes.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraGrid.Columns;
using WZStats;
using makelist;
using System.Reflection;
using System.IO;
using Ionic.Zip;
using System.Threading;
using System.Text.RegularExpressions;
using DevExpress.XtraSplashScreen;

namespace WZStats
{
    public partial class MainForm : DevExpress.XtraEditors.XtraForm, VirtualForm
    {
        /// <summary>
        /// Path of the project last opened or saved, or "" until OpenFile or SaveCurFile sets it.
        /// linkLoadMod and btCompile pass it on, and SaveCurFile reads its extension to decide
        /// whether it can save directly.
        /// </summary>
        public string OpenedFile="";
        /// <summary>
        /// Path handed to the constructor. MainForm_Load opens it only if the file exists, and an
        /// empty value skips opening.
        /// </summary>
        public string SelectedFile = "";
        /// <summary>
        /// The project being edited. MainForm_Load makes sure it is non-null once the form has
        /// loaded, and OpenFile replaces it only after a load succeeds.
        /// </summary>
        public Stats OpenedStats;
        /// <summary>
        /// Unmodified game tables read from base.wz and mp.wz on a worker thread. It stays null
        /// until that load succeeds, so the editor code checks it for null before falling back to
        /// it.
        /// </summary>
        public Stats OriginalWzStats;
        /// <summary>
        /// Context of the thread that built the form. The loader thread Sends the finished stats
        /// through it, so the field is assigned on that thread.
        /// </summary>
        private SynchronizationContext synch_context;
        /// <summary>
        /// Most recent loader thread. Each StartLoadingOriginalStats call overwrites it with a new
        /// thread and does not stop the one before.
        /// </summary>
        private Thread OriginalStatsLoaderThread;

        /// <summary>
        /// Guards the wait form, so repeated or nested Show and Hide calls open it and close it
        /// only once.
        /// </summary>
        public bool loading_panel_opened=false;
     
  
        

        /// <summary>
        /// Only records the path and captures the context. Opening the file and the background load
        /// wait for MainForm_Load, which first settles the working directory and the WZ path.
        /// </summary>
        public MainForm(string selected_file_path)
        {
            InitializeComponent();
            SelectedFile = selected_file_path;
            // Read after InitializeComponent has created the form's controls on this thread.
            this.synch_context = System.Threading.SynchronizationContext.Current;
            if (this.synch_context == null)
            {
                // the above is null if we're not running under a winform message loop so create a default one
                this.synch_context = new System.Threading.SynchronizationContext();
            }

            // Filled later by LoadOriginalStatsInThread. Null means the original tables are not
            // available yet.
            OriginalWzStats = null;
          
            
           
        }
        /// <summary>
        /// Each navigation link opens an editor for one fixed table name through
        /// OpenStatEditor_forCommonFile. That method returns null and does nothing when the name is
        /// not in the project's file list.
        /// </summary>
        private void linkWeapons_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("weapons.txt");
           
        }
        public void EditFields_CommonTableForm_OnClosing(object sender, FormClosingEventArgs e)
        {
            MessageBox.Show(" Removed EditFields_CommonTableForm_OnClosing, sorry");
            return;

        }
        private void linkEditFields_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            MessageBox.Show(" Removed linkEditFields_ItemClick, sorry");
            return;
        }

        /// <summary>
        /// Appends msg exactly as given, with no line break added, to Log.txt in the current
        /// directory, which MainForm_Load sets to the executable's folder.
        /// </summary>
        public void Log(string msg)
        {
            File.AppendAllText("Log.txt", msg);

        }

        /// <summary>
        /// Builds the caption prefix from the assembly version. ToString(4) always gives all four
        /// parts, as major.minor.build.revision inside the brackets, followed by a trailing space.
        /// </summary>
        string FormCaptionEmpty()
        {
            string v = Assembly.GetExecutingAssembly().GetName().Version.ToString(4);
            return "Warzone stat editor v.5 [" + v + "] ";
        }

        /// <summary>
        /// Asks to save the current project first, then loads filename, or a file picked in the
        /// dialog when filename is empty. Cancelling the dialog leaves the project as it was but
        /// still enables the navigation bar.
        /// </summary>
        public void OpenFile(string filename = "")
        {
            // A false result means the user cancelled or the save failed, so the current project
            // must stay open.
            if (!ProcCloseFile())
                return;
            try
            {
                // An explicit filename skips the dialog, which is how MainForm_Load opens the
                // command-line path.
                if (filename == "" && openFileDialog1.ShowDialog() == DialogResult.OK)
                    filename = openFileDialog1.FileName;
                if (filename != "")
                { 
                    // A fresh Stats for each open, so tables from the previous project are not
                    // mixed in. OpenedStats, OpenedFile and the caption change only after Load
                    // returns without throwing.
                    Stats stats = new Stats("filelist.csv", "stats_metadata.csv", this);
                    memoLog.Text += "\r\nLoading file " + filename + " Wait...";
                    stats.Load(filename, "");
                    OpenedStats = stats;
                    OpenedFile = filename;
                    this.Text = FormCaptionEmpty()+ " " + Path.GetFileName(filename);
               
                    memoLog.Text += "\r\nLoaded WZ-file " + Path.GetFileName(filename);
                    labelCurFile.Text = "Opened file: " + filename;
                }
                // Reached after a successful load or a cancelled dialog. An exception skips it and
                // goes to the message below.
                navBarControl1.Enabled = true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Open file operation failed with error: " + e.Message);
            }

        }

        /// <summary>
        /// Runs on the loader thread. It builds a separate Stats, so the load does not go into
        /// OpenedStats, and hands the result to the UI thread only if the WZ path is still the one
        /// the thread was started with. A missing directory ends the thread without any log line.
        /// </summary>
        public void LoadOriginalStatsInThread(object wzpath)
        {
            // The argument comes from Thread.Start, hence the object parameter and the cast.
            string wz_dir_path = (string)wzpath;
            if (Directory.Exists(wz_dir_path))
            {
                Stats tmp_stats = new Stats("filelist.csv", "stats_metadata.csv", this);
                string errtxt="";
                // Control.Invoke runs the append on the UI thread and blocks this thread until it
                // is done, because memoLog may only be changed on the UI thread.
                this.memoLog.Invoke(new MethodInvoker(delegate { this.memoLog.Text += "\r\nTrying load original wz stats.."; }));
                if (TryLoadOriginalStats(wz_dir_path,ref tmp_stats, out errtxt))
                {
                    // If linkSetWzPath changed the setting while this load ran, a newer thread is
                    // loading the new path. This stale result is then dropped without a log line.
                    if (wz_dir_path == Properties.Settings.Default.WZdir)
                    {
                        
                        
                        // Send can raise InvalidAsynchronousStateException when the target thread
                        // is gone, for example if the window closes mid-load. The exception is
                        // swallowed and the result is lost.
                        try
                        {
                            // Send runs the assignment on the UI thread and waits for it, so
                            // OriginalWzStats changes only on the thread that reads it.
                            this.synch_context.Send(s =>
                            {
                                OriginalWzStats = tmp_stats;
                                this.memoLog.Text += "\r\nOriginal wz stats was loaded for purpose";
                            }, null);
                           
                        }
                        catch(System.ComponentModel.InvalidAsynchronousStateException){}
                    }
                }
                else
                {
                    // Reached when an archive is missing or a load throws. The error text that
                    // TryLoadOriginalStats returns is not shown here.
                    this.memoLog.Invoke(new MethodInvoker(delegate { this.memoLog.Text += "\r\nFailed load original wz stats"; }));
                }

            }
        }
        /// <summary>
        /// Starts a new below-normal-priority thread on every call. An earlier thread keeps
        /// running, and its result is dropped by the path check in LoadOriginalStatsInThread.
        /// </summary>
        public void StartLoadingOriginalStats(string wzpath)
        {
            OriginalStatsLoaderThread = new System.Threading.Thread(LoadOriginalStatsInThread);
            OriginalStatsLoaderThread.Priority = System.Threading.ThreadPriority.BelowNormal;
            OriginalStatsLoaderThread.Start(wzpath);
          
        }
        
        /// <summary>
        /// File &gt; Open calls OpenFile with no name, so the dialog picks the file.
        /// </summary>
        private void barButtonItem3_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OpenFile();
           
        }

        /// <summary>
        /// Sets the working directory and makes sure a usable WZ directory is configured. It then
        /// opens the command-line file, makes sure OpenedStats exists and starts the background
        /// load of the original tables.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // From here on, relative paths such as filelist.csv, stats_metadata.csv and Log.txt
            // resolve against the executable's folder, not against wherever the process was
            // started.
            System.IO.Directory.SetCurrentDirectory(Path.GetDirectoryName(Application.ExecutablePath));
            // Loops until the setting names an existing folder that holds both mp.wz and base.wz,
            // or until the user answers No. CheckWzDir runs only for an existing folder and shows
            // its own warning on each pass. Cancelling the folder dialog just asks again.
            while (!Directory.Exists(Properties.Settings.Default.WZdir) || !CheckWzDir(Properties.Settings.Default.WZdir))
            {
                if (MessageBox.Show("Please specify path to Warzone install directory", "", MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                    break;
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Written through PropertyValues and saved at once, so the next loop check and
                    // later runs see the new folder.
                    Properties.Settings.Default.PropertyValues["WZdir"].PropertyValue = folderBrowserDialog1.SelectedPath;
                    Properties.Settings.Default.Save();
                     
                }
            }
            memoLog.Text += "\r\nReading list of files from filelist.csv...";
            try
            {
               
                this.Text = FormCaptionEmpty();
                labelWZdir.Text= "WZ directory path:" + Properties.Settings.Default.WZdir;
                // With a file argument, OpenFile creates OpenedStats. Only when no file was opened
                // is an empty Stats created here, giving the menu handlers a table list to work with.
                if (SelectedFile != "")
                {
                    if (File.Exists(SelectedFile))
                        OpenFile(SelectedFile);
                }
                if (OpenedStats == null)
                    OpenedStats = new Stats("filelist.csv", "stats_metadata.csv", this);
                // Started even when the loop was left with No. LoadOriginalStatsInThread then does
                // nothing if the folder is missing.
                StartLoadingOriginalStats(Properties.Settings.Default.WZdir);


                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Cancels the close when ProcCloseFile returns false, so a cancelled prompt or a failed
        /// save keeps the window open.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel= !ProcCloseFile();
        }

        /// <summary>
        /// True only when filename is in the file list from filelist.csv and has been loaded.
        /// Otherwise it shows which of the two conditions failed and returns false.
        /// </summary>
        private bool CheckFileLoaded(string filename)
        {
           
            if (OpenedStats.FileList.ContainsKey(filename))
            {
                if (OpenedStats.FileList[filename].Loaded)
                    return true;
                else
                    MessageBox.Show(filename + " was not loaded. You can use load functions or open another wz-file");
            }
            else
                MessageBox.Show("File " + filename + " does not exists in file table filelist.csv");
            return false;
        }

        #region Forms_branch
        /// <summary>
        /// Applies per-file column metadata to grid: position from ColumnVisibleIndex, width from
        /// ColumnWidth, and a read-only text editor for every listed column. A Name column, if
        /// present, is forced to the first slot, 200 wide and bold. The grid control's width
        /// becomes 100 plus the parsed widths plus 200 for Name, so widths 50 and 80 with a Name
        /// column give 430. Every metadata Caption must already be a column of grid.
        /// </summary>
        private void AdjustGrid(Stats stats, string filename,GridView grid)
        {
            DataRow[] rows = stats.statfields.data.Select("filename = '" + filename + "'");
            int width = 100;
            int tmp=0;
            foreach (DataRow row in rows)
            {
                tmp=0;
                // A blank or non-numeric ColumnVisibleIndex leaves the column where it is.
                if (int.TryParse(row["ColumnVisibleIndex"].ToString(), out tmp))
                    grid.Columns[row["Caption"].ToString()].VisibleIndex = tmp;

                tmp = 0;
                if (int.TryParse(row["ColumnWidth"].ToString(), out tmp))
                {
                    width += tmp;
                    grid.Columns[row["Caption"].ToString()].Resize(tmp);
                    // A width of zero hides the column instead of only shrinking it, and adds
                    // nothing to the total width.
                    if(tmp==0)
                        grid.Columns[row["Caption"].ToString()].Visible=false;
                }
                // Each column gets its own read-only editor, so cells in these lists cannot be
                // edited in place.
                DevExpress.XtraEditors.Repository.RepositoryItemTextEdit editor = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
                editor.ReadOnly = true;
                grid.Columns[row["Caption"].ToString()].ColumnEdit = editor;

            }
            if (grid.Columns["Name"] != null)
            {
                width += 200;
                grid.Columns["Name"].Resize(200);
                grid.Columns["Name"].VisibleIndex = 0;
                // The new font has the same family, is one point smaller than the cell font and is
                // bold. It replaces the cell font of the Name column only.
                System.Drawing.Font customfont = new System.Drawing.Font(grid.Columns["Name"].AppearanceCell.Font.FontFamily, grid.Columns["Name"].AppearanceCell.Font.Size - 1, FontStyle.Bold);
                grid.Columns["Name"].AppearanceCell.Font = customfont;
            }
            grid.GridControl.Width = width;
        }

        /// <summary>
        /// Fires when the editor's navigator moves. It filters the link view dw to the rows whose
        /// link_rkey equals the rkey of the record that is now current; for an rkey of MG1 the
        /// filter becomes link_rkey = 'MG1'. An out-of-range position filters on '', so the grid
        /// shows only links with an empty key.
        /// </summary>
        private void LinkerEngine_RGrid_FocusedRecordChanged(object sender, EventArgs e, DataView dw, Stats.Linker linker)
        {
            DevExpress.XtraEditors.DataNavigator nav = sender as DevExpress.XtraEditors.DataNavigator;
            DataTable tbl = nav.DataSource as DataTable;

            // Only a navigator bound to a DataTable is handled. Any other source leaves the filter
            // unchanged.
            if (tbl == null)
            return;
        
            int index = nav.Position;
            string filtervalue = "";

            if (index >= 0 && index < tbl.Rows.Count)
            {
                DataRow cur_row = tbl.Rows[index];
                filtervalue = cur_row[linker.rkey].ToString();
                dw.RowFilter = linker.link_rkey +" = '" +filtervalue+"'";
            }
            else
                dw.RowFilter = linker.link_rkey + " = ''";
        }

        /// <summary>
        /// The eye button opens an editor for lister.lfile, positioned on the value picked in the
        /// lookup. Other buttons of the editor are ignored here.
        /// </summary>
        private void Lister_OpenListItem(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e,Stats.ListFromFile lister, EditorForm form)
        {
            if ((string)e.Button.Tag == "eye")
            {
                DevExpress.XtraEditors.GridLookUpEdit bedit = sender as DevExpress.XtraEditors.GridLookUpEdit;
                string list_item_value = (string)bedit.EditValue;
                OpenStatEditor_forCommonFile(lister.lfile,list_item_value);
            
            }
        }


        //event handler
        private void LinkSelect_RowClick(object sender, RowClickEventArgs e, DevExpress.XtraEditors.ButtonEdit bedit, Stats.Linker linker, ListSelect ls, GridView TargetGrid, GridView MainRGrid, EditorForm form,int selected_lfile)
        {
            // A double-click in the picker ls writes the picked row into the link table. It
            // creates a new row when the link grid's new-item row is focused, and otherwise
            // overwrites the focused link row. The link key comes from the picked row's lkey, the
            // right key from the main record under the form's navigator, the type from linkTypes
            // at the chosen file's index, and each linkcolumns field that the picked table has.
            GridView grid = sender as GridView;
            // The main record and the picked record are both found by navigator position, used as
            // row indexes into their DataTables.
            int main_pos = form.dataNavigator1.Position;
            int picked_pos = ls.dataNavigator1.Position;

            
            // A single click only moves the selection, and nothing is written.
            if (e.Clicks > 1)
            {
               
                DataView dv =  TargetGrid.GridControl.DataSource as DataView;
                DataTable ltbl = grid.GridControl.DataSource as DataTable;

                DataTable rtbl = MainRGrid.GridControl.DataSource as DataTable;
                
                
                // For a grid bound to the DataView, the data source index is the row's position in
                // dv. That is how the existing link is addressed below.
                int focused_index = TargetGrid.GetDataSourceRowIndex(TargetGrid.FocusedRowHandle);
                if (TargetGrid.IsNewItemRow(TargetGrid.FocusedRowHandle))
                {
                    
                    DataRow nrow = dv.Table.NewRow();
                    nrow[linker.link_lkey] = ltbl.Rows[picked_pos][linker.lkey].ToString();
                   
                    // Keeps the new link attached to the main record, so it passes dw's filter and
                    // appears in the link grid at once.
                    nrow[linker.link_rkey] = rtbl.Rows[main_pos][linker.rkey];
                    // An empty linkTypeFieldName means the link table has no type column.
                    // selected_lfile indexes linkTypes in step with lfiles, so picking the second
                    // left file stores linkTypes[1].
                    if(linker.linkTypeFieldName!="")
                        nrow[linker.linkTypeFieldName] = linker.linkTypes[selected_lfile];
                    // Only the columns that the picked table actually has are copied, and they are
                    // copied as strings.
                    foreach (string fname in linker.linkcolumns)
                        if(ltbl.Columns.Contains(fname)) nrow[fname]=ltbl.Rows[picked_pos][fname].ToString();
                    dv.Table.Rows.Add(nrow);
                } else
                {
                    dv[focused_index][linker.link_lkey] = ltbl.Rows[picked_pos][linker.lkey].ToString();
                    if (linker.linkTypeFieldName != "")
                        dv[focused_index][linker.linkTypeFieldName] = linker.linkTypes[selected_lfile];
                    foreach (string fname in linker.linkcolumns)
                        if (ltbl.Columns.Contains(fname)) dv[focused_index][fname] = ltbl.Rows[picked_pos][fname].ToString();
                }
                // dv is filtered to the current main record, so its Count is that record's number
                // of links. With two links shown, adding one stores 3, while replacing an existing
                // link leaves the count as it was.
                rtbl.Rows[main_pos][linker.CountColumnName] = dv.Count;
               

            
                // Commits any open cell edit in the link grid before the picker closes.
                TargetGrid.CloseEditor();
                ls.Close();
            }
        }

        //event handler
        private void LinkEngine_SelectedLeftFile(object sender, RowClickEventArgs e, DevExpress.XtraEditors.ButtonEdit bedit, Stats.Linker linker, ListSelect LeftFileList, GridView TargetGrid, GridView MainRGrid, EditorForm form)
        {
            // Runs once a left file has been chosen by double-click, and opens a picker over that
            // file's rows. With LeftFileList null, which is the single-file path from
            // SelectValueInList_ButtonClick, the first entry of lfiles is used. The rows come from
            // the project if it has them loaded, otherwise from the original WZ tables. If neither
            // has them, a message ends the handler.
            if (e.Clicks > 1)
            {
                string selected_file = "";
                int selected_file_index = 0;
                if (LeftFileList != null)
                {
                    selected_file_index = LeftFileList.dataNavigator1.Position;
                    // The list is bound to the lfiles array, so the navigator position maps
                    // straight to an index into it.
                    selected_file = linker.lfiles[selected_file_index];
             
                }
                else
                    selected_file = linker.lfiles[selected_file_index];
                DataTable ltbl;
                if (form.stats.FileList[selected_file].Loaded)
                    ltbl = form.stats.FileList[selected_file].data;
                else if (OriginalWzStats != null && OriginalWzStats.FileList[selected_file].Loaded)
                    ltbl = OriginalWzStats.FileList[selected_file].data;
                else
                {
                    MessageBox.Show("Selected file was not loaded.");
                    return;
                }

                ListSelect ls = new ListSelect();
                ls.gridControl1.DataSource = ltbl;
                // Columns are laid out from the project's metadata even when the rows come from
                // OriginalWzStats.
                AdjustGrid(form.stats, selected_file, ls.gridView1);
                // The file index is passed on so LinkSelect_RowClick can store the matching link
                // type. That handler does not read its bedit argument.
                ls.gridView1.RowClick += (sender2, e2) => LinkSelect_RowClick(sender2, e2, sender as DevExpress.XtraEditors.ButtonEdit, linker, ls, TargetGrid, MainRGrid, form, selected_file_index);
                // The file list is closed before the row picker opens modally, so only one picker
                // is on screen.
                if (LeftFileList != null)
                    LeftFileList.Close();
                ls.ShowDialog();

                
                
            }
        }

        /// <summary>
        /// Button handler for the link grid's cells. The eye button opens the record that the
        /// focused link points to. Any other button starts picking a new left-side record, unless
        /// the editor is read-only.
        /// </summary>
        private void SelectValueInList_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e,Stats.Linker linker,GridView TargetGrid, GridView MainRGrid, EditorForm form,bool HaveNames)
        {
            if ((string)e.Button.Tag == "eye")
            {
                //get value from lfield of selected row of linker right-grid
                int focused_row = TargetGrid.FocusedRowHandle;
                // When no row is focused, or the focused row yields no DataRow, there is nothing
                // to open.
                if (focused_row != GridControl.InvalidRowHandle)
                {
                    DataRow frow = TargetGrid.GetDataRow(focused_row);
                    if (frow != null)
                    {
                        string selected_lvalue = (string)frow[linker.link_lkey];


                        // Every loaded left file whose key column holds the value gets its own
                        // editor window, so one key found in two files opens two editors. Unloaded
                        // files are skipped without a prompt.
                        foreach (string linkfile in linker.lfiles)
                        {
                            if (form.stats.FileList[linkfile].Loaded)
                            {
                                DataTable tbl = form.stats.FileList[linkfile].data;
                                if (tbl.Columns.Contains(linker.lkey))
                                {
                                    DataRow[] founded = form.stats.FileList[linkfile].data.Select("[" + linker.lkey + "] = '" + selected_lvalue + "'");
                                    if (founded.Length > 0)
                                    {
                                        OpenStatEditor_forCommonFile(linkfile, selected_lvalue);
                                        
                                    }
                                }

                            }
                    
                        }
                    
                        
                    }
                    
                }
                
            }
            else
            {
                //all other button images from button_edit open selector for left-table-file feom linker.lfiles
                if (form.read_only) return;
                // With one left file, the file choice is skipped. A synthetic event with Clicks =
                // 2 passes the double-click check in LinkEngine_SelectedLeftFile, and the null
                // list makes that method use lfiles[0]. An empty lfiles matches neither branch,
                // and nothing happens.
                if (linker.lfiles.Length == 1)
                {
                    // Left button, two clicks, at point (1,1), with no wheel delta. Only the click
                    // count is read by LinkEngine_SelectedLeftFile.
                    DevExpress.Utils.DXMouseEventArgs mouse_args = new   DevExpress.Utils.DXMouseEventArgs(System.Windows.Forms.MouseButtons.Left, 2, 1, 1, 0);
                    DevExpress.XtraGrid.Views.Grid.RowClickEventArgs double_click = new RowClickEventArgs(mouse_args,0);
                   LinkEngine_SelectedLeftFile(sender, double_click, sender as DevExpress.XtraEditors.ButtonEdit, linker, null, TargetGrid, MainRGrid, form);
                   return;
                }
                if (linker.lfiles.Length > 1)
                {
                    // With several left files, the user double-clicks one in this list.
                    // LinkEngine_SelectedLeftFile then closes the list before it opens the row
                    // picker.
                    ListSelect select_file = new ListSelect();
                    select_file.Width = 300;
                    select_file.Height = 300;
                    select_file.gridControl1.DataSource = linker.lfiles;
                    select_file.gridView1.RowClick += (sender2, e2) => LinkEngine_SelectedLeftFile(sender2, e2, sender as DevExpress.XtraEditors.ButtonEdit, linker, select_file, TargetGrid, MainRGrid, form);
                    
                    
                    select_file.ShowDialog();
                   
                }
                

            }
        }

        /// <summary>
        /// Deleting the focused link row raises RowDeleted on the link table, and
        /// LinkEngine_DeleteLinkRow uses that event to refresh the count column.
        /// </summary>
        private void DeleteRow_Click(object sender, EventArgs e,GridView TargetGrid)
        {
           TargetGrid.DeleteRow( TargetGrid.FocusedRowHandle);
        }

        /// <summary>
        /// RowDeleted handler on the link table: sets the count column of the main row under the
        /// navigator to the number of links that the sub-grid's view dw, filtered to that row, still
        /// shows. Every open editor on the table has its own handler, removed when the editor
        /// closes, and each so leaves its row's count right. With no valid position, it only shows
        /// a message and the count stays unchanged.
        /// </summary>
        private void LinkEngine_DeleteLinkRow(object sender, DataRowChangeEventArgs e, EditorForm form,string Rfile,string LinkCountField, DataView dw)
        
        {
            // The navigator is bound to the same table the count is written to (see
            // AdjustEditorForm), so its position is a row index into Rfile's data.
            int row = form.dataNavigator1.Position;


            if (!(form.dataNavigator1.DataSource is DataTable))
                return;
            DataTable tbl_r = form.dataNavigator1.DataSource as DataTable;
            if (row < 0 || row >= tbl_r.Rows.Count)
            {
                MessageBox.Show("First, select a row.");
                return;
            }

            form.stats.FileList[Rfile].data.Rows[row][LinkCountField] = dw.Count;
           
        }
        #endregion Forms_branch


        #region TableBranch

        /// <summary>
        /// Fills vgrid with one editor row per metadata field of statfile, ordered by
        /// CategoryVisibleIndex and preceded by a Name row when the table has that column. A
        /// category header is added whenever CategoryName differs from the previous row's, so a
        /// name that comes back after another gets a second header: Cost, Cost, Damage, Cost yields
        /// three headers. Link-table fields are left out because AdjustLinkedTables shows them.
        /// </summary>
        private void AdjustEditorVGrid(Stats stats, string statfile,VGridControl vgrid,EditorForm editform)
        {
            if (stats.FileList[statfile].data.Columns.Contains("Name"))
            {
                EditorRow namerow = new EditorRow();
                namerow.Properties.Caption = "Name";
                namerow.Properties.FieldName = "Name";
                vgrid.Rows.Add(namerow);
            }

            string catname = "";
            DataRow[] rows = stats.statfields.data.Select("filename = '" + statfile + "'","CategoryVisibleIndex ASC");
            foreach (DataRow row in rows)
            {
                bool list_editor_set = false;

                if (catname != row["CategoryName"].ToString())
                {
                    catname = row["CategoryName"].ToString();
                    CategoryRow catrow = new CategoryRow(catname);
                    vgrid.Rows.Add(catrow);
                }
                EditorRow subrow = new EditorRow();
                subrow.Properties.Caption = row["Caption"].ToString();
                subrow.Properties.FieldName = row["Caption"].ToString();
                subrow.Name = row["Caption"].ToString();
                // Every field starts with the form's read-only state. Link-table fields are then
                // forced read-only.
                bool _readonly = editform.read_only;
                bool skip = false;
                if ((StatMetadata.ExType)row["ExType"] == StatMetadata.ExType.LinkTable)
                {
                    _readonly = true;
                    skip = true;
                }

                
                if ((StatMetadata.ExType)row["ExType"] == StatMetadata.ExType.List)
                {
                    // A blank Expression leaves list_editor_set false, so the field falls back to a
                    // spin or text editor. Items are split on '|': "a|b|c" gives three choices.
                    if (row["Expression"].ToString().Trim()!="")
                    {
                        DevExpress.XtraEditors.Repository.RepositoryItemComboBox  chb = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                        
                        chb.ReadOnly = _readonly;
                        subrow.Properties.RowEdit = chb;
                        chb.Items.AddRange(row["Expression"].ToString().Trim().Split(new char[] { '|' }));
                        list_editor_set = true;
                    }
                }
                else
                    if ((StatMetadata.ExType)row["ExType"] == StatMetadata.ExType.ListFromFile)
                    {
                        // The expression names a source file and its key and name columns. The
                        // lookup stores the key and shows the name, or shows the key when the
                        // table lacks the name column.
                        Stats.ListFromFile lister = new Stats.ListFromFile((string)row["Expression"]);
                        if (stats.FileList.ContainsKey(lister.lfile))
                        {
                            DataTable tbl=null;
                            // Rows from the project are preferred, and OriginalWzStats is used
                            // only once the background load has finished. With neither, tbl stays
                            // null and the field falls back to a spin or text editor.
                            if (stats.FileList[lister.lfile].Loaded)
                                tbl = stats.FileList[lister.lfile].data;
                            else if (OriginalWzStats != null && OriginalWzStats.FileList[lister.lfile].Loaded)
                                tbl = OriginalWzStats.FileList[lister.lfile].data;
                            if (tbl != null)
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit ge = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
                                ge.DataSource = tbl;
                                ge.ValueMember = lister.lKeyColumn;
                                if (tbl.Columns.Contains(lister.lNameColumn))
                                ge.DisplayMember = lister.lNameColumn;
                                else
                                    ge.DisplayMember = lister.lKeyColumn;

                                ge.PopulateViewColumns();


                                DevExpress.XtraGrid.Views.Grid.GridView vgridview = ge.View;
                                vgridview.OptionsView.ColumnAutoWidth = false;
                                // Lays out the dropdown's columns with the source file's metadata,
                                // after PopulateViewColumns has created them.
                                AdjustGrid(stats, lister.lfile,vgridview);

                                DevExpress.XtraEditors.Controls.EditorButton btn = new DevExpress.XtraEditors.Controls.EditorButton();
                                btn.Image = global::WZStats.Properties.Resources.eye;
                           
                                ge.Buttons.Add(btn);
                                btn.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
                                // Only the button tagged eye reacts in Lister_OpenListItem. The
                                // dropdown's own button is left to the editor.
                                ge.ButtonClick +=(sender, e) => Lister_OpenListItem(sender, e,lister,editform);
                                btn.Tag="eye";
                                ge.ReadOnly = _readonly;
                                list_editor_set = true;
                                subrow.Properties.RowEdit = ge;
                            }

                        }

                    }

                
                // Fields without a list editor get a spin editor when IsInteger is set, and a
                // plain text editor otherwise.
                if (!list_editor_set)
                {
                    if ((bool)row["IsInteger"])
                    {
                        DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit seditor = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
                        seditor.SpinStyle = DevExpress.XtraEditors.Controls.SpinStyles.Vertical;
                        seditor.ReadOnly = _readonly;
                        subrow.Properties.RowEdit = seditor;
                    }
                    else
                    {
                        DevExpress.XtraEditors.Repository.RepositoryItemTextEdit editor = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
                        editor.ReadOnly = _readonly;
                        subrow.Properties.RowEdit = editor;
                    }
                    
                }
                // The editor row of a link-table field is built but never added.
                if (!skip)
                    vgrid.Rows.Add(subrow);
            }
        }

        /// <summary>
        /// Adds one grid per link-table field of filename below the editor, in metadata order, each
        /// showing the linked rows of the current record. A field whose linker fails CheckLink gets
        /// a label with the error text instead. Each grid's view is re-filtered when the editor's
        /// navigator moves. Each deletion updates the field's count column through a RowDeleted
        /// handler that stays attached only while the editor is open.
        /// </summary>
        private void AdjustLinkedTables(Stats stats, string filename, EditorForm editform)
        {
            DataRow[] rows = stats.statfields.data.Select("filename = '" + filename + "'", "CategoryVisibleIndex ASC");
            List<Control> linked_tables_list = new  List<Control>(20);
            
            foreach (DataRow field in rows)
            {
               
                if ((StatMetadata.ExType)field["ExType"] == StatMetadata.ExType.LinkTable)
                {
                    string expr = field["Expression"].ToString();
                    if (expr != "")
                    {
                         Stats.Linker linker = new Stats.Linker(expr,field["Caption"].ToString());
                         string err = "";
                        if (linker.CheckLink(stats,filename, out err))
                        {
                                 // May prompt to load each left file's names file from mp.wz, so
                                 // that joined names can show.
                                 foreach (string lfile in linker.lfiles) ConfirmLoadNames(stats, lfile);

                                 DataTable rtbl = stats.FileList[linker.link_file].data;

                                //join connector table with files if exists
                                bool need_replace_key = false;
                                // Each loaded left file is joined into the link table. An unloaded
                                // one sets need_replace_key, so the bare link key column is shown
                                // in place of joined values.
                                foreach (string connectorfile in linker.lfiles)
                                    if (stats.FileList[connectorfile].Loaded)
                                    {

                                        DataTable ltbl = stats.FileList[connectorfile].data;
                                        linker.Join(stats, linker.link_file, ref rtbl, ref ltbl);
                                    }
                                    else
                                        need_replace_key = true;
                                // When the joined link table has no Name column, the key column is
                                // shown as well.
                                if (!need_replace_key) need_replace_key = !rtbl.Columns.Contains("Name");
                                 LinkGrid link_grid = new LinkGrid(editform.read_only);
                                 GridControl gc = link_grid.gridControl1;

                                 // Each editor gets its own view, so filtering it for this
                                 // editor's record leaves other editors of the same table alone.
                                 DataView dw = new DataView(rtbl);
                                 //Add event handler for remove left-joined rows for deleted rows if not lonly last columns loaded but load too
                                 DataRowChangeEventHandler delete_handler = (sender, e) => LinkEngine_DeleteLinkRow(sender, e, editform, filename, field["Caption"].ToString(), dw);
                                 // The handler sits on the shared DataTable, so it is removed when
                                 // this editor closes. Otherwise a closed editor would go on
                                 // writing counts into the table.
                                 rtbl.RowDeleted += delete_handler;
                                 editform.FormClosed += (sender, e) => rtbl.RowDeleted -= delete_handler;
                                 DevExpress.XtraGrid.Views.Grid.GridView vgridview = link_grid.gridView1;

                                 gc.DataSource = dw;
                                 vgridview.PopulateColumns();

                                 link_grid.simpleButton1.Click += (sender, e) => DeleteRow_Click(sender, e, vgridview);

                                 //custom functions for right joined grid

                                 vgridview.ViewCaption = "Contents of " +field["Caption"].ToString();
                                 // A read-only editor gets no new-item row, so no links can be
                                 // added.
                                 if (editform.read_only)
                                     vgridview.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;

                                 // first_column and first_position find the shown column with the
                                 // lowest position, and that column is widened to 140.
                                 // first_position starts at 1110, above any real position. If no
                                 // column is shown, first_column stays 0.
                                 int first_column = 0;
                                 int first_position = 1110;
                                 for (int x = 0; x < vgridview.Columns.Count; x++)
                                 {
                                     bool show = false;
                                     int c_index = -1;

                                     // The link key column is shown only when names could not be
                                     // joined.
                                     if (need_replace_key && vgridview.Columns[x].FieldName == linker.link_lkey)
                                         show = true;

                                     // c_index ends as the column's position in linkcolumns, so
                                     // with linkcolumns Name, Count the column Count gets 1. A
                                     // column not in the list ends at the last position, so a
                                     // shown key column takes linkcolumns.Length - 1.
                                     foreach (string colname in linker.linkcolumns)
                                     {
                                         c_index++;
                                         if (vgridview.Columns[x].FieldName == colname)
                                         {
                                             show = true;
                                             break;
                                         }
                                     }
                                     if (show)
                                     {


                                         DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit button_edit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
                                         button_edit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
                                         button_edit.ReadOnly = editform.read_only;
                                         DevExpress.XtraEditors.Controls.EditorButton eye_button = new DevExpress.XtraEditors.Controls.EditorButton();
                                         eye_button.Image = global::WZStats.Properties.Resources.eye;
                                         eye_button.Tag = "eye";
                                         eye_button.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
                                         button_edit.Buttons.Add(eye_button);
                                         // The buttons of every shown column go to
                                         // SelectValueInList_ButtonClick. This grid is the target,
                                         // and the editor's main grid supplies the current record.
                                         button_edit.ButtonClick += (sender, e) => SelectValueInList_ButtonClick(sender, e, linker, vgridview, editform.gridView1, editform, true);



                                         vgridview.Columns[x].ColumnEdit = button_edit;
                                         vgridview.Columns[x].VisibleIndex = c_index;
                                         if (c_index < first_position)
                                         {
                                             first_column = x;
                                             first_position = c_index;
                                         }





                                     }
                                     else
                                     {
                                         // Columns that are not listed, including joined ones,
                                         // stay in the view but hidden.
                                         vgridview.Columns[x].Visible = false;
                                     }

                                 }
                                 if (vgridview.Columns[first_column] != null)
                                     vgridview.Columns[first_column].Width=140;
                         

                               
                                

                                
                                 // Each grid is 80 pixels high and docked at the top of its panel
                                 // cell.
                                 link_grid.Dock = DockStyle.Top;
                                 linked_tables_list.Add(link_grid);
                                 link_grid.Width = editform.vGridControl1.Width - 15;
                                 link_grid.Height = 80;
                              
                                 // A splitter position beyond 900 is pulled back to 470 to make
                                 // room for the link grids.
                                 if (editform.splitContainerControl3.SplitterPosition > 900)
                                     editform.splitContainerControl3.SplitterPosition = 470;
                                    
                                
                                 editform.StartPosition = FormStartPosition.CenterScreen;
                                 // Below 800 pixels, the form grows by each grid's 80. From 800
                                 // up, the splitter moves up 80 per grid while it is above 200. A
                                 // 700-high form with three grids goes to 780, then 860, and the
                                 // third grid moves the splitter instead.
                                 if (editform.Height < 800)
                                     editform.Height += link_grid.Height;
                                 else
                                     if (editform.splitContainerControl3.SplitterPosition > 200)
                                         editform.splitContainerControl3.SplitterPosition -= link_grid.Height;
                        
                                 // Sets the initial filter for the record that is focused when the
                                 // editor opens. Later moves are handled by the PositionChanged
                                 // subscription below.
                                 int focused_row = editform.gridView1.FocusedRowHandle;
                                 if (focused_row != GridControl.InvalidRowHandle)
                                 {
                                     if (editform.gridView1.IsNewItemRow(focused_row))
                                     {
                                         // A focused new-item row has no key yet, so only links
                                         // with an empty key are shown.
                                         dw.RowFilter = linker.link_rkey + " = ''";
                                     }
                                     else
                                     {
                                         DataRow frow = editform.gridView1.GetDataRow(focused_row);
                                      
                                         dw.RowFilter = linker.link_rkey + " = '" + frow[linker.rkey].ToString() + "'";
                                     }
                                 }
                                 // Subscribed once per link field, so every grid re-filters on
                                 // each navigator move.
                                 editform.dataNavigator1.PositionChanged += (sender, e) => LinkerEngine_RGrid_FocusedRecordChanged(sender, e, dw, linker);
                        }
                        else
                        {
                            Label errlabel = new Label();
                            errlabel.Text ="Cannot show list of [" + field["Caption"].ToString() + "]\r\nError: " + err;
                            errlabel.AutoSize = true;
                            linked_tables_list.Add(errlabel);
                        }
                    }
                }

            }
            // A single column that adds a row for each control, filling ContainerForValueList.
            // Grids and error labels keep metadata order.
            TableLayoutPanel linked_tables_panel=new TableLayoutPanel();
          
            linked_tables_panel.Dock = DockStyle.Fill;
            linked_tables_panel.ColumnCount = 1;
            linked_tables_panel.GrowStyle = TableLayoutPanelGrowStyle.AddRows;

            editform.ContainerForValueList.Controls.Add(linked_tables_panel);
            for (int x = 0; x < linked_tables_list.Count; x++)
            {
                linked_tables_panel.Controls.Add(linked_tables_list[x]);
            }

           

        }

        /// <summary>
        /// Binds the main grid, the navigator and the vertical grid to the same table and lays them
        /// out from metadata. It then adds the link grids and the research tree's double-click
        /// handler, and builds vGridComparison with the same rows as vGridControl1.
        /// </summary>
        private void AdjustEditorForm(Stats stats, string filename, EditorForm form, bool HaveNames = false)
        {
            form.gridControl1.DataSource = stats.FileList[filename].data;
            form.dataNavigator1.DataSource = stats.FileList[filename].data;
            AdjustGrid(stats, filename, form.gridView1);
            form.SelectionClass = new GridSelectCheckBox(form.gridView1);

            AdjustEditorVGrid(stats, filename, form.vGridControl1, form);
            // Shows the description of the focused field in memoDescr.
            form.vGridControl1.FocusedRowChanged += (sender, e) => PropGrid_FocusedRowChanged(sender, e, form);
            // The rows were built before this data source is set, and each row is bound by
            // FieldName to a column of the table.
            form.vGridControl1.DataSource = stats.FileList[filename].data;
            
                AdjustLinkedTables(stats, filename, form);
            form.treeList1.MouseDoubleClick +=ResearchTree_MouseDoubleClick;
            // The comparison grid gets its own editors but no data source here.
            AdjustEditorVGrid(stats, filename, form.vGridComparison, form);
        }


        #endregion TableBranch

        #region Events
        /// <summary>
        /// Looks up the description by Caption across the whole metadata table, not only the open
        /// file, and takes the first match. A category row has an empty FieldName and normally
        /// matches nothing, which clears the description.
        /// </summary>
        private void PropGrid_FocusedRowChanged(object sender, DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventArgs e, EditorForm form)
        {

            DataRow[] rows = form.stats.statfields.data.Select("Caption = '" + e.Row.Properties.FieldName + "'");
            string descr = "";
            if (rows.Length > 0)
                descr = rows[0]["Description"].ToString();
            form.memoDescr.Text = descr;
        }
        #endregion Events

        /// <summary>
        /// Returns true when statfile's names file is loaded, or when the user agrees and the file
        /// is read from mp.wz in the WZ folder. Returns false when statfile has no names file, the
        /// names file is not in the list, the user declines, or mp.wz is missing.
        /// </summary>
        public bool ConfirmLoadNames(Stats stats, string statfile)
        {
            bool file_loaded = false;
            string namesfile = stats.FileList[statfile].NamesFile;
            if (namesfile != "" && stats.FileList.ContainsKey(namesfile))
            {
                if (stats.FileList[namesfile].Loaded)
                    file_loaded = true;
                else if (MessageBox.Show("File with items captions (" + namesfile + ") was not loaded. Do you want to load it now from WZ-folder?", "Warning", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    // The WZdir setting plus a backslash and mp.wz. Only mp.wz is tried for names.
                    string filepath = Properties.Settings.Default.WZdir + "\\" + "mp.wz";
                    if (File.Exists(filepath))
                    {
                        stats.Load(filepath, namesfile, true);
                        // UpdateNames runs for this names file alone, right after the load.
                        // file_loaded is set without reading the Loaded flag again.
                        stats.UpdateNames(namesfile);
                        file_loaded = true;
                    }
                    else
                        MessageBox.Show("Error: File not found: " + filepath);
                }
            }
            return file_loaded;
        }


        /// <summary>
        /// A double-click in the research tree opens research.txt at the node's Code. The node is
        /// found by hit-testing the current mouse position, and a click off any node does nothing.
        /// </summary>
        private void ResearchTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DevExpress.XtraTreeList.TreeList tree = sender as DevExpress.XtraTreeList.TreeList;
            DevExpress.XtraTreeList.TreeListHitInfo hitInfo = tree.CalcHitInfo(tree.PointToClient(Control.MousePosition));
            if (hitInfo.Node != null)
            {
                DataRowView frow = tree.GetDataRecordByNode(hitInfo.Node) as DataRowView;
                if (frow != null)
                {
                    OpenStatEditor_forCommonFile("research.txt", (string)(frow.Row["Code"]));
                }
            }
        }
      
       
       

        /// <summary>
        /// Opens a non-modal editor for filename and returns it. Returns null when the file is
        /// unknown, the user cancels, or nothing could be loaded. A loaded table is edited in place
        /// in OpenedStats. Otherwise the user chooses: option 0 shows the original WZ table, and
        /// option 1 copies it into the project from mp.wz, or else from base.wz, and reopens it
        /// through this method. With KeyFieldValue, the editor starts on the row whose first key
        /// column equals that value.
        /// </summary>
        public EditorForm OpenStatEditor_forCommonFile(string filename,string KeyFieldValue="")
        {
           
            if (!OpenedStats.FileList.ContainsKey(filename))
                return null;
            EditorForm f=null;
            if (OpenedStats.FileList[filename].Loaded)
            {

                // The wait form stays up while the editor is built, and finally closes it.
                ShowLoadingPanel();
                try
                {
                    EditorForm form = new EditorForm(OpenedStats);
                    form.Text = "Stat editor for " + filename;
                    // Can prompt to load the names file before the grids are built.
                    bool HaveNames = ConfirmLoadNames(OpenedStats, filename);
                    AdjustEditorForm(OpenedStats, filename, form, HaveNames);
                    if (KeyFieldValue != "")
                    {
                        DataTable tbl = OpenedStats.FileList[filename].data;
                        // The first entry of KeyColumns is a column index into the table, and only
                        // that column is matched.
                        string keycol = tbl.Columns[ OpenedStats.FileList[filename].KeyColumns[0]].ColumnName;
                        DataRow[] frow = tbl.Select(keycol + " = '" + KeyFieldValue + "'");
                        if (frow.Length>0)
                        {
                            // cur_visible_row keeps the focused row at the same height on screen.
                            // With focused row 3 and top row 0 it is 3, so moving to row 40 sets
                            // the top row to 37.
                            int cur_visible_row = form.gridView1.FocusedRowHandle - form.gridView1.TopRowIndex;
                            form.dataNavigator1.Position = tbl.Rows.IndexOf(frow[0]);
                            form.gridView1.TopRowIndex = form.gridView1.FocusedRowHandle - cur_visible_row;
                            form.gridView1.SelectRow(form.gridView1.FocusedRowHandle);
                        
                        }

                    
                    
                    }
                
                    // Non-modal, so several editors can be open at once, all built on the same
                    // OpenedStats tables.
                    form.Show();
                    f = form;
                }
                finally
                {
                    // Runs even if building the editor throws, so the wait form is closed.
                    HideLoadingPanel();
                }

            }
            else
            {
                // Shown when the table is not in the project. In radioGroup1, index 0 means view
                // the original and 1 means load it from the WZ archives. Any other choice, or
                // Cancel, returns null.
                OptionsMessageForm fr = new OptionsMessageForm();
                if (fr.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (fr.radioGroup1.SelectedIndex == 0)
                    {
                        ShowLoadingPanel();
                        // Until the worker thread finishes there is nothing to show, so the user
                        // is asked to try again later.
                        if (OriginalWzStats == null)
                        {
                            MessageBox.Show("Original WZ stats was not loaded yet. Wait some seconds and try again");
                            HideLoadingPanel();
                        }
                        else
                        {
                            try
                            {
                                EditorForm form_orig = new EditorForm(OriginalWzStats,true);
                                form_orig.Text = "ORIGINAL WARZONE STATS: " + filename;
                                // The names step is skipped for original stats, and HaveNames is
                                // simply set to true.
                                bool HaveNames = true;
                                AdjustEditorForm(OriginalWzStats, filename, form_orig, HaveNames);

                                if (KeyFieldValue != "")
                                {

                                    DataTable tbl = OriginalWzStats.FileList[filename].data;
                                    string keycol = tbl.Columns[OriginalWzStats.FileList[filename].KeyColumns[0]].ColumnName;
                                    DataRow[] frow = tbl.Select(keycol + " = '" + KeyFieldValue + "'");
                                    if (frow.Length > 0)
                                    {
                                        int cur_visible_row = form_orig.gridView1.FocusedRowHandle - form_orig.gridView1.TopRowIndex;
                                        form_orig.dataNavigator1.Position = tbl.Rows.IndexOf(frow[0]);
                                        form_orig.gridView1.TopRowIndex = form_orig.gridView1.FocusedRowHandle - cur_visible_row;
                                        form_orig.gridView1.SelectRow(form_orig.gridView1.FocusedRowHandle);

                                    }



                                }


                                form_orig.Show();
                                f = form_orig;
                            }
                            finally
                            {
                                HideLoadingPanel();
                            }

                        }
                    }
                    else
                       
                        if (fr.radioGroup1.SelectedIndex == 1)
                        {
                            //load from wz
                            string wzdir = Properties.Settings.Default.WZdir;
                            // CheckWzDir shows its own warning when an archive is missing, and
                            // then nothing is loaded.
                            if (CheckWzDir(wzdir))
                            {
                                bool stat_loaded = false;
                                // mp.wz is tried first. base.wz is tried only if mp.wz is missing
                                // or did not yield the table.
                                string mp_wz = GetMpWzFilename(wzdir);
                                if (File.Exists(mp_wz))
                                {
                                    OpenedStats.Load(mp_wz, filename, true);
                                    stat_loaded = OpenedStats.FileList[filename].Loaded;
                                    // The recursive call finds the table loaded and takes the
                                    // normal editor path, so its result is returned.
                                    if (stat_loaded)
                                        f = OpenStatEditor_forCommonFile(filename,"");
                                    
                                }
                                if (!stat_loaded)
                                {
                                    string base_wz = GetBaseWzFilename(wzdir);
                                    if (File.Exists(base_wz))
                                    {
                                        OpenedStats.Load(base_wz, filename, true);
                                        stat_loaded = OpenedStats.FileList[filename].Loaded;
                                        if (OpenedStats.FileList[filename].Loaded)
                                            f = OpenStatEditor_forCommonFile(filename,"");
                                    }

                                }
                                if (!stat_loaded)
                                    MessageBox.Show("Sorry, i cannot load this stat-file from original WZ stats");
                            }
                        }
                }
              
            }
            return f;
        }

        private void linkBodies_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("body.txt");
        }

        /// <summary>
        /// Starts the folder dialog at the current setting when that folder exists. A new path is
        /// saved only when it holds both archives, and the load of the original stats then restarts
        /// for it.
        /// </summary>
        private void linkSetWzPath_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (Directory.Exists(Properties.Settings.Default.PropertyValues["WZdir"].PropertyValue.ToString()))
            folderBrowserDialog1.SelectedPath=Properties.Settings.Default.PropertyValues["WZdir"].PropertyValue.ToString();
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                string newpath = folderBrowserDialog1.SelectedPath;
                if (CheckWzDir(newpath))
                {
                    Properties.Settings.Default.PropertyValues["WZdir"].PropertyValue = newpath;
                    Properties.Settings.Default.Save();
                    labelWZdir.Text = "WZ directory path: " + newpath;
                    // An older loader thread may still be running. Its result is dropped because
                    // the setting no longer matches its path.
                    StartLoadingOriginalStats(newpath);
                }
                else
                    MessageBox.Show("New path was not setted.");

            }
        }

        /// <summary>
        /// Trims the path, adds a trailing backslash if it lacks one, appends mp.wz and resolves
        /// the result to a full path against the current directory. For example, " D:\wz " gives
        /// D:\wz\mp.wz.
        /// </summary>
        public string GetMpWzFilename(string Wzdir_path)
        {
            string wzdir = Wzdir_path;
            string AddChar = "";
            //check for last char in wzdir is "\" if not - add
            wzdir = wzdir.Trim();
            if (wzdir.Length > 0)
                if (wzdir[wzdir.Length - 1] != '\\')
                    AddChar = "\\";
            return Path.GetFullPath(wzdir) + AddChar + "mp.wz";
        }

        /// <summary>
        /// Works the same way as GetMpWzFilename, with base.wz as the file name.
        /// </summary>
        public string GetBaseWzFilename(string Wzdir_path)
        {
            string wzdir = Wzdir_path;
            string AddChar = "";
            //check for last char in wzdir is "\" if not - add
            wzdir = wzdir.Trim();
            if (wzdir.Length > 0)
                if (wzdir[wzdir.Length - 1] != '\\')
                    AddChar = "\\";
            return Path.GetFullPath(wzdir) + AddChar + "base.wz";
        }

        /// <summary>
        /// True only when both archives exist. Otherwise it shows one message listing each missing
        /// file and returns false.
        /// </summary>
        bool CheckWzDir(string path)
        {
            string msg = "";
            //check exists files
            string mp_wz = GetMpWzFilename(path);
            if (!File.Exists(mp_wz)) msg += "Warning! File " + mp_wz + " not exists\r\n";
            string base_wz = GetBaseWzFilename(path);
            if (!File.Exists(base_wz)) msg += "Warning! File " + base_wz + " not exists";
            if (msg != "")
                 MessageBox.Show(msg);
            else
                return true;
            return false;

        }

        /// <summary>
        /// Loads every table in stats.FileList from base.wz, then again from mp.wz, marks each
        /// loaded table with NeedSaveInAnyCase, and then refreshes names. mp.wz is read last, so
        /// for a table in both archives its load comes later. Returns false with errtxt empty when
        /// either archive is missing, and with the exception message when a load throws.
        /// </summary>
        public bool TryLoadOriginalStats(string wz_dir_path, ref Stats stats, out string errtxt)
        {
            errtxt = "";
            string mp_wz = GetMpWzFilename(wz_dir_path);
            string base_wz = GetBaseWzFilename(wz_dir_path);
            if (File.Exists(mp_wz)&&File.Exists(base_wz))
            {
                //loading wz files
                try
                {
                    
                    // The loop runs over a copy of the keys, not over the dictionary itself while
                    // Load works on it.
                    string[] filenames = new string[stats.FileList.Keys.Count];
                    stats.FileList.Keys.CopyTo(filenames, 0);
                    foreach (string fname in filenames)
                    {
                        stats.Load(base_wz, fname, true);
                        if (stats.FileList[fname].Loaded)
                            stats.FileList[fname].NeedSaveInAnyCase = true;
                    }

                    foreach (string fname in filenames)
                    {
                        stats.Load(mp_wz, fname, true);
                        if (stats.FileList[fname].Loaded)
                            stats.FileList[fname].NeedSaveInAnyCase = true;
                    }


                    stats.UpdateNames();
                }
                catch(Exception ex)
                {
                    errtxt = ex.Message;
                    return false;
                }
                return true;
            }
            return false;
            
        }
        /// <summary>
        /// After a confirmation, loads the original tables straight into OpenedStats behind the
        /// wait form. A missing archive stops it before the prompt, and it does not go through
        /// ProcCloseFile.
        /// </summary>
        private void linkLoadOriginalStats_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string wzpath = Properties.Settings.Default.WZdir;
            if (!CheckWzDir(wzpath))
                return;
    
 
            if (MessageBox.Show("All current data will be overriden. Confim load original files??", "Warning", System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
            {

                ShowLoadingPanel();
                try
                {
                    string errtxt="";
                    // OpenedStats is passed by ref, but TryLoadOriginalStats loads into that
                    // object and never assigns the parameter.
                    if (!TryLoadOriginalStats(wzpath, ref OpenedStats, out errtxt))
                    {
                        MessageBox.Show("Loading failed..Error:" + errtxt);
                    }
                }
                finally
                {
                    HideLoadingPanel();
                }
            }
        }

        /// <summary>
        /// A double-click in the file list loads that one table from an archive the user picks.
        /// Loading over a table that is already loaded needs a Yes first.
        /// </summary>
        private void LoadOneFile_FileSelecting(object sender, RowClickEventArgs e, ListSelect ls, Stats stats)
        {
            // The navigator position indexes the list table, whose column 0 holds the table name.
            int rid = ls.dataNavigator1.Position;
            GridView grid = sender as GridView;
            if (e.Clicks > 1)
            {
                string filename = (grid.GridControl.DataSource as DataTable).Rows[rid][0].ToString();
                if (stats.FileList[filename].Loaded && MessageBox.Show("File " + filename + " already loaded in current wz-file. Overwrite? if Yes then select wz-file to load from ", "Confirm", MessageBoxButtons.YesNo) == DialogResult.No)
                return;
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    memoLog.Text += "\r\nLoading file " + openFileDialog1.FileName + " Wait...";
                    stats.Load(openFileDialog1.FileName, filename, true);
                    memoLog.Text += "\r\nLoaded WZ-file " + Path.GetFileName(openFileDialog1.FileName);
                    MessageBox.Show("File " + filename + " was loaded succesfully in current opened wz-file");
                }
            }
        }

        /// <summary>
        /// Lists every table in the project with its path and opens the double-click picker for
        /// loading one of them.
        /// </summary>
        private void linkLoadOneFile_ItemClick(object sender2, DevExpress.XtraBars.ItemClickEventArgs e2)
        {
            ListSelect ls = new ListSelect();
            DataTable tbl =new DataTable();
            tbl.Columns.Add("Filename");
            tbl.Columns.Add("Path");
            DataRow row;
            foreach (string filename in OpenedStats.FileList.Keys)
            {
                row = tbl.NewRow();
                row[0] = filename;
                row[1] = OpenedStats.FileList[filename].path;
                tbl.Rows.Add(row);
            }
            ls.gridControl1.DataSource = tbl;
            ls.gridView1.PopulateColumns(tbl);
            ls.gridView1.Columns[0].Width = 150;
            ls.gridView1.Columns[1].Width = 250;
            ls.gridView1.RowClick += (sender, e) => LoadOneFile_FileSelecting(sender, e, ls, OpenedStats);
            ls.ShowDialog();
        }

        private void navBarControl1_Click(object sender, EventArgs e)
        {

        }

        private void linkPropulsion_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("propulsion.txt");
        }

        private void linkStructures_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("structures.txt");
        }

        /// <summary>
        /// File &gt; Save calls SaveCurFile without Save As.
        /// </summary>
        private void barButtonItem9_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SaveCurFile(false);
        }

        /// <summary>
        /// Exit goes through Close, so MainForm_FormClosing still offers to save.
        /// </summary>
        private void barButtonItem4_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A direct save happens only when the open file ends in .crab, matched case-sensitively,
        /// and this is not Save As. Otherwise, including a project opened from a .wz archive or
        /// none at all, the user picks a .crab target. An existing target is deleted first. The
        /// previously opened file, if it still exists, is passed to Save as origfile. OpenedFile
        /// then points to the .crab, so later saves go straight through. Returns false when the
        /// save fails or the file dialog is cancelled.
        /// </summary>
        public bool SaveCurFile(bool SaveAs=false)
        {
            try
            {
                if (OpenedFile != "" && SaveAs == false && Regex.IsMatch(OpenedFile, @".+\.crab$"))
                    OpenedStats.Save(OpenedFile);
                else
                {
                    // The save dialog is seeded with the name from wzfileinfo.clear_filename.
                    crabSaveDialog.FileName= OpenedStats.wzfileinfo.clear_filename;
                        if (crabSaveDialog.ShowDialog() == DialogResult.OK)
                        {
                            if (File.Exists(crabSaveDialog.FileName))
                                File.Delete(crabSaveDialog.FileName);
                            string origfile="";
                            if (File.Exists(OpenedFile))
                                origfile= OpenedFile;
                            OpenedStats.Save(crabSaveDialog.FileName, origfile);
                            OpenedFile = crabSaveDialog.FileName;
                            UpdateFormLabels();
                        }
                        else
                            return false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Save file operation failed with error: " + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows OpenedFile in the label, and its file name in the caption after the version
        /// prefix.
        /// </summary>
        public void UpdateFormLabels()
        {
            labelCurFile.Text = "Opened wz-file: " + OpenedFile;
            this.Text = FormCaptionEmpty() + " " + Path.GetFileName(OpenedFile);
        }

        /// <summary>
        /// Returns false when the user picks Cancel, or Yes and the save fails or is cancelled,
        /// which stops opening another file or closing the window. There is no prompt when there
        /// is no Stats or CheckForLoadedFiles returns false.
        /// </summary>
        public bool ProcCloseFile()
        {
            if (OpenedStats!=null&&OpenedStats.CheckForLoadedFiles())
            {
                DialogResult dr = MessageBox.Show("Current file possibly was changed. Save changes?", "Warning", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                if (dr == System.Windows.Forms.DialogResult.Cancel)
                    return false;
                if (dr == System.Windows.Forms.DialogResult.Yes)
                    return SaveCurFile();
            }
            // Reached for No, which drops the changes, and when there is nothing to ask about.
            return true;
        }

        /// <summary>
        /// Reads every names table the project lists from one archive the user picks. All prompts
        /// about already loaded tables come first, so the loading runs without interruption, and
        /// names are refreshed once at the end. Cancelling the dialog loads nothing.
        /// </summary>
        public void LoadNames(Stats stats)
        {
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                List<string> names_filenames = new List<string>();
                string filename = openFileDialog1.FileName;
                foreach (string tfilename in stats.FileList.Keys)
                {
                    if (stats.FileList[tfilename].IsNames)
                    {
                        bool load = true;
                        if (stats.FileList.ContainsKey(tfilename) && stats.FileList[tfilename].Loaded)
                            load = MessageBox.Show("File " + tfilename + " was loaded in current project already. Overwrite?", "Confirmation", System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes;
                        if (load) names_filenames.Add(tfilename);
                    }
                }
                foreach (string tfilename in names_filenames)
                {
                    stats.Load(filename, tfilename, true);
                    memoLog.Text += "\r\nFile " + tfilename + " was loaded succesfully";
                }
                // Runs even when every overwrite was declined.
                stats.UpdateNames();

            }
        }

        private void linkLoadNames_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            LoadNames(OpenedStats);
        }

        /// <summary>
        /// StatComparer gets OriginalWzStats as it is at click time, which is null while the
        /// background load is still running or after it failed.
        /// </summary>
        private void linkStatComp_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            StatComparer cmp = new StatComparer(OriginalWzStats);
            cmp.Show();


        }

        /// <summary>
        /// The propulsion damage link edits weaponmodifier.txt.
        /// </summary>
        private void LinkPropulsionDamage_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("weaponmodifier.txt");
        }

        private void linkTerrainTable_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("terraintable.txt");
        }

        private void linkResearch_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("research.txt");
        }


        private void linkFunctions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("functions.txt");
        }

        private void linkStuctureDamage_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("structuremodifier.txt");
        }

        private void linkContructions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("construction.txt");
        }

        private void LinkRepair_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("repair.txt");
        }

        /// <summary>
        /// Opens the compiler window. Its navigation link is hidden in the designer.
        /// </summary>
        private void linkCompiler_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            CompilerForm f = new CompilerForm();
            f.Show();
        }

        private void linkWeaponSounds_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("weaponsounds.txt");
        }

        private void linkTemplates_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("templates.txt");
        }

        /// <summary>
        /// Save As always goes through the .crab dialog.
        /// </summary>
        private void barButtonItem13_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SaveCurFile(true);

        }

        /// <summary>
        /// Runs CheckStats and shows its result table modally. The first column is 140 wide; the
        /// second is 500 wide, with a word-wrapping memo and automatic row height so long messages
        /// show in full. The table needs at least two columns.
        /// </summary>
        public void OpenCheckForm()
        {
            ListSelect l = new ListSelect();
            DataTable tbl = OpenedStats.CheckStats();
            l.Text = "Checking";
            l.gridControl1.DataSource = tbl;
            l.gridView1.PopulateColumns(tbl);
            l.gridView1.Columns[0].Width = 140;
            l.gridView1.Columns[1].Width = 500;
            DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit Memo = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            Memo.WordWrap = true;
            l.gridView1.OptionsView.RowAutoHeight = true;
            l.gridView1.Columns[1].ColumnEdit = Memo;
            l.ShowDialog();
        }
        /// <summary>
        /// Runs the checks first and shows any rows they return; compilation still goes on after
        /// that window closes. The user then names the new map, which must not be blank and must
        /// differ from the original name, ignoring case and outer spaces. Last, the user picks the
        /// .wz target.
        /// </summary>
        private void btCompile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {


            //Сначала проверим значения
            if (OpenedStats.CheckStats().Rows.Count > 0)

            {
                OpenCheckForm();
            }
      
            compilemap ch = new compilemap();
           // An empty suggested name falls back to the original map name, which the check below
           // refuses unless the user edits it.
           string newname= OpenedStats.wzfileinfo.GenerateNextVersionName();
            ch.tMapName.Text = OpenedStats.wzfileinfo.original_mapname;
          
            if (newname == "")
                ch.tMapNameWithVersion.Text = OpenedStats.wzfileinfo.original_mapname;
            else
                ch.tMapNameWithVersion.Text = newname;
           
            DialogResult dr= ch.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                //Проверим не одинаковое ли имя выбрали
                if (ch.tMapNameWithVersion.Text.Trim() == "")
                {
                    MessageBox.Show("You entered empty map name. Operation canceled.");
                    return;
                }

                // MyMap and " mymap " count as the same name.
                if (ch.tMapNameWithVersion.Text.Trim().ToLower() == OpenedStats.wzfileinfo.original_mapname.Trim().ToLower())
                {

                    MessageBox.Show("Operation cancelled! you entered map name equal to old name of map. Change map name before compile it!");
                    return;

                }
                // The save dialog is seeded with map_prefix followed by the new name.
                wzSaveDialog.FileName = OpenedStats.wzfileinfo.map_prefix + ch.tMapNameWithVersion.Text;
                if (wzSaveDialog.ShowDialog() == DialogResult.OK)
                   
                    OpenedStats.CompileMap(ch.tMapNameWithVersion.Text, wzSaveDialog.FileName, OpenedFile);
                }
        }

        /// <summary>
        /// SaveCurFile runs before LoadMod and may switch OpenedFile to a newly chosen .crab path;
        /// LoadMod receives OpenedFile as it is after that save, and does not run if it failed.
        /// </summary>
        private void linkLoadMod_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            // Needs a valid WZ folder, and an open project file that is still on disk, before the
            // mod archive is chosen.
            string wzpath = Properties.Settings.Default.WZdir;
            if (!CheckWzDir(wzpath))
                return;
            if (OpenedFile == "")
            {
                MessageBox.Show("Sorry! First you need open file.");
                return;
            }
            if (!File.Exists(OpenedFile))
            {
                MessageBox.Show("Error: Opened file not exists! WTF?? close program and try reopen.");
                return;
            }

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                if (MessageBox.Show("All current data will be overriden. You need save current file. Confirm?", "Warning", System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                {
                    if (SaveCurFile())
                        OpenedStats.LoadMod(openFileDialog1.FileName, OpenedFile);
                }
        }

        private void simpleButton1_Click_1(object sender, EventArgs e)
        {

        }

        private void linkSensor_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("sensor.txt");
        }

        private void linkBrain_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("brain.txt");
        }

        /// <summary>
        /// Check shows the same table that Compile shows, without compiling.
        /// </summary>
        private void menuCheck_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OpenCheckForm();
        }

        private void linkTree1_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {

        }

        private void linkFeatures_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("features.txt");
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            MessageBox.Show(OpenedStats.calls.ToString());
        }

        /// <summary>
        /// Shows WaitForm1 through SplashScreenManager unless the flag says it is already open, so
        /// repeated calls show a single wait form.
        /// </summary>
        public void ShowLoadingPanel(string message="")
        {
            if (!loading_panel_opened)
            {
                SplashScreenManager.ShowForm(typeof(WaitForm1));
                loading_panel_opened = true;
            }
        }
        /// <summary>
        /// Closes the wait form only while the flag says it is open, so a Hide without a matching
        /// Show does nothing.
        /// </summary>
        public void HideLoadingPanel(string message = "")
        {
            if (loading_panel_opened)
            {
               SplashScreenManager.CloseForm();
               loading_panel_opened = false;
            }
        }

        /// <summary>
        /// The Body-Propulsion link edits bodypropulsionimd.txt.
        /// </summary>
        private void linkBodyPropulsion_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenStatEditor_forCommonFile("bodypropulsionimd.txt");
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            
        }

        

       
    }
    
}
