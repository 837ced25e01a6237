/*
 * Partial form code that moves device settings between the window's controls and a Modbus device
 * through the shared Modbus_Poll.modbus link and the Ctrl_Profile.ctrl profile, which holds the
 * target station ID, status text and unit settings. Click handlers check that the port is open,
 * read or write registers, convert values between device units and the units shown, and report the
 * result through ctrlStatus and updateStatusLabel. The output-channel code decodes OutputCfg1 and
 * OutputCfg2 into controls and encodes them back, keeping NumericUpDown bounds and decimals in
 * step with a decimal-place selector. A grid shows factory calibration points packed into 16-bit
 * register pairs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using USHORT = System.UInt16;
using UINT = System.UInt32;

namespace SELDALIX
{
    public partial class FormMain : Form
    {
        //device offset and factory compensation
        private void button_Tcomp_K_write_Click(object sender, EventArgs e) {
            // Writes five floats starting at Regs.zero_C1: C1, C2, the cta adjustment, a packed
            // word holding the auto-zero flag and warm-up time, and the back-flow offset. Nothing
            // happens while the link is closed.
            if (Modbus_Poll.modbus.IsOpen()) {
                float c1, c2, cta, Flowback_offset;

                // All four text boxes must parse. One bad entry shows a message and sends nothing.
                if (!float.TryParse(textBox_Tcomp_C1.Text, out c1) ||
                    !float.TryParse(textBox_Tcomp_C2.Text, out c2) ||
                    !float.TryParse(textBox_Tcomp_cta_adj.Text, out cta) ||
                    !float.TryParse(textBox_Back_Flow_Offset.Text, out Flowback_offset)
                ) {
                    MessageBox.Show("The Input is an invalid number.", "Invalid Input",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Low half is 0xFFFF when auto-zero is active and 0 otherwise. High half is the
                // warm-up time. Example: auto-zero on and warm-up 30 give 0x001EFFFF.
                USHORT[] raw = new USHORT[2];
                raw[0] = (USHORT)(button_cta_autozero.ActiveState ? 0xFFFF : 0x0000);
                raw[1] = (USHORT)numericUpDown_warmup_time.Value;
                // The 32 bits are reinterpreted as a float, not converted, so the device gets the
                // bit pattern in a float register slot. button_Tcomp_K_read_Click undoes this.
                byte[] bytes = BitConverter.GetBytes((((UINT)raw[1]) << 16) + ((UINT)raw[0]));
                float kf_2 = BitConverter.ToSingle(bytes, 0);

                // The factory unlock is issued before the five-float write.
                Ctrl_Profile.ctrl.gth_factory_unlock();

                float[] kf_arr = new float[5] { c1, c2, cta, kf_2, Flowback_offset };
                if (Modbus_Poll.modbus.WriteFloat(Ctrl_Profile.ctrl.unitTargetStationID,
                                                    Regs.zero_C1, 5, kf_arr))
                    Ctrl_Profile.ctrl.ctrlStatus = "Write Compensation Coefficisions Done";
                else
                    Ctrl_Profile.ctrl.ctrlStatus = "Write Compensation Coefficisions Fail";
                updateStatusLabel();
            }
        }

        /// <summary>
        /// Reads the same five floats at Regs.zero_C1 and spreads them over the compensation text
        /// boxes. It unpacks the fourth float back into the auto-zero button state and the warm-up
        /// time.
        /// </summary>
        private void button_Tcomp_K_read_Click(object sender, EventArgs e) {
            if (Modbus_Poll.modbus.IsOpen()) {
                float[] kf_arr = new float[5] { 0.0f, 0.0f, 0.0f, 0.0f, 0.0f };

                if (Modbus_Poll.modbus.ReadFloat(Ctrl_Profile.ctrl.unitTargetStationID,
                                                   Regs.zero_C1, 5, ref kf_arr)) {
                    Ctrl_Profile.ctrl.ctrlStatus = "Read Compensation Coefficisions Done";
                    textBox_Tcomp_C1.Text = kf_arr[0].ToString();
                    textBox_Tcomp_C2.Text = kf_arr[1].ToString();
                    // The cta value falls back to three decimals only when its default text is
                    // longer than five characters. Example: 1.23456 shows as "1.235", while 0.5
                    // stays "0.5".
                    string f = kf_arr[2].ToString();
                    if (f.Length > 5) {
                        f = kf_arr[2].ToString("F3");
                    }
                    textBox_Tcomp_cta_adj.Text = f;
                    textBox_Back_Flow_Offset.Text = kf_arr[4].ToString();

                    // raw data processing
                    byte[] bytes = BitConverter.GetBytes(kf_arr[3]);
                    // Bytes 0-1 are the auto-zero half and bytes 2-3 the warm-up half. This
                    // mirrors the packing in the write handler. Any non-zero low half counts as
                    // active.
                    Int16[] raw = new Int16[2];
                    raw[0] = (Int16)(bytes[1] << 8 | bytes[0]);
                    raw[1] = (Int16)(bytes[3] << 8 | bytes[2]);
                    if (raw[0] == 0) {
                        button_cta_autozero.SetStateIdle();
                    }
                    else {
                        button_cta_autozero.SetStateActive();
                    }
                    // The warm-up half is read as signed Int16, so a stored value above 32767
                    // arrives negative.
                    numericUpDown_warmup_time.Value = raw[1];
                }
                else {
                    Ctrl_Profile.ctrl.ctrlStatus = "Read Compensation Coefficisions Fail";
                }
                updateStatusLabel();
            }
        }

        // factory calibrations
        private void buttonFat_Calib_Tair_Click(object sender, EventArgs e) {
            // Fills the prompt fields on Ctrl_Profile.ctrl before calib_temperature runs. That
            // call reads these strings and writes the result to register 0x0610.
            if (!Modbus_Poll.modbus.IsOpen())
                return;
            Ctrl_Profile.ctrl.calInputTitle = "Place make sure the probe at the reference temperature and the highest flow span";
            Ctrl_Profile.ctrl.calInputQuantity[0] = "Input reference temperature (Tair)";
            Ctrl_Profile.ctrl.calInputQuantityUnit[0] = "\u00B0C";
            // The second input label is cleared.
            Ctrl_Profile.ctrl.calInputQuantity[1] = "";

            USHORT wd_addr = 0x0610;         // Tair write address
            Ctrl_Profile.ctrl.calib_temperature(this, wd_addr);

            // After a calibration that was not cancelled, the new C1 is read back from
            // Regs.zero_C1. Only the C1 text box is refreshed.
            if (!Ctrl_Profile.ctrl.calCancel) {
                // read back
                float fval = 0.0f;
                if (Modbus_Poll.modbus.ReadSingleFloat(
                    Ctrl_Profile.ctrl.unitTargetStationID, Regs.zero_C1, ref fval)) {
                    textBox_Tcomp_C1.Text = fval.ToString();
                }
            }
            updateStatusLabel();
        }

        //////////////////////////////////////////////////////////////////////////////
        // Information Page
        //////////////////////////////////////////////////////////////////////////////

        void InitInformationTable() {
            // Builds the grid at its base size of OriginalDataGroup rows, with both cells blank.
            // Sorting is turned off on every column so rows keep their device order.
            OriginalDataGrid.ColumnCount = 2;
            OriginalDataGrid.RowCount = OriginalDataGroup;
            OriginalDataGrid.Columns[0].Name = OriginalDataLabel_X;
            OriginalDataGrid.Columns[1].Name = OriginalDataLabel_Y;
            for (int i = 0; i < OriginalDataGroup; i++) {
                OriginalDataGrid.Rows[i].Cells[0].Value = "";
                OriginalDataGrid.Rows[i].Cells[1].Value = "";
            }
            // set sort mode
            for (int i = 0; i < OriginalDataGrid.ColumnCount; i++) {
                DataGridViewColumn column;                // Set variable to column
                column = OriginalDataGrid.Columns[i];      // Get column from control
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Resizes the grid to NewRowCount. Shrinking just drops trailing rows, with no cap.
        /// Growing is capped at 32 rows and blanks only the newly added rows, so existing entries
        /// stay.
        /// </summary>
        void InitInformationTable(int NewRowCount) {
            if (OriginalDataGrid.RowCount == NewRowCount)
                return;
            if (OriginalDataGrid.RowCount > NewRowCount) {
                OriginalDataGrid.RowCount = NewRowCount;
                return;
            }
            if (NewRowCount > 32)
                NewRowCount = 32;

            var oldRowCount = OriginalDataGrid.RowCount;
            OriginalDataGrid.RowCount = NewRowCount;
            OriginalDataGrid.Columns[0].Name = OriginalDataLabel_X;
            OriginalDataGrid.Columns[1].Name = OriginalDataLabel_Y;
            for (int i = oldRowCount; i < NewRowCount; i++) {
                OriginalDataGrid.Rows[i].Cells[0].Value = "";
                OriginalDataGrid.Rows[i].Cells[1].Value = "";
            }
            // set sort mode
            for (int i = 0; i < OriginalDataGrid.ColumnCount; i++) {
                DataGridViewColumn column;                // Set variable to column
                column = OriginalDataGrid.Columns[i];      // Get column from control
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// The point's voltage lives in the low 12 bits of buffer[idx]. The top 4 bits are kept
        /// because they hold the high bits of the flow.
        /// </summary>
        void calc_point_redefine_set_volt(ref UInt16[] buffer, int idx, UInt16 volt) {
            UInt16 tmpV = buffer[idx];
            volt &= 0x0FFF;
            tmpV &= 0xF000;
            tmpV |= volt;
            buffer[idx] = tmpV;
        }

        /// <summary>
        /// Splits a 20-bit flow: bits 16-19 go to the top nibble of buffer[idx], and the low 16
        /// bits go to buffer[idx + len], in the second half of the buffer. Example: flow 0x12345
        /// puts 0x1000 into the top nibble and 0x2345 into the second half.
        /// </summary>
        void calc_point_redefine_set_flow(ref UInt16[] buffer, int idx, UInt32 flow) {
            int len = buffer.Length / 2;
            UInt16 tmpV = buffer[idx];
            UInt16 tmpV_H = (UInt16)(flow >> 4);
            tmpV_H &= 0xF000;
            tmpV &= 0x0FFF;
            tmpV |= tmpV_H;
            buffer[idx] = tmpV;
            buffer[idx + len] = (UInt16)flow;
        }

        UInt16 calc_point_redefine_get_volt(UInt16[] buffer, int idx) {
            return (UInt16)(buffer[idx] & 0x0FFF);
        }

        /// <summary>
        /// Rebuilds the 20-bit flow from the two halves, reversing calc_point_redefine_set_flow.
        /// Example: top nibble 0x1000 and second-half word 0x2345 give 0x12345. The second half is
        /// found at buffer.Length / 2.
        /// </summary>
        UInt32 calc_point_redefine_get_flow(UInt16[] buffer, int idx) {
            int len = buffer.Length / 2;
            UInt32 value = 0;
            value = (UInt32)((buffer[idx] & 0xF000) << 4);
            value |= buffer[idx + len];
            return value;
        }
        /// <summary>
        /// Reads the basic block of 22 registers and the extended block of 42. Each block holds
        /// voltage words in its first half and flow low words in its second half. The results are
        /// shown as volts (raw/1000) and flow (raw/100).
        /// </summary>
        void ReadInfoOriginalData() {
            UInt16[] factory_calc = new UInt16[22];
            UInt16[] factory_calc_new = new UInt16[42];
            bool ret1 = Modbus_Poll.modbus.ReadUInt16(Ctrl_Profile.ctrl.unitTargetStationID,
                                                            Regs.OriginalVoltage, 22, ref factory_calc);
            bool ret2 = Modbus_Poll.modbus.ReadUInt16(Ctrl_Profile.ctrl.unitTargetStationID,
                                                           Regs.OriginalVoltageEx, 42, ref factory_calc_new);
            int i = 0, j = 0;
            // The row count starts at the base group. It grows only as far as the last extended
            // entry that is neither 0x0000 nor a 0xFFFF/0xFFFF pair. Example: if only extended
            // entries 0 and 2 are used, count is OriginalDataGroup + 3, and entry 1 shows as a
            // blank row.
            int count = OriginalDataGroup, newCount = OriginalDataGroup;
            if (ret2) {
                for (i = 0; i < OriginalDataGroup2; i++) {
                    newCount++;
                    if (factory_calc_new[i] == 0x0000)
                        continue;
                    if (factory_calc_new[i] == 0xFFFF && factory_calc_new[i + OriginalDataGroup2] == 0xFFFF)
                        continue;
                    count = newCount;
                }
            }
            InitInformationTable(count);
            OriginalDataGrid.Columns[0].Name = OriginalDataLabel_X;
            OriginalDataGrid.Columns[1].Name = OriginalDataLabel_Y;
            if (ret1) {
                for (i = 0; i < OriginalDataGroup; i++) {
                    // A zero voltage word, or 0xFFFF in both halves, marks an unused point, which
                    // is shown as blank cells.
                    if ((factory_calc[i] == 0x0000) ||
                        (factory_calc[i] == 0xFFFF && factory_calc[i + OriginalDataGroup] == 0xFFFF)) {
                        OriginalDataGrid.Rows[i].Cells[0].Value = "";
                        OriginalDataGrid.Rows[i].Cells[1].Value = "";
                    }
                    else {
                        // Example: voltage bits 2500 show "2.500", and flow 12345 shows "123.45".
                        OriginalDataGrid.Rows[i].Cells[0].Value =
                           ((float)(calc_point_redefine_get_volt(factory_calc, i)) / 1000.0f).ToString("F3");
                        OriginalDataGrid.Rows[i].Cells[1].Value =
                            ((float)(calc_point_redefine_get_flow(factory_calc, i)) / 100.0f).ToString("F2");
                    }
                }
            }
            if (ret2) {
                // Grid rows after the base group map to extended entries through the separate
                // index j, which starts at 0.
                for (i = OriginalDataGroup; i < count; i++) {
                    if ((factory_calc_new[j] == 0x0000) ||
                        (factory_calc_new[j] == 0xFFFF && factory_calc_new[j + OriginalDataGroup2] == 0xFFFF)) {
                        OriginalDataGrid.Rows[i].Cells[0].Value = "";
                        OriginalDataGrid.Rows[i].Cells[1].Value = "";
                    }
                    else {
                        OriginalDataGrid.Rows[i].Cells[0].Value =
                           ((float)(calc_point_redefine_get_volt(factory_calc_new, j)) / 1000.0f).ToString("F3");
                        OriginalDataGrid.Rows[i].Cells[1].Value =
                            ((float)(calc_point_redefine_get_flow(factory_calc_new, j)) / 100.0f).ToString("F2");
                    }
                    j++;
                }
            }
        }
        /// <summary>
        /// Always reports success; it makes no checks.
        /// </summary>
        bool CheckInfoOriginalData() {
            return true;
        }

        /// <summary>
        /// Double-clicking the last row header of an editable grid adds one row, up to 32. The view
        /// scrolls to the new row and moves the selection to its first cell. Example: with 12 rows,
        /// double-clicking row 11 adds row 12 and selects it.
        /// </summary>
        private void OriginalDataGrid_RowHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e) {
            if (OriginalDataGrid.ReadOnly) {
                return;
            }
            int idx = e.RowIndex;
            // Only the last row's header counts. At 32 rows the index is 31, which fails the `<
            // 31` test, so no row is added.
            if (idx == (OriginalDataGrid.RowCount - 1)) {
                int cnt = 32 - 1;
                int oldRowCount = OriginalDataGrid.RowCount;
                if (idx < cnt) {
                    InitInformationTable(oldRowCount + 1);
                    OriginalDataGrid.FirstDisplayedScrollingRowIndex = oldRowCount;
                    OriginalDataGrid.CurrentRow.Selected = false;
                    OriginalDataGrid.Rows[oldRowCount].Selected = true;
                    OriginalDataGrid.Rows[oldRowCount].Cells[0].Selected = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds the output-quantity lists only when the mask changes. Bit i set means entry i
        /// of output_unit_list is offered in both combos. The two maps translate between device
        /// quantity numbers and combo positions.
        /// </summary>
        void output_quantity_init(UInt16 mask) {
            if (output_quantity_mask != mask) {
                int count = output_unit_list.Length;
                output_quantity_mask = mask;
                output_quantity_index_fw_to_ui = new int[count];
                output_quantity_index_ui_to_fw = new int[count];
                int i = 0, j = 0;
                comboBoxOutGroup1.Items.Clear();
                comboBoxOutGroup2.Items.Clear();
                for (i = 0; i < count; i++) {
                    // Example: mask 0b1011 lists quantities 0, 1 and 3. ui_to_fw becomes [0,1,3],
                    // and fw_to_ui[3] is 2. An unlisted quantity maps to combo position 0.
                    if ((mask & (1 << i)) != 0) {
                        output_quantity_index_ui_to_fw[j] = i;
                        output_quantity_index_fw_to_ui[i] = j;
                        comboBoxOutGroup1.Items.Add(output_unit_list[i]);
                        comboBoxOutGroup2.Items.Add(output_unit_list[i]);
                        j++;
                    }
                    else {
                        output_quantity_index_fw_to_ui[i] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the analog output limit for the range selected in comboBoxAnalogRange1, taken
        /// from the voltage or current tables depending on the radio button. Any channel other than
        /// 1 gets 0.
        /// </summary>
        UInt16 output_ui_to_analogOutRange(bool UpperLimit, int Channel) {
            if(Channel == 1) {
                if (radioButtonVolt1.Checked) {
                    if (UpperLimit)
                        return voltage_ranges_max[comboBoxAnalogRange1.SelectedIndex];
                    else
                        return voltage_ranges_min[comboBoxAnalogRange1.SelectedIndex];
                }
                else {
                    if (UpperLimit)
                        return current_ranges_max[comboBoxAnalogRange1.SelectedIndex];
                    else
                        return current_ranges_min[comboBoxAnalogRange1.SelectedIndex];
                }
            }
            return 0;
        }

        /// <summary>
        /// Finds the table row whose min and max both match the given pair. Voltage tables are
        /// searched only for channel 1 in voltage mode; every other case searches the current
        /// tables. With no match, index 0 is returned.
        /// </summary>
        int output_analogOutRange_to_idx(UInt16 min, UInt16 max, int Channel) {
            int i;
            bool bVolt = false;
            if ((Channel == 1) && (radioButtonVolt1.Checked))
                bVolt = true;
            if (bVolt) {
                for (i = 0; i < voltage_ranges_max.Length; i++) {
                    if (min == voltage_ranges_min[i] && max == voltage_ranges_max[i])
                        return i;
                }
            }
            else {
                for (i = 0; i < current_ranges_max.Length; i++) {
                    if (min == current_ranges_min[i] && max == current_ranges_max[i])
                        return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Changes a box's decimal places while keeping the underlying integer the same. Bounds and
        /// value are scaled by 10^(old - new). Example: going from 2 to 1 decimals turns 12.34 into
        /// 123.4, and both stand for 1234.
        /// </summary>
        void output_range_setup(object obj, int decimals) {
            NumericUpDown numeric = (NumericUpDown)(obj);
            int dplaces_old = numeric.DecimalPlaces;
            int dplaces_delta = dplaces_old - decimals;
            double times = Math.Pow(10.0, (double)(dplaces_delta));
            double tmpMax, tmpMin;
            double tmpValue = Convert.ToDouble(numeric.Value);
            // The value is parked at 0 while the bounds change, so the old value is not clamped by
            // the new Maximum or Minimum. The rescaled value is put back last.
            numeric.Value = 0;
            tmpMax = Convert.ToDouble(numeric.Maximum);
            tmpMax *= times;
            tmpMin = Convert.ToDouble(numeric.Minimum);
            tmpMin *= times;
            tmpValue *= times;
            numeric.DecimalPlaces = decimals;
            numeric.Maximum = Convert.ToDecimal(tmpMax);
            numeric.Minimum = Convert.ToDecimal(tmpMin);
            numeric.Value = Convert.ToDecimal(tmpValue);
        }

        /// <summary>
        /// Sets bounds from raw integers divided by 10^decimals and rescales the current value from
        /// the old decimal places. Example: decimals 2 and MAX 99999 give a maximum of 999.99.
        /// </summary>
        void output_range_setup(object obj, int decimals, int MAX, int MIN) {
            NumericUpDown numeric = (NumericUpDown)(obj);
            int dplaces_old = numeric.DecimalPlaces;
            int dplaces_delta;
            double times;
            double tmpMax, tmpMin;
            double tmpValue = Convert.ToDouble(numeric.Value);
            numeric.Value = 0;
            times = Math.Pow(10.0, (double)(decimals));
            tmpMax = MAX / times;
            tmpMin = MIN / times;
            dplaces_delta = dplaces_old - decimals;
            times = Math.Pow(10.0, (double)(dplaces_delta));
            tmpValue *= times;
            numeric.DecimalPlaces = decimals;
            numeric.Maximum = Convert.ToDecimal(tmpMax);
            numeric.Minimum = Convert.ToDecimal(tmpMin);
            numeric.Value = Convert.ToDecimal(tmpValue);
        }

        /// <summary>
        /// Like the overload above, but the value also comes from the raw integer VALUE rather than
        /// the box. Example: decimals 2 and VALUE 1234 give 12.34.
        /// </summary>
        void output_range_setup(object obj, int decimals, int MAX, int MIN, int VALUE) {
            NumericUpDown numeric = (NumericUpDown)(obj);
            double times;
            double tmpMax, tmpMin, tmpValue;
            tmpValue = Convert.ToDouble(numeric.Value);
            numeric.Value = 0;
            times = Math.Pow(10.0, (double)(decimals));
            tmpMax = MAX / times;
            tmpMin = MIN / times;
            tmpValue = VALUE / times;
            numeric.DecimalPlaces = decimals;
            numeric.Maximum = Convert.ToDecimal(tmpMax);
            numeric.Minimum = Convert.ToDecimal(tmpMin);
            numeric.Value = Convert.ToDecimal(tmpValue);
        }

        /// <summary>
        /// Converts a device value to the selected display quantity. In velocity mode the device
        /// value is m/s or °C. Volumetric units multiply by output_cfg_pipe_area_x_pf and then by a
        /// time factor. Otherwise the device flow equals the CMH value. Any quantity not handled
        /// gives 0.
        /// </summary>
        float output_unit_conversion(float x, int eQuantity) {
            double y = 0.0;
            if (Ctrl_Profile.ctrl.output_cfg_velocity_based) {
                if (eQuantity == OUTPUT_QUANTITY_FLOW1_MS)
                    y = x;
                else if (eQuantity == OUTPUT_QUANTITY_FLOW2_FTS)
                    y = 3.28084f * x;
                else if (eQuantity == OUTPUT_QUANTITY_CELSIUS)
                    y = x;
                else if (eQuantity == OUTPUT_QUANTITY_FAHRENHEIT)
                    y = x * 1.8f + 32f;
                else {
                    // Example: 2 m/s with a factor of 0.01 gives 0.02, which is 1200 LPM, 72 CMH
                    // or 1.2 CMM.
                    float tmpv = x * Ctrl_Profile.ctrl.output_cfg_pipe_area_x_pf;
                    if (eQuantity == OUTPUT_QUANTITY_FLOW3_LPM)
                        y = tmpv * 60000.0f;
                    else if (eQuantity == OUTPUT_QUANTITY_FLOW4_CMH)
                        y = tmpv * 3600.0f;
                    else if (eQuantity == OUTPUT_QUANTITY_FLOW5_CMM)
                        y = tmpv * 60.0f;
                }
            }
            else {
                // Example: 60 CMH shows as 1000 LPM or 1 CMM.
                if (eQuantity == OUTPUT_QUANTITY_FLOW3_LPM)
                    y = x * 1000.0f / 60.0f;
                else if (eQuantity == OUTPUT_QUANTITY_FLOW4_CMH)
                    y = x;
                else if (eQuantity == OUTPUT_QUANTITY_FLOW5_CMM)
                    y = x / 60.0f;
                else if (eQuantity == OUTPUT_QUANTITY_CELSIUS)
                    y = x;
                else if (eQuantity == OUTPUT_QUANTITY_FAHRENHEIT)
                    y = x * 1.8f + 32f;
            }
            return System.Convert.ToSingle(y);
        }

        /// <summary>
        /// Reverses output_unit_conversion, taking a display value back to device units before it
        /// is written. Each branch undoes the matching branch there. Example: 212 °F returns 100.
        /// </summary>
        float output_unit_conversion_ex(float x, int eQuantity) {
            double y = 0.0;
            if (Ctrl_Profile.ctrl.output_cfg_velocity_based) {
                if (eQuantity == OUTPUT_QUANTITY_FLOW1_MS)
                    y = x;
                else if (eQuantity == OUTPUT_QUANTITY_FLOW2_FTS)
                    y = x / 3.28084f;
                else if (eQuantity == OUTPUT_QUANTITY_CELSIUS)
                    y = x;
                else if (eQuantity == OUTPUT_QUANTITY_FAHRENHEIT)
                    y = (x - 32f) * 5f / 9f;
                else {
                    // Divides by output_cfg_pipe_area_x_pf, so callers refresh that factor first
                    // in velocity mode.
                    float tmpv = x / Ctrl_Profile.ctrl.output_cfg_pipe_area_x_pf;
                    if (eQuantity == OUTPUT_QUANTITY_FLOW3_LPM)
                        y = tmpv / 60000.0f;
                    else if (eQuantity == OUTPUT_QUANTITY_FLOW4_CMH)
                        y = tmpv / 3600.0f;
                    else if (eQuantity == OUTPUT_QUANTITY_FLOW5_CMM)
                        y = tmpv / 60.0f;
                }
            }
            else {
                if (eQuantity == OUTPUT_QUANTITY_FLOW3_LPM)
                    y = x * 60.0f / 1000.0f;
                else if (eQuantity == OUTPUT_QUANTITY_FLOW4_CMH)
                    y = x;
                else if (eQuantity == OUTPUT_QUANTITY_FLOW5_CMM)
                    y = x * 60.0f;
                else if (eQuantity == OUTPUT_QUANTITY_CELSIUS)
                    y = x;
                else if (eQuantity == OUTPUT_QUANTITY_FAHRENHEIT)
                    y = (x - 32f) * 5f / 9f;
            }
            return System.Convert.ToSingle(y);
        }

        /// <summary>
        /// StateIndex 0 writes offsets typed by the user. Any other state runs the device's
        /// automatic flow-zero command and shows the resulting offset.
        /// </summary>
        private void buttonOffsetApply_Click(object sender, EventArgs e) {
            if (!Ctrl_Profile.ctrl.portOpen)
                return;
            if (buttonOffsetApply.StateIndex == 0) {
                // Slot order matches the five floats at Regs.flow_offset: flow offset, low
                // cut-off, scalar, a slot kept at 1, and temperature offset. The fourth slot is
                // never edited here.
                float[] offsets = new float[5] { 0f, 0f, 1f, 1f, 0.0f };
                try {
                    if (!float.TryParse(textBox_flow_offset.Text, out offsets[0])) {
                        MessageBox.Show("Value of flow offset is invalid", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (!float.TryParse(textBox_lowcut.Text, out offsets[1])) {
                        MessageBox.Show("Value of flow low cut-off is invalid", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (!float.TryParse(textBox_temperature_offset.Text, out offsets[4])) {
                        MessageBox.Show("Value of temperature offset is invalid", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (!float.TryParse(textBox_scalar.Text, out offsets[2])) {
                        MessageBox.Show("Value of scalar factor is invalid", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    if (Ctrl_Profile.ctrl.output_cfg_velocity_based) {
                        // In velocity mode the pipe factor is read back from the device first, so
                        // the volumetric conversions below use its current value.
                        Ctrl_Profile.ctrl.fts_factory_command_readback(0xAA83, 3, ref Ctrl_Profile.ctrl.output_cfg_pipe_area_x_pf);
                    }
                    // The flow offset and low cut-off use the rate unit and the temperature offset
                    // uses the temperature unit. The scalar is written unconverted.
                    offsets[0] = output_unit_conversion_ex(offsets[0], output_cfg_offset_rate_index);
                    offsets[1] = output_unit_conversion_ex(offsets[1], output_cfg_offset_rate_index);
                    offsets[4] = output_unit_conversion_ex(offsets[4], output_cfg_offset_temperature_index);
                    bool ret = Modbus_Poll.modbus.WriteFloat(Ctrl_Profile.ctrl.unitTargetStationID,
                                                    Regs.flow_offset, 5, offsets);
                    if (!ret) {
                        Ctrl_Profile.ctrl.ctrlStatus = "Write Offset Parameters Error";
                        updateStatusLabel();
                        return;
                    }
                    Ctrl_Profile.ctrl.ctrlStatus = "Write Offset Parameters Done";
                    updateStatusLabel();
                }
                catch (Exception) {

                }
            }
            else { // automatic flow zero offset
                // After the zero command succeeds, status reads as done even if the read-back
                // below fails. In that case the text box simply keeps its old text.
                if (Ctrl_Profile.ctrl.fts_factory_command(0x0407, 0)) {
                    Ctrl_Profile.ctrl.ctrlStatus = "Flow Zero Offset Done";
                    float offset = 0;
                    if (Modbus_Poll.modbus.ReadSingleFloat(Ctrl_Profile.ctrl.unitTargetStationID, Regs.flow_offset, ref offset)) {
                        if (Ctrl_Profile.ctrl.output_cfg_velocity_based) {
                            Ctrl_Profile.ctrl.fts_factory_command_readback(0xAA83, 3, ref Ctrl_Profile.ctrl.output_cfg_pipe_area_x_pf);
                        }
                        var tmp = output_unit_conversion(offset, output_cfg_offset_rate_index);
                        //convert to current unit, then update textBox_offset
                        textBox_flow_offset.Text = tmp.ToString();
                    }
                }
                else {
                    Ctrl_Profile.ctrl.ctrlStatus = "Flow Zero Offset FAIL";
                }
                updateStatusLabel();
            }
        }

        /// <summary>
        /// Reads the five offset floats and shows them in the current display units. The unit
        /// labels are refreshed to match. The fourth float is read but not shown.
        /// </summary>
        private void buttonOffsetRead_Click(object sender, EventArgs e) {
            if (!Ctrl_Profile.ctrl.portOpen)
                return;

            float[] offsets = new float[5] { 0f, 0f, 0f, 0f, 0.0f };
            bool ret = Modbus_Poll.modbus.ReadFloat(Ctrl_Profile.ctrl.unitTargetStationID,
                                                    Regs.flow_offset, 5, ref offsets);
            if (ret) {
                if (Ctrl_Profile.ctrl.output_cfg_velocity_based) {
                    Ctrl_Profile.ctrl.fts_factory_command_readback(0xAA83, 3, ref Ctrl_Profile.ctrl.output_cfg_pipe_area_x_pf);
                }
                var tmp = output_unit_conversion(offsets[0], output_cfg_offset_rate_index);
                textBox_flow_offset.Text = tmp.ToString();
                tmp = output_unit_conversion(offsets[1], output_cfg_offset_rate_index);
                textBox_lowcut.Text = tmp.ToString();
                tmp = output_unit_conversion(offsets[4], output_cfg_offset_temperature_index);
                textBox_temperature_offset.Text = tmp.ToString();
                textBox_scalar.Text = offsets[2].ToString();
                //update the labels of offset, lowcut unit to *current unit
                label_flow_unit.Text = "(" + output_unit_list[output_cfg_offset_rate_index] + ")";
                label_lowcut_unit.Text = "(" + output_unit_list[output_cfg_offset_rate_index] + ")";
                label_temperature_unit.Text = "(" + output_unit_list[output_cfg_offset_temperature_index] + ")";
            }
        }

        /// <summary>
        /// Rescales channel 1's four boxes to the new decimal places, then copies the choice to
        /// channel 2. Changing that index fires channel 2's handler, which rescales its switch
        /// boxes too.
        /// </summary>
        private void comboBoxAnalogDecimal1_SelectedIndexChanged(object sender, EventArgs e) {
            output_range_setup(numericUpDownAnalogUpper1, comboBoxAnalogDecimal1.SelectedIndex);
            output_range_setup(numericUpDownAnalogLower1, comboBoxAnalogDecimal1.SelectedIndex);
            output_range_setup(numericUpDownSwitchUpper1, comboBoxAnalogDecimal1.SelectedIndex);
            output_range_setup(numericUpDownSwitchLower1, comboBoxAnalogDecimal1.SelectedIndex);
            comboBoxAnalogDecimal2.SelectedIndex = comboBoxAnalogDecimal1.SelectedIndex;
        }

        private void comboBoxAnalogDecimal2_SelectedIndexChanged(object sender, EventArgs e) {
            output_range_setup(numericUpDownSwitchUpper2, comboBoxAnalogDecimal2.SelectedIndex);
            output_range_setup(numericUpDownSwitchLower2, comboBoxAnalogDecimal2.SelectedIndex);
        }

        /// <summary>
        /// Runs only for the button that became checked. The range list is refilled and the entry
        /// matching OutputCfg1's current range is selected, which fires
        /// comboBoxAnalogRange1_SelectedIndexChanged to reset the level bounds.
        /// </summary>
        private void radioButtonVolt1_CheckedChanged(object sender, EventArgs e) {
            if (radioButtonVolt1.Checked) {
                comboBoxAnalogRange1.Items.Clear();
                foreach (string x in voltage_ranges)
                    comboBoxAnalogRange1.Items.Add(x);
                comboBoxAnalogRange1.SelectedIndex = output_analogOutRange_to_idx(OutputCfg1.lowerOutRange, OutputCfg1.upperOutRange, 1);
            }
        }

        private void radioButtonCurr1_CheckedChanged(object sender, EventArgs e) {
            if (radioButtonCurr1.Checked) {
                comboBoxAnalogRange1.Items.Clear();
                foreach (string x in current_ranges)
                    comboBoxAnalogRange1.Items.Add(x);
                comboBoxAnalogRange1.SelectedIndex = output_analogOutRange_to_idx(OutputCfg1.lowerOutRange, OutputCfg1.upperOutRange, 1);
            }
        }

        /// <summary>
        /// Level bounds are the chosen range limits divided by 10 in integer arithmetic, so any
        /// remainder is dropped. Example: limits 40 and 205 give 4 and 20.
        /// </summary>
        private void comboBoxAnalogRange1_SelectedIndexChanged(object sender, EventArgs e) {
            ushort upper, lower;
            if (radioButtonVolt1.Checked) {
                lower = voltage_ranges_min[comboBoxAnalogRange1.SelectedIndex];
                upper = voltage_ranges_max[comboBoxAnalogRange1.SelectedIndex];
            }
            else {
                lower = current_ranges_min[comboBoxAnalogRange1.SelectedIndex];
                upper = current_ranges_max[comboBoxAnalogRange1.SelectedIndex];
            }
            numericUpDownLevelUpper1.Maximum = upper / 10;
            numericUpDownLevelUpper1.Minimum = lower / 10;
            numericUpDownLevelLower1.Maximum = upper / 10;
            numericUpDownLevelLower1.Minimum = lower / 10;
        }

        /// <summary>
        /// The four alarm boxes are enabled only while the alarm is enabled. This is also called
        /// directly after loading a configuration, because setting Checked to an unchanged value
        /// raises no event.
        /// </summary>
        private void checkBoxAlarmEnable1_CheckedChanged(object sender, EventArgs e) {
            if (checkBoxAlarmEnable1.Checked) {
                numericUpDownSwitchUpper1.Enabled = true;
                numericUpDownSwitchLower1.Enabled = true;
                numericUpDownLevelUpper1.Enabled = true;
                numericUpDownLevelLower1.Enabled = true;
            }
            else {
                numericUpDownSwitchUpper1.Enabled = false;
                numericUpDownSwitchLower1.Enabled = false;
                numericUpDownLevelUpper1.Enabled = false;
                numericUpDownLevelLower1.Enabled = false;
            }
        }

        private void checkBoxTotalizerMode2_CheckedChanged(object sender, EventArgs e) {

        }

        /// <summary>
        /// After the channel 1 write, the quantity, response rate and direction are copied into
        /// channel 2's controls. The copy happens whatever output_write_config1 returns, and it is
        /// not written to the device until channel 2 is applied.
        /// </summary>
        private void buttonOutputApply1_Click(object sender, EventArgs e) {
            if (!Ctrl_Profile.ctrl.portOpen)
                return;
            output_write_config1();


            comboBoxOutGroup2.SelectedIndex = comboBoxOutGroup1.SelectedIndex;
            numericUpDownResponseRate2.Value = numericUpDownResponseRate1.Value;
            comboBoxBidirectional2.SelectedIndex = checkBoxDirection1.Checked ? 1 : 0;

        }

        private void buttonOutputApply2_Click(object sender, EventArgs e) {
            if (!Ctrl_Profile.ctrl.portOpen)
                return;
            output_write_config2();
        }

        /// <summary>
        /// Channel 1 goes first, so channel 2 is written with the values just copied from channel
        /// 1.
        /// </summary>
        private void buttonOutputApply06A_Click(object sender, EventArgs e) {
            if (!Ctrl_Profile.ctrl.portOpen)
                return;
            buttonOutputApply1_Click(null, null);
            buttonOutputApply2_Click(null, null);
        }

        /// <summary>
        /// Reads channel 1's configuration and fills its controls. Returns false if the read fails
        /// or any control rejects a value. Examples are a quantity with no combo mapping, which
        /// throws IndexOutOfRangeException, and a value outside a box's bounds, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        bool output_read_config1() {
            bool ret = Ctrl_Profile.ctrl.fcm_read_output_config(Regs.ch1_voltageOrCurrent,
                                                            ref OutputCfg1);
            if (!ret)
                return false;
            try {
                // step.1
                comboBoxOutGroup1.SelectedIndex = output_quantity_index_fw_to_ui[OutputCfg1.phyQuantity];
                int dplaces_max = 99999;
                int dplaces_min = -99999;

                numericUpDownResponseRate1.Value = OutputCfg1.responseRate;
                // alarmMode bits: bit 0 enables the alarm, bits 1-3 hold the decimal places, and
                // bit 4 is the direction.
                checkBoxAlarmEnable1.Checked = (OutputCfg1.alarmMode & 1) != 0;
                checkBoxDirection1.Checked = (OutputCfg1.alarmMode & 16) != 0;
                int decimals = OutputCfg1.alarmMode >> 1;
                decimals &= 7;

                // The voltage/current choice is set before the range because it refills the range
                // list being indexed next.
                if (OutputCfg1.voltageOrCurrent == 0)
                    radioButtonVolt1.Checked = true;
                else
                    radioButtonCurr1.Checked = true;

                // step.2
                comboBoxAnalogRange1.SelectedIndex = output_analogOutRange_to_idx(OutputCfg1.lowerOutRange, OutputCfg1.upperOutRange, 1);
                // Measure ranges and switch points are raw integers in units of 10^-decimals, with
                // bounds of ±99999 raw.
                output_range_setup(numericUpDownAnalogUpper1, decimals, dplaces_max, dplaces_min, OutputCfg1.upperMeasureRange);
                output_range_setup(numericUpDownAnalogLower1, decimals, dplaces_max, dplaces_min, OutputCfg1.lowerMeasureRange);

                // step.3
                output_range_setup(numericUpDownSwitchUpper1, decimals, dplaces_max, dplaces_min, OutputCfg1.upperPoint);
                output_range_setup(numericUpDownSwitchLower1, decimals, dplaces_max, dplaces_min, OutputCfg1.lowerPoint);
                // Levels are stored in tenths. Example: 125 shows as 12.5.
                numericUpDownLevelUpper1.Value = System.Convert.ToDecimal(OutputCfg1.upperLevel / 10.0f);
                numericUpDownLevelLower1.Value = System.Convert.ToDecimal(OutputCfg1.lowerLevel / 10.0f);
                // The boxes already have these decimals, so the decimal handler that fires here
                // changes their values by a factor of 1. It also mirrors the choice to channel 2.
                comboBoxAnalogDecimal1.SelectedIndex = decimals;
                checkBoxAlarmEnable1_CheckedChanged(null, null);
            }
            catch (Exception) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Encodes channel 1's controls into OutputCfg1 and writes it. With the alarm enabled, an
        /// upper point not above the lower point is refused and nothing is written.
        /// </summary>
        bool output_write_config1() {
            if (checkBoxAlarmEnable1.Checked &&
                (numericUpDownSwitchUpper1.Value <= numericUpDownSwitchLower1.Value)) {
                MessageBox.Show("Invalid Alarm Point (Must Upper > Lower), Setting Not Written", "Data Check",
                                MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            OutputCfg1.phyQuantity = (UInt16)(output_quantity_index_ui_to_fw[comboBoxOutGroup1.SelectedIndex]);
            OutputCfg1_phyQuantity = OutputCfg1.phyQuantity;
            OutputCfg1.responseRate = (UInt16)(numericUpDownResponseRate1.Value);
            int times;
            UInt16 alarmMode;
            times = Convert.ToInt32(Math.Pow(10, comboBoxAnalogDecimal1.SelectedIndex));
            // Example: 2 decimals, alarm enabled and direction set give (2 << 1) | 1 | 16 = 21.
            alarmMode = (UInt16)(comboBoxAnalogDecimal1.SelectedIndex << 1);
            alarmMode |= (UInt16)(checkBoxAlarmEnable1.Checked ? 1 : 0);
            alarmMode |= (UInt16)(checkBoxDirection1.Checked ? 16 : 0);
            OutputCfg1.alarmMode = alarmMode;
            OutputCfg1.voltageOrCurrent = (UInt16)(radioButtonVolt1.Checked ? 0 : 1);
            OutputCfg1.upperOutRange = output_ui_to_analogOutRange(true, 1);
            OutputCfg1.lowerOutRange = output_ui_to_analogOutRange(false, 1);

            // Display values are multiplied back to raw integers. Example: 12.34 with 2 decimals
            // becomes 1234.
            OutputCfg1.upperMeasureRange = Convert.ToInt32(numericUpDownAnalogUpper1.Value * times);
            OutputCfg1.lowerMeasureRange = Convert.ToInt32(numericUpDownAnalogLower1.Value * times);
            OutputCfg1.upperPoint = Convert.ToInt32(numericUpDownSwitchUpper1.Value * times);
            OutputCfg1.lowerPoint = Convert.ToInt32(numericUpDownSwitchLower1.Value * times);
            OutputCfg1.upperLevel = Convert.ToUInt16(numericUpDownLevelUpper1.Value * 10);
            OutputCfg1.lowerLevel = Convert.ToUInt16(numericUpDownLevelLower1.Value * 10);

            return Ctrl_Profile.ctrl.fcm_write_output_config(Regs.ch1_voltageOrCurrent,
                                                             OutputCfg1);
        }

        /// <summary>
        /// Reads channel 2, which has no analog range. Its voltageOrCurrent field drives the alarm
        /// polarity combo. Its lower switch point has a minimum of 0, and its levels are shown as
        /// stored, without the division by 10.
        /// </summary>
        bool output_read_config2() {
            bool ret = Ctrl_Profile.ctrl.fcm_read_output_config(Regs.ch2_voltageOrCurrent,
                                                            ref OutputCfg2);
            if (!ret) return false;

            try {
                comboBoxOutGroup2.SelectedIndex = output_quantity_index_fw_to_ui[OutputCfg2.phyQuantity];
                int dplaces_max = 99999;
                int dplaces_min = -99999;
                numericUpDownResponseRate2.Value = OutputCfg2.responseRate;
                comboBoxBidirectional2.SelectedIndex = ((OutputCfg2.alarmMode & 16) != 0) ? 1 : 0;
                int decimals = OutputCfg2.alarmMode >> 1;
                decimals &= 7;
                comboBoxAlarmPolarity2.SelectedIndex = OutputCfg2.voltageOrCurrent;

                // step.3
                int max = dplaces_max, min = dplaces_min;
                output_range_setup(numericUpDownSwitchUpper2, decimals, max, min, OutputCfg2.upperPoint);
                output_range_setup(numericUpDownSwitchLower2, decimals, max, 0, OutputCfg2.lowerPoint);
                numericUpDownLevelUpper2.Value = OutputCfg2.upperLevel;
                numericUpDownLevelLower2.Value = OutputCfg2.lowerLevel;
                comboBoxAnalogDecimal2.SelectedIndex = decimals;

                // Bits 5-7 of alarmMode select comboBoxError1. Example: alarmMode 69 gives
                // decimals 2 and error index 2.
                decimals = OutputCfg2.alarmMode >> 5;
                comboBoxError1.SelectedIndex = (decimals & 7);
            }
            catch (Exception) {
                return false;
            }
            return true;
        }
    }
}
