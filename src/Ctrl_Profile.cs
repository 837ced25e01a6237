using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

namespace SELDALIX
{
    /// <summary>
    /// Settings and device state shared by the forms, and the device operations built on
    /// Modbus_Poll. Every call goes to station unitTargetStationID; commands go through the
    /// mailbox at Regs.Main_Function and readbacks answer at Regs.Values.
    /// </summary>
    public class Ctrl_Profile
    {
        public static Ctrl_Profile ctrl = new Ctrl_Profile();

        /// <summary>
        /// Start value of FormMain's DAC code: the block address of output 2, the high channel.
        /// </summary>
        public const UInt16 OutputChannelHighAddress = Regs.ch2_voltageOrCurrent;

        // Mailbox commands.
        private const ushort CMD_FACTORY_UNLOCK = 0x0301;
        private const ushort FACTORY_UNLOCK_KEY = 0x0E5F;
        // DAC adjust mode, value 1 enters and 0 leaves. The code is ours: no other command uses it.
        private const ushort CMD_DAC_MODE = 0x0100;
        // Drives an analog output in DAC adjust mode, values {channel, type, DAC code}. Also ours.
        private const ushort CMD_DAC_OUTPUT = 0x0101;

        // Words of the menu configuration image at Regs.Config_Block.
        private const ushort MENU_CONFIG_BLOCK_WORDS = 45;
        // Words of an output block at 0x0088 or 0x00A8.
        private const ushort OUTPUT_CONFIG_WORDS = 16;
        // Written over a DAC point that is not in use.
        private const ushort DAC_POINT_NA = 0xFFFF;

        /// <summary>
        /// One output block, fields in device order; the Int32 fields take two registers, low word
        /// first.
        /// </summary>
        public struct output
        {
            public UInt16 voltageOrCurrent;
            public UInt16 upperOutRange;
            public UInt16 lowerOutRange;
            public UInt16 phyQuantity;
            public Int32 upperMeasureRange;
            public Int32 lowerMeasureRange;
            public UInt16 responseRate;
            public UInt16 alarmMode;
            public Int32 upperPoint;
            public Int32 lowerPoint;
            public UInt16 upperLevel;
            public UInt16 lowerLevel;
        }

        /// <summary>
        /// A device found by Scan.
        /// </summary>
        public struct ModbusDevice
        {
            public int id;
            public int baud_id;
            public int data_type;
            public string baud_string;
            public string data_type_string;
            public string model_name;
            public string fw_version;
        }

        // Serial port; portName, portRate, portDataType, portReadTimeout, portMaxTrial, port485
        // and unitConnect are saved in the ini file.
        public string portName = "COM1";
        public int portRate = 9600;
        public string portDataType = "None-8Bit-1Stop";
        public int portRateIndex = 0;
        public int frameTypeIndex = 0;
        public Parity portParity = Parity.None;
        public StopBits portStopBits = StopBits.One;
        public int portReadTimeout = 500;
        public int portWriteTimeout = 500;
        public int portMaxTrial = 2;
        public bool port485 = true;
        public bool unitConnect = false;
        public bool portOpen = false;
        public bool portScanning = false;

        // Station
        public byte unitTargetStationID = 1;
        /// <summary>
        /// -1: no station polled yet.
        /// </summary>
        public int unitTargetStationID_Last = -1;

        // Scan result
        public ModbusDevice[] mb_device = new ModbusDevice[247];
        public int mb_device_count = 0;
        public bool mb_device_table_update = false;

        // Capabilities, refreshed by seldalix_menu_config_block_read. A clear bit in
        // unitOutputMask means present.
        public ushort unitOutputMask = 0xFFFF;
        public ushort quantityMask = 0xFFFF;
        public ushort factoryOutputMask = 0xFFFF;
        public ushort unitReservedWord_0x056E = 0;
        public bool unitEnableOutput1 = false;
        public bool unitEnableOutput2 = false;
        public bool unitOutputTotalizer = false;
        public bool unitEnableTotalizer = false;
        public bool unitEnableAutoZeroCTA = true;
        public bool unitEnableBackwardCorrection = true;
        public bool unitEnableAO_Current1 = false;
        public bool unitEnableAO_Voltage1 = false;
        public bool unitDAC = true;
        /// <summary>
        /// true: the device works in m/s; false: in m³/h.
        /// </summary>
        public bool output_cfg_velocity_based = true;
        public float output_cfg_pipe_area_x_pf = 1.0f;

