/*
 * Handles the main form's interpolation-table controls, the button that logs unit information and
 * test readings to a workbook, and small helpers for formatting values and for storing settings in
 * an INI file. Interpolation points live in the shared InterPointsInput and InterPointsOutput
 * arrays, with InterPointsCount giving how many leading pairs are valid; the device read, the
 * reset and the grid all share these buffers, and the write sends them to the device over Modbus.
 * The log row is built as an array of SQL literal strings, one per column in DataType order, and
 * inserted into a sheet through OLE DB. The excel_create_new flag is set only while a newly chosen
 * file is first written; it silences the first failure and allows one delete-and-retry. Menu
 * config data passes through menu_config_block_buffer, which a read must fill before a write can
 * use it.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO.Ports;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using static SELDALIX.Modbus_Poll;
using static SELDALIX.Ctrl_Profile;

namespace SELDALIX
{
    /// <summary>
    /// 主要UI版面
    /// </summary>
	public partial class FormMain : Form
    {
        /// <summary>
        /// Interpolation GridView 驗證資料後是否要排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewInter_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            // TableSort runs with _dgv_sorting set, so any validation raised while it runs returns
            // here at once and the sort is not re-entered.
            if (_dgv_sorting) return;
            string input = ObjectToString(dataGridViewInter.Rows[e.RowIndex].Cells[0].Value);
            string output = ObjectToString(dataGridViewInter.Rows[e.RowIndex].Cells[1].Value);
            // A row whose two cells are both blank, such as a new row left untouched, counts as
            // valid: its error text is cleared and no sort happens.
            if (input == "" && output == "")
            {
                dataGridViewInter.Rows[e.RowIndex].ErrorText = null;
                return;
            }
            // Because the both-blank case has already returned, at most one cell is missing here;
            // for example, a blank output alone gives the text "Output can not empty".
            string msg = "";
            int cnt = 0;
            if (input == "")
            {
                msg = "Input ";
                cnt++;
            }
            if (output == "")
            {
                msg += "Output ";
                cnt++;
            }
            if (cnt > 0)
            {
                msg += "can not empty";
                // e.Cancel is not set, so the message only marks the row and focus can still leave
                // it.
                dataGridViewInter.Rows[e.RowIndex].ErrorText = msg;
                return;
            }
            else
            {
                dataGridViewInter.Rows[e.RowIndex].ErrorText = null;
            }

            // The table is sorted only once both cells of the row hold text.
            _dgv_sorting = true;
            TableSort();
            _dgv_sorting = false;
        }

        /// <summary>
        /// Interpolation Read
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void buttonInterRead_Click(object sender, EventArgs e)
        {
            // When the port is closed the click does nothing and shows no message.
            if (ctrl.portOpen)
            {
                // The status text is set before the reads, so updateStatusLabel shows it in both
                // the success and failure branches.
                ctrl.ctrlStatus = "Read Interpolation Table";
                //Read Interpolation Block
                if (modbus.ReadFloat(ctrl.unitTargetStationID, Regs.LINEAR_input, InterpolPointMax, ref InterPointsInput) &&
                    modbus.ReadFloat(ctrl.unitTargetStationID, Regs.LINEAR_output, InterpolPointMax, ref InterPointsOutput))
                {
                    // The && means the output block is read only after the input block read
                    // succeeds; on failure InterPointsCount and the grid stay as they were.
                    int i, c;
                    // A point counts only when both its input and output are numbers. NaN in
                    // either array marks an empty slot. The count is the number of such pairs, not
                    // the index of the first gap; the pairs move to the front, in their order, and
                    // the slots they leave are emptied. If both reads succeed, c falls in 0 to 10.
                    for (c = i = 0; i < InterpolPointMax; i++)
                    {
                        if (!float.IsNaN(InterPointsInput[i]) && !float.IsNaN(InterPointsOutput[i]))
                        {
                            // Worked case: inputs [1, NaN, 3] and outputs [10, 20, 30]. i=0 keeps
                            // pair 0 and sets c to 1; i=1 is skipped; i=2 copies (3, 30) into slot
                            // 1 and empties slot 2. The result is [1, 3, NaN] with a count of 2.
                            InterPointsInput[c] = InterPointsInput[i];
                            InterPointsOutput[c] = InterPointsOutput[i];
                            // When c equals i the pair is already in place, and clearing it here
                            // would erase the value that was just kept.
                            if (c != i)
                                InterPointsInput[i] = InterPointsOutput[i] = float.NaN;
                            // A slot skipped because only one side is NaN is not cleared, so its
                            // lone value can remain in the arrays past c unless a later pair
                            // overwrites it.
                            c++;
                        }
                    }
                    // The count is set before BufferToTable runs, so the table is rebuilt from the
                    // compacted arrays.
                    InterPointsCount = c;
                    BufferToTable();
                    updateStatusLabel();
                }
                else
                {
                    updateStatusLabel();
                    AckAction("ERROR", "Read Interpolation Point Failed");
                }
            }
        }

        /// <summary>
        /// Interpolation Write
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonInterApply_Click(object sender, EventArgs e)
        {
            if (ctrl.portOpen)
            {
                ctrl.ctrlStatus = "Write Interpolation Table";

                // Inputs go to indices 0-9 and outputs to indices 10-19, so one 20-value write
                // starting at LINEAR_input sends both halves.
                float[] dataTxtIn = new float[20];
                int i;

                // Only the first InterPointsCount pairs come from the buffers. The grid is not
                // read here, so the buffers must already hold the wanted points.
                for (i = 0; i < InterPointsCount; i++)
                {
                    dataTxtIn[i] = InterPointsInput[i];
                    dataTxtIn[i + 10] = InterPointsOutput[i];
                }
                // i continues from InterPointsCount. With a count of 3, indices 3-9 and 13-19 get
                // the value ObjectToFloat returns for null.
                for (;i < InterpolPointMax; i++)
                {
                    dataTxtIn[i] = dataTxtIn[i + 10] = ObjectToFloat(null);
                }
                //Write Interpolation Block
                if (!modbus.WriteFloat(ctrl.unitTargetStationID, Regs.LINEAR_input, 20, dataTxtIn))
                {
                    AckAction("ERROR", "Write Interpolation Point Failed");
                }
                updateStatusLabel();
            }
        }

        /// <summary>
        /// Interpolation Reset Chart
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonInterResetChart_Click(object sender, EventArgs e)
        {
            // The reset clears only the local buffers and the grid and sends nothing to the
            // device; a later Apply would write every slot as empty.
            for (int i = 0; i < InterpolPointMax; i++)
            {
                InterPointsInput[i]  = float.NaN;
                InterPointsOutput[i] = float.NaN;
            }

            InterPointsCount = 0;
            BufferToTable();
        }

        /// <summary>
        /// Interpolation Enable/Disable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonInterEnable_Click(object sender, EventArgs e)
        {
            // This handler checks modbus.IsOpen(), while the read and apply handlers check
            // ctrl.portOpen.
            if (modbus.IsOpen())
            {
                // The button's state when the handler runs picks the argument: 1 when active, 0
                // when not.
                if (buttonInterEnable.ActiveState)
                {
                    if (ctrl.fts_factory_command(0x409, 1))
                        ctrl.ctrlStatus = "Enable Interpolation DONE";
                    else
                    {
                        ctrl.ctrlStatus = "Enable Interpolation FAIL";
                        // Both failure branches turn the button off, but the status read below
                        // then sets its final state.
                        buttonInterEnable.ActiveState = false;
                    }
                }
                else
                {
                    if (ctrl.fts_factory_command(0x409, 0))
                        ctrl.ctrlStatus = "Disable Interpolation DONE";
                    else
                    {
                        ctrl.ctrlStatus = "Disable Interpolation FAIL";
                        buttonInterEnable.ActiveState = false;
                    }
                }
                updateStatusLabel();
                // The button ends up showing bit 0x2000 of the System_status register, not the
                // request. If enabling succeeds but that bit reads clear, the button turns off; if
                // the read fails, it is off.
                ushort value = 0;
                if (modbus.ReadSingleUInt16(ctrl.unitTargetStationID, Regs.System_status, ref value))
                {
                    buttonInterEnable.ActiveState = (value & 0x2000) != 0;
                    return;
                }
                buttonInterEnable.ActiveState = false;
            }
        }
        //------------開始製作資料表字串-----------
        private string testpointToLabel(int idx, double tp, double errLo, double errHi, string unit)
        {
            // Builds one column definition for the sheet. For example, idx 3, tp 4.5 and unit "mA"
            // give "[3, 4.5mA] VarChar"; tp uses the current culture's number format.
            return "[" + idx.ToString() + ", " + tp.ToString() + unit + "] VarChar";
        }
        private string testpointToLabel(int idx, double tp, double errLo, double errHi, string unit, string prefix)
        {
            // Same as the overload above with the prefix and a space placed before the value;
            // prefix "AI" gives "[3, AI 4.5mA] VarChar".
            return "[" + idx.ToString() + ", " + prefix + " " + tp.ToString() + unit + "] VarChar";
        }
        /// <summary>
        /// string to Sql String
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private string stringToSqlString(string s)
        {
            // Turns text into a quoted SQL literal by doubling each single quote, so it's becomes
            // 'it''s'. A null string becomes the empty literal ''.
            return "'" + (s ?? "").Replace("'", "''") + "'";
        }


        //------------結束製作資料表字串-----------
        /// <summary>
        /// 目前excel檔設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonInfo_Open_Click(object sender, EventArgs e)
        {
            // CheckFileExists is false, so the dialog accepts a new file name as well as an
            // existing one.
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.InitialDirectory = System.IO.Directory.GetCurrentDirectory();
            saveFileDialog.Filter = "xls files (*.xls)|*.xls|All files (*.*)|*.*";

            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckFileExists = false;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The chosen path is stored in the INI before the write, so it is kept even if the
                // write fails. excel_create_new stays true only for this one write, which lets
                // excel_open_insert retry after deleting the file.
                excel_create_new = true;
                ExcelFilePath = saveFileDialog.FileName;
                ini_store_excel_filename();

                buttonInfo_Write_Click(sender, e);

                excel_create_new = false;
            }
        }
        /// <summary>
        /// 將資料寫入excel檔
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonInfo_Write_Click(object sender, EventArgs e)
        {
            //禁用這個按鈕
            buttonInfo_Write.Enabled = false;

            //如果_ExcelFilePath是空的，則給一個預設值
            if (ExcelFilePath == "")
            {
                // An empty path falls back to ExcelName in the current directory.
                ExcelFilePath = System.IO.Directory.GetCurrentDirectory() + "\\" + ExcelName;
            }

            //-----取得資料-----
            string[] data = new string[DataType.Length];
            //序號 v
            data[0] = stringToSqlString(labelInfo_SerialNo.Text);
            //型號 v
            data[1] = stringToSqlString(labelInfo_ModelName.Text);
            //Firmware版號 v
            data[2] = stringToSqlString(labelInfo_FwVer.Text);
            //Firmware系統碼 v
            data[3] = stringToSqlString(labelInfo_FwChkSum.Text);
            //AO類比輸出測試人員 v
            data[5] = stringToSqlString(labelInfo_AO.Text);
            //AI類比輸入測試人員 v
            data[6] = stringToSqlString(labelInfo_AI.Text);
            //DPM校內日期
            data[7] = stringToSqlString(labelInfo_RHCalDate.Text);

            // Entries 0-89 are filled by position, so DataType needs at least that many columns,
            // in the same order. With unitDAC set, entries 8-27 come from LogDAC: 8-12 are
            // elements 0-4 divided by 1000, 13-17 are elements 10-14 divided by 1000, 18-22 are
            // raw elements 5-9, and 23-27 are raw elements 15-19. A value of 65535 becomes 'N/A',
            // and 1234 becomes '1.234'.
            if (ctrl.unitDAC) //以下DAC為DC offset
            {
                int count = 8;
                for (int i = 0; i < 5; i++)
                    data[count++] = (LogDAC[i] == 65535) ? "'N/A'" : ushort_div_1000(LogDAC[i]);
                for (int i = 10; i < 15; i++)
                    data[count++] = (LogDAC[i] == 65535) ? "'N/A'" : ushort_div_1000(LogDAC[i]);
                for (int i = 5; i < 10; i++)
                    data[count++] = (LogDAC[i] == 65535) ? "'N/A'" : ushort_to_string_sql(LogDAC[i]);
                for (int i = 15; i < 20; i++)
                    data[count++] = (LogDAC[i] == 65535) ? "'N/A'" : ushort_to_string_sql(LogDAC[i]);
            }
            else
            {
                // Without unitDAC, all twenty DAC columns hold the literal 'N/A'.
                for (int i = 8; i < 28; i++)
                    data[i] = "'N/A'";
            }

            // Both entries get an empty SQL literal, so the INSERT still supplies a value for
            // those columns.
            data[4] = data[28] = "''";//保留欄位
            // Only the first element of LogTM is written, with one decimal: 253 becomes 25.3. A
            // value of 65535 becomes the localized Info_NA text.
            data[29] = stringToSqlString(ushort_array_to_string(LogTM, 1, 0, 1));

            //ADC Temp  include Vref, Aref
            data[30] = stringToSqlString(ushort_array_to_string(LogADC_Curr_Value, 3, 0, 1));
            // Entries 30-31 are LogADC_Curr_Value elements 0 and 1 scaled by 1000 (4000 gives
            // 4.000). Entries 32-33 are the raw LogADC_Curr_ADC2 values.
            data[31] = stringToSqlString(ushort_array_to_string(LogADC_Curr_Value, 3, 1, 1));
            data[32] = stringToSqlString(LogADC_Curr_ADC2[0].ToString());
            data[33] = stringToSqlString(LogADC_Curr_ADC2[1].ToString());
            // Each pass writes four columns: two scaled values, then two raw samples. j and k move
            // together over elements 0-5. Pass 0 fills 34-37 from elements 0-1, pass 1 fills 38-41
            // from elements 2-3, and pass 2 fills 42-45.
            int start = 34;
            int j = 0;
            int k = 0;
            //ADC mV 01~35
            for (int i = 0; i < 3; i++)
            {
                data[start++] = stringToSqlString(ushort_array_to_string(LogADC_Volt_Value, 3, j++, 1));
                data[start++] = stringToSqlString(ushort_array_to_string(LogADC_Volt_Value, 3, j++, 1));
                //ADC sample
                data[start++] = stringToSqlString(LogADC_Volt_ADC2[k++].ToString());
                data[start++] = stringToSqlString(LogADC_Volt_ADC2[k++].ToString());
            }

            //MOD 200 0R
            start = 46;
            // The three resistance blocks use the same four-column pattern with zero decimals, so
            // values are whole numbers. This block takes elements 0-5 of LogADC_Ohm_Value and
            // LogADC_Ohm_ADC2 into columns 46-57.
            j = 0;
            k = 0;
            for (int i = 0; i < 3; i++)
            {
                data[start++] = stringToSqlString(ushort_array_to_string(LogADC_Ohm_Value, 0, j++, 1));
                data[start++] = stringToSqlString(ushort_array_to_string(LogADC_Ohm_Value, 0, j++, 1));
                data[start++] = stringToSqlString(LogADC_Ohm_ADC2[k++].ToString());
                data[start++] = stringToSqlString(LogADC_Ohm_ADC2[k++].ToString());
            }

            //MOD 200 Full
            start = 58;
            // Elements 6-11 go into columns 58-69.
            j = 6;
            k = 6;
            for (int i = 0; i < 3; i++)
            {
                data[start++] = stringToSqlString(ushort_array_to_string(LogADC_Ohm_Value, 0, j++, 1));
                data[start++] = stringToSqlString(ushort_array_to_string(LogADC_Ohm_Value, 0, j++, 1));
                data[start++] = stringToSqlString(LogADC_Ohm_ADC2[k++].ToString());
                data[start++] = stringToSqlString(LogADC_Ohm_ADC2[k++].ToString());
            }

            //MOD 200 350R
            start = 70;
            // Elements 12-17 go into columns 70-81. Since 46, 58 and 70 each add 12, the blocks
            // meet without gaps or overlap.
            j = 12;
            k = 12;
            for (int i = 0; i < 3; i++)
            {
                data[start++] = stringToSqlString(ushort_array_to_string(LogADC_Ohm_Value, 0, j++, 1));
                data[start++] = stringToSqlString(ushort_array_to_string(LogADC_Ohm_Value, 0, j++, 1));
                data[start++] = stringToSqlString(LogADC_Ohm_ADC2[k++].ToString());
                data[start++] = stringToSqlString(LogADC_Ohm_ADC2[k++].ToString());
            }
            // Vref
            data[82] = stringToSqlString(output_conversion_com_to_mV(LogADC_Vref_Value[0]).ToString("F5"));
            // Entries 82-83 are the two Vref readings converted to millivolts with five decimals.
            // Entries 84-85 are the raw Vref ADC counts.
            data[83] = stringToSqlString(output_conversion_com_to_mV(LogADC_Vref_Value[1]).ToString("F5"));
            data[84] = stringToSqlString(ushort_array_to_string(LogADC_Vref_ADC, 0, 0, 1));
            data[85] = stringToSqlString(ushort_array_to_string(LogADC_Vref_ADC, 0, 1, 1));
            // Rref
            data[86] = stringToSqlString(output_conversion_com_to_OHM(LogADC_Rref_Value[0]).ToString("F2"));
            // Entries 86-87 are the two Rref readings converted to ohms with two decimals. Entries
            // 88-89 are the raw Rref ADC counts.
            data[87] = stringToSqlString(output_conversion_com_to_OHM(LogADC_Rref_Value[1]).ToString("F2"));
            data[88] = stringToSqlString(ushort_array_to_string(LogADC_Rref_ADC, 0, 0, 1));
            data[89] = stringToSqlString(ushort_array_to_string(LogADC_Rref_ADC, 0, 1, 1));

            // The label shows "Log" and the path after a successful insert, and is blank after a
            // failure.
            labelInfo_LogFileName.Text = excel_open_insert(ExcelFilePath, DataType, data) ? "Log " + ExcelFilePath : "";

            //致能這個按鈕
            buttonInfo_Write.Enabled = true;
        }
        /// <summary>
        /// 將資料寫入DPM menu config block
        /// </summary>
        public bool seldalix_menu_config_block_write()
        {
            // A write needs a buffer filled by an earlier seldalix_menu_config_block_read.
            if (menu_config_block_buffer == null)
                return false;

            // The buffer is read back one word at a time at byte offset 2*i, the same layout the
            // read method uses.
            ushort[] datain = new ushort[menu_config_block_word_size];
            for (int i = 0; i < menu_config_block_word_size; i++)
                menu_config_block_buffer.Get(i * sizeof(ushort), out datain[i]);

            // The register count passed to the write is 80. The factory command is sent only after
            // the block write succeeds.
            if (!modbus.WriteUInt16(ctrl.unitTargetStationID, Regs.Config_Block, 80, datain))
                return false;

            // The return value comes from factory command 0xC003, which is sent after the block
            // write succeeds.
            return ctrl.fts_factory_command(0xC003, 0);
        }
        /// <summary>
        /// 讀取DPM menu config block
        /// </summary>
        /// <returns></returns>
        public bool seldalix_menu_config_block_read()
        {
            // The buffer is replaced only after a successful read. On failure, any earlier buffer,
            // or null, stays as it was.
            ushort[] dataout = new ushort[menu_config_block_word_size];
            if (modbus.ReadUInt16(ctrl.unitTargetStationID, Regs.Config_Block, menu_config_block_word_size, ref dataout))
            {
                menu_config_block_buffer = new BufferBlock(menu_config_block_byte_size);
                // Word i is stored at byte offset 2*i, so word 3 lands at byte 6.
                for (int i = 0; i < menu_config_block_word_size; i++)
                    menu_config_block_buffer.Set(i * sizeof(ushort), dataout[i]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// ushort/100轉字串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string ushort_div_100(ushort value)
        {
            // Example: 1234 gives '12.34'. No 65535 check is done here.
            return "'" + (value / 100f).ToString("F2") + "'";
        }
        /// <summary>
        /// ushort/1000轉字串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string ushort_div_1000(ushort value)
        {
            // Example: 1234 gives '1.234'. Callers check for 65535 themselves.
            return "'" + (value / 1000f).ToString("F3") + "'";
        }
        /// <summary>
        /// ushort轉字串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string ushort_to_string_sql(ushort value)
        {
            // Example: 42 gives '42'.
            return "'" + value.ToString() + "'";
        }
        /// <summary>
        /// short/100轉字串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string short_div_100(short value)
        {
            // Signed input: -150 gives '-1.50'.
            return "'" + (value / 100f).ToString("F2") + "'";
        }
        /// <summary>
        /// short類型的字串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string short_to_string(short value)
        {
            // Example: -7 gives '-7'.
            return "'" + value.ToString() + "'";
        }
        /// <summary>
        /// short類型轉字串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string calc_ushort_to_real(ushort value, int offset_sign)
        {
            // offset_sign picks one bit in LogADC_SignBitArray: word offset_sign/16, bit
            // offset_sign%16. Offset 21 selects word 1, bit 5; if that bit is set, 300 becomes
            // "-300".
            int i = offset_sign / 16;
            int j = offset_sign % 16;
            double r = (double)value;
            if ((this.LogADC_SignBitArray[i] & (1 << j)) != 0)
                r *= -1;
            return r.ToString();
        }
        /// <summary>
        /// 批指定範圍轉文字
        /// </summary>
        /// <param name="values">array object</param>
        /// <param name="dp">decimal digits</param>
        /// <returns></returns>
        private string ushort_array_to_string(ushort[] values, ushort dp)
        {
            // Formats the whole array, with no labels.
            return ushort_array_to_string(values, dp, 0, values.Length, null);
        }
        /// <summary>
        /// 批指定範圍轉文字
        /// </summary>
        /// <param name="values">array object</param>
        /// <param name="dp">decimal digits</param>
        /// <returns></returns>
        private string ushort_array_to_string(ushort[] values, ushort dp, string[] labels)
        {
            // Formats the whole array, with labels.
            return ushort_array_to_string(values, dp, 0, values.Length, labels);
        }
        /// <summary>
        /// 批指定範圍轉文字
        /// </summary>
        /// <param name="values">array object</param>
        /// <param name="dp">decimal digits</param>
        /// <returns></returns>
        private string ushort_array_to_string(ushort[] values, ushort dp, string[] labels, int length)
        {
            // Formats the first length elements, with labels.
            return ushort_array_to_string(values, dp, 0, length, labels);
        }
        /// <summary>
        /// 批指定範圍轉文字
        /// </summary>
        /// <param name="values">array object</param>
        /// <param name="dp">decimal digits</param>
        /// <param name="offset">start offset</param>
        /// <param name="length">次數</param>
        /// <returns></returns>
        private string ushort_array_to_string(ushort[] values, ushort dp, int offset, int length)
        {
            // Formats elements offset to offset+length-1, with no labels.
            return ushort_array_to_string(values, dp, offset, length, null);
        }
        /// <summary>
        /// 批指定範圍轉文字
        /// </summary>
        /// <param name="values">array object</param>
        /// <param name="dp">decimal digits</param>
        /// <param name="offset">start offset</param>
        /// <param name="length">次數</param>
        /// <returns></returns>
        private string ushort_array_to_string(ushort[] values, ushort dp, int offset, int length, string[] labels)
        {
            // fn is built before dp is counted down, so the format keeps the requested number of
            // decimals while mod becomes 10^dp. For dp 3, mod is 1000 and 4567 gives "4.567".
            int j = 0;
            int labels_count = 0;
            bool f = true;
            int mod = 1;
            string separator = ", ";
            string fn = "F" + dp.ToString();
            string s = "";

            while (dp > 0)
            {
                mod *= 10;
                dp--;
            }
            // The range must lie within values, or indexing throws. An empty range returns an
            // empty string.
            for (int i = offset; i < (offset + length); i++)
            {
                if (f) f = false;
                else s += separator;

                // A label goes before every other value. The separator after the labelled value is
                // ", ", and the one before the next label is "; ". Labels {"A","B"} with values
                // 1,2,3,4 and dp 0 give "A: 1, 2; B: 3, 4". Once the labels run out, the last
                // separator stays: {"A"} gives "A: 1, 2; 3; 4".
                if (labels != null && j < labels.Length)
                {
                    if (labels_count % 2 == 0)
                    {
                        s += labels[j++] + ": ";
                        separator = ", ";
                    }
                    else
                    {
                        separator = "; ";
                    }
                    labels_count++;
                }
                string v;
                ushort b = values[i];
                // 65535 marks a missing reading and is shown as the localized Info_NA text instead
                // of a number.
                if (b == 65535)
                    v = get_local_string("Info_NA");
                else
                    v = ((double)b / mod).ToString(fn);
                s += v;
            }
            return s;
        }

        /// <summary>
        /// 寫入excel檔
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="FieldNameAndType"></param>
        /// <param name="data"></param>
        //------------excel相關函數-------------
        private bool excel_open_insert(string FileName, string[] FieldNameAndType, string[] data)
        {
            // The retry happens only for a newly chosen file whose first attempt failed. The flag
            // is cleared first, so a failure of the second attempt shows its error. If the delete
            // throws, the error is shown and false is returned.
            bool result = excel_open_insert_ex(FileName, FieldNameAndType, data);
            if (!result && excel_create_new)
            {//創立檔案失敗，刪除後重試一次
                excel_create_new = false;
                try
                {
                    System.IO.File.Delete(FileName);
                }
                catch (Exception)
                {
                    AckAction(get_local_string("Info_File_Error"), get_local_string("Info_Excel_Error"));
                    return false;
                }
                return excel_open_insert_ex(FileName, FieldNameAndType, data);
            }

            return result;
        }
        private bool excel_open_insert_ex(string FileName, string[] FieldNameAndType, string[] data)
        {
            //此部分為excel檔的格式設定
            string Provider = "'Excel 8.0;";
            // The single quote in Provider opens the Extended Properties value, and the one after
            // IMEX=0 closes it. HDR=Yes makes the first sheet row hold the column names.
            string connectionString = "Data Source=" + FileName + ";Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=" + Provider + "HDR=Yes;IMEX=0';";

            //連線Excel檔
            System.Data.OleDb.OleDbConnection objConnection = null;
            try
            {
                objConnection = new System.Data.OleDb.OleDbConnection(connectionString);
                // The Jet provider is tried first. If Open throws, the ACE provider is used with
                // the same extended properties. The trial connection is released and the
                // connection is opened again below in either case.
                try
                {
                    objConnection.Open();
                }
                catch (Exception)
                {
                    connectionString = "Data Source=" + FileName + ";Provider=Microsoft.ACE.OLEDB.12.0;Extended Properties=" + Provider + "HDR=Yes;IMEX=0';";
                }
                objConnection.Dispose();
                objConnection = new System.Data.OleDb.OleDbConnection(connectionString);
                // If this open also throws, the outer catch disposes the connection and returns
                // false.
                objConnection.Open();
                bool exist = false;
                #region Excel OleDbSchemaGuid.Tables
                // Column 2 of the OLE DB Tables schema is TABLE_NAME, and sheets are listed with a
                // trailing "$", so SheetName + "$" is compared.
                using (DataTable tableNames = objConnection.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null))
                {
                    int rowNum = tableNames.Rows.Count;
                    for (int i = 0; i < rowNum; i++)//判斷工作表中是否有上面程序定義的Sheet1，有則程序不用CREATE TABLE
                        if (tableNames.Rows[i][2].ToString().Trim() == this.SheetName + "$")
                        {
                            exist = true;
                            break;
                        }
                }
                #endregion

                #region excel
                string str = "";
                bool f = true;
                // Column definitions are joined with commas, for example "[3, 4.5mA] VarChar".
                // CREATE TABLE names the sheet without "$", while the INSERT below uses
                // SheetName$.
                if (!exist)
                {
                    foreach (string str_col in FieldNameAndType)
                    {
                        if (f) f = false;
                        else str += ",";
                        str += str_col;
                    }
                    //建立Sheet1工作表
                    using (System.Data.OleDb.OleDbCommand cmdCreate = new System.Data.OleDb.OleDbCommand("CREATE TABLE [" + this.SheetName + "] (" + str + ")", objConnection))
                    {
                        cmdCreate.ExecuteNonQuery();
                    }
                }
                str = "";
                f = true;
                // Entries are already SQL literals, so they are joined as they are. Their count
                // has to match the sheet's columns, or ExecuteNonQuery throws and the method
                // returns false.
                foreach (string str_col in data)
                {
                    if (f) f = false;
                    else str += ",";
                    str += str_col;
                }
                //對工作表Sheet1執行"INSERT INTO"插入資料
                using (System.Data.OleDb.OleDbCommand cmdInsert = new System.Data.OleDb.OleDbCommand("INSERT INTO [" + this.SheetName + "$] VALUES(" + str + ")", objConnection))
                {
                    cmdInsert.ExecuteNonQuery();
                }
                #endregion
                // The connection is closed and disposed only on this success path; the catch
                // disposes it on failure.
                objConnection.Close();
                objConnection.Dispose();
            }
            catch (Exception)
            {
                // While excel_create_new is set, no message is shown, so a failed first attempt on
                // a new file stays silent and excel_open_insert can retry.
                if (objConnection != null)
                    objConnection.Dispose();
                if (!excel_create_new)
                    AckAction(get_local_string("Info_File_Error"), get_local_string("Info_Excel_Error"));
                return false;
            }
            return true;
        }

        //------------excel相關函數-------------

        private void ini_update_excel_filename()
        {
            // The path comes from key InfoExcel in section FILE; an empty value falls back to
            // ExcelName in the current directory.
            Ini.IniFile Ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);
            string Value = Ini.IniReadValue("FILE", "InfoExcel");
            if (Value == "")
            {
                ExcelFilePath = System.IO.Directory.GetCurrentDirectory() + "\\" + ExcelName;
            }
            else
            {
                ExcelFilePath = Value;
            }
        }
        private void ini_store_excel_filename()
        {
            //將excel檔名寫入檔案中
            Ini.IniFile Ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);
            // The path is written as it stands, so an empty ExcelFilePath is stored empty and the
            // default is used on the next read.
            Ini.IniWriteValue("FILE", "InfoExcel", ExcelFilePath);
        }
        private string ini_read_lang()
        {
            //取得_Lang字串
            Ini.IniFile Ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);
            // An empty or missing Language value gives "en".
            string _Lang = Ini.IniReadValue("FILE", "Language");
            if (_Lang == "")
            {
                _Lang = "en";
            }
            return _Lang;
        }
        private void ini_write_lang(string _Lang)
        {
            Ini.IniFile Ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);
            Ini.IniWriteValue("FILE", "Language", _Lang);
        }
        private void ini_read_modbus(string Item, ref string Value)
        {
            Ini.IniFile Ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);
            // The value passed in is replaced only when the key holds text, so it serves as the
            // default.
            string tmp = Ini.IniReadValue("MB", Item);
            if (tmp != "")
                Value = tmp;
        }
        private void ini_read_modbus(string Item, ref int Value)
        {
            Ini.IniFile Ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);
            string tmp = Ini.IniReadValue("MB", Item);
            if (tmp != "")
            {
                int val;
                // Text that does not parse as an int leaves the default unchanged.
                if (int.TryParse(tmp, out val))
                    Value = val;
            }
        }
        private void ini_read_modbus(string Item, ref byte Value)
        {
            Ini.IniFile Ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);
            string tmp = Ini.IniReadValue("MB", Item);
            if (tmp != "")
            {
                byte val;
                // Text outside 0-255, such as "300", fails to parse and leaves the default
                // unchanged.
                if (byte.TryParse(tmp, out val))
                    Value = val;
            }
        }
        private void ini_read_modbus(string Item, ref bool Value)
        {
            Ini.IniFile Ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);
            string tmp = Ini.IniReadValue("MB", Item);
            if (tmp != "")
            {
                bool val;
                // The writer stores bool.ToString() as "True" or "False", which bool.TryParse
                // reads back regardless of case.
                if (bool.TryParse(tmp, out val))
                    Value = val;
            }
        }
        private void ini_write_modbus(string Item, string Value)
        {
            Ini.IniFile Ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);
            Ini.IniWriteValue("MB", Item, Value);
        }
        private void ini_write_modbus(string Item, int Value)
        {
            Ini.IniFile Ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);
            // Numbers are stored with ToString() in the current culture.
            Ini.IniWriteValue("MB", Item, Value.ToString());
        }
        private void ini_write_modbus(string Item, byte Value)
        {
            Ini.IniFile Ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);
            Ini.IniWriteValue("MB", Item, Value.ToString());
        }
        private void ini_write_modbus(string Item, bool Value)
        {
            Ini.IniFile Ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);
            Ini.IniWriteValue("MB", Item, Value.ToString());
        }
        private bool ini_read_AutoTest_ErrTable(string Item, out double Value)
        {
            Ini.IniFile Ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);
            string tmp = Ini.IniReadValue("ErrTlb", Item);
            if (tmp != "")
            {
                Value = Convert.ToDouble(tmp);
                return true;
            }
            Value = AutoTest_Error_NoUsed;
            return false;
        }
        private void ini_write_AutoTest_ErrTable(string Item, double Value)
        {
            Ini.IniFile Ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);
            // The value is written with the current culture, the same culture the reader parses
            // with.
            Ini.IniWriteValue("ErrTlb", Item, Value.ToString());
        }
        private void ini_write_modbus_all(bool Connect)
        {
            // unitConnect is set before the eight keys are written, so the stored value matches
            // the argument.
            ctrl.unitConnect = Connect;
            ini_write_modbus("portName", ctrl.portName);
            ini_write_modbus("portRate", ctrl.portRate);
            ini_write_modbus("portDataType", ctrl.portDataType);
            ini_write_modbus("portReadTimeout", ctrl.portReadTimeout);
            ini_write_modbus("portMaxTrial", ctrl.portMaxTrial);
            ini_write_modbus("port485", ctrl.port485);
            ini_write_modbus("unitTargetStationID", ctrl.unitTargetStationID);
            ini_write_modbus("unitConnect", ctrl.unitConnect);
        }
        /// <summary>
        /// 讀取init檔案中各檢測項目的比例設定
        /// </summary>
        public void ini_read_AutoTest_ErrTable_all()
        {
            Ini.IniFile Ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);

            // Rwire is read on its own and does not depend on the AO.C.L check below.
            string Rwire_value = Ini.IniReadValue("ErrTlb", "Rwire");
            if (Rwire_value != "")
            {
                Ctrl_Profile.ctrl.toolRwire = Convert.ToDouble(Rwire_value);
            }
            double value;
            // The 28 limit keys are loaded only when AO.C.L is present. After that, any other
            // missing key sets its element to AutoTest_Error_NoUsed instead of keeping the
            // existing default. Indices 0-13 of the lower and upper arrays are set.
            if (ini_read_AutoTest_ErrTable("AO.C.L", out value))
            {
                Ctrl_Profile.ctrl.factoryTestErrorLower_Default[00] = value;
                ini_read_AutoTest_ErrTable("AO.V.L", out Ctrl_Profile.ctrl.factoryTestErrorLower_Default[00 + 1]);
                ini_read_AutoTest_ErrTable("AO.CRB.L", out Ctrl_Profile.ctrl.factoryTestErrorLower_Default[00 + 2]);

                ini_read_AutoTest_ErrTable("AI.C.L", out Ctrl_Profile.ctrl.factoryTestErrorLower_Default[00 + 3]);
                ini_read_AutoTest_ErrTable("AI.V.L", out Ctrl_Profile.ctrl.factoryTestErrorLower_Default[00 + 4]);
                ini_read_AutoTest_ErrTable("AI.15K.2W.L", out Ctrl_Profile.ctrl.factoryTestErrorLower_Default[00 + 5]);
                ini_read_AutoTest_ErrTable("AI.15K.3W.L", out Ctrl_Profile.ctrl.factoryTestErrorLower_Default[00 + 6]);
                ini_read_AutoTest_ErrTable("AI.15K.4W.L", out Ctrl_Profile.ctrl.factoryTestErrorLower_Default[00 + 7]);
                ini_read_AutoTest_ErrTable("AI.7K.2W.L", out Ctrl_Profile.ctrl.factoryTestErrorLower_Default[00 + 8]);
                ini_read_AutoTest_ErrTable("AI.7K.3W.L", out Ctrl_Profile.ctrl.factoryTestErrorLower_Default[00 + 9]);
                ini_read_AutoTest_ErrTable("AI.7K.4W.L", out Ctrl_Profile.ctrl.factoryTestErrorLower_Default[00 + 10]);
                ini_read_AutoTest_ErrTable("AI.350R.2W.L", out Ctrl_Profile.ctrl.factoryTestErrorLower_Default[00 + 11]);
                ini_read_AutoTest_ErrTable("AI.350R.3W.L", out Ctrl_Profile.ctrl.factoryTestErrorLower_Default[00 + 12]);
                ini_read_AutoTest_ErrTable("AI.350R.4W.L", out Ctrl_Profile.ctrl.factoryTestErrorLower_Default[00 + 13]);

                ini_read_AutoTest_ErrTable("AO.C.H", out Ctrl_Profile.ctrl.factoryTestErrorUpper_Default[00 + 0]);
                ini_read_AutoTest_ErrTable("AO.V.H", out Ctrl_Profile.ctrl.factoryTestErrorUpper_Default[00 + 1]);
                ini_read_AutoTest_ErrTable("AO.CRB.H", out Ctrl_Profile.ctrl.factoryTestErrorUpper_Default[00 + 2]);

                ini_read_AutoTest_ErrTable("AI.C.H", out Ctrl_Profile.ctrl.factoryTestErrorUpper_Default[00 + 3]);
                ini_read_AutoTest_ErrTable("AI.V.H", out Ctrl_Profile.ctrl.factoryTestErrorUpper_Default[00 + 4]);
                ini_read_AutoTest_ErrTable("AI.15K.2W.H", out Ctrl_Profile.ctrl.factoryTestErrorUpper_Default[00 + 5]);
                ini_read_AutoTest_ErrTable("AI.15K.3W.H", out Ctrl_Profile.ctrl.factoryTestErrorUpper_Default[00 + 6]);
                ini_read_AutoTest_ErrTable("AI.15K.4W.H", out Ctrl_Profile.ctrl.factoryTestErrorUpper_Default[00 + 7]);
                ini_read_AutoTest_ErrTable("AI.7K.2W.H", out Ctrl_Profile.ctrl.factoryTestErrorUpper_Default[00 + 8]);
                ini_read_AutoTest_ErrTable("AI.7K.3W.H", out Ctrl_Profile.ctrl.factoryTestErrorUpper_Default[00 + 9]);
                ini_read_AutoTest_ErrTable("AI.7K.4W.H", out Ctrl_Profile.ctrl.factoryTestErrorUpper_Default[00 + 10]);
                ini_read_AutoTest_ErrTable("AI.350R.2W.H", out Ctrl_Profile.ctrl.factoryTestErrorUpper_Default[00 + 11]);
                ini_read_AutoTest_ErrTable("AI.350R.3W.H", out Ctrl_Profile.ctrl.factoryTestErrorUpper_Default[00 + 12]);
                ini_read_AutoTest_ErrTable("AI.350R.4W.H", out Ctrl_Profile.ctrl.factoryTestErrorUpper_Default[00 + 13]);
            }
        }
        /// <summary>
        /// 將init檔案中各檢測項目的比例設定寫入init檔案中
        /// </summary>
        public void ini_write_AutoTest_ErrTable_all()
        {
            // The 29 keys written here match the ones read above, including the AO.C.L gate key,
            // so a later read loads every limit.
            ini_write_AutoTest_ErrTable("Rwire", ctrl.toolRwire);

            ini_write_AutoTest_ErrTable("AO.C.L", ctrl.factoryTestErrorLower_Default[00 + 0]);
            ini_write_AutoTest_ErrTable("AO.V.L", ctrl.factoryTestErrorLower_Default[00 + 1]);
            ini_write_AutoTest_ErrTable("AO.CRB.L", ctrl.factoryTestErrorLower_Default[00 + 2]);

            ini_write_AutoTest_ErrTable("AI.C.L", ctrl.factoryTestErrorLower_Default[00 + 3]);
            ini_write_AutoTest_ErrTable("AI.V.L", ctrl.factoryTestErrorLower_Default[00 + 4]);
            ini_write_AutoTest_ErrTable("AI.15K.2W.L", ctrl.factoryTestErrorLower_Default[00 + 5]);
            ini_write_AutoTest_ErrTable("AI.15K.3W.L", ctrl.factoryTestErrorLower_Default[00 + 6]);
            ini_write_AutoTest_ErrTable("AI.15K.4W.L", ctrl.factoryTestErrorLower_Default[00 + 7]);
            ini_write_AutoTest_ErrTable("AI.7K.2W.L", ctrl.factoryTestErrorLower_Default[00 + 8]);
            ini_write_AutoTest_ErrTable("AI.7K.3W.L", ctrl.factoryTestErrorLower_Default[00 + 9]);
            ini_write_AutoTest_ErrTable("AI.7K.4W.L", ctrl.factoryTestErrorLower_Default[00 + 10]);
            ini_write_AutoTest_ErrTable("AI.350R.2W.L", ctrl.factoryTestErrorLower_Default[00 + 11]);
            ini_write_AutoTest_ErrTable("AI.350R.3W.L", ctrl.factoryTestErrorLower_Default[00 + 12]);
            ini_write_AutoTest_ErrTable("AI.350R.4W.L", ctrl.factoryTestErrorLower_Default[00 + 13]);

            ini_write_AutoTest_ErrTable("AO.C.H", ctrl.factoryTestErrorUpper_Default[00 + 0]);
            ini_write_AutoTest_ErrTable("AO.V.H", ctrl.factoryTestErrorUpper_Default[00 + 1]);
            ini_write_AutoTest_ErrTable("AO.CRB.H", ctrl.factoryTestErrorUpper_Default[00 + 2]);

            ini_write_AutoTest_ErrTable("AI.C.H", ctrl.factoryTestErrorUpper_Default[00 + 3]);
            ini_write_AutoTest_ErrTable("AI.V.H", ctrl.factoryTestErrorUpper_Default[00 + 4]);
            ini_write_AutoTest_ErrTable("AI.15K.2W.H", ctrl.factoryTestErrorUpper_Default[00 + 5]);
            ini_write_AutoTest_ErrTable("AI.15K.3W.H", ctrl.factoryTestErrorUpper_Default[00 + 6]);
            ini_write_AutoTest_ErrTable("AI.15K.4W.H", ctrl.factoryTestErrorUpper_Default[00 + 7]);
            ini_write_AutoTest_ErrTable("AI.7K.2W.H", ctrl.factoryTestErrorUpper_Default[00 + 8]);
            ini_write_AutoTest_ErrTable("AI.7K.3W.H", ctrl.factoryTestErrorUpper_Default[00 + 9]);
            ini_write_AutoTest_ErrTable("AI.7K.4W.H", ctrl.factoryTestErrorUpper_Default[00 + 10]);
            ini_write_AutoTest_ErrTable("AI.350R.2W.H", ctrl.factoryTestErrorUpper_Default[00 + 11]);
            ini_write_AutoTest_ErrTable("AI.350R.3W.H", ctrl.factoryTestErrorUpper_Default[00 + 12]);
            ini_write_AutoTest_ErrTable("AI.350R.4W.H", ctrl.factoryTestErrorUpper_Default[00 + 13]);
        }
    }
}
