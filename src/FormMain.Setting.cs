/*
 * Configures a connected meter over Modbus and mirrors the result in the main form. It loads
 * meter-type presets into the config controls and writes them out, and reads or writes the
 * device's station ID, baud rate and frame format, then retunes the local port to match. It also
 * moves the menu configuration block between the device, a .dat file and the on-screen brief, and
 * builds the text pieces for that brief. The shared state is Ctrl_Profile.ctrl, which holds the
 * port state and the target station ID, rate and frame. The dmp_menu_config_block_backup array
 * carries every block read, write, load and save, and is copied into menu_config_block before
 * seldalix_menu_block_explain redraws the brief.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms.DataVisualization.Charting;

namespace SELDALIX
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Loads one of four preset profiles into the config controls. Index 0 through 3 are marked
        /// ULTRASONIC, MAGMETER, DIFFR and VORTEX. After any branch, including an index outside
        /// 0..3, the trigger flag is cleared, the control values are copied to the buffer, and the
        /// block is written.
        /// </summary>
        private void CfgUI_Makeup(int index)
        {
            // Range-type settings are stored as integers scaled by 10^DP, as the inline notes say.
            // Relay 1 is left off, with a setpoint of 8000 and a hysteresis of 1000 in those
            // scaled units.
            if (index == 0)//ULTRASONIC
            {
                cfgIN.ValueSet(0);
                cfgDECP_R.ValueSet(3);//DP=4
                cfgDILO.ValueSet(0);//DMPCA DILO X10^DP
                cfgDIHI.ValueSet(20000);//DMACA DIHI X10^DP
                cfgUNIT_R.ValueSet(2);//m3/h
                cfgTIME_R.ValueSet(1);//Hour
                cfgUNIT_T.ValueSet(1);//Liter
                cfgRANG_IA.ValueSet(0);
                cfgRANG_IV.ValueSet(1);
                cfgFRLO.ValueSet(0);//FRLO X10^DP
                cfgFRHI.ValueSet(10000);//FRHI X10^DP
                cfgPVAL.ValueSet(1);//%
                cfgUNIT_P.ValueSet(1);//%
                cfgTYPE_AO.ValueSet(0);//I040AIO_I040AIO_4_to_20mA
                cfgAOLO.ValueSet(0);//AOLO X10^DP
                cfgAOHI.ValueSet(20000);//AOHI X10^DP
                cfgRANG_OA.ValueSet(0);
                cfgERR_AO.ValueSet(3);
                cfgRANG_OV.ValueSet(1);//0..10V_NONE
                cfgRESP.ValueSet(10);//PIPO_10
                cfgLINE.ValueSet(0);
                cfgLOWC.ValueSet(0);//FLO_Cut_Off
                cfgFUN_R1.ValueSet(0);//Function Off
                cfgSP_R1.ValueSet(8000);
                cfgALM_R1.ValueSet(0);//HI.AL
                cfgHYS_R1.ValueSet(1000);
                cfgERR_R1.ValueSet(3);
                cfgON_R1.ValueSet(0);
                cfgOFF_R1.ValueSet(0);
                cfgLIGHT.ValueSet(9);
				CfgBlockWriteTriggerMenuInit = false;
                this.cfgUtil_ui_to_buffer();
                this.CfgBlockWrite();
            }
            if (index == 1)//MAGMETER
            {
                // Differs from the ultrasonic preset in cfgIN, a DIHI and AOHI of 10000 instead of
                // 20000, and cfgTYPE_AO 1.
                cfgIN.ValueSet(1);
                cfgDECP_R.ValueSet(3);//DP=4
                cfgDILO.ValueSet(0);//DMPCA DILO X10^DP
                cfgDIHI.ValueSet(10000);//DMACA DIHI X10^DP
                cfgUNIT_R.ValueSet(2);//m3/h
                cfgTIME_R.ValueSet(1);//Hour
                cfgUNIT_T.ValueSet(1);//Liter
                cfgRANG_IA.ValueSet(0);
                cfgRANG_IV.ValueSet(1);
                cfgFRLO.ValueSet(0);//FRLO X10^DP
                cfgFRHI.ValueSet(10000);//FRHI X10^DP
                cfgPVAL.ValueSet(1);//%
                cfgUNIT_P.ValueSet(1);//%
                cfgTYPE_AO.ValueSet(1);//I020AIO_I020AIO_4_to_20mA
                cfgAOLO.ValueSet(0);//AOLO X10^DP
                cfgAOHI.ValueSet(10000);//AOHI X10^DP
                cfgRANG_OA.ValueSet(0);
                cfgERR_AO.ValueSet(3);
                cfgRANG_OV.ValueSet(1);//0..10V_NONE
                cfgRESP.ValueSet(10);//PIPO_10
                cfgLINE.ValueSet(0);
                cfgLOWC.ValueSet(0);//FLO_Cut_Off
                cfgFUN_R1.ValueSet(0);//Function Off
                cfgSP_R1.ValueSet(8000);
                cfgALM_R1.ValueSet(0);//HI.AL
                cfgHYS_R1.ValueSet(1000);
                cfgERR_R1.ValueSet(3);
                cfgON_R1.ValueSet(0);
                cfgOFF_R1.ValueSet(0);
                cfgLIGHT.ValueSet(9);
				CfgBlockWriteTriggerMenuInit = false;
                this.cfgUtil_ui_to_buffer();
                this.CfgBlockWrite();
            }
            if (index == 2)//DIFFR
            {
                // Uses one fewer decimal position (cfgDECP_R 2) and an FRHI of 100 in place of
                // 10000. The other values match the magmeter preset apart from cfgIN and
                // cfgTYPE_AO.
                cfgIN.ValueSet(2);
                cfgDECP_R.ValueSet(2);//DP=3
                cfgDILO.ValueSet(0);//DMPCA DILO X10^DP
                cfgDIHI.ValueSet(10000);//DMACA DIHI X10^DP
                cfgUNIT_R.ValueSet(2);//m3/h
                cfgTIME_R.ValueSet(1);//Hour
                cfgUNIT_T.ValueSet(1);//Liter
                cfgRANG_IA.ValueSet(0);
                cfgRANG_IV.ValueSet(1);
                cfgFRLO.ValueSet(0);//FRLO X10^DP
                cfgFRHI.ValueSet(100);//FRHI X10^DP
                cfgPVAL.ValueSet(1);//%
                cfgUNIT_P.ValueSet(1);//%
                cfgTYPE_AO.ValueSet(0);//I040AIO_I040AIO_4_to_20mA
                cfgAOLO.ValueSet(0);//AOLO X10^DP
                cfgAOHI.ValueSet(10000);//AOHI X10^DP
                cfgRANG_OA.ValueSet(0);
                cfgERR_AO.ValueSet(3);
                cfgRANG_OV.ValueSet(1);//0..10V_NONE
                cfgRESP.ValueSet(10);//PIPO_10
                cfgLINE.ValueSet(0);
                cfgLOWC.ValueSet(0);//FLO_Cut_Off
                cfgFUN_R1.ValueSet(0);//Function Off
                cfgSP_R1.ValueSet(8000);
                cfgALM_R1.ValueSet(0);//HI.AL
                cfgHYS_R1.ValueSet(1000);
                cfgERR_R1.ValueSet(3);
                cfgON_R1.ValueSet(0);
                cfgOFF_R1.ValueSet(0);
                cfgLIGHT.ValueSet(9);
            }
            if (index == 3)//VORTEX
            {
                // Same as the DIFFR preset except for cfgIN and the time base (Second), with the
                // pulse value and its unit switched to Hz.
                cfgIN.ValueSet(3);
                cfgDECP_R.ValueSet(2);//DP=3
                cfgDILO.ValueSet(0);//DMPCA DILO X10^DP
                cfgDIHI.ValueSet(10000);//DMACA DIHI X10^DP
                cfgUNIT_R.ValueSet(2);//m3/h
                cfgTIME_R.ValueSet(0);//Second
                cfgUNIT_T.ValueSet(1);//Liter
                cfgRANG_IA.ValueSet(0);
                cfgRANG_IV.ValueSet(1);
                cfgFRLO.ValueSet(0);//FRLO X10^DP
                cfgFRHI.ValueSet(100);//FRHI X10^DP
                cfgPVAL.ValueSet(3);//Hz
                cfgUNIT_P.ValueSet(0);//Hz
                cfgTYPE_AO.ValueSet(0);//I040AIO_I040AIO_4_to_20mA
                cfgAOLO.ValueSet(0);//AOLO X10^DP
                cfgAOHI.ValueSet(10000);//AOHI X10^DP
                cfgRANG_OA.ValueSet(0);
                cfgERR_AO.ValueSet(3);
                cfgRANG_OV.ValueSet(1);//0..10V_NONE
                cfgRESP.ValueSet(10);//PIPO_10
                cfgLINE.ValueSet(0);
                cfgLOWC.ValueSet(0);//FLO_Cut_Off
                cfgFUN_R1.ValueSet(0);//Function Off
                cfgSP_R1.ValueSet(8000);
                cfgALM_R1.ValueSet(0);//HI.AL
                cfgHYS_R1.ValueSet(1000);
                cfgERR_R1.ValueSet(3);
                cfgON_R1.ValueSet(0);
                cfgOFF_R1.ValueSet(0);
                cfgLIGHT.ValueSet(9);
            }
			// The flag is cleared and the controls are copied into the buffer before CfgBlockWrite
			// runs, so the write follows the preset values just set.
			CfgBlockWriteTriggerMenuInit = false;
            this.cfgUtil_ui_to_buffer();
            this.CfgBlockWrite();
        }

        /// <summary>
        /// Fixed answer: the rate decimal position is not selectable here.
        /// </summary>
        private Boolean menu_selection_rdecp_applicable()
        {
            return false;
        }

        /// <summary>
        /// Fixed answer: the total decimal position is selectable.
        /// </summary>
        private Boolean menu_selection_tdecp_applicable()
        {
            return true;
        }

        /// <summary>
        /// Always returns 2.
        /// </summary>
        private int menu_selection_get_rdecp()
        {
            return 2;
        }

        /// <summary>
        /// Always returns -1.
        /// </summary>
        private int menu_selection_get_tdecp()
        {
            return -1;
        }

        /// <summary>
        /// Returns 0, with an empty text and a fixed 0..99999 range in the out parameters.
        /// </summary>
        private int menu_selection_get_cdecp(out int min, out int max, out string text)
        {
            int res = 0;
            text = "";
            min = 0;
            max = 99999;
            return res;
        }

        /// <summary>
        /// Zeroes the totalizer by writing two 16-bit registers of 0 to the target station,
        /// starting at Regs.Totalizer1_counter.
        /// </summary>
        private void CfgFunc_Reset_Accumulator(object sender, EventArgs e)
        {
            ushort[] data = new ushort[2];
            // A failed write shows a dialog and puts the error caption into the status. A
            // successful one stores the localized done message. The status label is refreshed in
            // both cases.
            if (Modbus_Poll.modbus.WriteUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.Totalizer1_counter, 2, data) != true)
            {
                String Title = get_local_string("MB_Error");
                String Caption = get_local_string("MB_Error") + ", Reset Accumulator Fail";
                AckAction(Title, Caption);
                Ctrl_Profile.ctrl.ctrlStatus = Caption;
            }
            else
            {
                Ctrl_Profile.ctrl.ctrlStatus = get_local_string("MB_Calib_Write_Done");
            }
            updateStatusLabel();
        }
        private void CfgFunc_Reset_Factory(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Puts the given ID, rate index and frame index into the setting controls, then brings the
        /// local port and target station ID in line with them. RATE indexes baudrates and the
        /// combo. PCHK is 0 None, 1 Even or 2 Odd, and SBIT is 0 for one stop bit or 1 for two.
        /// </summary>
        private void menu_reset_serial_protocol(int ID, int RATE, int PCHK, int SBIT, bool mnf_mode)
        {
            numericUpDownDeviceID.Value = ID;
            comboBoxDeviceBaudRate.SelectedIndex = RATE;
            int index;
            // Frame index is SBIT + 2*PCHK. For example, Even parity (1) with two stop bits (1)
            // gives 1 + 2 = 3, "Even-8Bit-2Stop", matching the combo and the frametype table.
            index = SBIT;
            index += PCHK * 2;
            comboBoxDeviceFrameType.SelectedIndex = index;
            // In manufacturing mode the current target ID replaces the requested one. An ID
            // difference alone then can't trigger anything; only a rate or frame change does.
            if (mnf_mode == true)
            {
                ID = Ctrl_Profile.ctrl.unitTargetStationID;
            }
            if ((Ctrl_Profile.ctrl.unitTargetStationID != ID) ||
                (Ctrl_Profile.ctrl.portRate != baudrates[RATE]) ||
                (Ctrl_Profile.ctrl.portDataType != comboBoxDeviceFrameType.Text))
            {
                // A rate or frame change needs a reconnect. The display timer is stopped and the
                // port closed before the profile's rate, parity and stop bits are replaced, and
                // the open-menu handler then reopens the port with them.
                if ((Ctrl_Profile.ctrl.portRate != baudrates[RATE]) ||
                    (Ctrl_Profile.ctrl.portDataType != comboBoxDeviceFrameType.Text))
                {
                    timerDisplay.Stop();
                    Modbus_Poll.modbus.Close();
                    Ctrl_Profile.ctrl.portOpen = Modbus_Poll.modbus.IsOpen();
                    if (mnf_mode == false)
                    {
                        Ctrl_Profile.ctrl.unitTargetStationID = (byte)ID;
                    }
                    Parity[] parity = new Parity[3] { Parity.None, Parity.Even, Parity.Odd };
                    StopBits[] stopbits = new StopBits[2] { StopBits.One, StopBits.Two };
                    string[] frametype = new string[6] {
                                    "None-8Bit-1Stop",
                                    "None-8Bit-2Stop",
                                    "Even-8Bit-1Stop",
                                    "Even-8Bit-2Stop",
                                    "Odd-8Bit-1Stop",
                                    "Odd-8Bit-2Stop"
                                };
                    Ctrl_Profile.ctrl.unitTargetStationID = (byte)ID;
                    Ctrl_Profile.ctrl.unitTargetStationID_Last = Ctrl_Profile.ctrl.unitTargetStationID;
                    Ctrl_Profile.ctrl.portRate = baudrates[RATE];
                    Ctrl_Profile.ctrl.portDataType = frametype[index];
                    Ctrl_Profile.ctrl.portParity = parity[PCHK];
                    Ctrl_Profile.ctrl.portStopBits = stopbits[SBIT];
                    // Short pause between closing the port and reopening it.
                    Thread.Sleep(50);
                    openToolStripMenuItem_Click(null, null);
                }
                else if (Ctrl_Profile.ctrl.unitTargetStationID != ID)
                {
                    // Only the station ID changed, so the port stays open. The current and last
                    // IDs are both updated, polling resumes, and the port state is passed to
                    // ini_write_modbus_all.
                    timerDisplay.Stop();
                    Ctrl_Profile.ctrl.unitTargetStationID_Last = Ctrl_Profile.ctrl.unitTargetStationID = (byte)ID;
                    timerDisplay_Enable();
                    ini_write_modbus_all(Ctrl_Profile.ctrl.portOpen);
                }
                updateStatusLabel();
            }
        }

        /// <summary>
        /// Reads the station ID, baud rate index and frame index from the device into the setting
        /// controls. Nothing happens while the port is closed. The indices returned go straight
        /// into SelectedIndex.
        /// </summary>
        private void buttonSettingRead_Click(object sender, EventArgs e)
        {
            ushort id = 1;
            ushort rate = 0;
            ushort fmt = 0;
            if (Ctrl_Profile.ctrl.portOpen == false)
            {
                return;
            }
            if (Ctrl_Profile.ctrl.gth_read_setting(ref id, ref rate, ref fmt) == true)
            {
                numericUpDownDeviceID.Value = id;
                comboBoxDeviceBaudRate.SelectedIndex = rate;
                comboBoxDeviceFrameType.SelectedIndex = fmt;
                Ctrl_Profile.ctrl.ctrlStatus = "Read Setting";
            }
            else
            {
                // Blanks the controls on failure, so Apply refuses to send until the user picks
                // both values again.
                numericUpDownDeviceID.ResetText();
                comboBoxDeviceBaudRate.SelectedIndex = -1;
                comboBoxDeviceFrameType.SelectedIndex = -1;
                Ctrl_Profile.ctrl.ctrlStatus = "Read Setting Error";
            }
            updateStatusLabel();
        }

        /// <summary>
        /// Writes the selected ID, rate index and frame index to the device, then follows the
        /// change locally. Bit 0 of the manufacturing register decides whether the target station
        /// ID moves to the new ID.
        /// </summary>
        private void buttonSettingApply_Click(object sender, EventArgs e)
        {
            UInt16 ID = 0, BAUDRATE = 0, DFRM = 0;

            if (Ctrl_Profile.ctrl.portOpen == false)
            {
                return;
            }
            // A failed Read Setting blanks the selections; nothing is sent until both are chosen.
            if (comboBoxDeviceBaudRate.SelectedIndex < 0 || comboBoxDeviceFrameType.SelectedIndex < 0)
            {
                Ctrl_Profile.ctrl.ctrlStatus = "Write Setting Error";
                updateStatusLabel();
                return;
            }
            ID = (ushort)numericUpDownDeviceID.Value;
            BAUDRATE = (UInt16)comboBoxDeviceBaudRate.SelectedIndex;
            DFRM = (UInt16)comboBoxDeviceFrameType.SelectedIndex;
            ushort CM_RETAIN = 0;
            // If this register read fails, CM_RETAIN stays 0 and the code takes the bit-0-clear
            // path. That path asks for confirmation before an ID change and keeps the old target
            // ID afterwards.
            if (Modbus_Poll.modbus.ReadSingleUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.manufacturing, ref CM_RETAIN) == true)
            {
                if ((CM_RETAIN & 1) == 0)//This is factrp modify case
                {
                    if (Ctrl_Profile.ctrl.unitTargetStationID != ID)
                    {
                        bool dlgResult = QueryAction(get_local_string("Data_Check"), get_local_string("Fat_ID_Override"));
                        if (dlgResult != true)
                        {
                            Ctrl_Profile.ctrl.ctrlStatus = get_local_string("User_Break");
                            updateStatusLabel();
                            return;
                        }
                    }
                }
            }
            if (Ctrl_Profile.ctrl.gth_write_setting(ID, BAUDRATE, DFRM) == true)
            {
                // The baud rate combo text must parse as an integer, since it is compared with
                // portRate directly.
                int RATE = Convert.ToInt32(comboBoxDeviceBaudRate.Text);
                string FRAME = comboBoxDeviceFrameType.Text;
                if ((Ctrl_Profile.ctrl.unitTargetStationID != ID) ||
                    (Ctrl_Profile.ctrl.portRate != RATE) ||
                    (Ctrl_Profile.ctrl.portDataType != FRAME))
                {
                    if ((Ctrl_Profile.ctrl.portRate != RATE) ||
                        (Ctrl_Profile.ctrl.portDataType != FRAME))
                    {
                        timerDisplay.Stop();
                        Modbus_Poll.modbus.Close();
                        Ctrl_Profile.ctrl.portOpen = Modbus_Poll.modbus.IsOpen();
                        // Only with bit 0 set does the program follow the device to its new
                        // station ID. Otherwise it keeps addressing the old one.
                        if ((CM_RETAIN & 1) != 0)
                        {
                            Ctrl_Profile.ctrl.unitTargetStationID = (byte)ID;
                        }
                        // Six-entry tables indexed by the frame index in combo order. For example,
                        // DFRM 3 gives Even parity with two stop bits.
                        Parity[] parity = new Parity[6] {  Parity.None, Parity.None, Parity.Even, Parity.Even, Parity.Odd, Parity.Odd };
                        StopBits[] stopbits = new StopBits[6] { StopBits.One, StopBits.Two, StopBits.One, StopBits.Two, StopBits.One, StopBits.Two };
                        Ctrl_Profile.ctrl.unitTargetStationID_Last = Ctrl_Profile.ctrl.unitTargetStationID;
                        Ctrl_Profile.ctrl.portRate = RATE;
                        Ctrl_Profile.ctrl.portDataType = FRAME;
                        Ctrl_Profile.ctrl.portParity = parity[DFRM];
                        Ctrl_Profile.ctrl.portStopBits = stopbits[DFRM];
                        openToolStripMenuItem_Click(null, null);
                    }
                    else if (Ctrl_Profile.ctrl.unitTargetStationID != ID)
                    {
                        // An ID-only change is followed only with bit 0 set. The new ID is
                        // adopted, the menu block is re-read from it after a 50 ms pause, polling
                        // restarts and the port state goes to ini_write_modbus_all. With bit 0
                        // clear, no local change is made.
                        if ((CM_RETAIN & 1) != 0)
                        {
                            timerDisplay.Stop();
                            Ctrl_Profile.ctrl.unitTargetStationID_Last = Ctrl_Profile.ctrl.unitTargetStationID = (byte)ID;
                            Thread.Sleep(50);
                            buttonSetting_Menu_Read_Click(null, null);
                            timerDisplay_Enable();
                            ini_write_modbus_all(Ctrl_Profile.ctrl.portOpen);
                        }
                    }
                }
                Ctrl_Profile.ctrl.ctrlStatus = "Write Setting";
            }
            else
            {
                Ctrl_Profile.ctrl.ctrlStatus = "Write Setting Error";
            }
            updateStatusLabel();
        }

        /// <summary>
        /// Unlocks factory access, reads the menu block from the device into
        /// dmp_menu_config_block_backup, copies each word into menu_config_block at position i*2
        /// and redraws the brief. An unlock or read failure shows an error, and a closed port does
        /// nothing.
        /// </summary>
        private void buttonSetting_Menu_Read_Click(object sender, EventArgs e)
        {
            if (Ctrl_Profile.ctrl.portOpen == true)
            {
                if ((Ctrl_Profile.ctrl.gth_factory_unlock() == true) &&
                    (Ctrl_Profile.ctrl.seldalix_menu_config_block_read(ref dmp_menu_config_block_backup) == true))
                {
                    for (int i = 0; i < dmp_menu_config_block_backup.Length; i++)
                    {
                        menu_config_block.Set(i * 2, dmp_menu_config_block_backup[i]);
                    }
                    label20.Text = "Configuration Brief";
                    seldalix_menu_block_explain();
                    return;
                }
                AckAction("Error", "Read Menu Block Failure");
            }
        }

        /// <summary>
        /// Unlocks factory access, writes dmp_menu_config_block_backup to the device, redraws the
        /// brief and sends factory command 0xC003. When ModbusType is 1, it also applies the Modbus
        /// ID, baud, parity and stop bit values to the controls and the local port.
        /// </summary>
        private void buttonSetting_Menu_Write_Click(object sender, EventArgs e)
        {
            if (Ctrl_Profile.ctrl.portOpen == false)
            {
                return;
            }
            if (Ctrl_Profile.ctrl.gth_factory_unlock() == true)
            {
                ushort CM_RETAIN = 0;
                // Manufacturing mode stays true if the register can't be read. Otherwise it is
                // true when bit 0 is clear, as in the Apply handler.
                bool mnf_mode = true;
                if (Modbus_Poll.modbus.ReadSingleUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.manufacturing, ref CM_RETAIN))
                {
                    mnf_mode = (CM_RETAIN & 1) == 0;
                }

                // An unlock failure or a write failure both fall through to the same error dialog.
                if (Ctrl_Profile.ctrl.seldalix_menu_config_block_write(dmp_menu_config_block_backup) == true)
                {
                    for (int i = 0; i < dmp_menu_config_block_backup.Length; i++)
                    {
                        menu_config_block.Set(i * 2, dmp_menu_config_block_backup[i]);
                    }
                    label20.Text = "Configuration Brief";
                    seldalix_menu_block_explain();
                    Ctrl_Profile.ctrl.fts_factory_command(0xC003, 0x0000);
                    if (ModbusType == 1)
                    {
                        numericUpDownDeviceID.Value = ModbusID;
                        comboBoxDeviceBaudRate.SelectedIndex = ModbusBaud;
                        int index;
                        index = ModbusStopBit;
                        index += ModbusParity * 2;
                        // Same frame index rule as menu_reset_serial_protocol, stop bit + 2 ×
                        // parity.
                        comboBoxDeviceFrameType.SelectedIndex = index;
                        System.Threading.Thread.Sleep(20);
                        menu_reset_serial_protocol(ModbusID, ModbusBaud, ModbusParity, ModbusStopBit, mnf_mode);
                    }
                    return;
                }
            }
            AckAction("Error", "Write Menu Block Failure");
        }

        private void buttonSetting_Menu_Open_Click(object sender, EventArgs e)
        {
            OpenFileDialog file = new OpenFileDialog();
            file.InitialDirectory = System.IO.Directory.GetCurrentDirectory();
            file.Filter = "dat files (*.dat)|*.dat|All files (*.*)|*.*";
            file.FilterIndex = 1;
            file.RestoreDirectory = true;
            file.CheckFileExists = true;

            if (file.ShowDialog() == DialogResult.OK)
            {
                // File layout is the block words in little-endian order, followed by one CRC word.
                // That is Length*2+2 bytes; extra bytes are ignored. A shorter file throws
                // EndOfStreamException, and the using block still closes the file.
                using (BinaryReader reader = new BinaryReader(new FileStream(file.FileName, FileMode.Open)))
                {
                    for (int i = 0; i < dmp_menu_config_block_backup.Length; i++)
                    {
                        dmp_menu_config_block_backup[i] = reader.ReadUInt16();
                    }
                    // The block array is filled before the CRC is checked, so a CRC mismatch
                    // leaves the file's words in dmp_menu_config_block_backup. Only
                    // menu_config_block and the brief are not updated.
                    if (Modbus_Poll.modbus.CalcCRC(dmp_menu_config_block_backup) == reader.ReadUInt16())
                    {
                        string fileName = Path.GetFileName(file.FileName);
                        for (int i = 0; i < dmp_menu_config_block_backup.Length; i++)
                        {
                            menu_config_block.Set(i * 2, dmp_menu_config_block_backup[i]);
                        }
                        // The label names the loaded file so the brief shows where the block came
                        // from.
                        label20.Text = "Configuration Brief (" + fileName + ")";
                        seldalix_menu_block_explain();
                    }
                    else
                    {
                        AckAction("Error", "Menu Block CRC Error");
                    }
                    reader.Close();
                }
            }
        }
        /// <summary>
        /// Loads a block file by path without a dialog, in the same layout and with the same CRC
        /// check as the Open handler. On a match it redraws the brief and writes the block to the
        /// device through the Menu Write handler. FileMode.Open throws if the file does not exist,
        /// and a short file throws EndOfStreamException.
        /// </summary>
        private void functionSetting_Menu_Open(string FileName)
        {
            using (BinaryReader reader = new BinaryReader(new FileStream(FileName, FileMode.Open)))
            {
                for (int i = 0; i < dmp_menu_config_block_backup.Length; i++)
                {
                    dmp_menu_config_block_backup[i] = reader.ReadUInt16();
                }
                if (Modbus_Poll.modbus.CalcCRC(dmp_menu_config_block_backup) == reader.ReadUInt16())
                {
                    for (int i = 0; i < dmp_menu_config_block_backup.Length; i++)
                    {
                        menu_config_block.Set(i * 2, dmp_menu_config_block_backup[i]);
                    }
                    seldalix_menu_block_explain();
                    buttonSetting_Menu_Write_Click(null, null);
                }
                else
                {
                    AckAction("Error", "Menu Block CRC Error");
                }
                reader.Close();
            }
        }
        /// <summary>
        /// Saves dmp_menu_config_block_backup in the layout the Open handler expects: each word in
        /// order from BinaryWriter, then the value CalcCRC returns for them. File.Create overwrites
        /// an existing file.
        /// </summary>
        private void buttonSetting_Menu_Save_Click(object sender, EventArgs e)
        {
            SaveFileDialog file = new SaveFileDialog();
            file.InitialDirectory = System.IO.Directory.GetCurrentDirectory();
            file.Filter = "dat files (*.dat)|*.dat|All files (*.*)|*.*";
            file.FilterIndex = 1;
            file.RestoreDirectory = true;
            file.CheckFileExists = false;

            if (file.ShowDialog() == DialogResult.OK)
            {
                BinaryWriter writer = new BinaryWriter(File.Create(file.FileName));
                for (int i = 0; i < dmp_menu_config_block_backup.Length; i++)
                {
                    writer.Write(dmp_menu_config_block_backup[i]);
                }
                writer.Write(Modbus_Poll.modbus.CalcCRC(dmp_menu_config_block_backup));
                writer.Close();
            }
        }

        /// <summary>
        /// DP 0..4 picks the display pattern, for example 2 gives "XXX.XX". Any other DP throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string makeDecPosString(int DP)
        {
            string[] s = { "XXXXX" , "XXXX.X", "XXX.XX", "XX.XXX", "X.XXXX" };
            return s[DP];
        }
        /// <summary>
        /// Maps unit indices 0..6 to labels, for example 3 gives "m³/h". Any other index throws.
        /// </summary>
        private string makeUnitRateString(int UNIT_R)
        {
            string[] s = { "m/s" , "ft/s", "liter/m", "m³/h", "m³/m", "°C", "°F"};
            return s[UNIT_R];
        }
        /// <summary>
        /// Turns scaled integers into a range text by dividing by 10^DP and printing DP decimals.
        /// For example, DP 2 with 0 and 10000 gives "0.00..100.00". The decimal separator follows
        /// the current culture.
        /// </summary>
        private string makeRangeString(int DP, double lower, double upper)
        {
            string fmt = "F" + DP.ToString();
            int r = Convert.ToInt32(Math.Pow(10, DP));
            lower = lower / r;
            upper = upper / r;
            return lower.ToString(fmt) + ".." + upper.ToString(fmt);
        }
        /// <summary>
        /// Same as the three-argument form, with the unit label appended directly. For example, DP
        /// 1 with 0, 500 and unit 3 gives "0.0..50.0m³/h".
        /// </summary>
        private string makeRangeString(int DP, double lower, double upper, byte unit)
        {
            string fmt = "F" + DP.ToString();
            int r = Convert.ToInt32(Math.Pow(10, DP));
            lower = lower / r;
            upper = upper / r;
            return lower.ToString(fmt) + ".." + upper.ToString(fmt) + makeUnitRateString(unit);
        }
        /// <summary>
        /// Scales one value the same way. For example, DP 3 with 8000 gives "8.000".
        /// </summary>
        private string makeValueString(int DP, double value)
        {
            string fmt = "F" + DP.ToString();
            int r = Convert.ToInt32(Math.Pow(10, DP));
            value = value / r;
            return value.ToString(fmt);
        }
        /// <summary>
        /// Index 0..2 gives 2W, 3W or 4W. Any other index throws.
        /// </summary>
        private string makeConnectionString(int CONN)
        {
            string[] s = { "2W" , "3W", "4W" };
            return s[CONN];
        }
        /// <summary>
        /// Builds a two-line protocol line from the rate text. For example, "9600" with PCHK 1 and
        /// SBIT 0 gives "9600 BPS, EVEN Parity Check", a line break, then "1 Stop Bit(s)".
        /// </summary>
        private string makeProtocolString(string rate, int PCHK, int SBIT)
        {
            string[] pchk = { "NONE", "EVEN", "ODD" };
            string[] sbit = { "1", "2" };
            return rate + " BPS, " + pchk[PCHK] + " Parity Check,\r\n" + sbit[SBIT] + " Stop Bit(s)";
        }
        /// <summary>
        /// Formats one relay's settings as indented lines, each ending in CRLF. ACTx 0 means HI.AL
        /// and any other value means LO.AL. ONDE and OFDE are printed as raw seconds.
        /// </summary>
        private string makeRelayString(int ID, byte DP, byte RELU, byte RELx, int SETP, byte ACTx, int HYSx, byte ERRx, ushort ONDE, ushort OFDE)
        {
            string relayString;
            string[] ErrIO = { "HOLD", "ACTIVATE", "DEACTIVATE", "DON'T CARE" };
            string unitRefer;
            relayString = "RELAY" + ID.ToString() + "\r\n";
            relayString += "  ACT =" + ((ACTx == 0) ? "HI.AL" : "LO.AL") + "\r\n";
            // When RELU is 0, the setpoint and hysteresis are shown in percent with one decimal,
            // whatever DP was passed. For example, SETP 8000 becomes "800.0%".
            if (RELU == 0) { DP = 1; unitRefer = "%"; } else { unitRefer = ""; }
            relayString += "  SETP=" + makeValueString(DP, SETP) + unitRefer + "\r\n";
            relayString += "  HYS =" + makeValueString(DP, HYSx) + unitRefer + "\r\n";
            // An ERRx of 4 or above prints an empty ERR field instead of throwing.
            relayString += "  ERR =" + ((ERRx < ErrIO.Length) ? ErrIO[ERRx] : "") + "\r\n";
            relayString += "  ONDE=" + ONDE.ToString() + " Second(s)\r\n";
            relayString += "  OFDE=" + OFDE.ToString() + " Second(s)\r\n";
            return relayString;
        }
    }
}
