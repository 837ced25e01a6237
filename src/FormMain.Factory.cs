/*
 * Builds a readable summary of the device's configuration block and runs the factory screens for
 * analog-output DAC calibration, calibration backup and recall, manufacture mode, and the
 * interpolation table, all through Ctrl_Profile.ctrl and Modbus_Poll.modbus. For DAC calibration,
 * buttonAnalogOutputCalib_Click enters DAC mode and FactoryDacButtonControl picks a channel, steps
 * its point index and drives the DAC. textBoxAnalogOutput_KeyPress then stores the entered reading
 * and moves on to the next point or channel. ChOutputPointIdx, ChOutputChannelIdx,
 * ChOutputChannelDAC and ChOutputChannelMax carry that state between calls. The interpolation
 * table lives in InterPointsInput, InterPointsOutput and InterPointsCount; TableSort and
 * BufferToTable keep them in step with dataGridViewInter and chartInter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using System.Timers;
using System.Windows.Forms;
using System.Drawing;

namespace SELDALIX
{
    public partial class FormMain : Form
    {
        #region Menu_Write
        /// <summary>
        /// Reads each setting from menu_config_block and appends CRLF-terminated sections to one
        /// string. It also copies several values into form fields (meas_ch1_fmt,
        /// OutputCfg1_phyQuantity, output_cfg_offset_*, Modbus*), and later code reads those
        /// fields. Any exception, such as an index past the end of output_unit_list or one of the
        /// lookup arrays below, goes to the catch block. In that case the text box and buttons are
        /// left as they were.
        /// </summary>
        private void seldalix_menu_block_explain()
        {
            string output = "";
            try
            {
                byte measure1, decPointCH1, measure2, decPointCH2, respCH;
                int rangeMin, rangeMax;

                byte modbusID, modbusBaud, modbusParity, modbusStopBit;
                byte optionBL, optionPassword;
                ushort optionPasswordCode;

                // These are indexed by the raw stored byte. For example, modbusBaud=2 prints
                // "38400", and an index past the end throws into the catch block.
                string[] baudStr = { "9600", "19200", "38400", "57600", "115200" };
                string[] parityStr = { "NONE", "EVEN", "ODD" };
                string[] stopBitStr = { "1", "2" };

                ushort registerValue;
                int flowOffset, flowLowCut;
                byte flowBidirectional;
                byte unitFlow, unitTemp, decFlow, decTemp;
                string unitFlowStr = "", unitTempStr = "";

                // Line 1 and 2 -----------------------------
                menu_config_block.Get(Menu_Table.MEASURE_1_UNIT, out measure1);
                menu_config_block.Get(Menu_Table.MEASURE_1_DECP, out decPointCH1);
                // The AO1 range limits are read here but are only printed in the AOUT section
                // further down.
                menu_config_block.Get(Menu_Table.AO1_RANGE_LOW, out rangeMin);
                menu_config_block.Get(Menu_Table.AO1_RANGE_HIGH, out rangeMax);
                menu_config_block.Get(Menu_Table.MEASURE_1_RESP, out respCH);
                menu_config_block.Get(Menu_Table.MEASURE_2_UNIT, out measure2);
                menu_config_block.Get(Menu_Table.MEASURE_2_DECP, out decPointCH2);

                output += "=== LINE 1 ===\r\n";
                output += "MEASURES " + output_unit_list[measure1] + "\r\n";
                output += "DEC.P=" + makeDecPosString(decPointCH1) + "\r\n";
                // Gives a standard fixed-point format string for the channel. For example,
                // decPointCH1=2 gives "F2", so values show two decimals.
                meas_ch1_fmt = "F" + decPointCH1.ToString();

                output += "=== LINE 2 ===\r\n";
                output += "MEASURES " + output_unit_list[measure2] + "\r\n";
                output += "DEC.P=" + makeDecPosString(decPointCH2) + "\r\n";
                meas_ch2_fmt = "F" + decPointCH2.ToString();

                // Total Counter -----------------------------
                if (Ctrl_Profile.ctrl.unitOutputTotalizer == true)
                {
                    output += "=== TOTALIZER ===\r\n";
                    output += "ENABLED\r\n";
                }

                byte ao1Range, ao1Type, ao1ErrorMode;
                byte relayConfigFunction;
                byte relayFlags;
                int relayOpen, relayClose;
                ushort relayPulseWidth;
                ushort relayRateMax;

                // Analog Output 1 -----------------------------
                if (Ctrl_Profile.ctrl.unitEnableOutput1 == true)
                {
                    byte ao1_phyQuantity, ao1_phyDecPos;
                    menu_config_block.Get(Menu_Table.AO1_PHYSICAL, out ao1_phyQuantity);
                    menu_config_block.Get(Menu_Table.AO1_PHYSICAL_POS, out ao1_phyDecPos);
                    menu_config_block.Get(Menu_Table.AO1_TYPE, out ao1Type);

                    string errorMode = "";

                    output += "=== AOUT ===\r\n";
                    output += "MEASURES " + output_unit_list[ao1_phyQuantity] + "\r\n";
                    output += "DEC.P=" + makeDecPosString(ao1_phyDecPos) + "\r\n";

                    // Uses the AO1 physical decimal position with the range read earlier. The OUT
                    // line after the current/voltage block prints the same string again.
                    output += "RANGE=" + makeRangeString(ao1_phyDecPos, rangeMin, rangeMax) + "\r\n";
                    output += "RESP=" + respCH.ToString() + "\r\n";

                    OutputCfg1_phyQuantity = ao1_phyQuantity;

                    // Only type 0 is treated as current output; every other value falls through to
                    // the voltage branch.
                    if (ao1Type == 0)
                    {
                        output += "AOUT=CURR\r\n";

                        menu_config_block.Get(Menu_Table.AO1_CURRENT_RANGE, out ao1Range);

                        menu_config_block.Get(Menu_Table.AO1_CURRENT_ERROR, out ao1ErrorMode);
                        output += "RANGE=";
                        // Range 1 prints 4..20. Range 0 and any unknown value print 0..20.
                        switch (ao1Range)
                        {
                            case 0:
                            default:
                                output += "0..20";
                                break;
                            case 1:
                                output += "4..20";
                                break;
                        }
                        output += "mA\r\n";
                        // Error modes 1, 2 and 3 have their own text. Mode 0 and any other value
                        // print 23mA.
                        switch (ao1ErrorMode)
                        {
                            case 1:
                                errorMode = "3.5mA";
                                break;
                            case 2:
                                errorMode = "0mA";
                                break;
                            case 3:
                                errorMode = "None";
                                break;
                            default:
                                errorMode = "23mA";
                                break;
                        }
                        output += "O.ERR=" + errorMode + "\r\n";
                    }
                    else
                    {
                        output += "AOUT=VOLT\r\n";
                        menu_config_block.Get(Menu_Table.AO1_VOLTAGE_RANGE, out ao1Range);
                        output += "RANGE=";
                        // Range 1 prints 0..5. Range 0 and any unknown value print 0..10.
                        switch (ao1Range)
                        {
                            case 0:
                            default:
                                output += "0..10";
                                break;
                            case 1:
                                output += "0..5";
                                break;
                        }
                        output += "V\r\n";
                    }
                    output += "OUT=" + makeRangeString(ao1_phyDecPos, rangeMin, rangeMax) + "\r\n";
                }

                // Relay Configuration -----------------------------
                if (Ctrl_Profile.ctrl.unitEnableOutput2 == true)
                {
                    byte relayPhyQuantity, relayPhyDecPos;
                    // Hysteresis and response time are fixed at 1 for the relay text; they are not
                    // read from the block.
                    byte relayHys = 1;
                    byte relayResponseTime = 1;

                    // The relay section reads the same AO1 physical keys as the analog output
                    // section. So when both outputs are enabled, OutputCfg1_phyQuantity ends up
                    // with the same value.
                    menu_config_block.Get(Menu_Table.AO1_PHYSICAL, out relayPhyQuantity);
                    menu_config_block.Get(Menu_Table.AO1_PHYSICAL_POS, out relayPhyDecPos);
                    // respCH is read again because this section can run when the analog output
                    // section was skipped.
                    menu_config_block.Get(Menu_Table.MEASURE_1_RESP, out respCH);

                    output += "=== RELAY ===\r\n";
                    output += "MEASURES " + output_unit_list[relayPhyQuantity] + "\r\n";
                    output += "DEC.P=" + makeDecPosString(relayPhyDecPos) + "\r\n";
                    output += "RESP=" + respCH.ToString() + "\r\n";

                    menu_config_block.Get(Menu_Table.RELAY_CONFIG_FUNCTION_RATE, out relayConfigFunction);
                    menu_config_block.Get(Menu_Table.RELAY_FLAGS, out relayFlags);

                    menu_config_block.Get(Menu_Table.RELAY_OPEN, out relayOpen);
                    menu_config_block.Get(Menu_Table.RELAY_CLOSE, out relayClose);
                    menu_config_block.Get(Menu_Table.RELAY_PULSE_WIDTH, out relayPulseWidth);

                    menu_config_block.Get(Menu_Table.RELAY_RATE_MAX, out relayRateMax);

                    OutputCfg1_phyQuantity = relayPhyQuantity;

                    // Set whenever the relay section runs; it is not cleared anywhere in this
                    // method.
                    output_relay_function_rate = true;

                    output += makeRelayString(1, relayPhyDecPos, relayResponseTime, relayHys, relayClose,
                        relayConfigFunction, relayOpen, relayFlags,
                        relayPulseWidth, relayRateMax);
                }

                byte bLinearization;
                menu_config_block.Get(Menu_Table.LINEARIZATION, out bLinearization);

                //Linearization---------------------------
                output += "=== LINEARIZATION ===\r\n";
                output += "LINEARIZATION=";
                switch (bLinearization)
                {
                    case 0:
                    default:
                        output += "Off";
                        break;

                    case 1:
                        output += "Interpolation";
                        break;
                }
                output += "\r\n";

                // Both register reads must succeed. Because && short-circuits, the output points
                // are not read at all if reading the inputs fails.
                if (bLinearization == 1)
                {
                    // Multi-Points Linearization Table

                    if (
                        Modbus_Poll.modbus.ReadFloat(Ctrl_Profile.ctrl.unitTargetStationID, Regs.LINEAR_input, InterpolPointMax, ref InterPointsInput)
                        && Modbus_Poll.modbus.ReadFloat(Ctrl_Profile.ctrl.unitTargetStationID, Regs.LINEAR_output, InterpolPointMax, ref InterPointsOutput)
                    )
                    {
                        int bufferCount = 0, tableCount = 0;
                        // Counts the pairs where both sides are numbers and moves them to the front.
                        // A NaN on either side marks an unused slot.
                        for (bufferCount = tableCount = 0; bufferCount < InterpolPointMax; bufferCount++)
                        {
                            if (!float.IsNaN(InterPointsInput[bufferCount]) && !float.IsNaN(InterPointsOutput[bufferCount]))
                            {
                                InterPointsInput[tableCount] = InterPointsInput[bufferCount];
                                InterPointsOutput[tableCount] = InterPointsOutput[bufferCount];
                                // Once a pair has been moved forward, its old slot is set to NaN
                                // so it does not show up twice. When both indexes are equal, the
                                // pair was not moved and is left alone. For example, [NaN,1,2]
                                // becomes [1,2,NaN] with tableCount=2.
                                if (tableCount != bufferCount)
                                    InterPointsInput[bufferCount] = InterPointsOutput[bufferCount] = float.NaN;
                                tableCount++;
                            }
                        }
                        InterPointsCount = tableCount;
                        // BufferToTable sorts the pairs by input and refreshes the grid and chart,
                        // so the loop below prints them in ascending input order.
                        BufferToTable();

                        for (bufferCount = 0; bufferCount < tableCount; bufferCount++)
                        {
                            string count = bufferCount.ToString();
                            output += "  X" + count + "=" + InterPointsInput[bufferCount].ToString()
                                + ", Y" + count + "=" + InterPointsOutput[bufferCount].ToString() + "\r\n";
                        }
                    }
                }

                menu_config_block.Get(Menu_Table.FLOW_BIDIRECTIONAL, out flowBidirectional);
                menu_config_block.Get(Menu_Table.FLOW_OFFSET, out flowOffset);
                menu_config_block.Get(Menu_Table.TEMP_OFFSET, out int temperatureOffset);
                menu_config_block.Get(Menu_Table.FLOW_CUTOFF, out flowLowCut);

                // These are the fallbacks used when the readback fails: unit indexes 0 and 6, one
                // decimal each, and no unit text appended to the offset lines.
                registerValue = 0x0000;
                decFlow = 1;
                decTemp = 1;
                unitFlow = 0;
                unitTemp = 6;
                unitFlowStr = "";
                unitTempStr = "";
                // The readback fills registerValue only on success, so a failed call keeps the
                // defaults above.
                if (Ctrl_Profile.ctrl.fts_factory_command_readback(0xc001, 0x000, ref registerValue))
                {
                    // The register packs four 4-bit fields, low nibble first. For example, 0x1234
                    // gives unitFlow=4, unitTemp=3, decFlow=2 and decTemp=1.
                    unitFlow = (byte)(registerValue & 0x000F);
                    registerValue >>= 4;
                    unitTemp = (byte)(registerValue & 0x000F);
                    registerValue >>= 4;

                    decFlow = (byte)(registerValue & 0x000F);
                    registerValue >>= 4;
                    decTemp = (byte)(registerValue & 0x000F);

                    // A nibble can be as large as 15. If output_unit_list is shorter than that,
                    // the lookup throws into the catch block.
                    unitFlowStr = " " + output_unit_list[unitFlow];
                    unitTempStr = " " + output_unit_list[unitTemp];
                }

                output += "=== OFFSET ===\r\n";
                output += "FLOW=" + makeValueString(decFlow, flowOffset) + unitFlowStr + "\r\n";
                output += "TEMPERATURE=" + makeValueString(decTemp, temperatureOffset) + unitTempStr + "\r\n";
                output += "FLOW LOW-CUT=" + makeValueString(decFlow, flowLowCut) + unitFlowStr + "\r\n";

                output += "BIDIRECTIONAL=";
                if (flowBidirectional == 0)
                {
                    output += "NO";
                }
                else
                {
                    output += "YES";
                }
                output += "\r\n";

                // Saves the decoded units and decimals to form fields so code outside this method
                // sees the same scaling that was printed here.
                output_cfg_offset_rate_index = unitFlow;
                output_cfg_offset_rate_decimal = decFlow;
                output_cfg_offset_temperature_index = unitTemp;
                output_cfg_offset_temperature_decimal = decTemp;

                menu_config_block.Get(Menu_Table.MODBUS_STATION_ID, out modbusID);
                menu_config_block.Get(Menu_Table.MODBUS_BAUD_RATE, out modbusBaud);
                menu_config_block.Get(Menu_Table.MODBUS_PARITY, out modbusParity);
                menu_config_block.Get(Menu_Table.MODBUS_STOP_BIT, out modbusStopBit);

                // ModbusType is set to 1 every time, whatever the block contains.
                ModbusType = 1;
                ModbusID = modbusID;
                ModbusBaud = modbusBaud;
                ModbusParity = modbusParity;
                ModbusStopBit = modbusStopBit;

                output += "=== PROTOCOL ===\r\n";
                output += "ID=" + modbusID.ToString() + "\r\n";
                output += "BAUD=" + baudStr[modbusBaud] + "\r\n";
                output += "P.CHK=" + parityStr[modbusParity] + "\r\n";
                output += "S.BIT=" + stopBitStr[modbusStopBit] + "\r\n";
                
                menu_config_block.Get(Menu_Table.OPTION_BRIGHTNESS, out optionBL);
                output += "=== OPTION ===\r\n";
                output += "\r\n";
                output += "BRIGHTNESS=LEVEL " + optionBL.ToString() + "\r\n";
                output += "E.PASS=";
                menu_config_block.Get(Menu_Table.OPTION_PASSWORD_SYS, out optionPassword);
                // The code is printed only when the flag is exactly 0x01. This last line has no
                // trailing CRLF.
                if (optionPassword == 0x01)
                {
                    output += "YES\r\n";
                    menu_config_block.Get(Menu_Table.OPTION_PASSWORD_CODE, out optionPasswordCode);
                    output += "PASSWORD=" + optionPasswordCode.ToString();
                }
                else
                {
                    output += "NO";
                }

            }
            catch (Exception)
            {
                // The partly built text is thrown away, and the Write and Save buttons keep their
                // previous enabled state.
                Ctrl_Profile.ctrl.ctrlStatus = "Menu Block Explain Error";
                updateStatusLabel();
                return;
            }

            textBoxMenu_Info.Text = output;
            buttonSetting_Menu_Write.Enabled = true;
            buttonSetting_Menu_Save.Enabled = true;
        }
        #endregion

        #region Factory

#region Factory - Analog Output Calibration
        /// <summary>
        /// selected_id 100 re-enables the controls and sets every point index to 100. -1 disables
        /// the controls and returns. Values 0 to 3 choose a calibration index: they set the labels,
        /// move that index to its next point, read the point's DAC value from the device and output
        /// it. Index 100 works as a "before the first point" marker: the next increment makes it
        /// 101, which is at least the point count, so it wraps to 0.
        /// </summary>
        private void FactoryDacButtonControl(int selected_id)
        {
            textBoxAnalogOutput.Clear();
            textBoxAnalogOutput.Focus();

            if (selected_id == 100)
            {
                buttonCh1Volt.Enabled = true;
                buttonCh1Curr.Enabled = true;
                buttonCh2Relay.Enabled = true;
                buttonCh2Relay.SetStateIdle();
                textBoxAnalogOutput.Enabled = true;

                ChOutputPointIdx[0] = 100;
                ChOutputPointIdx[1] = 100;
                ChOutputPointIdx[2] = 100;
                ChOutputPointIdx[3] = 100;
            }
            else
            {
                // Both channel-1 buttons are reset to black, then the selected one is turned red.
                // Indexes 2 and 3 leave both black.
                buttonCh1Volt.ForeColor = System.Drawing.Color.Black;
                buttonCh1Curr.ForeColor = System.Drawing.Color.Black;
                // This runs before the switch, so ChOutputChannelIdx takes the new value even for
                // -1.
                ChOutputChannelIdx = selected_id;


                switch (selected_id)
                {
                    case 0:
                        labelAnalogOutput.Text = get_local_string("Fat_Input_OUT1V");
                        labelAnalogOutputUnit.Text = get_local_string("Fat_Unit_V");
                        buttonCh1Volt.ForeColor = System.Drawing.Color.Red;
                        break;
                    case 1:
                        labelAnalogOutput.Text = get_local_string("Fat_Input_OUT1C");
                        labelAnalogOutputUnit.Text = get_local_string("Fat_Unit_mA");
                        buttonCh1Curr.ForeColor = System.Drawing.Color.Red;
                        break;
                    case 2:
                        labelAnalogOutput.Text = get_local_string("Fat_Input_OUT2V");
                        labelAnalogOutputUnit.Text = get_local_string("Fat_Unit_V");
                        break;
                    case 3:
                        labelAnalogOutput.Text = get_local_string("Fat_Input_OUT2C");
                        labelAnalogOutputUnit.Text = get_local_string("Fat_Unit_mA");
                        break;

                    case -1:
                        buttonCh1Volt.Enabled = false;
                        buttonCh1Curr.Enabled = false;
                        buttonCh2Relay.Enabled = false;
                        buttonCh2Relay.SetStateIdle();

                        textBoxAnalogOutput.Enabled = false;
                        return;
                }

                // Control Point
                ChOutputPointIdx[selected_id]++;
                if (ChOutputPointIdx[selected_id] >= Ctrl_Profile.ctrl.factoryCalibDacPointCount)
                {
                    ChOutputPointIdx[selected_id] = 0;
                }

                // The value is kept in ChOutputChannelDAC so the Enter handler can send it
                // together with the typed measurement.
                ChOutputChannelDAC = Ctrl_Profile.ctrl.gth_dac_calib_get_dac(
                    (byte)CalibIdx2Channel[selected_id],
                    (byte)CalibIdx2Type[selected_id],
                    (byte)ChOutputPointIdx[selected_id]);

                // A failure only changes the status text; the point index has already moved on.
                if (Ctrl_Profile.ctrl.gth_dac_calib_set_dac(
                    (byte)CalibIdx2Channel[selected_id],
                    (byte)CalibIdx2Type[selected_id],
                    ChOutputChannelDAC) == true)
                {
                    Ctrl_Profile.ctrl.ctrlStatus = "Set Output (DAC=" + ChOutputChannelDAC.ToString() + ") Successful";
                }
                else
                {
                    Ctrl_Profile.ctrl.ctrlStatus = "Set Output Failed";
                }

                updateStatusLabel();
            }
        }

        /// <summary>
        /// Resets both channel-1 point indexes to 100 so that choosing either channel-1 output
        /// starts again at point 0. The channel-2 handlers do not reset, so they keep cycling from
        /// where they were.
        /// </summary>
        private void buttonCh1Volt_Click(object sender, EventArgs e)
        {
            ChOutputPointIdx[0] = 100;
            ChOutputPointIdx[1] = 100;
            FactoryDacButtonControl(0);
        }

        private void buttonCh1Curr_Click(object sender, EventArgs e)
        {
            ChOutputPointIdx[0] = 100;
            ChOutputPointIdx[1] = 100;
            FactoryDacButtonControl(1);
        }

        private void buttonCh2Volt_Click(object sender, EventArgs e)
        {
            FactoryDacButtonControl(2);
        }

        private void buttonCh2Curr_Click(object sender, EventArgs e)
        {
            FactoryDacButtonControl(3);
        }

        /// <summary>
        /// Sends command 0x0110 with 1 when the button reads active and 0 otherwise. If the command
        /// fails, the button is put back to idle so it does not show a state the device did not
        /// accept.
        /// </summary>
        private void buttonCh2Relay_Click(object sender, EventArgs e)
        {
            if (buttonCh2Relay.ActiveState == true)
            {
                if (Ctrl_Profile.ctrl.fts_factory_command(0x0110, 0x0001) == true)
                {
                    Ctrl_Profile.ctrl.ctrlStatus = "Enable Relay Done";
                }
                else
                {
                    Ctrl_Profile.ctrl.ctrlStatus = "Enable Relay FAIL";
                    buttonCh2Relay.SetStateIdle();
                }
            }
            else
            {
                if (Ctrl_Profile.ctrl.fts_factory_command(0x0110, 0x0000) == true)
                {
                    Ctrl_Profile.ctrl.ctrlStatus = "Disable Relay Done";
                }
                else
                {
                    Ctrl_Profile.ctrl.ctrlStatus = "Disable Relay FAIL";
                    buttonCh2Relay.SetStateIdle();
                }
            }

            updateStatusLabel();
        }


        /// <summary>
        /// Cycles the point count through 1..factoryCalibDacPointMax. For example, with a max of 3
        /// it goes 2, 3, 1. The singular label is used only for 1.
        /// </summary>
        private void buttonAnalogOutputCalibPoint_Click(object sender, EventArgs e)
        {
            Ctrl_Profile.ctrl.factoryCalibDacPointCount++;

            if (Ctrl_Profile.ctrl.factoryCalibDacPointCount > Ctrl_Profile.ctrl.factoryCalibDacPointMax)
            {
                Ctrl_Profile.ctrl.factoryCalibDacPointCount = 1;
                buttonAnalogOutputCalibPoint.Text = get_local_string("Fat_1_Point");
            }
            else
            {
                buttonAnalogOutputCalibPoint.Text = Ctrl_Profile.ctrl.factoryCalibDacPointCount.ToString() + " " + get_local_string("Fat_Plural_Point");
            }
        }

        /// <summary>
        /// Toggles DAC mode, but only while the port is open. It returns without a status update
        /// while FatCalibModeID is not -1, meaning a flow or temperature calibration is active.
        /// </summary>
        private void buttonAnalogOutputCalib_Click(object sender, EventArgs e)
        {
            if (Ctrl_Profile.ctrl.portOpen == true)
            {
                if (Ctrl_Profile.ctrl.FatCalibModeID != -1)
                {
                    return;
                }

                // Toggle Factory Calibration DAC Feature
                Ctrl_Profile.ctrl.factoryCalibDacEnabled = !Ctrl_Profile.ctrl.factoryCalibDacEnabled;

                if (Ctrl_Profile.ctrl.factoryCalibDacEnabled == true)
                {
                    if (Ctrl_Profile.ctrl.gth_factory_dac(1))
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Enter DAC Mode";

                        buttonAnalogOutputCalibPoint.Enabled = false;
                        buttonAnalogOutputCalib.Text = get_local_string("Fat_Disable");

                        // Voltage is index 0 and current is index 1. With both enabled,
                        // calibration runs 0 then 1 (max 2). With voltage only it runs 0 (max 1).
                        // With current only it starts at 1 (max 2). With neither, chSel stays 0
                        // and ChOutputChannelMax keeps its previous value.
                        int chSel = 0;
                        if ((Ctrl_Profile.ctrl.unitEnableAO_Current1 == true) && (Ctrl_Profile.ctrl.unitEnableAO_Voltage1 == true))
                        {
                            chSel = 0;
                            ChOutputChannelMax = 2;
                        }
                        else if ((Ctrl_Profile.ctrl.unitEnableAO_Current1 == false) && (Ctrl_Profile.ctrl.unitEnableAO_Voltage1 == true))
                        {
                            chSel = 0;
                            ChOutputChannelMax = 1;
                        }
                        else if ((Ctrl_Profile.ctrl.unitEnableAO_Current1 == true) && (Ctrl_Profile.ctrl.unitEnableAO_Voltage1 == false))
                        {
                            chSel = 1;
                            ChOutputChannelMax = 2;
                        }

                        ChOutputChannelIdx = chSel;
                        // The call with 100 comes first so every point index is at 100. Selecting
                        // the channel then moves its index to point 0 and outputs that DAC value.
                        FactoryDacButtonControl(100);
                        FactoryDacButtonControl(ChOutputChannelIdx);
                    }
                    else
                    {
                        Ctrl_Profile.ctrl.factoryCalibDacEnabled = false;
                        Ctrl_Profile.ctrl.ctrlStatus = "Enter DAC Mode Error";
                        System.Media.SystemSounds.Beep.Play();
                    }
                }
                else
                {
                    if (Ctrl_Profile.ctrl.gth_factory_dac(0))
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Exit DAC Mode";
                    }
                    else
                    {
                        Ctrl_Profile.ctrl.ctrlStatus = "Exit DAC Mode Error";
                    }

                    buttonAnalogOutputCalibPoint.Enabled = true;

                    // Disables the calibration buttons and the entry box without stepping any
                    // point.
                    FactoryDacButtonControl(-1);

                    buttonAnalogOutputCalib.Text = get_local_string("Fat_Enable");
                    buttonAnalogOutputCalib.Focus();
                }
            }
            else
            {
                Ctrl_Profile.ctrl.ctrlStatus = "Port Not Open";
            }

            updateStatusLabel();
        }
        /// <summary>
        /// Enter stores the typed measurement for the current point and advances. Other keys are
        /// filtered so the box only ever holds text that parses as a float.
        /// </summary>
        private void textBoxAnalogOutput_KeyPress(object sender, KeyPressEventArgs e)
        {

            if (e.KeyChar == '\r')
            {
                // Write POINT
                float ref_float;
                // Text that does not parse under the current culture is ignored without any status
                // message.
                if (!float.TryParse(textBoxAnalogOutput.Text, out ref_float))
                {
                    return;
                }

                if (Ctrl_Profile.ctrl.gth_dac_calib_set_point(
                    (byte)CalibIdx2Channel[ChOutputChannelIdx],
                    (byte)CalibIdx2Type[ChOutputChannelIdx],
                    (byte)ChOutputPointIdx[ChOutputChannelIdx],
                    ChOutputChannelDAC,
                    ref_float) == false)
                {
                    Ctrl_Profile.ctrl.ctrlStatus = "Write DAC Point Failed";
                    updateStatusLabel();
                    return;
                }

                // After the last point of a calibration index (index+1 reaches the count), the
                // points for that index are reset and the next index is selected. Once the index
                // reaches ChOutputChannelMax, calling the toggle handler leaves DAC mode. For
                // example, with 2 points and max 2, the sequence is index 0 points 0 and 1, then
                // index 1 points 0 and 1, then exit.
                if ((ChOutputPointIdx[ChOutputChannelIdx] + 1) >= Ctrl_Profile.ctrl.factoryCalibDacPointCount)
                {
                    Ctrl_Profile.ctrl.gth_dac_calib_reset_points(ChOutputChannelIdx);
                    ChOutputChannelIdx++;
                    if (ChOutputChannelIdx >= ChOutputChannelMax)
                    {
                        // The flag is true at this point, so the shared toggle handler takes its
                        // exit branch.
                        buttonAnalogOutputCalib_Click(null, null);
                        return;
                    }
                }
                // The next point index wraps through the 100 marker set when DAC mode was entered,
                // so a new channel starts at point 0.
                FactoryDacButtonControl(ChOutputChannelIdx);
            }
            else if (e.KeyChar != 8) // 0x08 is Backspace
            {
                string strText = ((TextBox)sender).Text;
                if (strText == string.Empty)
                {
                    // A lone leading sign is accepted even though it does not parse as a float on
                    // its own.
                    if (e.KeyChar == '-' || e.KeyChar == '+')
                    {
                        return;
                    }
                }
                strText = strText + e.KeyChar.ToString();
                float out_float;
                if (!float.TryParse(strText, out out_float))
                {
                    // Setting Handled drops a key that would make the text unparseable.
                    e.Handled = true;
                }
            }
        }
#endregion

        #region Factory - Flow, Temp. Calibration

        /// <summary>
        /// Setting FatCalibModeID to -1 allows the DAC mode toggle in buttonAnalogOutputCalib_Click
        /// to run again.
        /// </summary>
        private void FatCalib_Disable()
        {

            int linear_point_count;

            linear_point_count = 0;
            Ctrl_Profile.ctrl.FatCalibModeID = -1;

            if (linear_point_count > 0)
            {
                Ctrl_Profile.ctrl.fts_factory_command(0x0201, 0xFFFF);
            }
        }

        /// <summary>
        /// Marks the point as "Offset" and passes this form and index 0 to the control's offset
        /// calibration routine.
        /// </summary>
        private void buttonFat_Offset_Click(object sender, EventArgs e)
        {
            int index = 0;
            Ctrl_Profile.ctrl.FatCalibPoint = "Offset";

            Ctrl_Profile.ctrl.calib_main_2_offset(this, index);

            updateStatusLabel();
        }

        /// <summary>
        /// Marks the point as "Upper" and runs the main calibration routine for index 1 with the
        /// flag true.
        /// </summary>
        private void buttonFat_Upper_Click(object sender, EventArgs e)
        {
            int index = 1;

            Ctrl_Profile.ctrl.FatCalibPoint = "Upper";
            Ctrl_Profile.ctrl.calib_main_2(this, index, true);

            updateStatusLabel();

        }

        /// <summary>
        /// offset_sign picks one bit in LogADC_SignBitArray, with 16 bits per word. For example, 18
        /// means word 1, bit 2. When that bit is set the value is negated. The result is an int, so
        /// all 65535 negates without overflow.
        /// </summary>
        private int output_calc_ushort_to_real(ushort value, int offset_sign)
        {
            int sign_bit_shift = offset_sign / 16;
            int sign_bit_shift_bits = offset_sign % 16;
            int offset_sign_bit = ((LogADC_SignBitArray[sign_bit_shift] & (1 << sign_bit_shift_bits)) != 0) ? (1) : (0);

            int result;

            result = value;
            if (offset_sign_bit != 0)
            {
                result *= -1;
            }

            return result;
        }

        /// <summary>
        /// Each following element uses the next sign bit. des must be at least as long as src.
        /// </summary>
        private void output_calc_ushort_to_int_array(ushort [] src, int[] des, int offset)
        {
            int length = src.Length;
            for (int i = 0; i < length; i++)
            {
                des[i] = output_calc_ushort_to_real(src[i], offset);
                offset++;
            }
        }

        private void output_calc_ushort_reset(ref ushort[] array, ushort value)
        {
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = value;
            }
        }

        /// <summary>
        /// This is a linear mapping with 5461.25 counts at 0 mV and 109.225 counts per mV. For
        /// example, 16383.75 gives (16383.75-5461.25)/109.225 = 100.
        /// </summary>
        private double output_conversion_com_to_mV(ushort nValue)
        {
            return (nValue - 5461.25) / 109.225;
        }

        /// <summary>
        /// This is a linear mapping with 2047.96875 counts at zero and 20.4796875 counts per ohm.
        /// For example, 4095.9375 gives 100.
        /// </summary>
        private double output_conversion_com_to_OHM(ushort nValue)
        {
            return  (nValue - 2047.96875) / (20.4796875);
        }

#endregion

        #region Factory - Backup Functions
        /// <summary>
        /// After confirmation, sends command 0x0405 with 1. It then reloads the info data whether
        /// or not the command succeeded.
        /// </summary>
        private void buttonFat_Calib_Recall_Ex_Click(object sender, EventArgs e)
        {
            if (
                QueryAction("Confirmation", "Recall Backup Calibration ?") != true
                )
            {
                return;
            }

            if (Ctrl_Profile.ctrl.fts_factory_command(0x0405, 0x0001))
            {
                Ctrl_Profile.ctrl.ctrlStatus = "Calib Recall " + get_local_string("Result_OK");
            }
            else
            {
                Ctrl_Profile.ctrl.ctrlStatus = "Calib Recall " + get_local_string("Result_FAIL");
            }
            updateStatusLabel();

            ReadInfoOriginalData();
        }

        private void buttonFat_Calib_Backup_Ex_Click(object sender, EventArgs e)
        {
            if (
                QueryAction("Confirmation", "Overwrite Backup Calibration ?") != true
                )
            {
                return;
            }

            bool ret = false;
            DateTime time1 = DateTime.Now;
            ushort tmp;

            // Packs the current date into one word: the year minus 2000 in bits 9 and up, the
            // month in bits 5 to 8 and the day in bits 0 to 4.
            tmp = (ushort)(time1.Year - 2000);
            tmp <<= 4;
            tmp += (ushort)(time1.Month);
            tmp <<= 5;
            tmp += (ushort)(time1.Day);

            // The date is written first. The backup command is sent only if that write succeeded,
            // and the status shows OK only if both steps succeed.
            ret = Modbus_Poll.modbus.WriteSingleUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.calibrationDate, tmp);
            if (ret)
            {
                if (Ctrl_Profile.ctrl.fts_factory_command(0x0404, 0x0001) == false)
                    ret = false;
            }

            if (ret)
            {
                Ctrl_Profile.ctrl.ctrlStatus = get_local_string("Calib_ALL_Backup") + get_local_string("Result_OK");
            }
            else
            {
                Ctrl_Profile.ctrl.ctrlStatus = get_local_string("Calib_ALL_Backup") + get_local_string("Result_FAIL");
            }
            updateStatusLabel();
        }

        #endregion

        #region Factory - Manufacture Mode
        /// <summary>
        /// The branch depends on ActiveState. When it is true, bit 0 of the manufacturing register
        /// is cleared and the target station is taken from the serial number. When it is false, bit
        /// 0 is set and the station is taken from the address register. Every step must succeed. If
        /// any step fails, ActiveState is set back so the button matches the device again.
        /// </summary>
        private void buttonMNF_SW_Click(object sender, EventArgs e)
        {
            ushort station, mnf_finish;

            if (buttonMNF_SW.ActiveState == true)
            {
                ushort[] data = new ushort[8];
                byte[] data_byte = new byte[16];

                if (Modbus_Poll.modbus.ReadUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.serialNo, (ushort)data.Length, ref data))
                {
                    int length = 16;
                    for (int i = 0; i < data.Length; i++)
                    {
                        // Each register holds two bytes, low byte first. For example, 0x3231 gives
                        // 0x31 then 0x32.
                        data_byte[2 * i] = (byte)data[i];
                        data_byte[(2 * i) + 1] = (byte)(data[i] >> 8);

                        // The string ends at the first zero byte. For example, registers 0x3231
                        // and 0x0033 give bytes 31 32 33 00, so the length is 3.
                        if (data_byte[2 * i] == 0)
                        {
                            length = 2 * i;
                            break;
                        }
                        else if (data_byte[(2 * i) + 1] == 0)
                        {
                            length = (2 * i) + 1;
                            break;
                        }
                    }

                    string serial_no = System.Text.Encoding.ASCII.GetString(data_byte, 0, length);
                    // The station is taken from the last two characters as decimal digits. For
                    // example, a serial number ending in "12" gives station 12.
                    byte read_station = (byte)(((data_byte[length - 2] - 0x30) * 10) + (data_byte[length - 1] - 0x30));
                    if (Ctrl_Profile.ctrl.fts_factory_command(0x0301, 0x0e5f) == true)
                    {
                        mnf_finish = 0x0000;
                        if (Modbus_Poll.modbus.ReadSingleUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.manufacturing, ref mnf_finish) == true)
                        {
                            mnf_finish &= 0xFFFE;
                            if (Modbus_Poll.modbus.WriteSingleUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.manufacturing, mnf_finish) == true)
                            {
                                // If the station changes, the display timer is stopped, both
                                // target fields are switched and the timer is restarted. The
                                // Modbus settings are then saved so later polling uses the new
                                // address.
                                if (Ctrl_Profile.ctrl.unitTargetStationID != read_station)
                                {
                                    timerDisplay.Stop();
                                    Ctrl_Profile.ctrl.unitTargetStationID_Last = Ctrl_Profile.ctrl.unitTargetStationID = read_station;
                                    timerDisplay_Enable();
                                    ini_write_modbus_all(Ctrl_Profile.ctrl.portOpen);
                                }
                                factory_update_mnf_label();
                                return;
                            }
                        }
                    }
                }
                buttonMNF_SW.ActiveState = false;
            }
            else
            {
                if (Ctrl_Profile.ctrl.fts_factory_command(0x0301, 0x0e5f) == true)
                {
                    station = 1;
                    if (Modbus_Poll.modbus.ReadSingleUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.address485, ref station) == true)
                    {
                        ushort mnf_enable;
                        mnf_enable = 0x0000;
                        // The read result is not checked. If the read fails, the value written
                        // back is the 0 preset here with bit 0 set.
                        Modbus_Poll.modbus.ReadSingleUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.manufacturing, ref mnf_enable);
                        mnf_enable |= 0x0001;
                        if (Modbus_Poll.modbus.WriteSingleUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.manufacturing, mnf_enable) == true)
                        {
                            if (Ctrl_Profile.ctrl.unitTargetStationID != station)
                            {
                                timerDisplay.Stop();
                                Ctrl_Profile.ctrl.unitTargetStationID_Last = Ctrl_Profile.ctrl.unitTargetStationID = (byte)station;
                                timerDisplay_Enable();
                                ini_write_modbus_all(Ctrl_Profile.ctrl.portOpen);
                            }
                            factory_update_mnf_label();
                            Ctrl_Profile.ctrl.ctrlStatus = get_local_string("Fat_MNF_Done") + get_local_string("Result_OK");

                            updateStatusLabel();

                            return;
                        }
                    }
                }
                buttonMNF_SW.ActiveState = true;
            }

        }

        private void factory_update_mnf_label()
        {

        }

#endregion

        #region Factory - Output Calibration Supplement
        /// <summary>
        /// Returns an empty string for null, so the grid handlers can treat blank and missing cells
        /// the same way.
        /// </summary>
        private string ObjectToString(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            else
            {
                return obj.ToString();
            }
        }

        /// <summary>
        /// A null, empty or unconvertible value returns the float whose bits are all ones. That is
        /// a NaN, which the table code uses to mark an unused row.
        /// </summary>
        private float ObjectToFloat(object obj)
        {
            bool error = false;
            string str = "";

            if (obj == null)
            {
                error = true;
            }
            else
            {
                str = obj.ToString();
                if (str == "")
                {
                    error = true;
                }
            }

            float data;
            if (error == false)
            {
                try
                {
                    data = Convert.ToSingle(str);
                }
                catch (Exception)
                {
                    data = BitConverter.ToSingle(BitConverter.GetBytes(UInt32.MaxValue), 0);
                }                
            }
            else
            {
                data = BitConverter.ToSingle(BitConverter.GetBytes(UInt32.MaxValue), 0);
            }

            return data;
        }

        /// <summary>
        /// Formats the value with four decimals, then strips trailing zeros and at most one '.'.
        /// For example, 1.5000 becomes "1.5", and 2.0000 becomes "2". The loop stops right after
        /// removing '.', so zeros in the integer part, as in 100, are kept.
        /// </summary>
        private string FloatToString(float value)
        {
            char[] charsToTrim = { '0', '.' };
            string str = value.ToString("F4");
            // The loop continues while the last character is '0' or '.'.
            while (str.LastIndexOfAny(charsToTrim) == (str.Length - 1))
            {
                string c = str.Substring(str.Length - 1);
                str = str.Remove(str.Length - 1, 1);
                if (str.Length <= 1 || c == ".")
                {
                    break;
                }
            }
            return str;
        }

        // Span Calculation 
        // Input = x and Output = y
        private void SpanCalc(float x0, float x1, ref float X0, ref float X1)
        {
            float tickDiv = 20f;
            float diff = x1 - x0;
            float tmp;
            int x;

            // A tiny or reversed span is returned unchanged, which also avoids dividing by a zero
            // tick.
            if (diff < 0.00001)
            {
                X0 = x0;
                X1 = x1;
                return;
            }

            tmp = (diff / tickDiv);

            x = Convert.ToInt32(x1 / tmp);
            X1 = (x + 1) * tmp;

            x = Convert.ToInt32(x0 / tmp);
            X0 = (x - 1) * tmp;
        }

        /// <summary>
        /// Reads every grid row and keeps those where both cells convert to a number, packing them
        /// to the front of the buffers. A row with only one valid cell is dropped here. Buffer
        /// slots past the new count keep their old values but lie outside InterPointsCount.
        /// </summary>
        private void TableSort()
        {
            int src, des;

            for (src = des = 0; src < InterpolPointMax; src++)
            {
                float input, output;

                input = ObjectToFloat(dataGridViewInter.Rows[src].Cells[0].Value);
                output = ObjectToFloat(dataGridViewInter.Rows[src].Cells[1].Value);

                if (!(float.IsNaN(input) || float.IsNaN(output)))
                {
                    InterPointsInput[des] = input;
                    InterPointsOutput[des] = output;
                    des++;
                }
            }

            InterPointsCount = des;

            BufferToTable();
        }

        /// <summary>
        /// Sorts the first InterPointsCount pairs by input, keeping each output with its input. It
        /// then writes them to the top grid rows, blanks the rest and redraws the chart. The grid
        /// must have at least InterpolPointMax rows.
        /// </summary>
        private void BufferToTable()
        {
            int bufferCount;
            int tmpCount = InterPointsCount;

            float tmpInput, tmpOutput, min, max;
            int tmpI, tmpJ;

            // Buffer Sorting ----------------------------
            for (tmpI = 0; tmpI < tmpCount; tmpI++)
            {
                tmpInput = InterPointsInput[tmpI];

                for (tmpJ = tmpI + 1; tmpJ < tmpCount; tmpJ++)
                {
                    // tmpInput holds the smallest input found so far for slot tmpI, and each
                    // smaller one is swapped in. For example, [3,1,2] becomes [1,3,2] and then
                    // [1,2,3].
                    if (tmpInput > InterPointsInput[tmpJ])
                    {
                        InterPointsInput[tmpI] = InterPointsInput[tmpJ];
                        InterPointsInput[tmpJ] = tmpInput;
                        tmpInput = InterPointsInput[tmpI];

                        tmpOutput = InterPointsOutput[tmpI];
                        InterPointsOutput[tmpI] = InterPointsOutput[tmpJ];
                        InterPointsOutput[tmpJ] = tmpOutput;
                    }
                }
            }

            // Table Filter
            min = float.MaxValue;
            max = float.MinValue;
            for (bufferCount = 0; bufferCount < tmpCount; bufferCount++)
            {
                dataGridViewInter.Rows[bufferCount].Cells[0].Value = InterPointsInput[bufferCount].ToString();
                dataGridViewInter.Rows[bufferCount].Cells[1].Value = InterPointsOutput[bufferCount].ToString();
                dataGridViewInter.Rows[bufferCount].ErrorText = null;

                if (min > InterPointsOutput[bufferCount])
                {
                    min = InterPointsOutput[bufferCount];
                }

                if (max < InterPointsOutput[bufferCount])
                {
                    max = InterPointsOutput[bufferCount];
                }
            }

            // Blanks the rows below the valid pairs, so rows that TableSort dropped disappear from
            // the grid.
            for (; bufferCount < InterpolPointMax; bufferCount++)
            {
                dataGridViewInter.Rows[bufferCount].Cells[0].Value = "";
                dataGridViewInter.Rows[bufferCount].Cells[1].Value = "";
                dataGridViewInter.Rows[bufferCount].ErrorText = null;
            }

            // Table to Chart
            chartInter.Annotations.Clear();
            chartInter.Series[0].Points.Clear();

            // A line needs at least two points. With fewer, the chart shows the info text instead.
            if (tmpCount > 1)
            {
                for (bufferCount = 0; bufferCount < tmpCount; bufferCount++)
                {
                    chartInter.Series[0].Points.AddXY(InterPointsInput[bufferCount], InterPointsOutput[bufferCount]);
                }
            }
            else
            {
                System.Windows.Forms.DataVisualization.Charting.TextAnnotation textAnnotation1 = new System.Windows.Forms.DataVisualization.Charting.TextAnnotation();

                textAnnotation1.Text = get_local_string("Int_Info");
                textAnnotation1.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
                textAnnotation1.X = 28;
                textAnnotation1.Y = 40;
                textAnnotation1.ForeColor = Color.Red;
                textAnnotation1.Font = new Font("Calibri", 14, FontStyle.Regular);
                textAnnotation1.Width = 50;
                textAnnotation1.Height = 50;
                chartInter.Annotations.Add(textAnnotation1);
            }
        }

        /// <summary>
        /// Splits the client area, less fixed header margins, into 10 rows and 2 columns. Each size
        /// is the difference between rounded running totals, so the pieces always add up to the
        /// rounded total. For example, a 105-pixel height gives rows of 10 or 11 pixels that sum to
        /// 105. The grid needs at least 10 rows and 2 columns.
        /// </summary>
        private void FitClientSize(DataGridView dgv)
        {
            int i, width = dgv.ClientSize.Width - 55;
            int height = dgv.ClientSize.Height - 28;
            float col, row;
            col = width / 2f;
            row = height / 10f;

            // Rounding
            int tmp = 0;
            for (i = 0; i < 10; i++)
            {
                int s = Convert.ToInt32(row * (i + 1));
                dgv.Rows[i].Height = s - tmp;
                tmp = s;
            }

            dgv.ColumnHeadersHeight = 26;

            tmp = 0;
            for (i = 0; i < 2; i++)
            {
                int s = Convert.ToInt32(col * (i + 1));
                dgv.Columns[i].Width = s - tmp;
                tmp = s;
            }
            dgv.RowHeadersWidth = 53;
        }

        private void dataGridViewInter_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {

            // The _dgv_sorting flag keeps this handler from acting while TableSort rewrites the
            // grid.
            if (_dgv_sorting == true)
            {
                return;
            }

            string x_obj = ObjectToString(dataGridViewInter.Rows[e.RowIndex].Cells[0].Value);
            string y_obj = ObjectToString(dataGridViewInter.Rows[e.RowIndex].Cells[1].Value);

            // A row with both cells cleared counts as a deletion, and the re-sort removes it from
            // the table.
            if (x_obj == "" && y_obj == "")
            {
                dataGridViewInter.Rows[e.RowIndex].ErrorText = null;
                _dgv_sorting = true;
                TableSort();
                _dgv_sorting = false;
                return;
            }

            string error = "";
            int error_count = 0;

            // If only one side is blank, the row is marked with an error and the table is not
            // re-sorted. For example, a blank output gives "Output can not empty".
            if (x_obj == "")
            {
                error = "Input ";
                error_count++;
            }

            if (y_obj == "")
            {
                error += "Output ";
                error_count++;
            }

            if (error_count > 0)
            {
                error += "can not empty";

                dataGridViewInter.Rows[e.RowIndex].ErrorText = error;
                return;
            }

            // Pass
            dataGridViewInter.Rows[e.RowIndex].ErrorText = null;
            _dgv_sorting = true;
            TableSort();
            _dgv_sorting = false;
            return;
        }

        /// <summary>
        /// Non-empty text must parse as a float. Otherwise Cancel keeps the user in the cell and
        /// the row shows an error. Blank text is accepted, so the end-edit handler can treat it as
        /// a deletion or a missing side.
        /// </summary>
        private void dataGridViewInter_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (_dgv_sorting == true)
            {
                return;
            }

            string str = e.FormattedValue.ToString();
            if (str != "")
            {
                float data;

                if (!float.TryParse(str, out data))
                {
                    e.Cancel = true;
                    dataGridViewInter.Rows[e.RowIndex].ErrorText = "the value must a float number";
                    return;
                }
                dataGridViewInter.Rows[e.RowIndex].ErrorText = "";
            }
            else
            {
                dataGridViewInter.Rows[e.RowIndex].ErrorText = "";
            }
        }

        #endregion

#endregion

    }
}
