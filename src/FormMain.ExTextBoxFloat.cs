/*
 * Part of FormMain that declares the shared configuration delegates and the CfgDataType codes, and
 * the members of ExTextBoxFloat that edit a floating-point setting. The setting is stored as two
 * fields: a mantissa scaled by one million, and a signed power-of-ten exponent. The text box
 * clamps and validates what the user types, and it notifies box_func only when the accepted value
 * changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO.Ports;
using System.Management;
using System.Resources;
using System.Drawing.Text;

namespace SELDALIX
{
    public partial class FormMain : Form
    {
        public delegate void CfgCallback(int value);
        public delegate void CfgCallbackDouble(double value);
        public delegate int ConvertCallback(int value);

        private delegate void ui_cb_display(float value);
        private delegate void ui_cb_timer(bool state);
        private delegate void ui_cb_title(string value);

        public enum CfgDataType
        {
            S8,
            S16,
            S32,
            U8,
            U16,
            U32,
            FLOAT,
            CJC_EN,
            CJC_TM,
        };

        public partial class ExTextBoxFloat
        {
            /// <summary>
            /// Expects text with an 'e' or 'E' exponent, where parts[1] is the exponent. Example:
            /// "1.5e2" stores m = 1500000 as U32 and e = 2 as S8.
            /// </summary>
            public void ValueWrite()
            {
                char[] splitter = { 'e', 'E' };
                string[] parts = box.Text.Split(splitter);
                int m = System.Convert.ToInt32(System.Convert.ToDouble(parts[0])*1000000); // decimal point
                sbyte e = System.Convert.ToSByte(parts[1]);

                CfgDataWrite(cfg_offset_m, CfgDataType.U32, m);
                CfgDataWrite(cfg_offset_e, CfgDataType.S8, e);
            }

            /// <summary>
            /// Clamps the value to min and max, shows it, and clears any error. value0 holds the
            /// last value reported, so box_func runs only on a real change.
            /// </summary>
            public void ValueSet(double value)
            {
                if (value > max)
                    value = max;
                else if (value < min)
                    value = min;

                this.value = value;
                box.Text = value.ToString(cfg_dp_format);
                errorProvider.SetError(box, "");

                if (value0 != value)
                {
                    value0 = value;
                    if (box_func != null)
                        box_func(value);
                }
            }

            public double ValueGet()
            {
                int m = CfgDataRead(cfg_offset_m, CfgDataType.U32);
                int e = CfgDataRead(cfg_offset_e, CfgDataType.S8);

                // Reverses ValueWrite: 1500000 × 10^(2 − 6) = 150.
                return m * Math.Pow(10, e - 6); // decimal point
            }

            public void Enable(bool enable)
            {
                label.Enabled = enable;
                box.Enabled = enable;
            }
            public void Visible(bool enable)
            {
                label.Visible = enable;
                box.Visible = enable;
            }
            private void box_Validating(object sender, CancelEventArgs e)
            {
                TextBox textBox = (TextBox)sender;

                double value;
                bool isNumeric = double.TryParse(textBox.Text, out value);

                if (isNumeric == false)
                {
                    // Setting Cancel keeps focus in the box until the text parses and lies between
                    // box_min and box_max.
                    e.Cancel = true;
                    errorProvider.SetError(textBox, "Please Input a Number");
                }
                else
                {
                    box_value = value;
                    if (box_value < box_min)
                    {
                        e.Cancel = true;
                        errorProvider.SetError(textBox, "Please Input a Number ≥ " + box_min.ToString(cfg_dp_format));
                    }
                    else if (box_value > box_max)
                    {
                        e.Cancel = true;
                        errorProvider.SetError(textBox, "Please Input a Number ≤ " + box_max.ToString(cfg_dp_format));
                    }
                }
            }

            /// <summary>
            /// Runs only after Validating passes. It rewrites the text in the display format and
            /// reports the value through box_func only if it differs from value0.
            /// </summary>
            private void box_Validated(object sender, EventArgs e)
            {
                TextBox textBox = (TextBox)sender;

                textBox.Text = box_value.ToString(cfg_dp_format);

                value = box_value;
                errorProvider.SetError(textBox, "");

                if (value0 != value)
                {
                    value0 = value;
                    if (box_func != null)
                        box_func(value);
                }
            }
        }
    }
}
