using System.Windows.Forms;

namespace WZStats
{
    /// <summary>
    /// Window of the "stats programming" nav item, which the main window neither shows nor groups;
    /// it has no content.
    /// </summary>
    public partial class CompilerForm : Form
    {
        public CompilerForm()
        {
            InitializeComponent();
        }
    }
}
