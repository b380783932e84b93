using System.Windows.Forms;

namespace WZStats
{
    /// <summary>
    /// Asks the new map name for File > Compile: tMapName shows the original name,
    /// tMapNameWithVersion holds the new one.
    /// </summary>
    public partial class compilemap : Form
    {
        public compilemap()
        {
            InitializeComponent();
        }
    }
}
