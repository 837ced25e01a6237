using System;
using System.Globalization;
using System.Windows.Forms;

namespace SELDALIX.Calib
{
    /// <summary>
    /// Asks for one or two numbers. The caller fills Ctrl_Profile.ctrl.calInputTitle,
    /// calInputQuantity[0..1] and calInputQuantityUnit[0..1] first; calInputQuantity[1] == ""
    /// asks for one value only. Afterwards calCancel tells whether the dialog was cancelled
    /// (Cancel, Esc or closed without OK), and otherwise calInputValue[0..1] hold the numbers.
    /// </summary>
    public partial class FormInput : Form
    {
        private readonly bool twoValues;

        public FormInput()
        {
            InitializeComponent();

            Ctrl_Profile ctrl = Ctrl_Profile.ctrl;
            // Anything but a valid OK counts as cancelled.
            ctrl.calCancel = true;

            if (!string.IsNullOrEmpty(ctrl.calInputTitle))
            {
                this.Text = ctrl.calInputTitle;
            }
            labelQuantity1.Text = ctrl.calInputQuantity[0];
            labelUnit1.Text = ctrl.calInputQuantityUnit[0];

            twoValues = !string.IsNullOrEmpty(ctrl.calInputQuantity[1]);
            if (twoValues)
            {
                labelQuantity2.Text = ctrl.calInputQuantity[1];
                labelUnit2.Text = ctrl.calInputQuantityUnit[1];
            }
            else
            {
                // Drop the second row; the buttons are anchored to the bottom and move up with it.
                labelQuantity2.Visible = false;
                textBoxValue2.Visible = false;
                labelUnit2.Visible = false;
                this.ClientSize = new System.Drawing.Size(this.ClientSize.Width,
                    this.ClientSize.Height - (textBoxValue2.Bottom - textBoxValue1.Bottom));
            }
            labelError.Visible = false;
        }

        private static bool TryParseValue(string text, out double value)
        {
            text = (text ?? "").Trim();
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) &&
                !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }
            return !double.IsNaN(value) && !double.IsInfinity(value);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            double value1, value2 = 0;
            if (!TryParseValue(textBoxValue1.Text, out value1))
            {
                RefuseInput(textBoxValue1);
                return;
            }
            if (twoValues && !TryParseValue(textBoxValue2.Text, out value2))
            {
                RefuseInput(textBoxValue2);
                return;
            }

            Ctrl_Profile ctrl = Ctrl_Profile.ctrl;
            ctrl.calInputValue[0] = value1;
            if (twoValues)
            {
                ctrl.calInputValue[1] = value2;
            }
            ctrl.calCancel = false;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Keeps the dialog open, shows the "not a number" line and puts the cursor in the box.
        /// </summary>
        private void RefuseInput(TextBox box)
        {
            labelError.Visible = true;
            box.Focus();
            box.SelectAll();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Ctrl_Profile.ctrl.calCancel = true;
            Close();
        }
    }
}