        public string ctrlStatus = "";
        public object objectFormMain = null;
        public object portMenuItem = null;
        public bool interfaceCancelled = false;
        public bool nonNumberEntered_unsigned = false;

        // Factory
        public bool factoryModeEnabled = false;
        public bool factoryCalibDacEnabled = false;
        public int factoryCalibDacPointCount = 1;
        public int factoryCalibDacPointMax = 5;
        /// <summary>
        /// The DAC tables at Regs.OutVoltage, loaded by LoadDACPoints: [0-4] volt points x1000,
        /// [5-9] their DAC codes, [10-14] current points x1000, [15-19] their codes; 0xFFFF = N/A.
        /// </summary>
        public ushort[] factoryCalibDacPoints = new ushort[20]
        {
            DAC_POINT_NA, DAC_POINT_NA, DAC_POINT_NA, DAC_POINT_NA, DAC_POINT_NA,
            DAC_POINT_NA, DAC_POINT_NA, DAC_POINT_NA, DAC_POINT_NA, DAC_POINT_NA,
            DAC_POINT_NA, DAC_POINT_NA, DAC_POINT_NA, DAC_POINT_NA, DAC_POINT_NA,
            DAC_POINT_NA, DAC_POINT_NA, DAC_POINT_NA, DAC_POINT_NA, DAC_POINT_NA
        };
        /// <summary>
        /// -1: no flow calibration active.
        /// </summary>
        public int FatCalibModeID = -1;
        public string FatCalibPoint = "";

        // Calib.FormInput: in calInputTitle, calInputQuantity, calInputQuantityUnit ([1] == ""
        // asks for one value); out calCancel, calInputValue.
        public string calInputTitle = "";
        public string[] calInputQuantity = new string[2] { "", "" };
        public string[] calInputQuantityUnit = new string[2] { "", "" };
        public double[] calInputValue = new double[2] { 0.0, 0.0 };
        public bool calCancel = false;

        public ushort totalizerCurrentRateIndex = 0;

        // Auto test error table; 9999 = unused. Order: AO.C, AO.V, AO.CRB, AI.C, AI.V,
        // AI.15K.2W/3W/4W, AI.7K.2W/3W/4W, AI.350R.2W/3W/4W.
        public double toolRwire = 0.0;
        public double[] factoryTestErrorLower_Default = new double[14]
        {
            9999, 9999, 9999, 9999, 9999, 9999, 9999, 9999, 9999, 9999, 9999, 9999, 9999, 9999
        };
        public double[] factoryTestErrorUpper_Default = new double[14]
        {
            9999, 9999, 9999, 9999, 9999, 9999, 9999, 9999, 9999, 9999, 9999, 9999, 9999, 9999
        };

        public string FileNameIni = Path.Combine(Directory.GetCurrentDirectory(), "SELDALIX.ini");

        #region Mailbox
        /// <summary>
        /// Writes {cmd, value} to the mailbox.
        /// </summary>
        public bool fts_factory_command(ushort cmd, ushort value)
        {
            return fts_factory_command(cmd, new ushort[1] { value });
        }

        /// <summary>
        /// Writes {cmd, values...} to the mailbox.
        /// </summary>
        public bool fts_factory_command(ushort cmd, ushort[] values)
        {
            ushort[] data = new ushort[values.Length + 1];
            data[0] = cmd;
            Array.Copy(values, 0, data, 1, values.Length);
            return Modbus_Poll.modbus.WriteUInt16(unitTargetStationID, Regs.Main_Function, (ushort)data.Length, data);
        }

        /// <summary>
        /// Sends the command, then reads one answer word; result is kept on failure.
        /// </summary>
        public bool fts_factory_command_readback(ushort cmd, ushort value, ref ushort result)
        {
            ushort answer = 0;
            if (!fts_factory_command(cmd, value))
                return false;
            if (!Modbus_Poll.modbus.ReadSingleUInt16(unitTargetStationID, Regs.Values, ref answer))
                return false;
            result = answer;
            return true;
        }

