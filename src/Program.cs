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
            // The optional first command-line argument is passed to the main form; empty when none
            // is given.
            string wzDir = "";
            if (args != null && args.Length > 0)
                wzDir = args[0];

            Application.Run( new MainForm(wzDir) ); 
        }
    }


}
