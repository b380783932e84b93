/*
 * Starts the Windows Forms application, passing the first command-line argument, or an empty
 * string when there is none, to MainForm as a file name.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;


namespace WZStats
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string filename = "";
            if (args != null && args.Length > 0)
                filename = args[0];

            Application.Run( new MainForm(filename) ); 
        }
    }


}