        /// <summary>
        /// Sends the command, then reads result.Length answer words; result is kept on failure.
        /// </summary>
        public bool fts_factory_command_readback(ushort cmd, ushort value, ref ushort[] result)
        {
            ushort[] answer = new ushort[result.Length];
            if (!fts_factory_command(cmd, value))
                return false;
            if (!Modbus_Poll.modbus.ReadUInt16(unitTargetStationID, Regs.Values, (ushort)answer.Length, ref answer))
                return false;
            result = answer;
            return true;
        }

        /// <summary>
        /// Sends the command, then reads a float answer; result is kept on failure.
        /// </summary>
        public bool fts_factory_command_readback(ushort cmd, ushort value, ref float result)
        {
            float answer = 0.0f;
            if (!fts_factory_command(cmd, value))
                return false;
            if (!Modbus_Poll.modbus.ReadSingleFloat(unitTargetStationID, Regs.Values, ref answer))
                return false;
            result = answer;
            return true;
        }

        /// <summary>
        /// Unlocks the factory registers. Also called on the link-check thread: no UI here.
        /// </summary>
        public bool gth_factory_unlock()
        {
            return fts_factory_command(CMD_FACTORY_UNLOCK, FACTORY_UNLOCK_KEY);
        }
        #endregion

        #region Device information and settings
        /// <summary>
        /// Reads a string of two characters a register, first in the low byte, up to the first
        /// NUL; s = "" on failure.
        /// </summary>
        public bool gth_get_string(ushort address, ushort words, ref string s)
        {
            ushort[] data = new ushort[words];
            if (!Modbus_Poll.modbus.ReadUInt16(unitTargetStationID, address, words, ref data))
            {
                s = "";
                return false;
            }
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < data.Length * 2; i++)
            {
                char c = (char)((i % 2 == 0) ? (data[i / 2] & 0xFF) : (data[i / 2] >> 8));
                if (c == '\0')
                    break;
                text.Append(c);
            }
            s = text.ToString();
            return true;
        }

        /// <summary>
        /// Station, baud code and frame code at Regs.address485.
        /// </summary>
        public bool gth_read_setting(ref ushort id, ref ushort baudIndex, ref ushort frameIndex)
        {
            ushort[] data = new ushort[3];
            if (!Modbus_Poll.modbus.ReadUInt16(unitTargetStationID, Regs.address485, (ushort)data.Length, ref data))
                return false;
            id = data[0];
            baudIndex = data[1];
            frameIndex = data[2];
            return true;
        }

        /// <summary>
        /// The device switches to the new settings after this write.
        /// </summary>
        public bool gth_write_setting(ushort id, ushort baudIndex, ushort frameIndex)
        {
            ushort[] data = new ushort[3] { id, baudIndex, frameIndex };
            return Modbus_Poll.modbus.WriteUInt16(unitTargetStationID, Regs.address485, (ushort)data.Length, data);
        }

        /// <summary>
        /// Reads the 45-word menu configuration image, then refreshes the capability members.
        /// </summary>
        public bool seldalix_menu_config_block_read(ref ushort[] block)
        {
            ushort[] data = new ushort[MENU_CONFIG_BLOCK_WORDS];
            bool ret = Modbus_Poll.modbus.ReadUInt16(unitTargetStationID, Regs.Config_Block, MENU_CONFIG_BLOCK_WORDS, ref data);
            if (ret)
                block = data;
            read_capabilities();
            return ret;
        }

        /// <summary>
        /// Writes block.Length words of the image; the caller sends 0xC003 to apply it.
        /// </summary>
        public bool seldalix_menu_config_block_write(ushort[] block)
        {
            return Modbus_Poll.modbus.WriteUInt16(unitTargetStationID, Regs.Config_Block, (ushort)block.Length, block);
        }

