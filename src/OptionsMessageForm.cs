using System.Windows.Forms;

namespace WZStats
{
    /// <summary>
    /// Asked when a table is not loaded in the open file: radioGroup1 index 0 opens the original
    /// game stats read-only, index 1 loads the table from the game folder.
    /// </summary>
    public partial class OptionsMessageForm : Form
    {
        public OptionsMessageForm()
        {
            InitializeComponent();
        }
    }
}
