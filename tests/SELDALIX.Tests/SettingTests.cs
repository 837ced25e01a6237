/*
 * Drives the Setting tab of a connected FormMain end to end: each test seeds device registers over
 * Modbus, clicks or presses the tab's buttons through the Ui helpers, then checks both the
 * controls and the registers the handlers wrote. Station is re-read from the profile on every use,
 * so writes after an Apply that moves the device follow it to its new ID. The .dat tests build
 * block files with DatFile, answer the file dialog with that path, and compare bytes or decoded
 * text. As these asserts use them, register offsets count bytes: block word i sits at 0x01BC +
 * 2·i, which is why block[0x4A / 2] indexes the word at offset 0x4A.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SELDALIX.Tests
{
    /// <summary>
    /// The Setting tab: device protocol, configuration block, offsets, pipe, display lines,
    /// password and brightness, each through the handlers its buttons run.
    /// </summary>
    [Collection("device")]
    public class SettingTests
    {
        /// <summary>
        /// Shared through the xUnit "device" collection, so every test class in it sees the same
        /// fixture and none of them run in parallel; its Dir holds the .dat files written here.
        /// </summary>
        readonly DeviceFixture device;

        public SettingTests(DeviceFixture device)
        {
            this.device = device;
        }

        // A connected FormMain showing the Setting tab, as a user opens it.
        FormMain SettingTab()
        {
            FormMain form = Ui.NewForm(device, "unitConnect=True\n");
            // Index 2 is the Setting page of the form's tab control.
            Ui.SelectTab(form, 2);
            return form;
        }

        /// <summary>
        /// A property, not a cached field: it reads the profile each time, so after Apply moves the
        /// device to a new ID, Put and the asserts address the new station.
        /// </summary>
        static byte Station => Ctrl_Profile.ctrl.unitTargetStationID;

        static void Put(ushort address, params ushort[] words)
        {
            // The word count is the array length, so Put(0x0082, 2, 1) writes two consecutive
            // words; a failed write fails the test here rather than in a later, less clear assert.
            Assert.True(Modbus_Poll.modbus.WriteUInt16(Station, address, (ushort)words.Length, words));
        }

        // The device's block as a .dat file: its 45 words, then their CRC.
        string DatFile(ushort[] block, ushort crc)
        {
            // A GUID in the "N" form gives each call a fresh name, so files from different tests
            // never collide in the shared directory.
            string path = Path.Combine(device.Dir, Guid.NewGuid().ToString("N") + ".dat");
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                // BinaryWriter stores each ushort low byte first, so 45 words plus the CRC make a
                // 92-byte file.
                foreach (ushort word in block)
                    writer.Write(word);
                writer.Write(crc);
            }
            return path;
        }

        [Fact]
        public void Protocol_Read_shows_the_device_and_Apply_moves_the_station_and_reopens_at_the_new_baud()
        {
            using (FormMain form = SettingTab())
            {
                // Baud index 2 and frame index 1 go to 0x0082 and 0x0084 while the ID word at
                // 0x0080 keeps 1; Read must succeed before Apply, as the next test shows Apply
                // sends nothing after a failed Read.
                Put(0x0082, 2, 1);
                Ui.Click(form, "buttonSettingRead_Click", "buttonSettingRead");
                Assert.Equal(1, Ui.Field<NumericUpDown>(form, "numericUpDownDeviceID").Value);
                Assert.Equal(2, Ui.Field<ComboBox>(form, "comboBoxDeviceBaudRate").SelectedIndex);
                Assert.Equal(1, Ui.Field<ComboBox>(form, "comboBoxDeviceFrameType").SelectedIndex);

                Ui.Field<NumericUpDown>(form, "numericUpDownDeviceID").Value = 3;
                Ui.Field<ComboBox>(form, "comboBoxDeviceBaudRate").SelectedIndex = 1;
                Ui.Field<ComboBox>(form, "comboBoxDeviceFrameType").SelectedIndex = 0;
                Ui.Click(form, "buttonSettingApply_Click", "buttonSettingApply");
                // Apply writes ID 3, baud index 1 and frame index 0 to the three words from
                // 0x0080; the form then targets station 3 and reopens its port at the rate for
                // index 1, 19200.
                Assert.Equal(new ushort[] { 3, 1, 0 }, Ui.Words(0x0080, 3, 3));
                Assert.Equal(3, Station);
                Assert.Equal(19200, Ctrl_Profile.ctrl.portRate);
                Assert.True(Modbus_Poll.modbus.IsOpen());
            }
        }

        [Fact]
        public void Protocol_Apply_after_a_failed_Read_sends_nothing()
        {
            using (FormMain form = SettingTab())
            {
                // Writing 2 into the ID word moves the device to station 2, so Read at station 1
                // gets no answer.
                Put(0x0080, 2);                                         // no answer at station 1
                Ui.Click(form, "buttonSettingRead_Click", "buttonSettingRead");
                // The device is moved back to station 1 before Apply, so the unchanged words read
                // afterwards show that Apply sent nothing, not that it missed the device.
                Assert.True(Modbus_Poll.modbus.WriteSingleUInt16(2, 0x0080, 1));
                Ui.Click(form, "buttonSettingApply_Click", "buttonSettingApply");
                Assert.Equal("Write Setting Error", Ctrl_Profile.ctrl.ctrlStatus);
                Assert.Equal(new ushort[] { 1, 0, 0 }, Ui.Words(0x0080, 3));
            }
        }

        [Fact]
        public void Protocol_Apply_in_factory_mode_asks_and_No_keeps_the_station()
        {
            using (FormMain form = SettingTab())
            {
                // With the word at 0x0516 set to 0, Apply asks first; answering No leaves status
                // "User Break" and the ID word at 1 even though the field says 4.
                Put(0x0516, 0);
                Ui.Field<NumericUpDown>(form, "numericUpDownDeviceID").Value = 4;
                // The reply is armed before the click; asked() then tells whether the question was
                // shown at all, so a handler that skipped it fails.
                Func<bool> asked = Ui.AnswerQuery(false);
                Ui.Click(form, "buttonSettingApply_Click", "buttonSettingApply");
                Assert.True(asked());
                Assert.Equal("User Break", Ctrl_Profile.ctrl.ctrlStatus);
                Assert.Equal(1, Ui.Word(0x0080));
            }
        }

        [Fact]
        public void Block_Read_explains_the_device_block_and_Save_writes_it_with_its_CRC()
        {
            using (FormMain form = SettingTab())
            {
                Put(0x01BC + 0x54, 0x0701);             // line 2 decimals 1, brightness 7
                // Read fetches the 45-word block at 0x01BC and explains it in textBoxMenu_Info;
                // the high byte 7 of the word just put shows as BRIGHTNESS=LEVEL 7.
                Ui.Click(form, "buttonSetting_Menu_Read_Click", "buttonSetting_Menu_Read");
                Assert.Contains("BRIGHTNESS=LEVEL 7", Ui.Field<TextBox>(form, "textBoxMenu_Info").Text);

                string path = Path.Combine(device.Dir, Guid.NewGuid().ToString("N") + ".dat");
                Func<bool> answered = Ui.AnswerFile(path);
                Ui.Click(form, "buttonSetting_Menu_Save_Click", "buttonSetting_Menu_Save");
                Assert.True(answered());
                ushort[] block = Ui.Words(0x01BC, 45);
                // The expected file is the device's current 45 words plus CalcCRC over them, each
                // turned into two bytes by BitConverter, the same order BinaryWriter uses in
                // DatFile on a little-endian host.
                byte[] expected = block.Concat(new[] { Modbus_Poll.modbus.CalcCRC(block) }).SelectMany(BitConverter.GetBytes).ToArray();
                Assert.Equal(expected, File.ReadAllBytes(path));
            }
        }

        [Fact]
        public void Block_Open_shows_the_file_and_Write_sends_it_applies_it_and_follows_its_baud()
        {
            using (FormMain form = SettingTab())
            {
                ushort[] block = Ui.Words(0x01BC, 45);
                // Word 37 keeps its high byte and gets baud code 1 in its low byte, so 0x0300
                // would become 0x0301; the CRC is taken after the change so the file passes Open's
                // check.
                block[0x4A / 2] = (ushort)(block[0x4A / 2] & 0xFF00 | 1);       // baud code 1
                Func<bool> answered = Ui.AnswerFile(DatFile(block, Modbus_Poll.modbus.CalcCRC(block)));
                Ui.Click(form, "buttonSetting_Menu_Open_Click", "buttonSetting_Menu_Open");
                Assert.True(answered());
                // Baud code 1 reads as BAUD=19200, the rate the port takes after Write.
                Assert.Contains("BAUD=19200", Ui.Field<TextBox>(form, "textBoxMenu_Info").Text);

                Ui.Click(form, "buttonSetting_Menu_Write_Click", "buttonSetting_Menu_Write");
                Assert.Equal(block, Ui.Words(0x01BC, 45));
                Assert.Equal(1, Ui.Word(0x0082));                                // 0xC003 applied it
                // Once the block is applied, the device talks at 19200, so the form reopens its
                // port at that rate and stays open.
                Assert.Equal(19200, Ctrl_Profile.ctrl.portRate);
                Assert.True(Modbus_Poll.modbus.IsOpen());
            }
        }

        [Fact]
        public void Block_Open_of_a_file_with_a_wrong_CRC_says_so()
        {
            using (FormMain form = SettingTab())
            {
                ushort[] block = Ui.Words(0x01BC, 45);
                string text = null;
                // The AckBox handler copies its message before closing the box, so the click can
                // return and the text can be checked afterwards.
                Func<bool> ack = Ui.Answer<AckBox>(a => { text = Ui.Field<TextBox>(a, "textBoxMsg").Text; a.Close(); });
                // XOR 1 flips the CRC's lowest bit, so the stored value never equals the block's
                // CRC.
                Func<bool> answered = Ui.AnswerFile(DatFile(block, (ushort)(Modbus_Poll.modbus.CalcCRC(block) ^ 1)));
                Ui.Click(form, "buttonSetting_Menu_Open_Click", "buttonSetting_Menu_Open");
                // && evaluates ack() only when the file dialog was answered.
                Assert.True(answered() && ack());
                Assert.Equal("Menu Block CRC Error", text);
            }
        }

        [Fact]
        public void Offsets_Read_shows_the_device_and_Apply_writes_the_fields()
        {
            using (FormMain form = SettingTab())
            {
                // Five floats from 0x054C: flow offset, low cut, scalar, a fourth with no field on
                // this panel, and temperature offset; the fourth starts at 0x0558, the address the
                // pipe test checks for the profile factor.
                Assert.True(Modbus_Poll.modbus.WriteFloat(Station, 0x054C, 5, new float[] { 0.1f, 0.2f, 1.5f, 1f, 0.5f }));
                Ui.Click(form, "buttonOffsetRead_Click", "buttonOffsetRead");
                Assert.Equal("0.1", Ui.Field<TextBox>(form, "textBox_flow_offset").Text);
                Assert.Equal("0.2", Ui.Field<TextBox>(form, "textBox_lowcut").Text);
                Assert.Equal("1.5", Ui.Field<TextBox>(form, "textBox_scalar").Text);
                Assert.Equal("0.5", Ui.Field<TextBox>(form, "textBox_temperature_offset").Text);

                Ui.Field<TextBox>(form, "textBox_flow_offset").Text = "-0.3";
                Ui.Field<TextBox>(form, "textBox_lowcut").Text = "0.07";
                Ui.Field<TextBox>(form, "textBox_scalar").Text = "1.2";
                Ui.Field<TextBox>(form, "textBox_temperature_offset").Text = "0.4";
                Ui.Click(form, "buttonOffsetApply_Click", "buttonOffsetApply");
                // Apply writes all five floats; the fourth, which has no field here, keeps the 1
                // read earlier.
                Assert.Equal(new float[] { -0.3f, 0.07f, 1.2f, 1f, 0.4f }, Ui.Floats(0x054C, 5));
            }
        }

        [Fact]
        public void Offsets_long_press_runs_the_auto_zero_and_shows_the_new_offset()
        {
            using (FormMain form = SettingTab())
            {
                Ui.Press(form, "buttonOffsetApply", hold: true);    // held past one interval: "Auto Zero"
                Assert.Equal(-1.23f, Ui.Float(0x054C));             // the stand-in zeroes line 1 (1.23)
                Assert.Equal("-1.23", Ui.Field<TextBox>(form, "textBox_flow_offset").Text);
                Assert.Equal("Flow Zero Offset Done", Ctrl_Profile.ctrl.ctrlStatus);
            }
        }

        [Fact]
        public void Pipe_Read_shows_the_device_and_Apply_writes_the_chosen_DN_and_profile_factor()
        {
            using (FormMain form = SettingTab())
            {
                // The fourth pipe word holds the diameter in tenths of a millimetre, so 2000 reads
                // as DN200 and DN100 later writes 1000.
                Put(0x0534 + 6, 2000);                                          // DN 200
                Ui.Click(form, "buttonPipeRead_Click", "buttonPipeRead");
                Assert.Equal("DN200", Ui.Field<ComboBox>(form, "comboBox_Diameter_Width").Text);

                Ui.Field<ComboBox>(form, "comboBox_Diameter_Width").SelectedIndex = 8;   // DN100
                Ui.Field<TextBox>(form, "textBox_pipe_pf").Text = "0.9";
                Ui.Click(form, "buttonPipeApply_Click", "buttonPipeApply");
                Assert.Equal(new ushort[] { 0, 0, 0, 1000 }, Ui.Words(0x0534, 4));
                // 0x053C holds the bore's area in square metres: DN100 gives radius 0.05 m and
                // π·0.05² ≈ 0.0078540, checked to six decimals.
                Assert.Equal((float)(0.05 * 0.05 * Math.PI), Ui.Float(0x053C), 6);
                // 0x0558 is the profile factor, the fourth float of the offsets block.
                Assert.Equal(0.9f, Ui.Float(0x0558));
                // DN15: a 15.0 mm bore, radius 7.5 mm.
                Ui.Field<ComboBox>(form, "comboBox_Diameter_Width").SelectedIndex = 0;
                Ui.Click(form, "buttonPipeApply_Click", "buttonPipeApply");
                // π·0.0075² ≈ 0.00017671; eight decimals, because at six a value this small would
                // hardly be tested.
                Assert.Equal((float)(0.0075 * 0.0075 * Math.PI), Ui.Float(0x053C), 8);
            }
        }

        [Fact]
        public void Pipe_Apply_of_a_rectangle_with_a_bad_height_says_so_and_writes_nothing()
        {
            using (FormMain form = SettingTab())
            {
                // Shape index 1 switches to the rectangle inputs; the width parses but the height
                // does not.
                Ui.Field<ComboBox>(form, "comboBoxProcessPipeShape").SelectedIndex = 1;
                Ui.Field<TextBox>(form, "textBox_Diameter_Width").Text = "200";
                Ui.Field<TextBox>(form, "textBox_Height").Text = "high";
                string text = null;
                // The message box text is captured; the pipe words still hold 500 (DN50)
                // afterwards, so nothing was sent.
                Func<bool> shown = Ui.AnswerMessageBox(t => text = t);
                Ui.Click(form, "buttonPipeApply_Click", "buttonPipeApply");
                Assert.True(shown());
                Assert.Equal("Input Error\nValue of Pipe Height is invalid", text);
                Assert.Equal(new ushort[] { 0, 0, 0, 500 }, Ui.Words(0x0534, 4));
            }
        }

        [Fact]
        public void Display_Read_shows_the_lines_password_and_brightness_and_Apply_writes_them()
        {
            using (FormMain form = SettingTab())
            {
                Put(0x0570, 0x0300, 0x0006);                        // line 1 m/s 3 decimals, line 2 degC 0
                Put(0x01BC + 0x4E, 321);                            // password
                Ui.Click(form, "buttonDispRead_Click", "buttonDispRead");
                Assert.Equal(3, Ui.Field<ComboBox>(form, "comboBoxDecp1").SelectedIndex);
                Assert.Equal(0, Ui.Field<ComboBox>(form, "comboBoxDecp2").SelectedIndex);
                Assert.Equal(321, Ui.Field<NumericUpDown>(form, "numericUpDownPassword").Value);
                // Brightness index 5 is not seeded here; it comes from the brightness byte already
                // in the block.
                Assert.Equal(5, Ui.Field<ComboBox>(form, "comboBoxBrightness").SelectedIndex);

                Ui.Field<ComboBox>(form, "comboBoxDecp1").SelectedIndex = 1;
                Ui.Field<ComboBox>(form, "comboBoxDecp2").SelectedIndex = 2;
                Ui.Field<NumericUpDown>(form, "numericUpDownPassword").Value = 1234;
                Ui.Field<ComboBox>(form, "comboBoxBrightness").SelectedIndex = 8;
                Ui.Click(form, "buttonDispApply_Click", "buttonDispApply");
                Assert.Equal(new ushort[] { 0x0208, 0, 0x0100, 0x0206 }, Ui.Words(0x056C, 4));
                Assert.Equal(1234, Ui.Word(0x01BC + 0x4E));
                // Brightness lands in the high byte of block word 42 (0x54 / 2), the same byte the
                // block Read test seeded with 7.
                Assert.Equal(8, Ui.Word(0x01BC + 0x54) >> 8);
            }
        }
    }
}