        /// <summary>
        /// Masks at 0x0510/0x0512 and the word at 0x056E; a failed read keeps the old values.
        /// </summary>
        private void read_capabilities()
        {
            ushort[] masks = new ushort[2];
            if (Modbus_Poll.modbus.ReadUInt16(unitTargetStationID, Regs.outputMask, (ushort)masks.Length, ref masks))
            {
                unitOutputMask = masks[0];
                quantityMask = masks[1];
                unitEnableOutput1 = (unitOutputMask & 0x4000) == 0;     // analog output
                unitEnableOutput2 = (unitOutputMask & 0x8000) == 0;     // relay
                unitOutputTotalizer = (unitOutputMask & 0x0800) == 0;
            }
            ushort reserved = 0;
            if (Modbus_Poll.modbus.ReadSingleUInt16(unitTargetStationID, Regs.pid_reserved_word1, ref reserved))
                unitReservedWord_0x056E = reserved;
        }

        public bool fcm_read_output_config(ushort address, ref Ctrl_Profile.output cfg)
        {
            ushort[] d = new ushort[OUTPUT_CONFIG_WORDS];
            if (!Modbus_Poll.modbus.ReadUInt16(unitTargetStationID, address, OUTPUT_CONFIG_WORDS, ref d))
                return false;
            cfg.voltageOrCurrent = d[0];
            cfg.upperOutRange = d[1];
            cfg.lowerOutRange = d[2];
            cfg.phyQuantity = d[3];
            cfg.upperMeasureRange = (Int32)(d[4] | ((uint)d[5] << 16));
            cfg.lowerMeasureRange = (Int32)(d[6] | ((uint)d[7] << 16));
            cfg.responseRate = d[8];
            cfg.alarmMode = d[9];
            cfg.upperPoint = (Int32)(d[10] | ((uint)d[11] << 16));
            cfg.lowerPoint = (Int32)(d[12] | ((uint)d[13] << 16));
            cfg.upperLevel = d[14];
            cfg.lowerLevel = d[15];
            return true;
        }

        public bool fcm_write_output_config(ushort address, Ctrl_Profile.output cfg)
        {
            ushort[] d = new ushort[OUTPUT_CONFIG_WORDS]
            {
                cfg.voltageOrCurrent,
                cfg.upperOutRange,
                cfg.lowerOutRange,
                cfg.phyQuantity,
                (ushort)cfg.upperMeasureRange, (ushort)(cfg.upperMeasureRange >> 16),
                (ushort)cfg.lowerMeasureRange, (ushort)(cfg.lowerMeasureRange >> 16),
                cfg.responseRate,
                cfg.alarmMode,
                (ushort)cfg.upperPoint, (ushort)(cfg.upperPoint >> 16),
                (ushort)cfg.lowerPoint, (ushort)(cfg.lowerPoint >> 16),
                cfg.upperLevel,
                cfg.lowerLevel
            };
            return Modbus_Poll.modbus.WriteUInt16(unitTargetStationID, address, OUTPUT_CONFIG_WORDS, d);
        }
        #endregion

        #region Factory - DAC
        /// <summary>
        /// 1 enters DAC adjust mode (after the factory unlock), 0 leaves it.
        /// </summary>
        public bool gth_factory_dac(int mode)
        {
            if (mode != 0 && !gth_factory_unlock())
                return false;
            return fts_factory_command(CMD_DAC_MODE, (ushort)((mode != 0) ? 1 : 0));
        }

        /// <summary>
        /// Loads the DAC tables into factoryCalibDacPoints.
        /// </summary>
        public void LoadDACPoints()
        {
            ushort[] data = new ushort[factoryCalibDacPoints.Length];
            if (Modbus_Poll.modbus.ReadUInt16(unitTargetStationID, Regs.OutVoltage, (ushort)data.Length, ref data))
            {
                Array.Copy(data, factoryCalibDacPoints, data.Length);
                ctrlStatus = "Load DAC Points Done";
            }
            else
                ctrlStatus = "Load DAC Points FAIL";
        }

        // Index in factoryCalibDacPoints of a point's measured value (type 0 volt, 1 current); its
        // DAC code is 5 further. The device keeps one table, so the channel does not enter.
        private static int dac_value_index(int type, int point)
        {
            return ((type == 0) ? 0 : 10) + point;
        }

        private static ushort dac_address(int index)
        {
            return (ushort)(Regs.OutVoltage + 2 * index);
        }

