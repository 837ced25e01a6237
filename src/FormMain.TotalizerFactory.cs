/*
 * Handles the plot CSV logger and several factory and function tab controls of the main form,
 * including totalizers, temperature calibration and the CTA flow table and switches. The logger
 * code opens, rotates and closes one shared StreamWriter and keeps its state in the
 * `_plot_logger_*` fields, so it must be opened before it is rotated or closed. The resize handler
 * keeps the form at or above a minimum size and resizes the tab control and both charts to match.
 * Most button handlers return at once when `Modbus_Poll.modbus` is not open. They send a command
 * or register write through `Ctrl_Profile.ctrl` or `Modbus_Poll.modbus`, put the outcome in
 * `ctrlStatus`, and show it with `updateStatusLabel`.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using System.Diagnostics;


namespace SELDALIX
{
    public partial class FormMain
    {
        /// <summary>
        /// Starts CSV logging to `filename` and returns true only when the file was created and its
        /// header written. It refuses if plotting is not initialised or a log is already open, so a
        /// second call cannot replace an open writer.
        /// </summary>
        private bool plot_log_open(string filename)
        {
            if (!_plot_init)
                return false;
            if (_plot_logger_enable == true)
                return false;
            try
            {
                _plot_logger_sw = new StreamWriter(filename);
                _plot_logger_sw.AutoFlush = false;

                // The header row is the localized time caption followed by one comma-separated
                // name per plotted series. It is written without a trailing line break.
                _plot_logger_sw.Write(get_local_string("Plot_Time"));
                for (int i = 0; i < _plot_channel_num; i++)
                {
                    _plot_logger_sw.Write("," + this.plot_chart.Series[i].Name);
                }
                // AutoFlush is off, so this explicit Flush puts the header on disk at once instead
                // of waiting for the buffer to fill.
                _plot_logger_sw.Flush();


                // Only the first open of a session splits the name at its last dot into base and
                // extension, for later numbered rotations. For example "log.csv" gives "log" and
                // ".csv", and "log" gives "log" and an empty extension.
                if (_plot_logger_file_counter == 0)
                {
                    int index = filename.LastIndexOf(".");
                    if (index < 0)
                    {
                        _plot_logger_file_name = filename;
                        _plot_logger_file_extname = "";
                    }
                    else
                    {
                        _plot_logger_file_name = filename.Substring(0, index);
                        _plot_logger_file_extname = filename.Substring(index);
                    }

                }
                // Counts files opened in this session. After this first open it is 1, which
                // `plot_log_close_open` uses to number the next file.
                _plot_logger_file_counter++;

                _plot_logger_enable = true;

                // Clears the per-channel buffer and last-value arrays so a new file does not start
                // with values from an earlier run.
                _plot_logger_buffer_index = 0;

                for (int i = 0; i < _plot_channel_num; i++)
                {
                    _plot_logger_buffer[i] = 0; //reset
                    _plot_logger_last_data[i] = 0;
                }
            }
            catch (Exception ex)
            {


                // If the file cannot be created, the error text is shown and the method returns
                // false with `_plot_logger_enable` still false.
                AckAction(get_local_string("Plot_Error_Log"), get_local_string("Plot_Error_Create_File") + "\r\n" + get_local_string("Plot_Description") + ":" + ex.ToString());
                return false;
            }


            return true;
        }
        /// <summary>
        /// Closes the open log and returns true. It returns false if plotting is not initialised or
        /// no log is open.
        /// </summary>
        private bool plot_log_close()
        {
            if (!_plot_init)
                return false;
            if (_plot_logger_enable == true)
            {
                try
                {
                    _plot_logger_sw.Close();
                    _plot_logger_enable = false;
                    // Resetting the counter here makes the next plot_log_open split the new file
                    // name again and restart numbering.
                    _plot_logger_file_counter = 0;
                    // The per-file data counter restarts so the next log begins counting from
                    // zero.
                    _plot_logger_data_counter = 0;
                    return true;
                }
                catch (Exception ex)
                {
                    // When Close throws, the error is reported and false is returned, and
                    // `_plot_logger_enable` keeps its true value.
                    AckAction(get_local_string("Plot_Error_Log"), get_local_string("Plot_Error_Reopen_File") + "\r\n" + get_local_string("Plot_Description") + ":" + ex.ToString());

                }
            }
            return false;

        }

        /// <summary>
        /// Rotates the log: it closes the current file and opens the next numbered one with the
        /// same header. It returns true when logging continues and false if no log was open or the
        /// new file failed.
        /// </summary>
        private bool plot_log_close_open()
        {
            if (!_plot_init)
                return false;
            if (_plot_logger_enable == true)
            {
                try
                {
                    _plot_logger_sw.Close();
                    _plot_logger_enable = false;
                    _plot_logger_data_counter = 0;

                    // The number is the counter plus one, padded to three digits. After a first
                    // open of "log.csv" the counter is 1, so the first rotation writes
                    // "log_002.csv" and the next writes "log_003.csv".
                    string local_filename = _plot_logger_file_name + "_" + (_plot_logger_file_counter + 1).ToString("D3") + _plot_logger_file_extname;

                    _plot_logger_sw = new StreamWriter(local_filename);
                    _plot_logger_sw.AutoFlush = false;

                    _plot_logger_sw.Write(get_local_string("Plot_Time"));
                    for (int i = 0; i < _plot_channel_num; i++)
                    {
                        _plot_logger_sw.Write("," + plot_chart.Series[i].Name);
                    }
                    _plot_logger_sw.Flush();
                    // The counter goes up only after the new file and its header succeed, so a
                    // failed rotation does not skip a number.
                    _plot_logger_file_counter++;

                    _plot_logger_enable = true;


                }
                catch (Exception ex)
                {

                    // On failure, logging is switched off completely. The app log flag is cleared,
                    // the Log button text shows OFF, and the tab lock menu state goes back to
                    // `plot_logger_lock_tab_state` before the error is shown.
                    plot_app_log = false;
                    _plot_logger_enable = false;
                    this.plot_buttonLog.Text = get_local_string("Plot_Log") + " (" + (plot_app_log == true ? get_local_string("ON") : get_local_string("OFF")) + ")";

                    this.LockTabStripMenuItem.CheckState = plot_logger_lock_tab_state;

                    AckAction(get_local_string("Plot_Error_Log"), get_local_string("Plot_Error_Reopen_File") + "\r\n" + get_local_string("Plot_Description") + ":" + ex.ToString());
                    return false;
                }

            }
            // This is true after a successful rotation and false when no log was open on entry.
            return _plot_logger_enable;
        }
        private void plot_ctrl_Visible(bool state)
        {
            this.plot_chart.Visible = state;
        }

        /// <summary>
        /// Runs only after plotting is initialised. It keeps the form at least at its minimum size
        /// and derives the sizes of the tab control, the plot chart and `chartInter` from the
        /// clamped form size.
        /// </summary>
        private void FormMain_Resize(object sender, EventArgs e)
        {
            if (_plot_init == true)
            {
                Control ctrl = (Control)sender;

                // Each dimension starts at its minimum and takes the window's size only when that
                // is larger. A window dragged below the minimum width is therefore set back to
                // exactly `PLOT_RESIZE_FORM_WIDTH_MIN`.
                int new_form_width = PLOT_RESIZE_FORM_WIDTH_MIN;
                int new_form_height = PLOT_RESIZE_FORM_HEIGHT_MIN;

                if (ctrl.Size.Height > PLOT_RESIZE_FORM_HEIGHT_MIN)
                    new_form_height = ctrl.Size.Height;

                if (ctrl.Size.Width > PLOT_RESIZE_FORM_WIDTH_MIN)
                    new_form_width = ctrl.Size.Width;

                this.Size = new Size(new_form_width, new_form_height);


                //tabControlMain
                tabControlMain.Size = new Size(new_form_width - PLOT_RESIZE_TAB_WIDTH_MARGIN, new_form_height - PLOT_RESIZE_TAB_HEIGHT_MARGIN);

                plot_chart.Size = new Size((new_form_width - PLOT_RESIZE_FORM_WIDTH_MARGIN), (new_form_height - PLOT_RESIZE_FORM_HEIGHT_MARGIN));

                // The interpolation chart uses the tab size plus its own stored deltas, and the
                // results are kept in `_interpol_panel_w/_h` for other code that sizes that panel.
                _interpol_panel_w = new_form_width - PLOT_RESIZE_TAB_WIDTH_MARGIN + _interpol_size_delta_w;
                _interpol_panel_h = new_form_height - PLOT_RESIZE_TAB_HEIGHT_MARGIN + _interpol_size_delta_h;
                chartInter.Size = new Size(_interpol_panel_w, _interpol_panel_h);
            }
        }


        //tabFunction
        private void button_totalizer_enable_Click(object sender, EventArgs e)
        {
            // With no open Modbus connection the click does nothing: no status text and no
            // message.
            if (!Modbus_Poll.modbus.IsOpen())
                return;


            // Sends one value through factory command 2817. The value depends on the master
            // button's new state, and the two values are the pair used to switch both totalizers
            // together.
            ushort data;
            if (button_totalizer_enable.ActiveState == true)
            {
                Ctrl_Profile.ctrl.ctrlStatus = "Enable Totalizer 1 and 2";
                data = 35;
            }
            else
            {
                Ctrl_Profile.ctrl.ctrlStatus = "Disable Totalizer 1 and 2";
                data = 32;
            }

            bool result = Ctrl_Profile.ctrl.fts_factory_command(2817, data);
            // The status label is refreshed both before and after the message box, so the command
            // status shows while the box is open.
            updateStatusLabel();
            if (result == false)
            {

                System.Windows.Forms.MessageBox.Show("Switch Totalizer Counter 1 and 2 Fail.", "Modbus Error",
              System.Windows.Forms.MessageBoxButtons.OK,
              System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            else
            {
                // Only on success do both per-totalizer buttons take the master's state. On
                // failure they keep their old display.
                button_total1_enable.ActiveState = button_total2_enable.ActiveState = button_totalizer_enable.ActiveState;
                button_total1_enable.ReDraw();
                button_total2_enable.ReDraw();
            }
            updateStatusLabel();
        }

        /// <summary>
        /// Switches totalizer 1 alone through command 2817, with a value picked by this button's
        /// state. Totalizer 2 uses different values on the same command.
        /// </summary>
        private void button_total1_enable_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
                return;


            ushort data;
            if (button_total1_enable.ActiveState == true)
            {
                Ctrl_Profile.ctrl.ctrlStatus = "Enable Totalizer1";
                data = 1;
            }
            else
            {
                Ctrl_Profile.ctrl.ctrlStatus = "Disable Totalizer1";
                data = 0;
            }

            bool result = Ctrl_Profile.ctrl.fts_factory_command(2817, data);
            updateStatusLabel();
            if (result == false)
            {
                System.Windows.Forms.MessageBox.Show("Switch Totalizer1 Counter Fail.", "Modbus Error",
              System.Windows.Forms.MessageBoxButtons.OK,
              System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            updateStatusLabel();
            // The master button is recomputed whether or not the write succeeded. It is active
            // when either single totalizer button is active.
            button_totalizer_enable.ActiveState = (button_total1_enable.ActiveState || button_total2_enable.ActiveState);
            button_totalizer_enable.ReDraw();

        }

        /// <summary>
        /// Same flow as the totalizer 1 handler, with totalizer 2's own value pair on command 2817.
        /// </summary>
        private void button_total2_enable_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
                return;


            ushort data;
            if (button_total2_enable.ActiveState == true)
            {
                Ctrl_Profile.ctrl.ctrlStatus = "Enable Totalizer2";
                data = 17;
            }
            else
            {
                Ctrl_Profile.ctrl.ctrlStatus = "Disable Totalizer2";
                data = 16;
            }

            bool result = Ctrl_Profile.ctrl.fts_factory_command(2817, data);
            updateStatusLabel();
            if (result == false)
            {
                System.Windows.Forms.MessageBox.Show("Switch Totalizer2 Counter Fail.", "Modbus Error",
              System.Windows.Forms.MessageBoxButtons.OK,
              System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            updateStatusLabel();
            button_totalizer_enable.ActiveState = (button_total1_enable.ActiveState || button_total2_enable.ActiveState);
            button_totalizer_enable.ReDraw();
        }

        /// <summary>
        /// State 0 lets the user enter a new counter value. Any other state resets the counter to
        /// zero after the user confirms.
        /// </summary>
        private void button_total1_reset_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
                return;

            if (button_total1_reset.StateIndex == 0)
            {
                // These fields set the prompt that `calib_totalizer_counter` shows. Clearing the
                // second quantity leaves one input line, and the unit comes from the accumulation
                // unit box.
                Ctrl_Profile.ctrl.calInputTitle = "Set totalizer1";
                Ctrl_Profile.ctrl.calInputQuantity[0] = "Input value of counter";
                Ctrl_Profile.ctrl.calInputQuantityUnit[0] = this.textBox_total1_accumulation_unit1.Text;
                Ctrl_Profile.ctrl.calInputQuantity[1] = "";

                Ctrl_Profile.ctrl.calib_totalizer_counter(this, Regs.Totalizer1_counter);
                // Shows whatever `calInputValue[0]` holds after the call, formatted with no
                // decimals. For example 1234.6 displays as "1235".
                textBox_total1_accumulation_flow1.Text = Ctrl_Profile.ctrl.calInputValue[0].ToString("F0");
            }
            else
            {
                // The dialog's default button is No, so pressing Enter cancels the reset.
                if (System.Windows.Forms.MessageBox.Show("Reset Totalizer1 Counter, Continue?", "User Confirm",
              System.Windows.Forms.MessageBoxButtons.YesNo,
              System.Windows.Forms.MessageBoxIcon.Question,
              System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                {


                    return;
                }
                // The counter register is written as a 32-bit zero. The text box is cleared to "0"
                // only when the write succeeds.
                if (Modbus_Poll.modbus.WriteSingleInt32(Ctrl_Profile.ctrl.unitTargetStationID, Regs.Totalizer1_counter, 0) == true)
                {
                    textBox_total1_accumulation_flow1.Text = "0";
                    Ctrl_Profile.ctrl.ctrlStatus = "Reset Totalizer1 Counter Done";
                }
                else
                {
                    Ctrl_Profile.ctrl.ctrlStatus = "Reset Totalizer1 Counter Fail";
                }
            }
            updateStatusLabel();
        }

        /// <summary>
        /// Same set-or-reset flow as totalizer 1, on the `Totalizer2_counter` register and the
        /// second unit and value text boxes.
        /// </summary>
        private void button_total2_reset_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
                return;

            if (button_total2_reset.StateIndex == 0)
            {
                Ctrl_Profile.ctrl.calInputTitle = "Set totalizer2";
                Ctrl_Profile.ctrl.calInputQuantity[0] = "Input value of counter";
                Ctrl_Profile.ctrl.calInputQuantityUnit[0] = this.textBox_total1_accumulation_unit2.Text;
                Ctrl_Profile.ctrl.calInputQuantity[1] = "";
                Ctrl_Profile.ctrl.calib_totalizer_counter(this, Regs.Totalizer2_counter);
                textBox_total1_accumulation_flow2.Text = Ctrl_Profile.ctrl.calInputValue[0].ToString("F0");
            }
            else
            {
                if (System.Windows.Forms.MessageBox.Show("Reset Totalizer2 Counter, Continue?", "User Confirm",
              System.Windows.Forms.MessageBoxButtons.YesNo,
              System.Windows.Forms.MessageBoxIcon.Question,
              System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                {

                    return;
                }
                if (Modbus_Poll.modbus.WriteSingleInt32(Ctrl_Profile.ctrl.unitTargetStationID, Regs.Totalizer2_counter, 0) == true)
                {
                    textBox_total1_accumulation_flow2.Text = "0";
                    Ctrl_Profile.ctrl.ctrlStatus = "Reset Totalizer2 Counter Done";
                }
                else
                {
                    Ctrl_Profile.ctrl.ctrlStatus = "Reset Totalizer2 Counter Fail";
                }
            }
            updateStatusLabel();
        }

        /// <summary>
        /// Parses the scaling factor text and writes it as a float to `Regs.Totalizer1_scaler`.
        /// Text that does not parse is rejected before any Modbus traffic.
        /// </summary>
        private void button_total1_scaling_factor1_set_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
                return;
            float set_data;
            // `float.TryParse` without a culture uses the current culture, so the decimal
            // separator the user must type follows the system locale.
            if (!float.TryParse(textBox_total1_scaling_factor1.Text, out set_data))
            {
                System.Windows.Forms.MessageBox.Show("The scaling factor1 is invalid", "Input Error",
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
            if (Modbus_Poll.modbus.WriteSingleFloat(Ctrl_Profile.ctrl.unitTargetStationID, Regs.Totalizer1_scaler, set_data) == false)
            {




                System.Windows.Forms.MessageBox.Show("Write scaling factor1 failed", "Modbus Error",
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Same parse-and-write flow for the second scaling factor, writing to
        /// `Regs.Totalizer2_scaler`.
        /// </summary>
        private void button_total1_scaling_factor2_set_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
                return;
            float set_data;
            if (!float.TryParse(textBox_total1_scaling_factor2.Text, out set_data))
            {
                System.Windows.Forms.MessageBox.Show("The scaling factor2 is invalid", "Input Error",
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
            if (Modbus_Poll.modbus.WriteSingleFloat(Ctrl_Profile.ctrl.unitTargetStationID, Regs.Totalizer2_scaler, set_data) == false)
            {




                System.Windows.Forms.MessageBox.Show("Write scaling factor2 failed", "Modbus Error",
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Index 8 is the user-defined unit. It takes its label from `TotalizerUnitUser[0]` and is
        /// the only choice that shows the scaling factor box and Set button. Other indices take
        /// their label from `TotalizerUnitLabel`.
        /// </summary>
        private void comboBox_totalizer_factor1_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool user_unit;
            if (comboBox_totalizer_factor1.SelectedIndex == 8)
            {
                user_unit = true;
                textBox_total1_accumulation_unit1.Text = TotalizerUnitUser[0];
            }
            else
            {
                user_unit = false;
                textBox_total1_accumulation_unit1.Text = TotalizerUnitLabel[comboBox_totalizer_factor1.SelectedIndex];
            }
            // This is a one-shot suppression flag. When it is set, this change only updates the
            // display, and the flag is cleared so the next selection is sent to the device.
            if (!mainTabControl_unit1_flag)
            {
                // For totalizer 1 the selected index is sent unchanged as the value of command
                // 2818.
                ushort encode = (ushort)comboBox_totalizer_factor1.SelectedIndex;
                Ctrl_Profile.ctrl.fts_factory_command(2818, encode);
            }
            else
                mainTabControl_unit1_flag = false;
            textBox_total1_scaling_factor1.Visible = user_unit;
            button_total1_scaling_factor1_set.Visible = user_unit;
        }

        /// <summary>
        /// Mirrors the totalizer 1 selector for totalizer 2, using `TotalizerUnitUser[1]`, its own
        /// suppression flag and its own scaling controls.
        /// </summary>
        private void comboBox_totalizer_factor2_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool user_unit;
            if (comboBox_totalizer_factor2.SelectedIndex == 8)
            {
                user_unit = true;
                textBox_total1_accumulation_unit2.Text = TotalizerUnitUser[1];
            }
            else
            {
                user_unit = false;
                textBox_total1_accumulation_unit2.Text = TotalizerUnitLabel[comboBox_totalizer_factor2.SelectedIndex];
            }
            if (!mainTabControl_unit2_flag)
            {
                // Both selectors share command 2818, so 0x40 is ORed in to mark totalizer 2. For
                // example index 3 is sent as 0x43, which is 67.
                ushort encode = (ushort)(comboBox_totalizer_factor2.SelectedIndex | 0x40);
                Ctrl_Profile.ctrl.fts_factory_command(2818, encode);
            }
            else
                mainTabControl_unit2_flag = false;
            textBox_total1_scaling_factor2.Visible = user_unit;
            button_total1_scaling_factor2_set.Visible = user_unit;
        }

        //--

        private void textBox_total1_volume_unit_DoubleClick(object sender, EventArgs e)
        {
            // Each double-click moves to the next instantaneous-rate unit, keeping the index in
            // `Ctrl_Profile.ctrl` so it stays shared with other code.
            Ctrl_Profile.ctrl.totalizerCurrentRateIndex++;
            // The modulo wraps the index. With four labels, index 3 becomes 4 and then 0.
            Ctrl_Profile.ctrl.totalizerCurrentRateIndex = (ushort)(Ctrl_Profile.ctrl.totalizerCurrentRateIndex % totalizer_instant_unit_labels.Length);

            // The chosen factor is stored in `totalizer_instant_unit_factor` and is also used
            // right away to rescale the shown rate.
            totalizer_instant_unit_factor = totalizer_instant_unit_factors[(int)Ctrl_Profile.ctrl.totalizerCurrentRateIndex];

            // The shown rate is the stored base rate times the factor for the new unit, so
            // switching units does not wait for a new reading.
            textBox_total1_volume_rate.Text = (totalizer_instant_volume_rate * totalizer_instant_unit_factors[(int)Ctrl_Profile.ctrl.totalizerCurrentRateIndex]).ToString();

            textBox_total1_volume_label.Text = totalizer_instant_unit_items[(int)Ctrl_Profile.ctrl.totalizerCurrentRateIndex];
            textBox_total1_volume_unit.Text = totalizer_instant_unit_labels[(int)Ctrl_Profile.ctrl.totalizerCurrentRateIndex];
        }

        /// <summary>
        /// Sets the unit factor and both unit texts for `index` without changing the shared rate
        /// index or the rate value shown. `index` must be inside the unit arrays.
        /// </summary>
        private void textBox_total1_volume_unit_init(int index)
        {

            totalizer_instant_unit_factor = totalizer_instant_unit_factors[index];

            textBox_total1_volume_label.Text = totalizer_instant_unit_items[index];
            textBox_total1_volume_unit.Text = totalizer_instant_unit_labels[index];
        }
        /// <summary>
        /// Starts upper-point temperature calibration. State 1 picks TS1, state 2 picks TS2, and
        /// any other state picks both sensors, each with its own address passed to
        /// `calib_temperature`.
        /// </summary>
        private void button_Ts1_Upper_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
                return;

            if (button_Ts1_Upper.StateIndex == 1) //TS1
            {
                // The same title is used for all three choices. Only the quantity text and the
                // address tell the sensors apart.
                Ctrl_Profile.ctrl.calInputTitle = "Place make sure the probe at the Upper reference temperature";
                Ctrl_Profile.ctrl.calInputQuantity[0] = "Input high reference temperature (TS1)";
                Ctrl_Profile.ctrl.calInputQuantityUnit[0] = "°C";
                Ctrl_Profile.ctrl.calInputQuantity[1] = "";


                Ctrl_Profile.ctrl.calib_temperature(this, 1537);
            }
            else if (button_Ts1_Upper.StateIndex == 2) //TS2
            {
                Ctrl_Profile.ctrl.calInputTitle = "Place make sure the probe at the Upper reference temperature";
                Ctrl_Profile.ctrl.calInputQuantity[0] = "Input high reference temperature (TS2)";
                Ctrl_Profile.ctrl.calInputQuantityUnit[0] = "°C";
                Ctrl_Profile.ctrl.calInputQuantity[1] = "";


                Ctrl_Profile.ctrl.calib_temperature(this, 1542);
            }
            else   //TS1&TS2
            {
                Ctrl_Profile.ctrl.calInputTitle = "Place make sure the probe at the Upper reference temperature";
                Ctrl_Profile.ctrl.calInputQuantity[0] = "Input high reference temperature (TS1 and TS2)";
                Ctrl_Profile.ctrl.calInputQuantityUnit[0] = "°C";
                Ctrl_Profile.ctrl.calInputQuantity[1] = "";


                Ctrl_Profile.ctrl.calib_temperature(this, 1549);
            }

            updateStatusLabel();
        }

        /// <summary>
        /// The lower-point version of the upper handler, with the same state-to-sensor mapping and
        /// separate addresses.
        /// </summary>
        private void button_Ts1_Lower_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
                return;

            if (button_Ts1_Lower.StateIndex == 1) //TS1
            {
                Ctrl_Profile.ctrl.calInputTitle = "Place make sure the probe at the Lower reference temperature";
                Ctrl_Profile.ctrl.calInputQuantity[0] = "Input low reference temperature (TS1)";
                Ctrl_Profile.ctrl.calInputQuantityUnit[0] = "°C";
                Ctrl_Profile.ctrl.calInputQuantity[1] = "";

                Ctrl_Profile.ctrl.calib_temperature(this, 1538);
            }
            else if (button_Ts1_Lower.StateIndex == 2)  //TS2
            {
                Ctrl_Profile.ctrl.calInputTitle = "Place make sure the probe at the Lower reference temperature";
                Ctrl_Profile.ctrl.calInputQuantity[0] = "Input low reference temperature (TS2)";
                Ctrl_Profile.ctrl.calInputQuantityUnit[0] = "°C";
                Ctrl_Profile.ctrl.calInputQuantity[1] = "";

                Ctrl_Profile.ctrl.calib_temperature(this, 1543);
            }
            else   //TS1&TS2
            {
                Ctrl_Profile.ctrl.calInputTitle = "Place make sure the probe at the Lower reference temperature";
                Ctrl_Profile.ctrl.calInputQuantity[0] = "Input low reference temperature (TS1 and TS2)";
                Ctrl_Profile.ctrl.calInputQuantityUnit[0] = "°C";
                Ctrl_Profile.ctrl.calInputQuantity[1] = "";

                Ctrl_Profile.ctrl.calib_temperature(this, 1550);
            }

            updateStatusLabel();
        }

        /// <summary>
        /// State 0 calibrates both sensors at one reference point, and states 1 and 2 calibrate TS1
        /// or TS2. State 3 resets the reference calibration. Any other state reads the stored
        /// zero-point raw values and shows them as voltages.
        /// </summary>
        private void button_Ts1_Refer_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
                return;

            if (button_Ts1_Refer.StateIndex == 0)
            {
                Ctrl_Profile.ctrl.calInputTitle = "Place make sure the probe at the reference temperature";
                Ctrl_Profile.ctrl.calInputQuantity[0] = "Input reference temperature (TS1 and TS2)";
                Ctrl_Profile.ctrl.calInputQuantityUnit[0] = "°C";
                Ctrl_Profile.ctrl.calInputQuantity[1] = "";
                Ctrl_Profile.ctrl.calib_temperature(this, 1548);
            }
            else if (button_Ts1_Refer.StateIndex == 1)  //TS1
            {
                Ctrl_Profile.ctrl.calInputTitle = "Place make sure the probe at the reference temperature";
                Ctrl_Profile.ctrl.calInputQuantity[0] = "Input reference temperature (TS1)";
                Ctrl_Profile.ctrl.calInputQuantityUnit[0] = "°C";
                Ctrl_Profile.ctrl.calInputQuantity[1] = "";
                Ctrl_Profile.ctrl.calib_temperature(this, 1539);
            }
            else if (button_Ts1_Refer.StateIndex == 2)   //TS2
            {
                Ctrl_Profile.ctrl.calInputTitle = "Place make sure the probe at the reference temperature";
                Ctrl_Profile.ctrl.calInputQuantity[0] = "Input reference temperature (TS2)";
                Ctrl_Profile.ctrl.calInputQuantityUnit[0] = "°C";
                Ctrl_Profile.ctrl.calInputQuantity[1] = "";
                Ctrl_Profile.ctrl.calib_temperature(this, 1544);
            }
            else if (button_Ts1_Refer.StateIndex == 3)  //Reset
            {
                // The reset is two steps on command 1546, first 0 and then 1. The second runs only
                // if the first succeeds, and a failure in either step gives the same FAIL status.
                if (Ctrl_Profile.ctrl.fts_factory_command(1546, 0))
                {
                    if (Ctrl_Profile.ctrl.fts_factory_command(1546, 1))
                        Ctrl_Profile.ctrl.ctrlStatus = "Reset Reference Temperature Done";
                    else
                        Ctrl_Profile.ctrl.ctrlStatus = "Reset Reference Temperature FAIL";
                }
                else
                    Ctrl_Profile.ctrl.ctrlStatus = "Reset Reference Temperature FAIL";
            }
            else
            {
                ushort[] data = new ushort[2];

                // Reads two consecutive registers starting at 1548, one raw value for each sensor.
                if (Modbus_Poll.modbus.ReadUInt16(Ctrl_Profile.ctrl.unitTargetStationID, 1548, 2, ref data))
                {
                    // A raw count becomes volts as count × 3.3 / 65536. For example 32768 gives
                    // 1.650, shown with three decimals.
                    float volt1 = Convert.ToSingle(data[0] * 3.3 / 65536.0);
                    float volt2 = Convert.ToSingle(data[1] * 3.3 / 65536.0);
                    Ctrl_Profile.ctrl.ctrlStatus = "Ts1,2 單點校正的零點電壓 " + volt1.ToString("F3") + ", " + volt2.ToString("F3");
                }
                else
                {
                    Ctrl_Profile.ctrl.ctrlStatus = "Read Ts Zero FAIL";
                }
            }
            updateStatusLabel();
        }

        /// <summary>
        /// State 0 packs the two-column calibration grid into two register blocks and writes them
        /// after a factory unlock. Any other state rebuilds the grid and blanks every cell.
        /// </summary>
        private void button_cta_write_Click(object sender, EventArgs e)
        {
            if (button_cta_write.StateIndex == 0)
            {
                if (!Modbus_Poll.modbus.IsOpen())
                    return;
                // If the unlock fails, nothing is written and the status label is not updated.
                if (Ctrl_Profile.ctrl.gth_factory_unlock())
                {

                    ushort[] cta_vel = new ushort[22];
                    ushort[] cta_flow = new ushort[42];

                    bool result;
                    try
                    {
                        int i;
                        for (i = 0; i < OriginalDataGroup; i++)
                        {
                            ushort data;
                            uint data2;
                            // An empty cell counts as 0. Column 0 is rounded to thousandths and
                            // column 1 to hundredths, then both are stored as integers. For
                            // example 1.2345 becomes (12345 + 5) / 10, which is 1235, and 12.34
                            // becomes 1234.
                            if (((string)OriginalDataGrid.Rows[i].Cells[0].Value) == "")
                            {
                                data = 0;
                            }
                            else
                                data = (ushort)((Convert.ToSingle(OriginalDataGrid.Rows[i].Cells[0].Value) * 10000 + 5) / 10);
                            if (((string)OriginalDataGrid.Rows[i].Cells[1].Value) == "")
                            {
                                data2 = 0;
                            }
                            else
                                data2 = (uint)((Convert.ToSingle(OriginalDataGrid.Rows[i].Cells[1].Value) * 1000 + 5) / 10);

                            // Both columns of the first `OriginalDataGroup` rows are packed into
                            // the 22-word `cta_vel` block by the `calc_point_redefine_set_*`
                            // helpers.
                            calc_point_redefine_set_volt(ref cta_vel, i, data);
                            calc_point_redefine_set_flow(ref cta_vel, i, data2);
                        }

                        // The second block goes on from the row where the first loop stopped,
                        // because `i` is not reset, and fills slot `i2` of the 42-word `cta_flow`
                        // block.
                        for (int i2 = 0; i2 < OriginalDataGroup2; i2++)
                        {
                            ushort data;
                            uint data2;
                            // Slots past the last grid row are filled with zeros, so the second
                            // block always gets all `OriginalDataGroup2` points.
                            if (i < OriginalDataGrid.RowCount)
                            {
                                if (((string)OriginalDataGrid.Rows[i].Cells[0].Value) == "")
                                {
                                    data = 0;
                                }
                                else
                                    data = (ushort)((Convert.ToSingle(OriginalDataGrid.Rows[i].Cells[0].Value) * 10000 + 5) / 10);
                                if (((string)OriginalDataGrid.Rows[i].Cells[1].Value) == "")
                                {
                                    data2 = 0;
                                }
                                else
                                    data2 = (uint)((Convert.ToSingle(OriginalDataGrid.Rows[i].Cells[1].Value) * 1000 + 5) / 10);
                            }
                            else
                            {
                                data = 0;
                                data2 = 0;
                            }
                            calc_point_redefine_set_volt(ref cta_flow, i2, data);
                            calc_point_redefine_set_flow(ref cta_flow, i2, data2);
                            i++;
                        }
                    }

                    catch (Exception)
                    {
                        // Any bad cell aborts the whole write before Modbus traffic. A cell that
                        // is not a string or a number that cannot be converted both end here.
                        Modbus_Poll.modbus.modbusStatus = "";
                        Ctrl_Profile.ctrl.ctrlStatus = "Invalid Calib Data";
                        updateStatusLabel();
                        return;
                    }

                    // Both blocks are written even if the first write fails. Success is reported
                    // only when both writes succeed.
                    bool result1 = Modbus_Poll.modbus.WriteUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.OriginalVoltage, 22, cta_vel);
                    result = Modbus_Poll.modbus.WriteUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.OriginalVoltageEx, 42, cta_flow);
                    if ((result1 & result) == true)
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Write Flow Data OK";
                    }
                    else
                        Ctrl_Profile.ctrl.ctrlStatus = "Write Flow Data FAIL";
                    updateStatusLabel();
                }
            }
            else
            {
                // Rebuilds the table for `OriginalDataGroup` rows and then blanks both columns of
                // each row.
                InitInformationTable(OriginalDataGroup);
                for (int i = 0; i < OriginalDataGroup; i++)
                {
                    OriginalDataGrid.Rows[i].Cells[0].Value = "";
                    OriginalDataGrid.Rows[i].Cells[1].Value = "";
                }

            }
        }

        /// <summary>
        /// State 0 sends command 1030 to recalibrate. State 1 unlocks and writes 0 to register
        /// 1326. Any other state unlocks and then writes a maximum flow entered by the user to the
        /// same register.
        /// </summary>
        private void button_cta_init_Click(object sender, EventArgs e)
        {
            if (!Modbus_Poll.modbus.IsOpen())
                return;

            if (button_cta_init.StateIndex == 0)
            {

                if (Ctrl_Profile.ctrl.fts_factory_command(1030, 1))
                {
                    Ctrl_Profile.ctrl.ctrlStatus = "Re Calibration OK";
                    Modbus_Poll.modbus.modbusStatus = " ";
                }
                else
                {
                    Ctrl_Profile.ctrl.ctrlStatus = "Re Calibration FAIL";
                    Modbus_Poll.modbus.modbusStatus = " ";
                }
            }
            else if (button_cta_init.StateIndex == 1)
            {

                // If the unlock fails, nothing is written, but the status label is still refreshed
                // at the end.
                if (Ctrl_Profile.ctrl.gth_factory_unlock())
                {
                    if (Modbus_Poll.modbus.WriteSingleUInt16(Ctrl_Profile.ctrl.unitTargetStationID, 1326, 0))
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Reset Max Flow Velocity DONE";
                        Modbus_Poll.modbus.modbusStatus = " ";
                    }
                    else
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Reset Max Flow Velocity FAIL";
                        Modbus_Poll.modbus.modbusStatus = " ";
                    }
                }
            }
            else
            {
                if (Ctrl_Profile.ctrl.gth_factory_unlock())
                {
                    Ctrl_Profile.ctrl.calInputTitle = "Manual Set Maximum Flow";
                    Ctrl_Profile.ctrl.calInputQuantity[0] = "Please Input Maximum Flow";
                    Ctrl_Profile.ctrl.calInputQuantityUnit[0] = "";
                    Ctrl_Profile.ctrl.calInputQuantity[1] = "";
                    Ctrl_Profile.ctrl.calInputQuantityUnit[1] = "";

                    // The input dialog reads its prompt from the `calInput*` fields set above and
                    // reports through `calCancel` and `calInputValue`.
                    SELDALIX.Calib.FormInput fInput = new SELDALIX.Calib.FormInput();

                    fInput.ShowDialog();
                    if (Ctrl_Profile.ctrl.calCancel == false)
                    {
                        // The entered value is scaled by 10 to one decimal place. For example 12.3
                        // is written as 123.
                        ushort write = (Convert.ToUInt16(Ctrl_Profile.ctrl.calInputValue[0] * 10));

                        if (Modbus_Poll.modbus.WriteSingleUInt16(Ctrl_Profile.ctrl.unitTargetStationID, 1326, write))
                        {
                            Ctrl_Profile.ctrl.ctrlStatus = "Reset Max Flow Velocity DONE";
                            Modbus_Poll.modbus.modbusStatus = " ";
                        }
                        else
                        {
                            Ctrl_Profile.ctrl.ctrlStatus = "Reset Max Flow Velocity FAIL";
                            Modbus_Poll.modbus.modbusStatus = " ";
                        }
                    }
                }
            }

            updateStatusLabel();
        }

        /// <summary>
        /// Sends command 1032 with 1 to enable or 0 to disable. The button then follows the
        /// device's real state, not the click.
        /// </summary>
        private void button_cta_compensation_Click(object sender, EventArgs e)
        {
            if (Modbus_Poll.modbus.IsOpen())
            {
                if (button_cta_compensation.ActiveState == true)
                {

                    if (Ctrl_Profile.ctrl.fts_factory_command(1032, 1))
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Enable Compensation OK";
                    }
                    else
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Enable Compensation FAIL";
                        button_cta_compensation.ActiveState = false;
                    }
                }
                else
                {
                    if (Ctrl_Profile.ctrl.fts_factory_command(1032, 0))
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Disable Compensation OK";

                    }
                    else
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Disable Compensation FAIL";
                        button_cta_compensation.ActiveState = false;
                    }
                }
                updateStatusLabel();
                // Bit 0x4000 of the system status register decides the final button state. If the
                // read fails, the button is shown inactive.
                ushort[] data = new ushort[1];
                if (Modbus_Poll.modbus.ReadUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.System_status, 1, ref data))   //也可先ReadCoil
                {
                    if ((data[0] & 0x4000) > 0)
                        button_cta_compensation.ActiveState = true;
                    else
                        button_cta_compensation.ActiveState = false;
                }
                else
                    button_cta_compensation.ActiveState = false;
            }
        }

        /// <summary>
        /// The values are inverted compared with the button: enable sends 0 on command 43654 and
        /// disable sends 1.
        /// </summary>
        private void button_cta_back_correction_Click(object sender, EventArgs e)
        {
            if (Modbus_Poll.modbus.IsOpen())
            {
                if (button_cta_back_correction.ActiveState == true)
                {

                    if (Ctrl_Profile.ctrl.fts_factory_command(43654, 0))
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Enable Backward Flow Correction Done";
                    }
                    else
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Enable Backward Flow Correction FAIL";
                        button_cta_back_correction.ActiveState = false;
                    }
                }
                else
                {
                    if (Ctrl_Profile.ctrl.fts_factory_command(43654, 1))
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Disable Backward Flow Correction Done";

                    }
                    else
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Disable Backward Flow Correction FAIL";
                        button_cta_back_correction.ActiveState = false;
                    }
                }
                updateStatusLabel();
                ushort[] data = new ushort[1];
                // The status read-back is inverted in the same way: bit 0x0001 set shows the
                // button idle, and a clear bit or a failed read shows it active.
                if (Modbus_Poll.modbus.ReadUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.System_status, 1, ref data))   //也可先ReadCoil
                {
                    if ((data[0] & 0x0001) > 0)
                        button_cta_back_correction.SetStateIdle();
                    else
                        button_cta_back_correction.SetStateActive();
                }
                else
                    button_cta_back_correction.SetStateActive();
            }
        }


        /// <summary>
        /// Writes 0xFFFF to `Regs.adj_enable` to enable or 0 to disable. There is no status
        /// read-back, and any failed write leaves the button idle.
        /// </summary>
        private void button_cta_autozero_Click(object sender, EventArgs e)
        {
            if (Modbus_Poll.modbus.IsOpen())
            {
                if (button_cta_autozero.ActiveState == true)
                {

                    if (Modbus_Poll.modbus.WriteSingleUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.adj_enable, 0xFFFF))
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Enable CTA Auto Zero Done";
                    }
                    else
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Enable  CTA Auto Zero FAIL";
                        button_cta_autozero.SetStateIdle();
                    }
                }
                else
                {
                    if (Modbus_Poll.modbus.WriteSingleUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.adj_enable, 0))
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Disable  CTA Auto Zero Done";

                    }
                    else
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Disable  CTA Auto Zero FAIL";
                        button_cta_autozero.SetStateIdle();
                    }
                }
                updateStatusLabel();
            }
        }

    }
}
