/*
 * Drives the main form's tab pages for a device reached over Modbus. When a tab is selected,
 * InitSelectedTab reads that page's registers through modbus and ctrl, then fills, shows or hides
 * its controls. When a tab is left, the Deselected handler undoes page-specific modes such as the
 * factory DAC output. The Selecting handler can veto a tab change through mainTabControl_busy_flag
 * or plot_lock_tab, and a completed change writes the page index to the settings. Menu handlers
 * pick the plot logger interval, and closing the form stops the display thread and timer, leaves
 * DAC mode, closes the port and saves the port name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using static SELDALIX.Modbus_Poll;
using static SELDALIX.Ctrl_Profile;
using static SELDALIX.DataBase;
using static SELDALIX.Ini;
using System.Runtime.CompilerServices;

namespace SELDALIX
{

    public partial class FormMain : Form
    {


        /// <summary>
        /// Shutdown runs in this order: the display thread is stopped first, the timer next, then
        /// the DAC is returned to 0 while the port is still open, and only then is the port closed.
        /// The port name is saved to the INI file and the plot log is closed last, and only if the
        /// plot was initialised.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (display_timer_enable)
            {
                display_timer_enable = false;
                // The wait lasts until the display thread sees the cleared flag and exits, so it
                // cannot still be polling when the port is closed below.
                display_timer_thread_join();
            }
            // The timer is stopped whether or not the display thread was running, so no tick can
            // reach the closed port.
            timerDisplay.Stop();
            // Writing 0 through gth_factory_dac needs the Modbus link, which is why this comes
            // before modbus.Close.
            if (ctrl.factoryCalibDacEnabled)
                ctrl.gth_factory_dac(0);

            if (ctrl.portOpen)
                modbus.Close();
            //  Save app settings.
            IniFile ini = new IniFile(ctrl.FileNameIni);
            // Only the port name is persisted here, under section COMM, key PORT, in the file
            // named by ctrl.FileNameIni.
            ini.IniWriteValue("COMM", "PORT", ctrl.portName);
            if (_plot_init)
                plot_log_close();
        }

        private void InitOutputOption()
        {
        }
        //
        //  ComboBox item

        private void InitSettingOption()
        {
            //  Baud Rate
            foreach (int r in baudrates)
                this.comboBoxDeviceBaudRate.Items.Add(r.ToString());
            //  Data type
            foreach (string r in dataTypes)
                this.comboBoxDeviceFrameType.Items.Add(r);
        }
        //
        //  Display modbus status.
        public void updateStatusLabel()
        {
            // The Modbus status and the controller status go to two status-bar labels. The
            // controller label gets a trailing ", " only when the Modbus text is non-empty, so no
            // dangling separator shows when there is no Modbus message.
            toolStripStatusLabelMb.Text = modbus.modbusStatus;
            toolStripStatusLabelCtrl.Text = ctrl.ctrlStatus;
            if (modbus.modbusStatus != "")
                toolStripStatusLabelCtrl.Text += ", ";
        }
        #region           LogOption
        /// <summary>
        /// The five interval handlers keep exactly one menu item checked, like a radio group, by
        /// setting every item's state by hand. Each stores the number from its item name (1, 10,
        /// 30, 60 or 600) in _plot_logger_interval.
        /// </summary>
        private void LogIntervalToolStripMenuItem_1_Click(object sender, EventArgs e)
        {
            LogIntervalToolStripMenuItem_1.CheckState = CheckState.Checked;
            LogIntervalToolStripMenuItem_10.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_30.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_60.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_600.CheckState = CheckState.Unchecked;
            _plot_logger_interval = 1;
        }

        private void LogIntervalToolStripMenuItem_10_Click(object sender, EventArgs e)
        {
            LogIntervalToolStripMenuItem_1.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_10.CheckState = CheckState.Checked;
            LogIntervalToolStripMenuItem_30.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_60.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_600.CheckState = CheckState.Unchecked;
            _plot_logger_interval = 10;
        }
        private void LogIntervalToolStripMenuItem_30_Click(object sender, EventArgs e)
        {
            LogIntervalToolStripMenuItem_1.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_10.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_30.CheckState = CheckState.Checked;
            LogIntervalToolStripMenuItem_60.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_600.CheckState = CheckState.Unchecked;
            _plot_logger_interval = 30;
        }
        private void LogIntervalToolStripMenuItem_60_Click(object sender, EventArgs e)
        {
            LogIntervalToolStripMenuItem_1.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_10.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_30.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_60.CheckState = CheckState.Checked;
            LogIntervalToolStripMenuItem_600.CheckState = CheckState.Unchecked;
            _plot_logger_interval = 60;
        }

        private void LogIntervalToolStripMenuItem_600_Click(object sender, EventArgs e)
        {
            LogIntervalToolStripMenuItem_1.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_10.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_30.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_60.CheckState = CheckState.Unchecked;
            LogIntervalToolStripMenuItem_600.CheckState = CheckState.Checked;
            _plot_logger_interval = 600;
        }
        #endregion
        /// <summary>
        /// The cast to Int16 reads the register as a signed two's-complement value before scaling
        /// by 1/100. For example, 0x0FA0 (4000) gives 40.0, and 0xFF9C (65436) becomes -100 and
        /// then -1.0.
        /// </summary>
        private float ushort_to_float_div_100(ushort value)
        {
            return Convert.ToSingle((Int16)value) / 100f;
        }

        /// <summary>
        /// Runs before a tab change and can cancel it. mainTabControl_busy_flag is one-shot: it
        /// blocks a single change and clears itself, so the next attempt goes through.
        /// plot_lock_tab blocks every change for as long as it is set.
        /// </summary>
        private void tabControlMain_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (mainTabControl_busy_flag)
            {
                e.Cancel = true;
                mainTabControl_busy_flag = false;
            }
            if (plot_lock_tab)
                e.Cancel = true;  //  disable tab change.
            
        }
        /// <summary>
        /// After a change has gone through, the new page is initialised and its index is written
        /// with ini_write_modbus under the key "tabPageIndex".
        /// </summary>
        private void tabControlMain_Selected(object sender, TabControlEventArgs e)
        {
            InitSelectedTab(e.TabPageIndex);
            ini_write_modbus("tabPageIndex", e.TabPageIndex);
        }
        /// <summary>
        /// Cleanup for the page being left. Nothing runs while plot_lock_tab is set, which matches
        /// Selecting refusing every change in that state.
        /// </summary>
        private void tabControlMain_Deselected(object sender, TabControlEventArgs e)
        {
            if (plot_lock_tab)
                return;
            if (e.TabPageIndex == mainTabControl_index_Factory)
            {
                // If DAC calibration output is still on when the Factory page is left, the button
                // state and flag are cleared and the device is sent DAC value 0. The status text
                // reports whether that write succeeded. FatCalib_Disable then runs whether or not
                // DAC mode was on.
                if (ctrl.factoryCalibDacEnabled == true)
                {
                    FactoryDacButtonControl(-1);
                    ctrl.factoryCalibDacEnabled = false;
                    if (ctrl.gth_factory_dac(0) == true)
                        ctrl.ctrlStatus = "Exit DAC Mode";
                    else
                        ctrl.ctrlStatus = "Exit DAC Mode Error";
                }
                FatCalib_Disable();
            }
            else if (e.TabPageIndex == mainTabControl_index_Display)
            {
                // Leaving the Display page hides the plot controls, and InitSelectedTab shows them
                // again when the page is re-entered.
                plot_ctrl_Visible(false);
            }
        }
        /// <summary>
        /// Sets up the page with the given index, where each branch matches one
        /// mainTabControl_index_* value. Every path except the Display branch's early return ends
        /// in updateStatusLabel, so the status bar shows whatever status the branch set. Nothing
        /// happens while _delay_init is set.
        /// </summary>
        private void InitSelectedTab(int SelectedIndex)
        {
            if (_delay_init)
                return;

            // The output mask keeps only the low byte, inverted, so option bits stored as 0
            // ("present") become 1 for output_quantity_init. For example, unitOutputMask 0x00F0
            // gives 0x000F.
            if (SelectedIndex == mainTabControl_index_Output)
            {//  Selected Output Setting.
             //  Output mask and output option
                ushort mask = (ushort)(~(ctrl.unitOutputMask & 0xff) & 0xff);
                output_quantity_init(mask);

                // Three layouts follow. With both outputs, the two boxes sit side by side at
                // height 425 and the second box hides its own group, rate, decimal and direction
                // controls behind the shared apply button. With only output 2, that box is full
                // height and shows those controls itself. With neither, output 1's box stays
                // visible but its fields are hidden.
                if (ctrl.unitEnableOutput1)
                {
                    groupBoxOut1.Visible = true;
                    ui_output1_visible(true);

                    if (ctrl.unitEnableOutput2)
                    {
                        groupBoxOut2.Visible = true;
                        groupBoxOut1.Size = new System.Drawing.Size(307, 425);
                        groupBoxOut2.Size = new System.Drawing.Size(307, 425);
                        comboBoxOutGroup2.Visible = false;
                        buttonOutputApply06A.Visible = true;
                        numericUpDownResponseRate2.Visible = false;
                        comboBoxAnalogDecimal2.Visible = false;
                        comboBoxBidirectional2.Visible = false;
                        label33.Visible = false;
                        label34.Visible = false;
                        label19.Visible = false;
                        label31.Visible = false;
                    }
                    else
                    {
                        groupBoxOut2.Visible = false;
                        buttonOutputApply06A.Visible = false;
                        groupBoxOut1.Size = new System.Drawing.Size(307, 475);
                    }
                }
                else if (ctrl.unitEnableOutput2)
                {
                    groupBoxOut1.Visible = false;
                    groupBoxOut2.Visible = true;
                    buttonOutputApply06A.Visible = false;
                    groupBoxOut2.Size = new Size(307, 475);
                    comboBoxOutGroup2.Visible = true;
                    numericUpDownResponseRate2.Visible = true;
                    comboBoxAnalogDecimal2.Visible = true;
                    comboBoxBidirectional2.Visible = true;
                    label33.Visible = true;
                    label34.Visible = true;
                    label19.Visible = true;
                    label31.Visible = true;
                }
                else
                {
                    groupBoxOut1.Visible = true;
                    groupBoxOut1.Size = new Size(307, 475);
                    ui_output1_visible(false);
                    buttonOutputApply06A.Visible = false;
                    groupBoxOut2.Visible = false;
                }
                // The configuration is read after the layout is set, output 2 first and then
                // output 1.
                output_read_config2();
                output_read_config1();
            }
            else if (SelectedIndex == mainTabControl_index_Display)
            {
                // Plot controls are shown even with the port closed, but everything after this
                // needs the device, so the branch returns early. That early return also skips
                // updateStatusLabel at the end of the method.
                plot_ctrl_Visible(true);
                if (!ctrl.portOpen)
                    return;
                // The number of display lines is bits 1-2 of the inverted quantityMask. For
                // example, quantityMask 0xFFFB inverts to 0x0004, and shifting right by 1 gives
                // 0x0002, so there are 2 lines.
                ushort mask = (ushort)(ctrl.quantityMask ^ 0xffff);
                mask >>= 1;
                output_cfg_display_line_number = (short)(mask & 0x3);
                //  Display  CTA checkbox
                checkBoxOut1_CTA.Visible = bFactoryMode;
                // The CTA checkboxes only count in factory mode. Otherwise both channels always
                // plot the configured quantity.
                if (bFactoryMode)
                {
                    bDisplayCTA[0] = checkBoxOut1_CTA.Checked;
                    bDisplayCTA[1] = checkBoxOut2_CTA.Checked;
                }
                else
                { bDisplayCTA[0] = false; bDisplayCTA[1] = false; }
                bool reconfig = false;
                ushort[] data = new ushort[2];
                // Two consecutive registers hold the display line configuration, one per line. The
                // low byte is an index into output_quantity_list and the high byte is the number
                // of decimals.
                if (modbus.ReadUInt16(ctrl.unitTargetStationID, Regs.FTM06A_disp_cfg_line, 2, ref data))
                {
                    mask = data[0];
                    // Graphic  user menu line 1
                    byte quantity = (byte)(mask & 0xff);
                    // For example, 0x0203 gives quantity 3 and 2 decimals, so the format string is
                    // "F2". An index past the end of output_quantity_list is clamped to the last
                    // entry, so a bad register value cannot throw when indexing.
                    byte decimal_point = (byte)(mask >> 8);
                    if (quantity > output_quantity_list.Length - 1)
                        quantity = (byte)(output_quantity_list.Length - 1);
                    strMeasures[0] = output_quantity_list[quantity] + "\n" + output_unit_list[quantity];
                    labelQuantity1.Text = (bDisplayCTA[0]) ? "CTA\nVolt" : strMeasures[0];
                    // reconfig records whether the plotted quantity changed, so the chart is
                    // rebuilt only when needed and not on every visit to the page.
                    if (meas_ch1_index != quantity)
                    {
                        meas_ch1_index = quantity;
                        reconfig = true;
                    }
                    meas_ch1_fmt = "F" + decimal_point;
                    // The second register is decoded only when the device reports more than one
                    // line. Otherwise the line-2 value, label and CTA box are hidden.
                    if (output_cfg_display_line_number > 1)
                    { //  Graphic user menu line 2
                        mask = data[1];
                        quantity = (byte)(mask & 0xff);
                        decimal_point = (byte)(mask >> 8);
                        if (quantity > output_quantity_list.Length - 1)
                            quantity = (byte)(output_quantity_list.Length - 1);
                        strMeasures[1] = output_quantity_list[quantity] + "\n" + output_unit_list[quantity];
                        labelQuantity2.Text = (bDisplayCTA[1]) ? "CTA\nVolt" : strMeasures[1];
                        if (meas_ch2_index != quantity)
                        {
                            meas_ch2_index = quantity;
                            reconfig = true;
                        }
                        meas_ch2_fmt = "F" + decimal_point;
                        //  CTA
                        checkBoxOut2_CTA.Visible = bFactoryMode;
                        labelValue2.Visible = true;
                        labelQuantity2.Visible = true;
                    }
                    else
                    {
                        checkBoxOut2_CTA.Visible = false;
                        labelValue2.Visible = false;
                        labelQuantity2.Visible = false;
                    }

                }
                else
                {
                    // On a read failure only the labels change. The stored channel indices and
                    // formats keep their previous values, and the chart logic below uses them.
                    labelQuantity1.Text = "Unknow";
                    labelQuantity2.Text = "Unknow";
                }
                //  Setting line number
                if (output_cfg_display_line_number_last != (int)output_cfg_display_line_number)
                    reconfig = true;
                // The rebuild picks each channel's name and unit (CTA/Volt or the configured
                // quantity), then calls plot_init with one series for exactly one line and two
                // series for any other count. Series names join the localised "Fat_OUT" text, the
                // channel number, the name and a bracketed unit when the unit is not empty. For
                // example, name Velocity with unit m/s gives "…1 Velocity [m/s]".
                if (reconfig)
                {
                    if (bDisplayCTA[0])
                    {
                        _plot_ch_name[0] = "CTA";
                        _plot_ch_unit[0] = "Volt";
                    }
                    else
                    {
                        _plot_ch_name[0] = output_quantity_list[meas_ch1_index];
                        _plot_ch_unit[0] = output_unit_list[meas_ch1_index];
                    }
                    if (output_cfg_display_line_number > 1)
                    {//eanble line2
                        if (bDisplayCTA[1])
                        { _plot_ch_name[1] = "CTA"; _plot_ch_unit[1] = "Volt"; }
                        else
                        {
                            _plot_ch_name[1] = output_quantity_list[meas_ch2_index];
                            _plot_ch_unit[1] = output_unit_list[meas_ch2_index];
                        }
                    }
                    if (output_cfg_display_line_number == 1)
                    {
                        string[] name = { "" };
                        string[] unit = { "" };
                        Color[] color = { Color.Blue };
                        name[0] = _plot_ch_name[0];
                        unit[0] = _plot_ch_unit[0];
                        plot_init(name, unit, color, 0, 3, 1, 0, 100);
                        plot_chart.Series[0].Name = get_local_string("Fat_OUT") + 1.ToString() + " " +  _plot_ch_name[0] + ((_plot_ch_unit[0] == "") ? "" : " [" + _plot_ch_unit[0] + "]");
                    }
                    else
                    { 
                        string[] name = { "", "" };
                        string[] unit = { "", "" };
                        Color[] color = { Color.Blue, Color.Green };
                        name[0] = _plot_ch_name[0];
                        unit[0] = _plot_ch_unit[0];
                        name[1] = _plot_ch_name[1];
                        unit[1] = _plot_ch_unit[1];
                        plot_init(name, unit, color, 0, 3, 1, 0, 100);
                        plot_chart.Series[0].Name = get_local_string("Fat_OUT") + 1.ToString() + " " + _plot_ch_name[0] + ((_plot_ch_unit[0] == "") ? "" : " [" + _plot_ch_unit[0] + "]");
                        plot_chart.Series[1].Name = get_local_string("Fat_OUT") + 2.ToString() + " " + _plot_ch_name[1] + ((_plot_ch_unit[1] == "") ? "" : " [" + _plot_ch_unit[1] + "]");
                        // Only the two-series layout applies the secondary Y axis setting.
                        plot_axis_y2(_plot_axis_y2);
                    }
                    // The line count is remembered only after a rebuild, and the next visit
                    // compares against it.
                    output_cfg_display_line_number_last = (int)output_cfg_display_line_number;
                }
                // The display timer is set up on every visit with an open port, whether or not the
                // chart was rebuilt or the register read succeeded.
                InitTimerDisplay();
            }
            else if (SelectedIndex == mainTabControl_index_Calib)
            {//  Selected Interface Setting.
                bool enable = false;
                // The grid column headers take their unit from the calibration basis, m/s when
                // velocity-based and m³/h otherwise. The table is then loaded by calling the Read
                // button's handler directly with null arguments.
                if (ctrl.portOpen)
                {
                    string unit = ctrl.output_cfg_velocity_based ? " (m/s)" : " (m³/h)";
                    dataGridViewInter.Columns[0].Name = get_local_string("Int_Input") + unit;
                    dataGridViewInter.Columns[1].Name = get_local_string("Int_Output") + unit;
                    enable = true;

                    buttonInterRead_Click(null, null);
                }
                // Without a connection the chart is cleared and a red "Function Not Support" note
                // is placed in it. Every control on the page is then disabled through the shared
                // enable flag.
                if (enable == false)
                {
                    chartInter.Annotations.Clear(); 
                    chartInter.Series[0].Points.Clear();
                    //  Show text warning message.
                    TextAnnotation myText = new TextAnnotation();
                    myText.Text = "Function Not Support";
                    myText.Alignment = ContentAlignment.MiddleCenter;
                    myText.X = 30;
                    myText.Y = 40;  //  prevent overlay
                    myText.ForeColor = Color.Red;
                    myText.Font = new Font("Calibri", 14, FontStyle.Regular);
                    myText.Width = 50;
                    myText.Height = 50;
                    chartInter.Annotations.Add(myText);
                }
                buttonInterRead.Enabled = enable;
                buttonInterResetChart.Enabled = enable;
                buttonInterApply.Enabled = enable;
                buttonInterEnable.Enabled = enable;
                dataGridViewInter.Enabled = enable;
                chartInter.Enabled = enable;
                ushort status = 0;

                // Bit 0x2000 of the system status word decides whether the enable button shows
                // active. If the read fails, the button shows idle.
                if (modbus.ReadSingleUInt16(ctrl.unitTargetStationID, Regs.System_status, ref status))
                {
                    if ((status & 0x2000) == 0)
                        buttonInterEnable.SetStateIdle();
                    else
                        buttonInterEnable.SetStateActive();
                }
                else
                    buttonInterEnable.SetStateIdle();
            }
            else if (SelectedIndex == mainTabControl_index_Setting)
            {
                // This first visibility setting is replaced further down by the enable_mask test.
                groupBox_pipe.Visible = ctrl.output_cfg_velocity_based;
                label7.Visible     = textBox_scalar.Visible = ctrl.unitEnableAutoZeroCTA;
                // C# evaluates & before ^, so this is (low byte) ^ 0xFF, the same inversion used
                // on the Output page. When the totalizer is enabled, bits 0x7F00 are added to the
                // mask.
                ushort mask = (ushort)(ctrl.unitOutputMask & 0xff ^ 0xff);
                if (ctrl.unitOutputTotalizer != false) mask |= 0x7f00;
                ushort data = 0;
                byte decpt_rate = 1, index_temp = 6, decpt_temp = 1, type = 0;
                // A factory readback packs four 4-bit fields, lowest first: offset-rate type,
                // temperature index, rate decimals, temperature decimals. For example, 0x1263
                // gives type 3, index 6, rate decimals 2 and temperature decimals 1. If the read
                // fails, the defaults of 0, 6, 1 and 1 are used.
                if (ctrl.fts_factory_command_readback(0xC001, 0x0000, ref data))
                {
                    type = (byte)(data & 0x0f);
                    data >>= 4;
                    index_temp = (byte)(data & 0x0f);
                    data >>= 4;
                    decpt_rate = (byte)(data & 0x0f);
                    data >>= 4;
                    decpt_temp = (byte)(data & 0x0f);
                }
                output_cfg_offset_rate_index = type;
                output_cfg_offset_rate_decimal = decpt_rate;
                output_cfg_offset_temperature_index = index_temp;
                output_cfg_offset_temperature_decimal = decpt_temp;
                menu_line_unit_decode(mask, ctrl.quantityMask);
                //  check line mask
                ushort temp = 0;
                if (modbus.ReadSingleUInt16(ctrl.unitTargetStationID, Regs.manufacturing, ref temp))
                    if ((temp & 0x1) == 0)
                        menu_disp_unit_mask_line1 |= 0x1;

                // If the decoded result has no lines, or any line in use has an empty unit mask,
                // decoding is done again with the fixed quantity mask 0x0334 in place of the
                // device value.
                if (output_cfg_display_line_number == 0 ||
                    (output_cfg_display_line_number > 0 && menu_disp_unit_mask_line1 == 0) ||
                    (output_cfg_display_line_number > 1 && menu_disp_unit_mask_line2 == 0) ||
                    (output_cfg_display_line_number > 2 && menu_disp_unit_mask_line3 == 0))
                {
                    //   If line mask is default, use the default quantity mask.
                    menu_line_unit_decode(mask, 0x0334);
                }
                ushort enable_mask = (ushort)((menu_disp_unit_mask_line1 & 0x1c) |
                                               ((output_cfg_display_line_number > 1) ?
                                               (menu_disp_unit_mask_line2 & 0x1c) : 0));
                groupBox_pipe.Visible = enable_mask != 0;
                //
                display_quantity_init1(menu_disp_unit_mask_line1);
                if (output_cfg_display_line_number > 1)
                {
                    comboBoxLine2.Visible = true;
                    comboBoxDecp2.Visible = true;
                    label_Setting_Line2.Visible = true;
                    display_quantity_init2(menu_disp_unit_mask_line2);
                }
                else
                {
                    comboBoxLine2.Visible = false;
                    comboBoxDecp2.Visible = false;
                    label_Setting_Line2.Visible = false;
                }
                if (output_cfg_display_line_number > 2)
                {
                    comboBoxLine3.Visible = true;
                    comboBoxDecp3.Visible = true;
                    label_Setting_Line3.Visible = true;
                    display_quantity_init3(menu_disp_unit_mask_line3);
                }
                else
                {
                    comboBoxLine3.Visible = false;
                    comboBoxDecp3.Visible = false;
                    label_Setting_Line3.Visible = false;
                }
                // The page values are loaded by calling the four Read handlers directly, in this
                // order, after the combo boxes have been filled.
                buttonSettingRead_Click(null, null);
                buttonOffsetRead_Click(null, null);
                buttonPipeRead_Click(null, null);
                buttonDispRead_Click(null, null);
            }
            else if (SelectedIndex == mainTabControl_index_Info)
            {
                // All reads below need the port open. With the port closed, only the status text
                // changes and the labels keep their previous values.
                ctrl.ctrlStatus = "Read FCM01 Information";
                if (ctrl.portOpen)
                {//  Read device info
                    bool read_failed = false;
                    string s = "";
                    string s_enable = get_local_string("Info_Enable");
                    string s_disable = get_local_string("Info_Disable");
                    string s_na = get_local_string("Info_NA");
                    // read_failed turns true as soon as any read in this block fails, and the |=
                    // keeps it true.
                    read_failed = !ctrl.gth_get_string(Regs.modelName, 8, ref s);
                    // The model name, firmware version and serial number are each read through
                    // gth_get_string with length 8. The same s variable is reused for each read,
                    // so each label gets whatever that call leaves in s.
                    labelInfo_ModelName.Text = s;
                    read_failed |= !ctrl.gth_get_string(Regs.firmwareVersion, 8, ref s);
                    labelInfo_FwVer.Text = s;
                    read_failed |= !ctrl.gth_get_string(Regs.serialNo, 8, ref s);
                    labelInfo_SerialNo.Text = s;
                    ushort result = 0;
                    read_failed |= !modbus.ReadSingleUInt16(ctrl.unitTargetStationID, Regs.firmwareChecksum, ref result);
                    // The checksum is shown as four uppercase hex digits, and shows 0000 if the
                    // read fails.
                    labelInfo_FwChkSum.Text = result.ToString("X4");
                    ushort value = 0;
                    if (modbus.ReadSingleUInt16(ctrl.unitTargetStationID, Regs.manufacturing , ref value))
                        labelInfo_FactoryMode.Text = ((value & 0x1) == 0) ? s_enable : s_disable;
                    else
                    {
                        labelInfo_FactoryMode.Text = s_na;
                        read_failed = true;
                    }
                    labelInfo_CalUnit.Text = (ctrl.output_cfg_velocity_based) ? "m/s" : "m³/h";
                    // The hardware-capacity section runs only when gth_factory_unlock succeeds.
                    // Otherwise those labels are left as they were.
                    if (ctrl.gth_factory_unlock() == true)
                    {
                        //  Hardware capacity
                        ushort data = 0, mask;
                        read_failed |= !modbus.ReadSingleUInt16(ctrl.unitTargetStationID, Regs.outputMask , ref data);
                        //Analog Range
                        string_makeup_reset(7);
                        // In outputMask a cleared bit means the option is present. Bits 0-4 are
                        // the flow units, bits 6-7 the temperature units, bit 13 the installation
                        // type, bits 14-15 the analog and relay alarm outputs, and bit 11 the
                        // totalizer.
                        mask = (ushort)(0x001F & data); //  Analog Ouput Range1
                        if ((mask & 0x1) == 0) string_makeup_add("m/s");
                        if ((mask & 0x2) == 0) string_makeup_add("ft/s");
                        if ((mask & 0x4) == 0) string_makeup_add("L/min");
                        if ((mask & 0x8) == 0) string_makeup_add("m³/hour");
                        if ((mask & 0x10) == 0) string_makeup_add("m³/min");
                        mask = (ushort)(0x00C0 & data); //  Analog Ouput Range3
                        if ((mask & 0x40) == 0) string_makeup_add("°C");
                        if ((mask & 0x80) == 0) string_makeup_add("°F");
                        labelInfo_AO.Text = string_makeup_read();

                        //Installation
                        if ((data & 0x2000) == 0)
                            labelInfo_Installation.Text = "(R) Remote Type";
                        else
                            labelInfo_Installation.Text = "(D) Duct Type";
                        //  Alarm
                        string_makeup_reset(2);
                        if ((data & 0x4000) == 0) string_makeup_add("Analog");
                        if ((data & 0x8000) == 0) string_makeup_add("Relay");
                        labelInfo_AI.Text = string_makeup_read();
                        //  Capacity
                        labelInfo_Total.Text = ((data & 0x0800) == 0) ? "Enable" : "Disable";  
                        // Setting value to 0xFFFF first means a stale value from the manufacturing
                        // read cannot be decoded as a date.
                        value = 0xffff;
                        //  Read back calib date
                        if (modbus.ReadSingleUInt16(ctrl.unitTargetStationID, Regs.calibrationDate , ref value)) //  RH_CAL_Date 1304
                        {
                            // The date is valid only when bit 15 is clear. Bits 9-14 are years
                            // after 2000, bits 5-8 the month and bits 0-4 the day. The month field
                            // can hold up to 15 and the day 31, so DateTime.Parse serves as a
                            // validity check. For example, a month of 0 or 13 throws and shows
                            // N/A.
                            if ((value & 0x8000) == 0) //  Calibration Date
                            {
                                int year = (value >> 9) + 2000;
                                int month = (value >> 5) & 0xf;
                                int day = value & 0x1f;
                                string ss = year.ToString() + "-" + month.ToString() + "-" + day.ToString();
                                try
                                {
                                    System.DateTime.Parse(ss);
                                    labelInfo_RHCalDate.Text = ss;
                                }
                                catch
                                {
                                    labelInfo_RHCalDate.Text = s_na;
                                }
                            }
                            else
                                labelInfo_RHCalDate.Text = s_na;
                        }
                        //\\\\\\\\\\\\\\ DAC ADC Calibration /////////////////
                        //  DAC
                        for (int i = 0; i < LogADC_SignBitArray.Length; i++)
                        { LogADC_SignBitArray[i] = 0; }
                        // The DAC buffer is read in one request sized by LogDAC.Length. Labels are
                        // filled only if the read succeeds, so on failure they keep their earlier
                        // text.
                        if (modbus.ReadUInt16(ctrl.unitTargetStationID, Regs.OutVoltage, (ushort)(LogDAC.Length), ref LogDAC))
                        {
                            labelInfo_DAC1_Volt.Text = ushort_array_to_string(LogDAC, 3, 0, 5);
                            labelInfo_DAC1_Curr.Text = ushort_array_to_string(LogDAC, 3, 10, 5);
                        }
                        //  ADC Current
                        if (modbus.ReadUInt16(ctrl.unitTargetStationID, 1526, (ushort)(LogADC_Curr_Value.Length), ref LogADC_Curr_Value))
                        {
                            labelInfo_CalibCurr.Text = ushort_array_to_string(LogADC_Curr_Value, 2);
                        }
                        if (modbus.ReadUInt16(ctrl.unitTargetStationID, 1534, (ushort)(LogADC_Volt_Value.Length), ref LogADC_Volt_Value))
                        {
                            labelInfo_Volt.Text = ushort_array_to_string(LogADC_Volt_Value, 2);
                        }
                    }
                }
            }
            else if (SelectedIndex == mainTabControl_index_Totalizer)
            {   //
                // Reads the totalizer state once for display, then starts timerDisplay.
                if (ctrl.portOpen)
                {
                    CfgUI_Read();
                    timerDisplay.Start();
                    ushort data = 0;
                    modbus.ReadSingleUInt16(ctrl.unitTargetStationID, Regs.Totalizer_control,  ref data);
                    // Bits 0 and 1 of the control word enable totalizers 1 and 2. The master
                    // button shows active if either bit is set.
                    button_total1_enable.ActiveState = (data & 0x0001) != 0;
                    button_total2_enable.ActiveState = (data & 0x0002) != 0;
                    button_totalizer_enable.ActiveState = (data & 0x0003) != 0;
                    float[] fdata = new float[2];
                    if (modbus.ReadFloat(ctrl.unitTargetStationID, Regs.Totalizer_velocity, 2, ref fdata))
                    {
                        totalizer_instant_volume_rate = fdata[1];
                        textBox_total1_velocity_rate.Text =
                                        fdata[0].ToString();
                        // The volume rate shown is the raw register value times
                        // totalizer_instant_unit_factor. The unscaled value is kept in
                        // totalizer_instant_volume_rate.
                        textBox_total1_volume_rate.Text =
                                        (totalizer_instant_volume_rate *
                                        totalizer_instant_unit_factor).ToString();
                    }
                    int[] idata = new int[2];
                    if (modbus.ReadInt32(ctrl.unitTargetStationID, Regs.Totalizer1_counter, 2, ref idata))
                    {
                        textBox_total1_accumulation_flow1.Text = idata[0].ToString();
                        textBox_total1_accumulation_flow2.Text = idata[1].ToString();
                    }

                    // Bits 2-5 and 6-9 of the control word are the unit-factor indices for
                    // totalizers 1 and 2. An index above 7 falls back to 0 for the first and 1 for
                    // the second. For example, 0x0047 gives both indices 1. Each flag is computed
                    // before the assignment, so it records whether the combo selection will
                    // change.
                    data >>= 2;
                    byte temp = (byte)(data & 0x0f);
                    if (temp > 7) temp = 0;
                    mainTabControl_unit1_flag = comboBox_totalizer_factor1.SelectedIndex != temp;
                    comboBox_totalizer_factor1.SelectedIndex = temp;
                    data >>= 4;
                    temp = (byte)(data & 0x0f);
                    if (temp > 7) temp = 1;
                    mainTabControl_unit2_flag = comboBox_totalizer_factor2.SelectedIndex != temp;
                    comboBox_totalizer_factor2.SelectedIndex = temp;
                    //  read scaling_factor
                    float[] sf = new float[2]{0,0};
                    modbus.ReadFloat(ctrl.unitTargetStationID, Regs.Totalizer1_scaler,2,ref sf);
                    textBox_total1_scaling_factor1.Text = sf[0].ToString();
                    textBox_total1_scaling_factor2.Text = sf[1].ToString();
                    //  read accumulation counter flow
                    
                    int[] accumulation = new int[2]{ 0, 0};
                    modbus.ReadInt32(ctrl.unitTargetStationID, Regs.Totalizer1_counter,2,ref accumulation);
                    textBox_total1_accumulation_flow1.Text = accumulation[0].ToString();
                    textBox_total1_accumulation_flow2.Text = accumulation[1].ToString();
                }
            }
            else if (SelectedIndex == mainTabControl_index_Factory)
            {   //   Selected Factory Mode.
                //  Restart Ｄata Ｂatch
                if (ctrl.portOpen)
                {
                    buttonAnalogOutputCalibPoint.Enabled = true;
                    buttonAnalogOutputCalib.Enabled =true;
                    buttonAnalogOutputCalib.Text = get_local_string("Fat_Enable");
                    //  CTA Compensation and Backward Correction
                    button_cta_autozero.Visible = label8.Visible = numericUpDown_warmup_time.Visible = ctrl.unitEnableAutoZeroCTA;
                    label6.Visible = textBox_Tcomp_cta_adj.Visible = ctrl.unitEnableAutoZeroCTA;
                    button_cta_back_correction.Visible = ctrl.unitEnableBackwardCorrection;
                    ushort temp = 0;
                    // If the status read fails, compensation shows idle and backward correction
                    // active. On success, bit 0x0400 turns on raw ADC display and bit 0x4000 marks
                    // compensation active. Backward correction is inverted: it shows active when
                    // bit 0x0001 is clear.
                    if (!modbus.ReadSingleUInt16(ctrl.unitTargetStationID, Regs.System_status, ref temp))
                    {
                        button_cta_compensation.SetStateIdle();
                        //  Enable  backward_correction
                        button_cta_back_correction.SetStateActive();
                    }
                    else
                    {
                        _DisplayRawADC_Enable = (temp & 0x0400) != 0;
                        if ((temp & 0x4000) == 0)
                            button_cta_compensation.SetStateIdle();
                        else
                            button_cta_compensation.SetStateActive();
                        if ((temp & 0x0001) == 0)
                            button_cta_back_correction.SetStateActive();
                        else
                            button_cta_back_correction.SetStateIdle();
                    }
                    // factoryOutputMask starts as a copy of the unit mask each time the Factory
                    // page is entered.
                    ctrl.factoryOutputMask = ctrl.unitOutputMask;
                    //  MNF
                    temp = 0;
                    if (modbus.ReadSingleUInt16(ctrl.unitTargetStationID, Regs.manufacturing, ref temp) == true)
                        if ((temp & 0x0001) == 0)
                            buttonMNF_SW.SetStateActive();
                        else
                            buttonMNF_SW.SetStateIdle();
                    else buttonMNF_SW.SetStateIdle();
                    //
                    //  Analog Output
                    bool visible = false;
                    // A cleared bit 0x4000 in the output mask means analog output exists. Both the
                    // buttons and the ctrl capability flags follow it. A cleared bit 0x8000 means
                    // the relay alarm exists. groupBox1 is shown when either exists.
                    if ((ctrl.unitOutputMask & 0x4000) == 0)
                    {
                        buttonCh1Curr.Visible = ctrl.unitEnableAO_Current1 = true;
                        buttonCh1Volt.Visible = ctrl.unitEnableAO_Voltage1 = true;
                        visible = true;
                    }
                    else { buttonCh1Curr.Visible = ctrl.unitEnableAO_Current1 = false; buttonCh1Volt.Visible = ctrl.unitEnableAO_Voltage1 = false; }
                    //
                    //  Alarm
                    if ((ctrl.unitOutputMask & 0x8000) == 0)
                    {
                        buttonCh2Relay.SetStateIdle();
                        buttonCh2Relay.Visible = true;
                        visible = true;
                    }
                    else buttonCh2Relay.Visible = false;

                    groupBox1.Visible = visible;
                    // The Y-axis label follows the calibration basis and is set before
                    // ReadInfoOriginalData loads the data.
                    OriginalDataLabel_Y = ctrl.output_cfg_velocity_based ? "Flow [m/s]" : "Flow [m³/h]";
                    ReadInfoOriginalData();
                    button_Tcomp_K_read_Click(null, null);
                    InitTimerDisplay();
                }
            }
            updateStatusLabel();
        }
        /// <summary>
        /// Shows or hides the output-1 setting controls as one group. The direction checkbox is
        /// hidden in both cases.
        /// </summary>
        private void ui_output1_visible(bool enable)
        {
            label18.Visible = enable;
            comboBoxOutGroup1.Visible = enable;
            radioButtonVolt1.Visible = enable;
            radioButtonCurr1.Visible = enable;
            checkBoxDirection1.Visible = false;
            labelAnalogRange1.Visible = enable;
            comboBoxAnalogRange1.Visible = enable;
            label28.Visible = enable;
            comboBoxAnalogDecimal1.Visible = enable;
            label15.Visible = enable;
            numericUpDownAnalogUpper1.Visible = enable;
            label14.Visible = enable;
            numericUpDownAnalogLower1.Visible = enable;
            checkBoxAlarmEnable1.Visible = enable;
            labelUpperPoint1.Visible = enable;
            numericUpDownSwitchUpper1.Visible = enable;
            labelLowerPoint1.Visible = enable;
            numericUpDownSwitchLower1.Visible = enable;
            labelUpperLevel1.Visible = enable;
            numericUpDownLevelUpper1.Visible = enable;
            labelLowerLevel1.Visible = enable;
            numericUpDownLevelLower1.Visible = enable;
        }

    }
}
