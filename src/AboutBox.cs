using System;
using System.Windows.Forms;

namespace SELDALIX
{
    /// <summary>
    /// Shows the program name and version. A double-click on the version label turns on factory
    /// mode; FormMain shows the factory controls once this box has closed.
    /// </summary>
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            InitializeComponent();
            // The label's resource text is the caption ("Version"); the number follows it.
            labelVersion.Text = labelVersion.Text + " " + FormMain.VersionCode;
        }

        private void labelVersion_DoubleClick(object sender, EventArgs e)
        {
            Ctrl_Profile.ctrl.factoryModeEnabled = true;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
