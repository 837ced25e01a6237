/*
 * Filters keystrokes for numeric TextBox and NumericUpDown controls, looks up localized strings,
 * switches the UI language, moves the menu configuration block between
 * dmp_menu_config_block_backup and menu_config_block, and drives the plot panel's toolbar, zoom
 * controls and chart setup. Number entry is split across two events: the KeyDown half decides
 * whether a key is allowed and stores the verdict in validation_textbox_NonNumberEntered, and the
 * KeyPress half reads that flag to swallow the character or parse the text on Enter. The plot
 * handlers toggle plot_app_* flags, apply them through plot_* helpers and rebuild button labels
 * with get_local_string. plot_init must run before the Y zoom handler acts, because that handler
 * returns early until _plot_init is true.
 */
using System;
using System.Data;
using System.Drawing;
using System.Management;
using System.Resources;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace SELDALIX
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Decides whether the next KeyPress for this key should be swallowed. KeyDown fires before
        /// KeyPress, so validation_textbox_float_KeyPress reads the verdict this method stores.
        /// Digits on the top row or the keypad pass with no check. Example: with text "1.5",
        /// pressing '.' finds a '.' at index 1, so the flag is set and the character is dropped.
        /// </summary>
        public void validation_textbox_float_keydown(object sender, KeyEventArgs e)
        {
            // Reset on every key so a rejection from the previous key does not carry over to this
            // one.
            validation_textbox_NonNumberEntered = false;
            // The two range tests rely on Keys.D0..D9 and Keys.NumPad0..NumPad9 being contiguous
            // enum values. KeyCode carries no modifier bits.
            if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9))
            {
                int select_start = 0;
                string text = "";
                if (sender is TextBox)
                {
                    TextBox tb = (TextBox)sender;
                    select_start = tb.SelectionStart;
                    text = tb.Text;
                }
                else if (sender is NumericUpDown)
                {
                    NumericUpDown tb = (NumericUpDown)sender;
                    // A NumericUpDown has no SelectionStart of its own, so the caret is read from
                    // its second child control, cast to TextBoxBase.
                    select_start = ((TextBoxBase)tb.Controls[1]).SelectionStart;
                    text = tb.Text;
                }

                // Enter on empty text is rejected, so the KeyPress handler never tries to parse a
                // blank field.
                if (e.KeyCode == Keys.Return)
                {
                    if (text == "")
                    {
                        validation_textbox_NonNumberEntered = true;
                    }
                }
                else if (e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Add || e.KeyCode == Keys.Oemplus)
                {
                    // 這裡只允許輸入一個 -, + 符號
                    if (text.IndexOf('-') >= 0 || text.IndexOf('+') >= 0 || select_start != 0)
                    {
                        // A sign is accepted only when the text has no sign yet and the caret is
                        // at position 0. For "12" with the caret at 0 the result is "-12", but
                        // with the caret at 2 the key is rejected.
                        validation_textbox_NonNumberEntered = true;
                    }
                }
                else if (e.KeyCode == Keys.Back)
                {
                    if (text == "")
                    {
                        // Backspace is allowed only while there is text to delete.
                        validation_textbox_NonNumberEntered = true;
                    }
                }
                else if (e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal)
                {
                    // 這裡只允許輸入一個[.]號
                    if (text.IndexOf('.') != -1)
                    {
                        validation_textbox_NonNumberEntered = true;
                    }
                }
                else
                {
                    // Every other key is flagged. Keys that raise no KeyPress, such as arrows or
                    // Delete, are not affected, because only KeyPress reads the flag.
                    validation_textbox_NonNumberEntered = true;
                }
            }
        }

        /// <summary>
        /// Consumes the verdict from validation_textbox_float_keydown, so that handler must be
        /// wired to the same control. On Enter it parses the current text; done reports whether
        /// value was replaced.
        /// </summary>
        public void validation_textbox_float_KeyPress(object sender, KeyPressEventArgs e, ref bool done, ref float value)
        {
            done = false;
            if (validation_textbox_NonNumberEntered == true)
            {
                // 關閉KeyPress-event
                e.Handled = true;
            }
            else
            {
                // The Enter key arrives here as the carriage-return character.
                if (e.KeyChar == '\r')
                {
                    string s = "";
                    if (sender is TextBox)
                    {
                        s = ((TextBox)sender).Text;
                    }
                    else if (sender is NumericUpDown)
                    {
                        // This reads the edit text, which can differ from NumericUpDown.Value
                        // until the control validates it.
                        s = ((NumericUpDown)sender).Text;
                    }
                    // Parsed with the current culture. Text that is not a complete number, such as
                    // a lone '-' or '.', leaves value as it was and done false.
                    float parsed;
                    if (float.TryParse(s, out parsed))
                    {
                        value = parsed;
                        done = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as the float version, except that a decimal point is always rejected, so only
        /// an optional leading sign and digits get through.
        /// </summary>
        public void validation_textbox_int_keydown(object sender, KeyEventArgs e)
        {
            validation_textbox_NonNumberEntered = false;
            if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9))
            {
                int select_start = 0;
                string text = "";
                if (sender is TextBox)
                {
                    TextBox tb = (TextBox)sender;
                    select_start = tb.SelectionStart;
                    text = tb.Text;
                }
                else if (sender is NumericUpDown)
                {
                    NumericUpDown tb = (NumericUpDown)sender;
                    select_start = ((TextBoxBase)tb.Controls[1]).SelectionStart;
                    text = tb.Text;
                }

                if (e.KeyCode == Keys.Return)
                {
                    if (text == "")
                    {
                        validation_textbox_NonNumberEntered = true;
                    }
                }
                else if (e.KeyCode == (Keys.Subtract) || e.KeyCode == (Keys.OemMinus) || e.KeyCode == (Keys.Add) || e.KeyCode == (Keys.Oemplus))
                {
                    // 這裡只允許輸入一個 - , + 符號
                    if (text.IndexOf('-') >= 0 || text.IndexOf('+') >= 0 || select_start != 0)
                    {
                        validation_textbox_NonNumberEntered = true;
                    }
                }
                else if (e.KeyCode == Keys.Back)
                {
                    if (text == "")
                    {
                        validation_textbox_NonNumberEntered = true;
                    }
                }
                else if (e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal)
                {
                    // Unlike the float filter, no decimal point is ever allowed here.
                    validation_textbox_NonNumberEntered = true;
                }
                else
                {
                    validation_textbox_NonNumberEntered = true;
                }
            }
        }

        /// <summary>
        /// Integer counterpart of validation_textbox_float_KeyPress. It relies on
        /// validation_textbox_int_keydown having run for the same key.
        /// </summary>
        public void validation_textbox_int_KeyPress(object sender, KeyPressEventArgs e, ref bool done, ref int value)
        {
            done = false;
            if (validation_textbox_NonNumberEntered == true)
            {
                // 關閉KeyPress-event
                e.Handled = true;
            }
            else
            {
                if (e.KeyChar == '\r')
                {
                    string s = "";
                    if (sender is TextBox)
                    {
                        s = ((TextBox)sender).Text;
                    }
                    else if (sender is NumericUpDown)
                    {
                        s = ((NumericUpDown)sender).Text;
                    }
                    // Non-numbers, a lone sign among them, and text outside the Int32 range leave
                    // value as it was and done false.
                    int parsed;
                    if (int.TryParse(s, out parsed))
                    {
                        value = parsed;
                        done = true;
                    }
                }
            }
        }

        /// <summary>
        /// Searches the built-in two-column table linearly and returns the first row whose column 0
        /// equals name. Length counts every element of the 2-D array, so halving it gives the row
        /// count: 40 rows make Length 80, which gives 40 iterations. An unknown name returns a
        /// visible quoted message instead of null.
        /// </summary>
        private string get_default_string(string name)
        {
            for (int i = 0; i < _string_table.Length / 2; i++)
            {
                if (_string_table[i, 0] == name)
                {
                    return _string_table[i, 1];
                }
            }
            return "\"" + name + "\" is not found!";
        }

        /// <summary>
        /// English is served from the built-in table without touching the resource manager. Other
        /// languages go through _LangRm, and any exception it throws falls back to the built-in
        /// English text.
        /// </summary>
        public string get_local_string(string name)
        {
            if (_Lang == "en")
            {
                return get_default_string(name);
            }

            try
            {
                return _LangRm.GetString(name);
            }
            catch (Exception)
            {
                return get_default_string(name);
            }
        }

        /// <summary>
        /// The check marks change at once. The stored language is written and a restart is offered
        /// only when the choice differs from the saved one.
        /// </summary>
        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            englishToolStripMenuItem.CheckState = CheckState.Checked;
            chineseToolStripMenuItem.CheckState = CheckState.Unchecked;
            simplifiedChineseToolStripMenuItem.CheckState = CheckState.Unchecked;

            // 避免重複選擇相同語系
            if (ini_read_lang() != "en")
            {
                // The new language is saved before the restart prompt, so if the user declines, it
                // still takes effect on the next start.
                ini_write_lang("en");
                RestartQuery();
            }
        }


        private void chineseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            englishToolStripMenuItem.CheckState = CheckState.Unchecked;
            chineseToolStripMenuItem.CheckState = CheckState.Checked;
            simplifiedChineseToolStripMenuItem.CheckState = CheckState.Unchecked;

            // 避免重複選擇相同語系
            if (ini_read_lang() != "zh-TW")
            {
                ini_write_lang("zh-TW");
                RestartQuery();
            }
        }

        private void simplifiedChineseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            englishToolStripMenuItem.CheckState = CheckState.Unchecked;
            chineseToolStripMenuItem.CheckState = CheckState.Unchecked;
            simplifiedChineseToolStripMenuItem.CheckState = CheckState.Checked;

            // 避免重複選擇相同語系
            if (ini_read_lang() != "zh-CN")
            {
                ini_write_lang("zh-CN");
                RestartQuery();
            }
        }

        /// <summary>
        /// Asks in the current language and restarts the application only if the user confirms.
        /// </summary>
        private void RestartQuery()
        {
            if (QueryAction(get_local_string("Confirmation"), get_local_string("Restart")) == true)
            {
                System.Windows.Forms.Application.Restart();
            }
        }

        /// <summary>
        /// Shows the dialog modally. Only a ReturnValue of 1 counts as confirmation; any other
        /// value returns false.
        /// </summary>
        public bool QueryAction(string Title, string Message)
        {
            QueryBox dialog = new QueryBox(Title, Message);
            dialog.ShowDialog();

            if (dialog.ReturnValue == 1)
            {
                return true;
            }

            return false;
        }

        public void AckAction(string Title, string Message)
        {
            // TopMost keeps the message above the main window. This method is also called from a
            // background thread in the Y zoom handler.
            new AckBox(Title, Message) { TopMost = true }.ShowDialog();
        }

        /// <summary>
        /// Unlocks first, then reads into dmp_menu_config_block_backup, then copies it into
        /// menu_config_block. If either step fails, the method returns false before the copy loop,
        /// so menu_config_block is left as it was.
        /// </summary>
        public bool CfgBlockRead()
        {
            if (Ctrl_Profile.ctrl.gth_factory_unlock() == false)
            {
                return false;
            }

            if (Ctrl_Profile.ctrl.seldalix_menu_config_block_read(ref dmp_menu_config_block_backup) == false)
            {
                return false;
            }

            for (int i = 0; i < dmp_menu_config_block_backup.Length; i++)
            {
                // Element i is stored at offset i*2, so element 5 lands at offset 10.
                // CfgBlockWrite reads back with the same stride.
                menu_config_block.Set(i * 2, dmp_menu_config_block_backup[i]);
            }
            return true;
        }

        /// <summary>
        /// The mirror of CfgBlockRead: menu_config_block, with any edits from CfgDataWrite, is
        /// gathered back into the backup array and then written. The extra 0xC003 command is sent
        /// only when CfgBlockWriteTriggerMenuInit is true on entry. Every successful write sets the
        /// flag true again, so clearing it elsewhere suppresses the command for the next write
        /// only.
        /// </summary>
        public bool CfgBlockWrite()
        {
            if (Ctrl_Profile.ctrl.gth_factory_unlock() == false)
            {
                return false;
            }

            for (int i = 0; i < dmp_menu_config_block_backup.Length; i++)
            {
                // Refreshes the backup array from menu_config_block so the write carries the
                // current edits, using the same i*2 stride as the read.
                menu_config_block.Get(i * 2, out dmp_menu_config_block_backup[i]);
            }

            if (Ctrl_Profile.ctrl.seldalix_menu_config_block_write(dmp_menu_config_block_backup) == false)
            {
                return false;
            }

            if (CfgBlockWriteTriggerMenuInit == true)
            {
                Ctrl_Profile.ctrl.fts_factory_command(0xC003, 0);
            }

            CfgBlockWriteTriggerMenuInit = true;
            return true;
        }

        /// <summary>
        /// Reads a value of the given width from menu_config_block and widens it to int. Signed
        /// types are sign-extended and unsigned ones zero-extended, so a stored byte 0xFF reads as
        /// -1 for S8 and 255 for U8. A Type not listed returns 0.
        /// </summary>
        public static int CfgDataRead(int Offset, CfgDataType Type)
        {
            int ret = 0;
            switch (Type)
            {
                case CfgDataType.S8:
                    sbyte s8_value;
                    menu_config_block.Get(Offset, out s8_value);
                    ret = s8_value;
                    break;

                case CfgDataType.S16:
                    short s16_value;
                    menu_config_block.Get(Offset, out s16_value);
                    ret = s16_value;
                    break;

                case CfgDataType.S32:
                    int s32_value;
                    menu_config_block.Get(Offset, out s32_value);
                    ret = s32_value;
                    break;

                case CfgDataType.U8:
                    byte u8_value;
                    menu_config_block.Get(Offset, out u8_value);
                    ret = u8_value;
                    break;

                case CfgDataType.U16:
                    ushort u16_value;
                    menu_config_block.Get(Offset, out u16_value);
                    ret = u16_value;
                    break;

                case CfgDataType.U32:
                    uint u32_value;
                    menu_config_block.Get(Offset, out u32_value);
                    // Values above 2,147,483,647 wrap to negative, as CfgDataWrite's cast back to
                    // uint expects.
                    ret = unchecked((int)u32_value);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Narrows value to the requested width before storing it. Under the default unchecked
        /// context the casts keep only the low bits: S8 with 200 stores -56, and U16 with 70000
        /// stores 4464. A Type not listed writes nothing.
        /// </summary>
        public static void CfgDataWrite(int Offset, CfgDataType Type, int value)
        {
            switch (Type)
            {
                case CfgDataType.S8:
                    menu_config_block.Set(Offset, (sbyte)value);
                    break;

                case CfgDataType.S16:
                    menu_config_block.Set(Offset, (short)value);
                    break;

                case CfgDataType.S32:
                    menu_config_block.Set(Offset, value);
                    break;

                case CfgDataType.U8:
                    menu_config_block.Set(Offset, (byte)value);
                    break;

                case CfgDataType.U16:
                    menu_config_block.Set(Offset, (ushort)value);
                    break;

                case CfgDataType.U32:
                    menu_config_block.Set(Offset, (UInt32)value);
                    break;
            }
        }

        /// <summary>
        /// Builds a button named "Butt" plus its label, wires the click handler and adds it to
        /// Ctrl. This overload also hands the new button back through button.
        /// </summary>
        private void AddButton(ref Button button, Control.ControlCollection Ctrl, int x, int y, int w, int h, string label, EventHandler ClickCallback)
        {
            button = new Button();
            button.Name = "Butt" + label;
            button.Text = label;
            button.Location = new Point(x, y);
            button.Size = new Size(w, h);
            button.Click += new EventHandler(ClickCallback);
            Ctrl.Add(button);
        }

        /// <summary>
        /// Same construction as the ref overload, for callers that do not need the button
        /// afterwards.
        /// </summary>
        private void AddButton(Control.ControlCollection Ctrl, int x, int y, int w, int h, string label, EventHandler ClickCallback)
        {
            Button button = new Button();
            button.Name = "Butt" + label;
            button.Text = label;
            button.Location = new Point(x, y);
            button.Size = new Size(w, h);
            button.Click += new EventHandler(ClickCallback);
            Ctrl.Add(button);
        }

        private void plot_buttonClear_Click(object sender, EventArgs e)
        {
            plot_clear();
        }

        private void plot_buttonLineType_Click(object sender, EventArgs e)
        {
            plot_chart_type_sw();
        }

        /// <summary>
        /// Cycles the selected channel through 0.._plot_channel_num-1. With three channels it goes
        /// 0, 1, 2, 0, and the button shows the number plus one.
        /// </summary>
        private void plot_buttonChName_Click(object sender, EventArgs e)
        {
            plot_app_ch_name_idx += 1;
            if (plot_app_ch_name_idx >= _plot_channel_num)
            {
                plot_app_ch_name_idx = 0;
            }
            plot_buttonChName.Text = get_local_string("Fat_OUT") + (plot_app_ch_name_idx + 1).ToString();
        }

        private void plot_buttonChColor_Click(object sender, EventArgs e)
        {
            // The color is applied to the selected channel only when the dialog is confirmed.
            if (plot_colorDialogLine.ShowDialog() == DialogResult.OK)
            {
                plot_change_channel_color(plot_app_ch_name_idx, plot_colorDialogLine.Color);
            }
        }

        /// <summary>
        /// Toggles the secondary Y axis and sets the Y title to match. The Y title handler flips
        /// plot_app_y_title itself, so each branch first sets the flag to the opposite of the state
        /// it wants and then calls that handler, which also refreshes the button text.
        /// </summary>
        private void plot_buttonAxis2_Click(object sender, EventArgs e)
        {
            plot_app_secondary_axis = !plot_app_secondary_axis;
            if (plot_app_secondary_axis)
            {
                // Setting false and then toggling leaves the Y title on and the button usable.
                plot_app_y_title = false;
                plot_buttonYTitle_Click(null, null);
                plot_buttonYTitle.Enabled = true;
            }
            else if (_plot_channel_num > 1)
            {
                // With several channels and no secondary axis, the title ends up off and its
                // button is disabled.
                plot_app_y_title = true;
                plot_buttonYTitle_Click(null, null);
                plot_buttonYTitle.Enabled = false;
            }
            else
            {
                // A single channel without a secondary axis keeps the Y title on.
                plot_app_y_title = false;
                plot_buttonYTitle_Click(null, null);
                plot_buttonYTitle.Enabled = true;
            }
            plot_axis_y2(plot_app_secondary_axis);

            plot_buttonAxis2.Text = get_local_string("Plot_Axis2") + " (" + (plot_app_secondary_axis ? get_local_string("ON") : get_local_string("OFF")) + ")";
        }

        private void plot_buttonYTitle_Click(object sender, EventArgs e)
        {
            // Called with null arguments by other handlers to force a state. Callers therefore set
            // the flag to the opposite of what they want first.
            plot_app_y_title = !plot_app_y_title;
            plot_axis_y_title(plot_app_y_title);
            plot_buttonYTitle.Text = "Y " + get_local_string("Plot_Title") + " (" + (plot_app_y_title ? get_local_string("ON") : get_local_string("OFF")) + ")";
        }

        private void plot_buttonXTitle_Click(object sender, EventArgs e)
        {
            // Like the Y title handler, this is invoked with null arguments from plot_init to
            // apply a preset state.
            plot_app_x_title = !plot_app_x_title;
            plot_axis_x_title(plot_app_x_title);
            plot_buttonXTitle.Text = "X " + get_local_string("Plot_Title") + " (" + (plot_app_x_title ? get_local_string("ON") : get_local_string("OFF")) + ")";
        }

        private void plot_buttonLegend_Click(object sender, EventArgs e)
        {
            plot_app_legend = !plot_app_legend;
            plot_legend(plot_app_legend);
            plot_buttonLegend.Text = get_local_string("Plot_Legend") + " (" + (plot_app_legend ? get_local_string("ON") : get_local_string("OFF")) + ")";
        }

        private void plot_buttonSnapshot_Click(object sender, EventArgs e)
        {
            plot_export_to_clipboard();
        }

        private void plot_buttonExport_Click(object sender, EventArgs e)
        {
            // The file is picked from a dialog that opens in the roaming application-data folder.
            // Nothing is exported if the dialog is cancelled.
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            saveFileDialog1.Filter = "csv files (*.csv)|*.csv|txt files (*.txt)|*.txt|All files (*.*)|*.*";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.CheckFileExists = false;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                plot_export_to_file(saveFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Turning logging on asks for a file and opens it. On success it remembers the Lock Tab
        /// state and forces it checked. Turning logging off closes the log and restores the
        /// remembered state. Example: with Lock Tab unchecked, starting a log saves Unchecked and
        /// shows Checked, and stopping it shows Unchecked again.
        /// </summary>
        private void plot_buttonLog_Click(object sender, EventArgs e)
        {
            plot_app_log = !plot_app_log;
            if (plot_app_log)
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                saveFileDialog1.Filter = "csv files (*.csv)|*.csv|txt files (*.txt)|*.txt|All files (*.*)|*.*";
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.RestoreDirectory = true;
                saveFileDialog1.CheckFileExists = false;

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Logging stays on only if plot_log_open reports success; a cancelled dialog
                    // also leaves it off.
                    plot_app_log = plot_log_open(saveFileDialog1.FileName);
                    if (plot_app_log)
                    {
                        // The state is saved before it is forced, so stopping the log can put back
                        // whatever the user had.
                        plot_logger_lock_tab_state = LockTabStripMenuItem.CheckState;
                        LockTabStripMenuItem.CheckState = CheckState.Checked;
                    }
                }
                else
                {
                    // A cancelled dialog turns the toggle back off, so the button below reads OFF.
                    plot_app_log = false;
                }
            }
            else
            {
                plot_log_close();
                // Restores the state saved when logging started.
                LockTabStripMenuItem.CheckState = plot_logger_lock_tab_state;
            }

            plot_buttonLog.Text = get_local_string("Plot_Log") + " (" + (plot_app_log ? get_local_string("ON") : get_local_string("OFF")) + ")";
        }

        /// <summary>
        /// plot_lock_axis_x_mask stays true only while the X view is rescaled. The label is picked
        /// by the trackbar position, and plot_init sets the maximum to PLOT_ZOOM_AXISX_SCALE.Length
        /// - 1, so the label array needs at least that many entries.
        /// </summary>
        private void plot_trackBarXZoom_ValueChanged(object sender, EventArgs e)
        {
            plot_lock_axis_x_mask = true;

            plot_scale_view_x_id(plot_trackBarXZoom.Value);

            plot_labelXZoom.Text = PLOT_ZOOM_AXISX_LABEL[plot_trackBarXZoom.Value];

            plot_lock_axis_x_mask = false;
        }

        /// <summary>
        /// Central Y-zoom handler, also re-run with null arguments by both bound boxes. In manual
        /// mode it enables and checks the bounds and adapts their step and decimals to the span. It
        /// then applies the mode, or only records it while the plot is empty.
        /// </summary>
        private void plot_trackBarYZoom_ValueChanged(object sender, EventArgs e)
        {
            // Setting the trackbar during plot_init would otherwise rescale a chart that is not
            // ready yet.
            if (_plot_init == false)
            {
                return;
            }

            // Code that sets the bound boxes directly raises their ValueChanged events, which call
            // back into this handler. The guard stops that recursion.
            if (_plot_direct_set_text)
            {
                return;
            }

            if (plot_trackBarYZoom.Value == PLOT_ZOOM_AXISY_MANUAL)
            {
                plot_numericUpDownYLower.Enabled = true;
                plot_numericUpDownYUpper.Enabled = true;

                if (plot_numericUpDownYUpper.Text == "")
                {
                    AckAction(get_local_string("Plot_Error"), get_local_string("Plot_AxisY_Max_Can_Not_Empty"));
                    // Falls back to auto scale when a bound is blank. Setting Value raises this
                    // handler again, which then takes the non-manual path.
                    plot_trackBarYZoom.Value = PLOT_ZOOM_AXISY_AUTO_SCALE;
                    return;
                }

                if (plot_numericUpDownYLower.Text == "")
                {
                    AckAction(get_local_string("Plot_Error"), get_local_string("Plot_AxisY_Min_Can_Not_Empty"));
                    plot_trackBarYZoom.Value = PLOT_ZOOM_AXISY_AUTO_SCALE;
                    return;
                }

                // An empty or inverted range is refused. For example, an upper bound of 5 against
                // a lower bound of 8 restores the _last pair, which only plot_init sets, and
                // writes it back into both boxes under the guard.
                if (_plot_scale_view_y_max <= _plot_scale_view_y_min)
                {
                    _plot_scale_view_y_max = _plot_scale_view_y_max_last;
                    _plot_scale_view_y_min = _plot_scale_view_y_min_last;
                    _plot_direct_set_text = true;
                    plot_numericUpDownYLower.Value = (decimal)_plot_scale_view_y_min;
                    plot_numericUpDownYUpper.Value = (decimal)_plot_scale_view_y_max;
                    _plot_direct_set_text = false;
                    if (_plot_scale_view_y_range_error == false)
                    {
                        _plot_scale_view_y_range_error = true;
                        // The message is shown on a background thread so this handler returns at
                        // once. _plot_scale_view_y_range_error keeps a second message from opening
                        // while one is still shown.
                        new System.Threading.Thread(delegate ()
                        {
                            AckAction(get_local_string("Plot_Error"), get_local_string("Plot_AxisY_Max_Can_Not_Below_Min"));
                            _plot_scale_view_y_range_error = false;
                        })
                        { IsBackground = true }.Start();
                    }
                    return;
                }
                else
                {
                    Int32 grid_idx = 0;
                    // grid_idx receives the format row for the current span, max minus min, and
                    // picks the step and decimal places from the _plot_grid_format_* tables.
                    plot_get_formatter(_plot_scale_view_y_max - _plot_scale_view_y_min, ref grid_idx);
                    // Step and decimals are rewritten only when the format row changes, and under
                    // the guard, because changing DecimalPlaces can alter the displayed value and
                    // re-enter this handler.
                    if (_plot_scale_grid_idx != grid_idx)
                    {
                        _plot_direct_set_text = true;
                        plot_numericUpDownYUpper.Increment = _plot_grid_format_increment[grid_idx];
                        plot_numericUpDownYUpper.DecimalPlaces = _plot_grid_format_decimals[grid_idx];
                        plot_numericUpDownYLower.Increment = _plot_grid_format_increment[grid_idx];
                        plot_numericUpDownYLower.DecimalPlaces = _plot_grid_format_decimals[grid_idx];
                        _plot_direct_set_text = false;
                    }
                    _plot_scale_grid_idx = grid_idx;
                }
            }
            else
            {
                plot_numericUpDownYLower.Enabled = false;
                plot_numericUpDownYUpper.Enabled = false;
            }

            if (_plot_empty == false)
            {
                // The view is applied only when the plot has data. Otherwise only the mode is
                // recorded for later.
                plot_scale_view_y_id(plot_trackBarYZoom.Value);
            }
            else
            {
                _plot_scale_view_y_type = plot_trackBarYZoom.Value;
            }
            
            // The Y trackbar is fixed to 0..2 by plot_init, so PLOT_ZOOM_AXISY_LABEL needs at
            // least three entries.
            plot_labelYZoom.Text = PLOT_ZOOM_AXISY_LABEL[plot_trackBarYZoom.Value];
        }

        private void plot_numericUpDownYLower_KeyDown(object sender, KeyEventArgs e)
        {
            validation_textbox_float_keydown(sender, e);
        }

        private void plot_numericUpDownYLower_KeyPress(object sender, KeyPressEventArgs e)
        {
            bool done = false;
            float value = 0.0f;
            // The parsed result is not used. The new bound arrives through ValueChanged, and this
            // call only filters and swallows rejected keys.
            validation_textbox_float_KeyPress(sender, e, ref done, ref value);
        }

        private void plot_numericUpDownYLower_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown numericUpDown = (NumericUpDown)sender;

            // Stores the lower bound and re-runs the Y zoom handler, so the new range is checked
            // and applied at once in manual mode.
            _plot_scale_view_y_min = (double)numericUpDown.Value;

            plot_trackBarYZoom_ValueChanged(null, null);
        }

        private void plot_numericUpDownYUpper_KeyDown(object sender, KeyEventArgs e)
        {
            validation_textbox_float_keydown(sender, e);
        }

        private void plot_numericUpDownYUpper_KeyPress(object sender, KeyPressEventArgs e)
        {
            bool done = false;
            float value = 0.0f;
            validation_textbox_float_KeyPress(sender, e, ref done, ref value);
        }

        private void plot_numericUpDownYUpper_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown numericUpDown = (NumericUpDown)sender;

            // Stores the upper bound and re-checks the range the same way as the lower box.
            _plot_scale_view_y_max = (double)numericUpDown.Value;

            plot_trackBarYZoom_ValueChanged(null, null);
        }

        /// <summary>
        /// Returns false without changing anything if there is no chart, the name and unit arrays
        /// differ in length, or ScaleViewX_ID is beyond the X scale table. Otherwise it resets the
        /// data, builds one series per channel, configures the axes, cursors and zoom controls,
        /// sets _plot_init, and calls the toggle handlers to set the default panel state.
        /// </summary>
        private bool plot_init(string[] ChannelName, string[] ChannelUnit, Color[] ChannelColor,
                               Int32 ChartType_ID, Int32 ScaleViewX_ID, Int32 ScaleViewY_ID, double ScaleViewY_Min, double ScaleViewY_Max)
        {
            if (plot_chart == null)
            {
                return false;
            }

            if (
                ChannelName.Length != ChannelUnit.Length ||
                ScaleViewX_ID > PLOT_ZOOM_AXISX_SCALE.Length - 1
                )
            {
                return false;
            }

            _plot_channel_num = ChannelName.Length;
            // The point count is the table entry plus one, so an entry of 100 gives 101 points.
            _plot_scale_view_x_count = PLOT_ZOOM_AXISX_SCALE[ScaleViewX_ID] + 1;
            _plot_scale_view_y_type = ScaleViewY_ID;
            // The default, last and current minimum all start from the same value, so the Y zoom
            // handler's revert falls back to these arguments. The maximum on the next line follows
            // the same rule.
            _plot_scale_view_y_min_default = _plot_scale_view_y_min_last = _plot_scale_view_y_min = ScaleViewY_Min;
            _plot_scale_view_y_max_default = _plot_scale_view_y_max_last = _plot_scale_view_y_max = ScaleViewY_Max;

            plot_chart.Legends[0].Position.Auto = true;
            plot_chart.Legends[0].Docking = Docking.Bottom;
            plot_chart.BackColor = tabPageDisplay.BackColor;
            plot_chart.Legends[0].BackColor = tabPageDisplay.BackColor;
            // Clearing the series and counters means a repeated init starts from an empty plot.
            plot_chart.Series.Clear();
            _plot_data_time.Clear();
            _plot_data_counter = 0;
            _plot_data_view_counter = 0;

            this._plot_chart_type_id = ChartType_ID;
            for (int i = 0; i < _plot_channel_num; i++)
            {
                _plot_ch_name[i] = ChannelName[i];
                _plot_ch_unit[i] = ChannelUnit[i];
                // Each series is named with the localized "Fat_OUT" text, the channel number, the
                // channel name and, only when a unit is given, the unit in brackets.
                plot_chart.Series.Add(get_local_string("Fat_OUT") + (i + 1).ToString() + " " + ChannelName[i] + ((ChannelUnit[i] == "") ? "" : (" [" + ChannelUnit[i] + "]")));
                plot_chart.Series[i].Color = ChannelColor[i];
                plot_chart.Series[i].ChartType = PLOT_CHART_TYPE[ChartType_ID];
                plot_chart.Series[i].BorderWidth = 2;
            }

            plot_chart.ChartAreas[0].AxisX.Minimum = 1;
            plot_chart.ChartAreas[0].AxisX.Maximum = PLOT_DATA_POINTS_MAXIMUM;
            plot_chart.ChartAreas[0].AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
            plot_chart.ChartAreas[0].AxisX.Title = get_local_string("Plot_Time");
            // The primary Y axis takes its title and colors from channel 0.
            plot_chart.ChartAreas[0].AxisY.Title = ChannelName[0];
            plot_chart.ChartAreas[0].AxisY.LabelStyle.ForeColor = ChannelColor[0];
            plot_chart.ChartAreas[0].AxisY.MajorGrid.LineColor = ChannelColor[0];

            if (_plot_channel_num > 1)
            {
                // Only channel 1 is moved to the secondary axis. Any further channels stay on the
                // primary axis.
                plot_chart.Series[1].YAxisType = AxisType.Secondary;
                plot_chart.ChartAreas[0].AxisY2.Enabled = AxisEnabled.True;
                plot_chart.ChartAreas[0].AxisY2.Title = ChannelName[1];
                plot_chart.ChartAreas[0].AxisY2.LabelStyle.ForeColor = ChannelColor[1];
                plot_chart.ChartAreas[0].AxisY2.MajorGrid.LineColor = ChannelColor[1];
            }

            plot_chart.ChartAreas[0].AxisY.IntervalAutoMode = IntervalAutoMode.FixedCount;
            // User cursors with a 0.01 interval and zoomable scale views are enabled on both axes.
            plot_chart.ChartAreas[0].CursorX.IsUserEnabled = true;
            plot_chart.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
            plot_chart.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            plot_chart.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = true;
            plot_chart.ChartAreas[0].CursorX.Interval = 0.01;

            plot_chart.ChartAreas[0].CursorY.IsUserEnabled = true;
            plot_chart.ChartAreas[0].CursorY.IsUserSelectionEnabled = true;
            plot_chart.ChartAreas[0].AxisY.ScaleView.Zoomable = true;
            plot_chart.ChartAreas[0].AxisY.ScrollBar.IsPositionedInside = true;
            plot_chart.ChartAreas[0].CursorY.Interval = 0.01;
            plot_chart.ChartAreas[0].RecalculateAxesScale();

            plot_trackBarXZoom.Maximum = PLOT_ZOOM_AXISX_SCALE.Length - 1;
            plot_trackBarXZoom.Minimum = 0;
            plot_trackBarXZoom.Value = ScaleViewX_ID;

            if (ScaleViewY_ID == PLOT_ZOOM_AXISY_MANUAL)
            {
                // The bound boxes are editable only in manual Y mode, matching the trackbar
                // handler.
                plot_numericUpDownYLower.Enabled = true;
                plot_numericUpDownYUpper.Enabled = true;
            }
            else
            {
                plot_numericUpDownYLower.Enabled = false;
                plot_numericUpDownYUpper.Enabled = false;
            }

            plot_trackBarYZoom.Maximum = 2;
            plot_trackBarYZoom.Minimum = 0;
            // TrackBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so
            // ScaleViewY_ID must be 0, 1 or 2.
            plot_trackBarYZoom.Value = ScaleViewY_ID;
            plot_labelYZoom.Text = PLOT_ZOOM_AXISY_LABEL[ScaleViewY_ID];

            // NumericUpDownMax/Min can't too big or small
            plot_numericUpDownYUpper.Maximum = 1000000000000 / 100;
            // The bounds are ±10,000,000,000, which is 10^12 / 100.
            plot_numericUpDownYUpper.Minimum = -1000000000000 / 100;
            // Value is set after the bounds so the default fits the new range. This also raises
            // ValueChanged, which copies the value into _plot_scale_view_y_max.
            plot_numericUpDownYUpper.Value = (decimal)ScaleViewY_Max;

            plot_numericUpDownYLower.Maximum = 1000000000000 / 100;
            plot_numericUpDownYLower.Minimum = -1000000000000 / 100;
            plot_numericUpDownYLower.Value = (decimal)ScaleViewY_Min;

            // Set only after the controls above are in place, so the Y zoom handler ignores those
            // setup changes on a first call.
            _plot_init = true;

            plot_axis_y2(true);
            plot_clear();

            // Reset channel name button
            plot_app_ch_name_idx = 0;
            // The channel selector always restarts at the first channel.
            plot_buttonChName.Text = get_local_string("Fat_OUT") + "1";

            // Default Enable Axis 2
            if (_plot_channel_num < 2)
            {
                // With one channel, the secondary flag is preset true so the toggle below turns it
                // off. The button is disabled because there is no second series to place.
                plot_app_secondary_axis = true;
                plot_buttonAxis2.Enabled = false;
            }
            else
            {
                // With several channels, the preset false becomes true after the toggle, so the
                // secondary axis starts on.
                plot_app_secondary_axis = false;
                plot_buttonAxis2.Enabled = true;
            }
            plot_app_y_title = false;
            plot_app_x_title = false;
            // The presets are false so the toggle calls below turn the X title and legend on. The
            // Y title is set inside the Axis2 handler.
            plot_app_legend = false;
            plot_buttonAxis2_Click(null, null);
            plot_buttonXTitle_Click(null, null);
            plot_buttonLegend_Click(null, null);
            // Always true at this point, because failures return earlier.
            return _plot_init;
        }
    }
}