        /// <summary>
        /// The stored DAC code of a point; the last known one if the read fails.
        /// </summary>
        public ushort gth_dac_calib_get_dac(byte channel, byte type, byte point)
        {
            int index = dac_value_index(type, point) + 5;
            ushort code = 0;
            if (Modbus_Poll.modbus.ReadSingleUInt16(unitTargetStationID, dac_address(index), ref code))
                factoryCalibDacPoints[index] = code;
            return factoryCalibDacPoints[index];
        }

        /// <summary>
        /// Drives the output with the DAC code.
        /// </summary>
        public bool gth_dac_calib_set_dac(byte channel, byte type, ushort dac)
        {
            return fts_factory_command(CMD_DAC_OUTPUT, new ushort[3] { channel, type, dac });
        }

        /// <summary>
        /// Stores the measured value (x1000) and the DAC code that produced it.
        /// </summary>
        public bool gth_dac_calib_set_point(byte channel, byte type, byte point, ushort dac, float measured)
        {
            int index = dac_value_index(type, point);
            // 0xFFFF means N/A, so the value stops one below.
            ushort value = (ushort)Math.Max(0.0, Math.Min(65534.0, Math.Round(measured * 1000.0)));
            if (!Modbus_Poll.modbus.WriteSingleUInt16(unitTargetStationID, dac_address(index), value))
                return false;
            if (!Modbus_Poll.modbus.WriteSingleUInt16(unitTargetStationID, dac_address(index + 5), dac))
                return false;
            factoryCalibDacPoints[index] = value;
            factoryCalibDacPoints[index + 5] = dac;
            return true;
        }

        /// <summary>
        /// After a channel's last point: marks the points past factoryCalibDacPointCount N/A, so
        /// only the points just taken count, and reloads the tables. channelIdx is the UI index
        /// (0 OUT1 V, 1 OUT1 mA, 2 OUT2 V, 3 OUT2 mA).
        /// </summary>
        public void gth_dac_calib_reset_points(int channelIdx)
        {
            int count = factoryCalibDacPointMax - factoryCalibDacPointCount;
            if (count > 0)
            {
                ushort[] na = new ushort[count];
                for (int i = 0; i < count; i++)
                    na[i] = DAC_POINT_NA;
                int index = dac_value_index(channelIdx & 1, factoryCalibDacPointCount);
                if (!Modbus_Poll.modbus.WriteUInt16(unitTargetStationID, dac_address(index), (ushort)count, na))
                {
                    ctrlStatus = "Reset DAC Points FAIL";
                    return;
                }
            }
            LoadDACPoints();
        }
        #endregion

        #region Factory - Calibration
        private bool show_input(FormMain form)
        {
            using (Calib.FormInput input = new Calib.FormInput())
            {
                input.ShowDialog(form);
            }
            return !calCancel;
        }

        // Low word first, as the device stores 32-bit values.
        private static ushort[] float_to_words(float value)
        {
            uint bits = BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
            return new ushort[2] { (ushort)bits, (ushort)(bits >> 16) };
        }

        /// <summary>
        /// Asks for the reference temperature (°C; calInput* set by the caller) and sends it with
        /// the command code: 0x0601-0x0603 TS1 upper, lower, reference; 0x0606-0x0608 TS2;
        /// 0x060D, 0x060E, 0x060C both; 0x0610 Tair.
        /// </summary>
        public void calib_temperature(FormMain form, ushort code)
        {
            string name = "Temperature Calibration 0x" + code.ToString("X4");
            if (!show_input(form))
            {
                ctrlStatus = name + " Cancelled";
                return;
            }
            if (fts_factory_command(code, float_to_words((float)calInputValue[0])))
                ctrlStatus = name + " Done";
            else
                ctrlStatus = name + " FAIL";
        }

        /// <summary>
        /// Asks for a counter value (calInput* set by the caller) and writes it at the counter
        /// address.
        /// </summary>
        public void calib_totalizer_counter(FormMain form, ushort address)
        {
            string name = (address == Regs.Totalizer1_counter) ? "Set Totalizer1 Counter" : "Set Totalizer2 Counter";
            if (!show_input(form))
            {
                ctrlStatus = name + " Cancelled";
                return;
            }
            double value = Math.Round(calInputValue[0]);
            if (value < Int32.MinValue || value > Int32.MaxValue)
            {
                ctrlStatus = name + " Invalid Value";
                return;
            }
            if (Modbus_Poll.modbus.WriteSingleInt32(unitTargetStationID, address, (int)value))
                ctrlStatus = name + " Done";
            else
                ctrlStatus = name + " Fail";
        }

