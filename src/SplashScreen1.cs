using System.Windows.Forms;

namespace WZStats
{
    /// <summary>
    /// The splash screen shown while MainForm starts.
    /// </summary>
    public partial class SplashScreen1 : Form
    {
        public SplashScreen1()
        {
            InitializeComponent();
        }
    }
}
