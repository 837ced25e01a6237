using System;
using System.Windows.Forms;

namespace SELDALIX
{
    /// <summary>
    /// Modal notice with one OK button. The message box is read-only and scrolls, so a long text
    /// such as an exception report stays readable.
    /// </summary>
    public partial class AckBox : Form
    {
        public AckBox()
        {
            InitializeComponent();
        }

        public AckBox(string title, string message)
        {
            InitializeComponent();
            this.Text = title;
            // A multi-line TextBox breaks lines only at "\r\n".
            textBoxMsg.Text = (message ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n");
            textBoxMsg.Select(0, 0);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
