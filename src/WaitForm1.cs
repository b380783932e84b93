using System.Windows.Forms;

namespace WZStats
{
    /// <summary>
    /// The wait panel that ShowLoadingPanel shows while a long operation runs.
    /// </summary>
    public partial class WaitForm1 : Form
    {
        public WaitForm1()
        {
            InitializeComponent();
        }
    }
}
