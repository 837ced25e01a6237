using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace SELDALIX.Calib
{
    /// <summary>
    /// Edits the DAC calibration points of output 1, voltage or current. FormMain enters DAC mode
    /// (gth_factory_dac(1)) and calls LoadDACPoints() before it shows this dialog; DAC mode ends
    /// when the port closes. A selected point's DAC code can be changed and driven to the output
    /// (Set); the value measured there is then stored with that code (Save).
    /// </summary>
    public partial class SetDAC : Form
    {
        /// <summary>Output 1 is channel 0, as FormMain's CalibIdx2Channel maps OUT1 V and OUT1 mA.</summary>
        private const byte Channel = 0;
        private const byte TypeVoltage = 0;
        private const byte TypeCurrent = 1;
        /// <summary>Points per table: five values, then their five DAC codes (Regs.OutVoltage...).</summary>
        private const int PointCount = 5;
        /// <summary>A stored point value is the value x 1000; 65535 marks an empty point.</summary>
        private const ushort EmptyValue = 65535;

        private readonly ComponentResourceManager resources = new ComponentResourceManager(typeof(SetDAC));

        public SetDAC()
        {
            InitializeComponent();
            labelStatus.Text = "";
            LoadPoints();
        }

        private byte SelectedType
        {
            get { return radioButtonCurrent.Checked ? TypeCurrent : TypeVoltage; }
        }

        /// <summary>The selected point 0-4, or -1 when none is selected.</summary>
        private int SelectedPoint
        {
            get { return listViewPoints.SelectedIndices.Count > 0 ? listViewPoints.SelectedIndices[0] : -1; }
        }

        /// <summary>
        /// Fills the list for the chosen type: the point values that LoadDACPoints loaded and the
        /// DAC codes from Ctrl_Profile.
        /// </summary>
        private void LoadPoints()
        {
            byte type = SelectedType;

            listViewPoints.BeginUpdate();
            listViewPoints.Items.Clear();
            for (int p = 0; p < PointCount; p++)
            {
                ushort dac = Ctrl_Profile.ctrl.gth_dac_calib_get_dac(Channel, type, (byte)p);
                ushort stored = Ctrl_Profile.ctrl.factoryCalibDacPoints[(type == TypeVoltage ? 0 : 2 * PointCount) + p];
                string value = stored == EmptyValue ? GetText("Text_NA") : (stored / 1000.0).ToString("F3");
                ListViewItem item = new ListViewItem((p + 1).ToString());
                item.SubItems.Add(value);
                item.SubItems.Add(dac.ToString());
                item.Tag = dac;
                listViewPoints.Items.Add(item);
            }
            listViewPoints.EndUpdate();
            listViewPoints.Items[0].Selected = true;
            listViewPoints.Items[0].Focused = true;
        }

        private string GetText(string key)
        {
            return resources.GetString(key) ?? key;
        }

        private void radioButtonType_CheckedChanged(object sender, EventArgs e)
        {
            // Both buttons raise this; act once, for the one turned on.
            if (((RadioButton)sender).Checked)
            {
                labelStatus.Text = "";
                LoadPoints();
            }
        }

        private void listViewPoints_SelectedIndexChanged(object sender, EventArgs e)
        {
            int point = SelectedPoint;
            if (point < 0)
            {
                return;
            }
            ListViewItem item = listViewPoints.Items[point];
            numericUpDownDac.Value = (ushort)item.Tag;
            textBoxMeasured.Text = "";
        }

        private void buttonSet_Click(object sender, EventArgs e)
        {
            if (SelectedPoint < 0)
            {
                labelStatus.Text = GetText("Msg_SelectPoint");
                return;
            }
            ushort dac = (ushort)numericUpDownDac.Value;
            if (Ctrl_Profile.ctrl.gth_dac_calib_set_dac(Channel, SelectedType, dac))
            {
                labelStatus.Text = GetText("Msg_SetDone") + " " + dac.ToString();
            }
            else
            {
                labelStatus.Text = GetText("Msg_SetFailed");
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            int point = SelectedPoint;
            if (point < 0)
            {
                labelStatus.Text = GetText("Msg_SelectPoint");
                return;
            }
            string text = textBoxMeasured.Text.Trim();
            float measured;
            if (!(float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out measured) ||
                  float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out measured)) ||
                float.IsNaN(measured) || float.IsInfinity(measured))
            {
                labelStatus.Text = GetText("Msg_NotNumber");
                textBoxMeasured.Focus();
                textBoxMeasured.SelectAll();
                return;
            }

            ushort dac = (ushort)numericUpDownDac.Value;
            if (Ctrl_Profile.ctrl.gth_dac_calib_set_point(Channel, SelectedType, (byte)point, dac, measured))
            {
                ListViewItem item = listViewPoints.Items[point];
                item.SubItems[1].Text = measured.ToString("F3");
                item.SubItems[2].Text = dac.ToString();
                item.Tag = dac;
                labelStatus.Text = GetText("Msg_SaveDone");
            }
            else
            {
                labelStatus.Text = GetText("Msg_SaveFailed");
            }
        }

        private void textBoxMeasured_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the measured box saves the point.
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                buttonSave_Click(sender, EventArgs.Empty);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