        // The flow in the calibration unit: velocity, or volume rate when not velocity based.
        private bool read_flow(ref float flow)
        {
            ushort address = output_cfg_velocity_based ? Regs.Totalizer_velocity : Regs.Totalizer_volume_rate;
            return Modbus_Poll.modbus.ReadSingleFloat(unitTargetStationID, address, ref flow);
        }

        // Asks for the reference flow of a calibration point.
        private bool input_reference_flow(FormMain form)
        {
            calInputTitle = "Please make sure the probe at the reference flow (" + FatCalibPoint + ")";
            calInputQuantity[0] = "Input reference flow";
            calInputQuantityUnit[0] = output_cfg_velocity_based ? "m/s" : "m³/h";
            calInputQuantity[1] = "";
            calInputQuantityUnit[1] = "";
            return show_input(form);
        }

        /// <summary>
        /// Offset point: the flow offset (Regs.flow_offset) moves by reference - measured.
        /// </summary>
        public void calib_main_2_offset(FormMain form, int index)
        {
            FatCalibModeID = index;
            float flow = 0.0f, offset = 0.0f;
            if (!input_reference_flow(form))
                ctrlStatus = "Flow Offset Calibration Cancelled";
            else if (read_flow(ref flow) &&
                     Modbus_Poll.modbus.ReadSingleFloat(unitTargetStationID, Regs.flow_offset, ref offset) &&
                     Modbus_Poll.modbus.WriteSingleFloat(unitTargetStationID, Regs.flow_offset,
                                                         offset + (float)calInputValue[0] - flow))
                ctrlStatus = "Flow Offset Calibration Done";
            else
                ctrlStatus = "Flow Offset Calibration FAIL";
            FatCalibModeID = -1;
        }

        /// <summary>
        /// Upper point: the scale factor (Regs.flow_scaler) is multiplied by reference / measured.
        /// flag true writes it; false only reports it.
        /// </summary>
        public void calib_main_2(FormMain form, int index, bool flag)
        {
            FatCalibModeID = index;
            float flow = 0.0f, scaler = 0.0f;
            if (!input_reference_flow(form))
                ctrlStatus = "Flow " + FatCalibPoint + " Calibration Cancelled";
            else if (!read_flow(ref flow) || flow == 0.0f ||
                     !Modbus_Poll.modbus.ReadSingleFloat(unitTargetStationID, Regs.flow_scaler, ref scaler))
                ctrlStatus = "Flow " + FatCalibPoint + " Calibration FAIL";
            else
            {
                scaler = scaler * (float)calInputValue[0] / flow;
                if (!flag)
                    ctrlStatus = "Flow " + FatCalibPoint + " Scale Factor " + scaler.ToString();
                else if (Modbus_Poll.modbus.WriteSingleFloat(unitTargetStationID, Regs.flow_scaler, scaler))
                    ctrlStatus = "Flow " + FatCalibPoint + " Calibration Done";
                else
                    ctrlStatus = "Flow " + FatCalibPoint + " Calibration FAIL";
            }
            FatCalibModeID = -1;
        }
        #endregion

        /// <summary>
        /// KeyDown filter of the station box: digits, Back and Return pass; for any other key
        /// nonNumberEntered_unsigned is set and KeyPress drops the character.
        /// </summary>
        public void validate_textbox_keydown_unsigned_number(object sender, KeyEventArgs e)
        {
            nonNumberEntered_unsigned = false;
            bool digit = ((e.KeyCode >= Keys.D0) && (e.KeyCode <= Keys.D9) && !e.Shift) ||
                         ((e.KeyCode >= Keys.NumPad0) && (e.KeyCode <= Keys.NumPad9));
            if (!digit && (e.KeyCode != Keys.Back) && (e.KeyCode != Keys.Return))
                nonNumberEntered_unsigned = true;
        }
    }
}
