/*
 * Reads and writes three groups of device settings over Modbus: the second output channel, the
 * pipe geometry and the display lines. The pipe methods share pipe_parameters and pipe_area.
 * read_pipe_setting fills them from six registers starting at Regs.type (shape, width, height and
 * diameter in tenths of a millimetre, then the area float split into two words, low word first).
 * pipe_setting_fw_to_ui shows them, and buttonPipeApply_Click rebuilds them from the controls
 * before writing them back. For each display line, display_quantity_init1..3 build a pair of maps
 * between combo-box positions and firmware quantity codes from a bit mask. The display read, apply
 * and line-change handlers index those maps, so they depend on the maps having been built.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SELDALIX
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Copies the channel 2 controls into OutputCfg2 and writes it with fcm_write_output_config
        /// at Regs.ch2_voltageOrCurrent, returning that call's result. The measure ranges are
        /// copied from OutputCfg1, so OutputCfg1 must already hold the values wanted for channel 2.
        /// </summary>
        bool output_write_config2()
        {
            // The combo position is translated to a firmware code through
            // output_quantity_index_ui_to_fw. The same code is also stored in
            // OutputCfg1_phyQuantity.
            OutputCfg2.phyQuantity = (UInt16)output_quantity_index_ui_to_fw[this.comboBoxOutGroup2.SelectedIndex];
            OutputCfg1_phyQuantity = OutputCfg2.phyQuantity;
            OutputCfg2.responseRate = (UInt16)this.numericUpDownResponseRate2.Value;

            OutputCfg2.voltageOrCurrent = (UInt16)this.comboBoxAlarmPolarity2.SelectedIndex;

            // The decimal index sets the scaling of the switch points: index 0 gives 1, index 1
            // gives 10 and index 2 gives 100.
            int alarm_point_multiplier = Convert.ToInt32(Math.Pow(10, this.comboBoxAnalogDecimal2.SelectedIndex));
            // The alarm mode word is packed as follows: the decimal index from bit 1, bit 4 (0x10)
            // for any bidirectional choice other than the first, and the error index from bit 5.
            // Example: decimal index 2, bidirectional index 1 and error index 1 give 0x04 | 0x10 |
            // 0x20 = 0x34.
            UInt16 alarm_mode = (UInt16)(this.comboBoxAnalogDecimal2.SelectedIndex << 1);

            alarm_mode |= (UInt16)((comboBoxBidirectional2.SelectedIndex == 0) ? 0x00 : 0x10);

            alarm_mode |= (UInt16)(comboBoxError1.SelectedIndex << 5);

            OutputCfg2.alarmMode = alarm_mode;

            // Both output range words are sent as 0xFFFF whatever the controls hold.
            OutputCfg2.upperOutRange = 0xFFFF;
            OutputCfg2.lowerOutRange = 0xFFFF;
            OutputCfg2.upperMeasureRange = OutputCfg1.upperMeasureRange;
            OutputCfg2.lowerMeasureRange = OutputCfg1.lowerMeasureRange;
            // The switch points are sent as scaled integers. Example: with decimal index 2, an
            // upper value of 12.34 becomes 1234.
            OutputCfg2.upperPoint = Convert.ToInt32(this.numericUpDownSwitchUpper2.Value * alarm_point_multiplier);
            OutputCfg2.lowerPoint = Convert.ToInt32(this.numericUpDownSwitchLower2.Value * alarm_point_multiplier);
            // Convert.ToUInt16 throws if the control value falls outside 0..65535.
            OutputCfg2.upperLevel = Convert.ToUInt16(this.numericUpDownLevelUpper2.Value);
            OutputCfg2.lowerLevel = Convert.ToUInt16(this.numericUpDownLevelLower2.Value);

            return Ctrl_Profile.ctrl.fcm_write_output_config(Regs.ch2_voltageOrCurrent, OutputCfg2);
        }

        /// <summary>
        /// Maps a DN menu position to its diameter in tenths of a millimetre by table lookup. A
        /// position at or past the end of menu_range_diameter falls back to the first entry.
        /// </summary>
        private UInt16 menu_diameter_dn_to_mmx10(int dn_idx)
        {
            if (dn_idx < this.menu_range_diameter.Length)
            {
                return this.menu_range_diameter[dn_idx];
            }
            return this.menu_range_diameter[0];
        }
        /// <summary>
        /// Returns the index of the table diameter closest to mmx10. Because the comparison is
        /// strict, a tie keeps the earlier index, and an empty table returns 0. Example: for a
        /// table of 150, 200 and 250, an input of 220 gives differences of 70, 20 and 30, so index
        /// 1 is returned.
        /// </summary>
        private int menu_diameter_mmx10_to_dn(UInt16 mmx10)
        {
            int idx = 0;
            int tmp_result = 65535;
            for (int i = 0; i < this.menu_range_diameter.Length; i++)
            {
                int tmp = mmx10 - this.menu_range_diameter[i];
                tmp = (tmp < 0) ? (-tmp) : tmp;
                if (tmp < tmp_result)
                {
                    idx = i;
                    tmp_result = tmp;
                }
            }
            return idx;
        }

        /// <summary>
        /// Reads the six pipe registers into raw and rebuilds the float area from raw[5] (high
        /// word) and raw[4] (low word). Example: 0x3F80 and 0x0000 give bits 0x3F800000, which is
        /// 1.0f. On a failed read the method returns false and leaves area unchanged.
        /// </summary>
        private bool read_pipe_setting(ref UInt16[] raw, ref float area)
        {
            if (Modbus_Poll.modbus.ReadUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.type, 6, ref raw))
            {
                UInt32 area_u32 = raw[5];
                area_u32 <<= 16;
                area_u32 += raw[4];
                area = BitConverter.ToSingle(BitConverter.GetBytes(area_u32), 0);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Rearranges the pipe controls for a shape code and fills them from pipe_parameters and
        /// pipe_area. Code 0 shows the DN combo, 1 shows width and height text boxes, and every
        /// other value shows a single area box.
        /// </summary>
        private void pipe_setting_fw_to_ui(int type)
        {
            if (type == 0)
            {
                this.labelPP_Diameter_Width.Text = "Inner Diameter (DN)";
                labelPP_Height.Visible = false;
                textBox_Height.Visible = false;
                textBox_Diameter_Width.Visible = false;
                comboBox_Diameter_Width.Visible = true;
                comboBox_Diameter_Width.Location = new Point(196, 62);
                comboBox_Diameter_Width.Size = new Size(94, 27);
                // The stored diameter need not match a menu entry exactly, so the nearest entry is
                // selected.
                comboBox_Diameter_Width.SelectedIndex = menu_diameter_mmx10_to_dn(pipe_parameters[3]);
            }
            else if (type == 1)
            {
                this.labelPP_Diameter_Width.Text = "Width (mm)";
                comboBox_Diameter_Width.Visible = false;
                labelPP_Height.Visible = true;
                textBox_Height.Visible = true;
                textBox_Diameter_Width.Visible = true;
                textBox_Diameter_Width.Location = new Point(196, 62);
                textBox_Diameter_Width.Size = new Size(94, 27);
                // The values are stored in tenths of a millimetre. Example: a stored value of 1234
                // is shown as 123.4.
                textBox_Diameter_Width.Text = Convert.ToString(pipe_parameters[1] / 10.0);
                textBox_Height.Text = Convert.ToString(pipe_parameters[2] / 10.0);
            }
            else
            {
                this.labelPP_Diameter_Width.Text = "Pipe Area (m²)";
                comboBox_Diameter_Width.Visible = false;
                labelPP_Height.Visible = false;
                textBox_Height.Visible = false;
                textBox_Diameter_Width.Visible = true;
                textBox_Diameter_Width.Location = new Point(164, 62);
                textBox_Diameter_Width.Size = new Size(126, 27);
                // The area is shown in scientific form. Example: 0.007854 is shown as 7.854000E-3.
                textBox_Diameter_Width.Text = pipe_area.ToString("#.000000E0");
            }
        }

        /// <summary>
        /// Does nothing while the port is closed. The profile factor is read even when the pipe
        /// register read fails.
        /// </summary>
        private void buttonPipeRead_Click(object sender, EventArgs e)
        {
            if (!Ctrl_Profile.ctrl.portOpen)
            {
                return;
            }
            if (read_pipe_setting(ref pipe_parameters, ref pipe_area))
            {
                // The layout is redrawn before the shape combo changes. Changing the combo raises
                // comboBoxProcessPipeShape_SelectedIndexChanged, which redraws again from the same
                // freshly read pipe_parameters. The inequality check skips that second pass when
                // the shape is already selected.
                pipe_setting_fw_to_ui(pipe_parameters[0]);
                if (this.comboBoxProcessPipeShape.SelectedIndex != pipe_parameters[0])
                {
                    this.comboBoxProcessPipeShape.SelectedIndex = pipe_parameters[0];
                }
            }
            float tmp_f = 1.0f;
            if (Modbus_Poll.modbus.ReadSingleFloat(Ctrl_Profile.ctrl.unitTargetStationID, Regs.flow_profile_factor, ref tmp_f))
            {
                textBox_pipe_pf.Text = tmp_f.ToString();
            }
        }

        /// <summary>
        /// Validates the entries for the selected shape and computes pipe_area in m². It then
        /// writes the profile factor first and the six pipe registers second. Because of the
        /// &amp;&amp; short-circuit, the pipe registers are not sent if the factor write fails. On
        /// any input error it shows a message and returns without writing. The offsets and the
        /// status label are refreshed after both a successful and a failed write.
        /// </summary>
        private void buttonPipeApply_Click(object sender, EventArgs e)
        {
            if (!Ctrl_Profile.ctrl.portOpen)
            {
                return;
            }

            float f_tmp;

            if (this.comboBoxProcessPipeShape.SelectedIndex == 0)
            {
                // parse input value to pipe dn
                pipe_parameters[3] = menu_diameter_dn_to_mmx10(this.comboBox_Diameter_Width.SelectedIndex);
                // The diameter is held in tenths of a millimetre, so dividing by 20 gives the
                // radius in millimetres, and dividing by 1000 gives metres. Example: 1000 (100.0
                // mm) gives 50 mm, then 0.05 m, then an area of about 0.007854 m²; 150 gives 7.5 mm.
                f_tmp = pipe_parameters[3] / 20.0f;
                f_tmp /= 1000.0f;
                pipe_area = Convert.ToSingle(f_tmp * f_tmp * System.Math.PI);
            }
            else if (this.comboBoxProcessPipeShape.SelectedIndex == 1)
            {
                // parse input value to pipe area
                if (!Single.TryParse(this.textBox_Diameter_Width.Text, out f_tmp))
                {
                    MessageBox.Show("Value of Pipe Width is invalid", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Capped at 6553 so that ten times the value still fits a UInt16 (65530).
                if (f_tmp < 0.0f || f_tmp > 6553.0f)
                {
                    MessageBox.Show("Value of Pipe Width over range", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Convert.ToUInt16 rounds the tenths to the nearest integer. Example: 12.34 mm
                // becomes 123.4, stored as 123.
                pipe_parameters[1] = Convert.ToUInt16(f_tmp * 10.0f);

                float f_height;
                if (!Single.TryParse(this.textBox_Height.Text, out f_height))
                {
                    MessageBox.Show("Value of Pipe Height is invalid", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (f_height < 0.0f || f_height > 6553.0f)
                {
                    MessageBox.Show("Value of Pipe Height over range", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                pipe_parameters[2] = Convert.ToUInt16(f_height * 10.0f);
                // Converts mm × mm to m². Example: 200 mm by 100 mm gives 20000 / 1,000,000 = 0.02
                // m².
                pipe_area = Convert.ToSingle((f_tmp * f_height) / (1000.0 * 1000.0));
            }
            else
            {
                // parse input value to pipe area
                if (!Single.TryParse(this.textBox_Diameter_Width.Text, out f_tmp))
                {
                    MessageBox.Show("Value of Pipe Area is invalid", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Zero is accepted; only negative areas are rejected here.
                if (f_tmp < 0.0f)
                {
                    MessageBox.Show("Value of Pipe Area over range", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                pipe_area = f_tmp;
            }

            // Only the entries belonging to the chosen shape were updated above. The other
            // dimension words keep their previous values and are written back unchanged.
            pipe_parameters[0] = (UInt16)this.comboBoxProcessPipeShape.SelectedIndex;

            // The float bytes are split into words in the same low-word-first order that
            // read_pipe_setting reassembles. Example: 1.0f gives [4] = 0x0000 and [5] = 0x3F80.
            var floatToInt = BitConverter.GetBytes(pipe_area);
            pipe_parameters[4] = (UInt16)((floatToInt[1] << 8) | floatToInt[0]);
            pipe_parameters[5] = (UInt16)((floatToInt[3] << 8) | floatToInt[2]);

            float profile_factor = 0.0f;
            // This check runs after pipe_parameters and pipe_area have already been changed in
            // memory. An invalid factor therefore leaves those new values in place without sending
            // them.
            if (!Single.TryParse(this.textBox_pipe_pf.Text, out profile_factor))
            {
                MessageBox.Show("Value of flow profile factor is invalid", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (Modbus_Poll.modbus.WriteSingleFloat(Ctrl_Profile.ctrl.unitTargetStationID, Regs.flow_profile_factor, profile_factor) &&
              Modbus_Poll.modbus.WriteUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.type, 6, pipe_parameters))
            {
                Ctrl_Profile.ctrl.ctrlStatus = "Write Process Parameters Done";
            }
            else
            {
                Ctrl_Profile.ctrl.ctrlStatus = "Write Process Parameters Error";
            }
            buttonOffsetRead_Click(null, null);
            updateStatusLabel();
        }

        /// <summary>
        /// Redraws the layout from the stored pipe_parameters and pipe_area, not from anything
        /// typed into the text boxes.
        /// </summary>
        private void comboBoxProcessPipeShape_SelectedIndexChanged(object sender, EventArgs e)
        {
            pipe_setting_fw_to_ui(this.comboBoxProcessPipeShape.SelectedIndex);
        }
				private void display_quantity_init1(UInt16 mask)
        {
            if (this.output_display_mask1 != mask)
            {
                int len = output_unit_list.Length;
                this.output_display_mask1 = mask;
                this.output_display_index_fw_to_ui1 = new int[len];
                this.output_display_index_ui_to_fw1 = new int[len];
                this.comboBoxLine1.Items.Clear();
                for (int i = 0, idx = 0; i < len; i++)
                {
                    if ((mask & 0x01) != 0)
                    {
                        this.output_display_index_ui_to_fw1[idx] = i;
                        this.output_display_index_fw_to_ui1[i] = idx;
                        this.comboBoxLine1.Items.Add(output_unit_list[i]);
                        idx++;
                    }
                    else
                    {
                        this.output_display_index_fw_to_ui1[i] = 0;
                    }
                    mask >>= 1;
                }
            }
        }
        private void display_quantity_init2(UInt16 mask)
        {
            if (this.output_cfg_display_line_number > 1 && this.output_display_mask2 != mask)
            {
                int len = output_unit_list.Length;
                this.output_display_mask2 = mask;
                this.output_display_index_fw_to_ui2 = new int[len];
                this.output_display_index_ui_to_fw2 = new int[len];
                this.comboBoxLine2.Items.Clear();
                for (int i = 0, idx = 0; i < len; i++)
                {
                    if ((mask & 0x01) != 0)
                    {
                        this.output_display_index_ui_to_fw2[idx] = i;
                        this.output_display_index_fw_to_ui2[i] = idx;
                        this.comboBoxLine2.Items.Add(output_unit_list[i]);
                        idx++;
                    }
                    else
                    {
                        this.output_display_index_fw_to_ui2[i] = 0;
                    }
                    mask >>= 1;
                }
            }
        }
        private void display_quantity_init3(UInt16 mask)
        {
            if (this.output_cfg_display_line_number > 2 && this.output_display_mask3 != mask)
            {
                int len = output_unit_list.Length;
                this.output_display_mask3 = mask;
                this.output_display_index_fw_to_ui3 = new int[len];
                this.output_display_index_ui_to_fw3 = new int[len];
                this.comboBoxLine3.Items.Clear();
                for (int i = 0, idx = 0; i < len; i++)
                {
                    if ((mask & 0x01) != 0)
                    {
                        this.output_display_index_ui_to_fw3[idx] = i;
                        this.output_display_index_fw_to_ui3[i] = idx;
                        this.comboBoxLine3.Items.Add(output_unit_list[i]);
                        idx++;
                    }
                    else
                    {
                        this.output_display_index_fw_to_ui3[i] = 0;
                    }
                    mask >>= 1;
                }
            }
        }

        private void buttonDispRead_Click(object sender, EventArgs e)
        {
            if (!Ctrl_Profile.ctrl.portOpen)
            {
                return;
            }

            UInt16[] regs = new UInt16[4];

            if (Modbus_Poll.modbus.ReadUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.FTM06A_disp_cfg_line3, 4, ref regs))
            {
                UInt16 reg_value;
                byte x;
								byte y;
								
                reg_value = regs[2];
                x = (byte)(reg_value & 0xff);
                y = (byte)(reg_value >> 8);
                // A code that is not enabled in the mask maps to combo position 0.
                this.comboBoxLine1.SelectedIndex = this.output_display_index_fw_to_ui1[x];
                this.comboBoxDecp1.SelectedIndex = y;
                if (this.output_cfg_display_line_number > 1)
                {
                    reg_value = regs[3];
                    x = (byte)(reg_value & 0xff);
                    y = (byte)(reg_value >> 8);
                    this.comboBoxLine2.SelectedIndex = this.output_display_index_fw_to_ui2[x];
                    this.comboBoxDecp2.SelectedIndex = y;
                }
                if (this.output_cfg_display_line_number > 2)
                {
                    reg_value = regs[0];
                    x = (byte)(reg_value & 0xff);
                    y = (byte)(reg_value >> 8);
                    this.comboBoxLine3.SelectedIndex = this.output_display_index_fw_to_ui3[x];
                    this.comboBoxDecp3.SelectedIndex = y;
                }
            }

            UInt16[] factory_readbacks = new UInt16[2];
            // Factory readback 0xC011 returns the password and the brightness position.
            if (Ctrl_Profile.ctrl.fts_factory_command_readback(0xC011, 0, ref factory_readbacks))
            {
                this.numericUpDownPassword.Value = (decimal)factory_readbacks[0];
                this.comboBoxBrightness.SelectedIndex = factory_readbacks[1];
            }
        }

        /// <summary>
        /// Packs each line's quantity code and decimal position into the same word layout that
        /// buttonDispRead_Click reads. Lines the device lacks get fixed words instead. The method
        /// then writes the password and brightness, and reloads the offset display settings.
        /// </summary>
        private void buttonDispApply_Click(object sender, EventArgs e)
        {
            if (!Ctrl_Profile.ctrl.portOpen)
            {
                return;
            }
            // Any exception skips every step after the throwing one and is shown as an error status.
            try
            {
                UInt16[] regs = new UInt16[4];

                UInt16 reg_value;
                reg_value = (UInt16)this.comboBoxDecp1.SelectedIndex;
                reg_value <<= 8;
                // A combo with no selection has index -1, which makes this map lookup throw; the
                // catch below then reports the error.
                reg_value |= (UInt16)this.output_display_index_ui_to_fw1[this.comboBoxLine1.SelectedIndex];
                regs[2] = reg_value;
                if (this.output_cfg_display_line_number > 1)
                {
                    reg_value = (UInt16)this.comboBoxDecp2.SelectedIndex;
                    reg_value <<= 8;
                    reg_value |= (UInt16)this.output_display_index_ui_to_fw2[this.comboBoxLine2.SelectedIndex];
                }
                else
                {
                    reg_value = 0x0102;
                }
                regs[3] = reg_value;
                if (this.output_cfg_display_line_number > 2)
                {
                    reg_value = (UInt16)this.comboBoxDecp3.SelectedIndex;
                    reg_value <<= 8;
                    reg_value |= (UInt16)this.output_display_index_ui_to_fw3[this.comboBoxLine3.SelectedIndex];
                }
                else
                {
                    reg_value = 0x0208;
                }
                regs[0] = reg_value;
                regs[1] = Ctrl_Profile.ctrl.unitReservedWord_0x056E;  // reserved word, need to read back from device first
                // The write result is not checked, so the steps below run even if this write
                // fails.
                Modbus_Poll.modbus.WriteUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.FTM06A_disp_cfg_line3, 4, regs);

                UInt16[] factory_cfg_new = new UInt16[2];
                factory_cfg_new[0] = (UInt16)this.numericUpDownPassword.Value;
                factory_cfg_new[1] = (UInt16)this.comboBoxBrightness.SelectedIndex;
                Ctrl_Profile.ctrl.fts_factory_command(0xC010, factory_cfg_new);

                // If readback 0xC001 fails, these preset values are stored unchanged.
                UInt16 offset_cfg = 0;
                byte rate_decimal = 1;
                byte temperature_decimal = 1;
                byte rate_index = 0;
                byte temperature_index = 6;
                // The readback word holds four nibbles, from bit 0 upward: rate index, temperature
                // index, rate decimal and temperature decimal. Example: 0x1162 gives rate index 2,
                // temperature index 6, rate decimal 1 and temperature decimal 1.
                if (Ctrl_Profile.ctrl.fts_factory_command_readback(0xC001, 0, ref offset_cfg))
                {
                    rate_index = (byte)(offset_cfg & 0x0F);
                    offset_cfg >>= 4;
                    temperature_index = (byte)(offset_cfg & 0x0F);
                    offset_cfg >>= 4;
                    rate_decimal = (byte)(offset_cfg & 0x0F);
                    offset_cfg >>= 4;
                    temperature_decimal = (byte)(offset_cfg & 0x0F);
                }
                this.output_cfg_offset_rate_index = rate_index;
                this.output_cfg_offset_rate_decimal = rate_decimal;
                this.output_cfg_offset_temperature_index = temperature_index;
                this.output_cfg_offset_temperature_decimal = temperature_decimal;
                buttonOffsetRead_Click(null, null);
            }
            catch (Exception)
            {
                Ctrl_Profile.ctrl.ctrlStatus = "Write Display Settings Error";
                updateStatusLabel();
            }
        }

        private void comboBoxLine1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int tmp_decp_index = this.comboBoxDecp1.SelectedIndex;
            if (this.output_display_index_ui_to_fw1[this.comboBoxLine1.SelectedIndex] < 8)
            {
                if (this.comboBoxDecp1.Items.Count < 4)
                {
                    this.comboBoxDecp1.Items.Add("11.111");
                }
            }
            else
            {
                if (this.comboBoxDecp1.Items.Count > 3)
                {
                    this.comboBoxDecp1.Items.RemoveAt(3);
                    if (tmp_decp_index > 2)
                    {
                        tmp_decp_index = 2;
                    }
                }
            }
            this.comboBoxDecp1.SelectedIndex = tmp_decp_index;
        }
        private void comboBoxLine2_SelectedIndexChanged(object sender, EventArgs e)
        {
            int tmp_decp_index = this.comboBoxDecp2.SelectedIndex;
            if (this.output_display_index_ui_to_fw2[this.comboBoxLine2.SelectedIndex] < 8)
            {
                if (this.comboBoxDecp2.Items.Count < 4)
                {
                    this.comboBoxDecp2.Items.Add("11.111");
                }
            }
            else
            {
                if (this.comboBoxDecp2.Items.Count > 3)
                {
                    this.comboBoxDecp2.Items.RemoveAt(3);
                    if (tmp_decp_index > 2)
                    {
                        tmp_decp_index = 2;
                    }
                }
            }
            this.comboBoxDecp2.SelectedIndex = tmp_decp_index;
        }
        private void comboBoxLine3_SelectedIndexChanged(object sender, EventArgs e)
        {
            int tmp_decp_index = this.comboBoxDecp3.SelectedIndex;
            if (this.output_display_index_ui_to_fw3[this.comboBoxLine3.SelectedIndex] < 8)
            {
                if (this.comboBoxDecp3.Items.Count < 4)
                {
                    this.comboBoxDecp3.Items.Add("11.111");
                }
            }
            else
            {
                if (this.comboBoxDecp3.Items.Count > 3)
                {
                    this.comboBoxDecp3.Items.RemoveAt(3);
                    if (tmp_decp_index > 2)
                    {
                        tmp_decp_index = 2;
                    }
                }
            }
            this.comboBoxDecp3.SelectedIndex = tmp_decp_index;
        }
        /// <summary>
        /// Key presses in this text box are ignored.
        /// </summary>
        private void textBox_Back_Flow_Offset_KeyDown(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true. base.Dispose runs
            // either way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
