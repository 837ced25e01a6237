/*
 * Modal yes/no prompt that shows a title and a read-only message, then closes with ReturnValue set
 * to 1 for Yes or 0 for No.
 */
using System;
using System.Windows.Forms;

namespace SELDALIX
{
    public partial class QueryBox : Form
    {
        public QueryBox()
        {
            InitializeComponent();
        }
        public QueryBox(String Title, String Message)
        {
            InitializeComponent();
            //Showing the passed parameter in the message box
            this.Text = Title;
            textBoxMsg.Text = Message;
            ReturnValue = 0;
        }

        /// <summary>
        /// Keeps 0 unless Yes is clicked, so closing the window any other way also reads as No.
        /// </summary>
        public int ReturnValue { get; set; }
        private void buttonYES_Click(object sender, EventArgs e)
        {
            ReturnValue = 1;
            Close();
        }
        private void buttonNO_Click(object sender, EventArgs e)
        {
            ReturnValue = 0;
            Close();
        }
    }
}
