/*
 * These xUnit tests drive FormMain's Factory functions against the shared device. Factory mode is
 * turned on through the About box, and each test then checks the registers and status text the
 * buttons produce. FactoryForm builds a connected form, answers the About box so that factory mode
 * turns on, and by default selects the Factory page so it reads the device. The Ui helpers read
 * device words and floats to check what was written. Mailbox shows the command word at 0x0300 and
 * the value after it. Hold writes a button's private StateNow to stand for a long press. Status
 * reads the shared Ctrl_Profile status text. The tests share the "device" collection with other
 * classes, so a test that moves the station puts it back.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SELDALIX.Tests
{
    [Collection("device")]
    public class FactoryTests
    {
        readonly DeviceFixture device;
        Modbus_Poll modbus => Modbus_Poll.modbus;

        public FactoryTests(DeviceFixture device)
        {
            this.device = device;
        }

        // A connected FormMain with factory mode turned on through the About box; with page set,
        // the Factory page is selected (it reads the device as a user's click on the tab does).
        FormMain FactoryForm(bool page = true)
        {
            // The settings text gives a form that is already connected, so the About box and page
            // handlers can talk to the device at once.
            FormMain form = Ui.NewForm(device, "unitConnect=True\n");
            // The answer is registered before the menu opens the modal About box. Double-clicking
            // the version label turns factory mode on, and OK closes the box.
            Ui.Answer<AboutBox>(a => { Ui.Click(a, "labelVersion_DoubleClick"); Ui.Click(a, "buttonOK_Click"); });
            Ui.Click(form, "aboutToolStripMenuItem_Click");
            if (page)
                Ui.SelectTab(form, "tabPageFactory");
            return form;
        }

        // The command word and its first value word in the mailbox.
        ushort[] Mailbox() => Ui.Words(0x0300, 2);

        // A press held long enough to reach the state (StateIndex) the handler reads.
        static void Hold(FormMain form, string button, int state)
        {
            object b = Ui.Field<object>(form, button);
            // The handler reads StateNow when the click comes, so writing it first makes the click
            // act as a press held to that state.
            b.GetType().GetField("StateNow", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(b, state);
        }

        /// <summary>
        /// Reads the status text from the shared Ctrl_Profile instance. Each handler under test
        /// leaves its result message there.
        /// </summary>
        static string Status() => Ctrl_Profile.ctrl.ctrlStatus;

        [Fact]
        public void About_shows_name_and_version_and_its_double_click_turns_on_factory_mode()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                string name = null, version = null;
                // The handler runs while the About box is modal. It copies both labels, then turns
                // on factory mode and closes the box.
                Func<bool> answered = Ui.Answer<AboutBox>(a =>
                {
                    name = Ui.Field<Label>(a, "labelProductName").Text;
                    version = Ui.Field<Label>(a, "labelVersion").Text;
                    Ui.Click(a, "labelVersion_DoubleClick");
                    Ui.Click(a, "buttonOK_Click");
                });
                Ui.Click(form, "aboutToolStripMenuItem_Click");
                Assert.True(answered());
                Assert.Equal("SELDALIX", name);
                Assert.EndsWith("1.0.1", version);
                TabControl tabs = Ui.Field<TabControl>(form, "tabControlMain");
                // Factory mode adds the Factory page as the seventh tab, index 6.
                Assert.Same(Ui.Field<TabPage>(form, "tabPageFactory"), tabs.TabPages[6]);
                Assert.True(Ui.Field<CheckBox>(form, "checkBoxOut1_CTA").Visible);
                Assert.Contains(Ui.Field<ToolStripMenuItem>(form, "fileToolStripMenuItem").DropDownItems.Cast<ToolStripItem>(),
                    i => i.Text == "Set DAC Calib Points");
                Ui.SelectTab(form, "tabPageSetting");
                Assert.True(Ui.Field<TextBox>(form, "textBox_temperature_offset").Visible);
            }
        }

        [Fact]
        public void Set_DAC_Calib_Points_shows_and_stores_the_points_and_the_port_close_leaves_DAC_mode()
        {
            using (FormMain form = FactoryForm(page: false))
            {
                string shown = null;
                ushort[] mode = null;
                Func<bool> answered = Ui.Answer<Calib.SetDAC>(d =>
                {
                    // Read inside the dialog, the mailbox shows {0x0100, 1}, so DAC mode is on
                    // while the dialog is open.
                    mode = Mailbox();
                    ListView points = Ui.Field<ListView>(d, "listViewPoints");
                    shown = points.Items[1].SubItems[1].Text + " " + points.Items[1].SubItems[2].Text;
                    points.Items[1].Selected = true;
                    // Point 2 is selected, given code 1100 and a measured 2.61 V, then saved. The
                    // measured value is stored times 1000: 2.61 → 2610 at 0x05D0, next to the code
                    // 1100 at 0x05DA.
                    Ui.Field<NumericUpDown>(d, "numericUpDownDac").Value = 1100;
                    Ui.Field<TextBox>(d, "textBoxMeasured").Text = "2.61";
                    Ui.Click(d, "buttonSave_Click");
                    Ui.Click(d, "buttonClose_Click");
                });
                // The menu item is found by its key "dynamicItem" and its handler is called
                // directly with that item as sender.
                ToolStripItem item = Ui.Field<ToolStripMenuItem>(form, "fileToolStripMenuItem").DropDownItems["dynamicItem"];
                Ui.Call(form, "Menu_Set_DAC_Points_ClickHandler", item, EventArgs.Empty);
                Assert.True(answered());
                Assert.Equal(new ushort[] { 0x0100, 1 }, mode);
                Assert.Equal("2.500 1034", shown);
                Assert.Equal(2610, Ui.Word(0x05D0));
                Assert.Equal(1100, Ui.Word(0x05DA));

                Ui.Click(form, "openToolStripMenuItem_Click");      // Interface > Close
                // The form closed the port, so the fixture opens it again for the test before it
                // reads the mailbox. It must show DAC mode off, {0x0100, 0}.
                device.OpenHost();
                Assert.Equal(new ushort[] { 0x0100, 0 }, Mailbox());
            }
        }

        [Fact]
        public void Analog_output_calibration_stores_each_point_typed_and_leaves_DAC_mode_after_the_last()
        {
            using (FormMain form = FactoryForm())
            {
                // One click sets two points per output, so four typed values cover point 1 and 2
                // for voltage and for current.
                Ui.Click(form, "buttonAnalogOutputCalibPoint_Click", "buttonAnalogOutputCalibPoint");
                Assert.Equal("2 Points", Ui.Field<Button>(form, "buttonAnalogOutputCalibPoint").Text);
                Ui.Click(form, "buttonAnalogOutputCalib_Click", "buttonAnalogOutputCalib");
                // OUT1 V, point 1: the output is driven with the stored code 20
                Assert.Equal(new ushort[] { 0x0101, 0, 0, 20 }, Ui.Words(0x0300, 4));
                // Each Enter stores the typed value and moves on to the next point. After the
                // fourth value the calibration ends.
                TextBox measured = Ui.Field<TextBox>(form, "textBoxAnalogOutput");
                foreach (string value in new[] { "0.1", "2.4", "4.1", "8.2" })
                {
                    measured.Text = value;
                    Ui.Call(form, "textBoxAnalogOutput_KeyPress", measured, new KeyPressEventArgs('\r'));
                }
                // volt values x1000, their codes; current values, their codes; unused points N/A
                Assert.Equal(new ushort[] { 100, 2400, 0xFFFF, 0xFFFF, 0xFFFF, 20, 1034, 2048, 3062, 4076,
                    4100, 8200, 0xFFFF, 0xFFFF, 0xFFFF, 655, 1310, 1966, 2621, 3276 }, Ui.Words(0x05CE, 20));
                Assert.Equal(new ushort[] { 0x0100, 0 }, Mailbox());
                Assert.Equal("Enable", Ui.Field<Button>(form, "buttonAnalogOutputCalib").Text);
                Assert.False(Ctrl_Profile.ctrl.factoryCalibDacEnabled);
            }
        }

        [Fact]
        public void Analog_output_calibration_ignores_a_measured_value_that_is_no_number()
        {
            using (FormMain form = FactoryForm())
            {
                Ui.Click(form, "buttonAnalogOutputCalib_Click", "buttonAnalogOutputCalib");
                TextBox measured = Ui.Field<TextBox>(form, "textBoxAnalogOutput");
                // An empty text is no number, so Enter stores nothing and stays on point 1 with
                // code 20.
                measured.Text = "";
                Ui.Call(form, "textBoxAnalogOutput_KeyPress", measured, new KeyPressEventArgs('\r'));
                Assert.Equal(0, Ui.Word(0x05CE));
                Assert.Equal(new ushort[] { 0x0101, 0, 0, 20 }, Ui.Words(0x0300, 4));
                KeyPressEventArgs letter = new KeyPressEventArgs('x');
                // A letter key is marked Handled, so it never reaches the text box.
                Ui.Call(form, "textBoxAnalogOutput_KeyPress", measured, letter);
                Assert.True(letter.Handled);
            }
        }

        [Fact]
        public void Enable_after_a_failed_DAC_mode_entry_enters_it()
        {
            using (FormMain form = FactoryForm())
            {
                // The device moves to station 2, so entering DAC mode fails. The status text shows
                // the error, and the button must not stay in a half-entered state.
                modbus.WriteSingleUInt16(1, 0x0080, 2);             // the device stops answering station 1
                Ui.Click(form, "buttonAnalogOutputCalib_Click", "buttonAnalogOutputCalib");
                Assert.Equal("Enter DAC Mode Error", Status());
                // On failure the message passed to the assert is the modbus status text.
                Assert.True(modbus.WriteSingleUInt16(2, 0x0080, 1), modbus.modbusStatus);
                // After the error, one click enters DAC mode instead of trying to leave it. The
                // button then reads "Disable" and point 1 is driven.
                Ui.Click(form, "buttonAnalogOutputCalib_Click", "buttonAnalogOutputCalib");
                Assert.Equal("Disable", Ui.Field<Button>(form, "buttonAnalogOutputCalib").Text);
                Assert.Equal(new ushort[] { 0x0101, 0, 0, 20 }, Ui.Words(0x0300, 4));
            }
        }

        [Fact]
        public void Leaving_the_Factory_page_leaves_DAC_mode()
        {
            using (FormMain form = FactoryForm())
            {
                Ui.Click(form, "buttonAnalogOutputCalib_Click", "buttonAnalogOutputCalib");
                // Leaving the Factory page writes {0x0100, 0} and clears the shared DAC flag, so
                // the output is not left driven.
                Ui.SelectTab(form, "tabPageDisplay");
                Assert.Equal(new ushort[] { 0x0100, 0 }, Mailbox());
                Assert.False(Ctrl_Profile.ctrl.factoryCalibDacEnabled);
            }
        }

        [Fact]
        public void Relay_test_switches_the_relay_on_and_off()
        {
            using (FormMain form = FactoryForm())
            {
                // Ui.Switch toggles the switch button. Each toggle sends relay command 0x0110 with
                // 1 for on and 0 for off.
                Ui.Switch(form, "buttonCh2Relay");
                Assert.Equal(new ushort[] { 0x0110, 1 }, Mailbox());
                Ui.Switch(form, "buttonCh2Relay");
                Assert.Equal(new ushort[] { 0x0110, 0 }, Mailbox());
            }
        }

        [Fact]
        public void Temperature_upper_point_sends_the_reference_typed_for_the_probe_the_press_chose()
        {
            using (FormMain form = FactoryForm())
            {
                // The press state picks the probe: state 1 calibrates TS1 alone (0x0601), state 0
                // TS1 and TS2 together (0x060E). In both cases the typed reference goes as a float
                // to 0x0302.
                Hold(form, "button_Ts1_Upper", 1);                  // TS1
                Ui.AnswerInput("80.5");
                Ui.Click(form, "button_Ts1_Upper_Click", "button_Ts1_Upper");
                Assert.Equal(0x0601, Mailbox()[0]);
                Assert.Equal(80.5f, Ui.Float(0x0302));
                Hold(form, "button_Ts1_Lower", 0);                  // TS1 + TS2
                Ui.AnswerInput("-10");
                Ui.Click(form, "button_Ts1_Lower_Click", "button_Ts1_Lower");
                Assert.Equal(0x060E, Mailbox()[0]);
                Assert.Equal(-10f, Ui.Float(0x0302));
            }
        }

        [Fact]
        public void Temperature_calibration_cancelled_sends_nothing()
        {
            using (FormMain form = FactoryForm())
            {
                // Cancelling the input box means the handler sends no command, and the status ends
                // with "Cancelled".
                Ui.AnswerInput("30", ok: false);
                Ui.Click(form, "button_Ts1_Refer_Click", "button_Ts1_Refer");
                Assert.NotEqual(0x060C, Mailbox()[0]);
                Assert.EndsWith("Cancelled", Status());
            }
        }

        [Fact]
        public void Temperature_reference_reset_and_read_zero()
        {
            using (FormMain form = FactoryForm())
            {
                // State 3 sends reset {0x060A, 1}. State 4 reads the zero values and shows them in
                // volts: 30500 × 3.3 / 65536 ≈ 1.536 and 30620 × 3.3 / 65536 ≈ 1.542.
                Hold(form, "button_Ts1_Refer", 3);
                Ui.Click(form, "button_Ts1_Refer_Click", "button_Ts1_Refer");
                Assert.Equal(new ushort[] { 0x060A, 1 }, Mailbox());
                Hold(form, "button_Ts1_Refer", 4);
                Ui.Click(form, "button_Ts1_Refer_Click", "button_Ts1_Refer");
                // 30500 and 30620 x 3.3 / 65536
                Assert.EndsWith("1.536, 1.542", Status());
            }
        }

        [Fact]
        public void Tair_calibration_sends_the_reference_and_shows_C1_read_back()
        {
            using (FormMain form = FactoryForm())
            {
                // C1 at 0x0574 is set to 0.25 beforehand. After calibration the C1 box shows that
                // value as read back from the device.
                Assert.True(modbus.WriteSingleFloat(1, 0x0574, 0.25f));
                Ui.AnswerInput("23.5");
                Ui.Click(form, "buttonFat_Calib_Tair_Click", "buttonFat_Calib_Tair");
                Assert.Equal(0x0610, Mailbox()[0]);
                Assert.Equal(23.5f, Ui.Float(0x0302));
                Assert.Equal("0.25", Ui.Field<TextBox>(form, "textBox_Tcomp_C1").Text);
            }
        }

        [Fact]
        public void CTA_table_is_read_on_entering_a_row_added_by_double_click_is_written()
        {
            using (FormMain form = FactoryForm())
            {
                DataGridView grid = Ui.Field<DataGridView>(form, "OriginalDataGrid");
                // Entering the page reads the table: the first voltage is shown with three
                // decimals, the flows with two.
                Assert.Equal(15, grid.RowCount);                    // 11 points and 4 of the extension
                Assert.Equal("0.450", grid.Rows[0].Cells[0].Value);
                Assert.Equal("40.00", grid.Rows[14].Cells[1].Value);
                // A double click on the row header of the last row (row 14) adds one empty row,
                // giving 16.
                Ui.Call(form, "OriginalDataGrid_RowHeaderMouseDoubleClick", grid,
                    new DataGridViewCellMouseEventArgs(-1, 14, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
                Assert.Equal(16, grid.RowCount);
                grid.Rows[15].Cells[0].Value = "1.8";
                grid.Rows[15].Cells[1].Value = "700.5";
                // The first voltage is changed to check it is written: 0.455 becomes 455 at
                // 0x00E8, the voltage times 1000.
                grid.Rows[0].Cells[0].Value = "0.455";
                Ui.Click(form, "button_cta_write_Click", "button_cta_write");
                Assert.Equal("Write Flow Data OK", Status());
                // A good write sends command 0x0301 with 0x0E5F and sets "Write Flow Data OK".
                Assert.Equal(new ushort[] { 0x0301, 0x0E5F }, Mailbox());
                Assert.Equal(455, Ui.Word(0x00E8));
                // mV 1800 with flow 70050 (0x111A2): bits 16-19 in the top nibble, the low 16 bits 21 words on
                Assert.Equal(0x1000 | 1800, Ui.Word(0x0114 + 2 * 4));
                Assert.Equal(0x11A2, Ui.Word(0x0114 + 2 * (21 + 4)));
            }
        }

        [Fact]
        public void CTA_table_write_refuses_a_cell_that_is_no_number_and_a_long_press_clears_the_table()
        {
            using (FormMain form = FactoryForm())
            {
                DataGridView grid = Ui.Field<DataGridView>(form, "OriginalDataGrid");
                grid.Rows[0].Cells[0].Value = "a";
                // A cell that is no number stops the whole write, so the device keeps 450 at
                // 0x00E8.
                Ui.Click(form, "button_cta_write_Click", "button_cta_write");
                Assert.Equal("Invalid Calib Data", Status());
                Assert.Equal(450, Ui.Word(0x00E8));
                // A long press clears only the grid, back to 11 rows with empty flows. The device
                // value stays 450.
                Hold(form, "button_cta_write", 1);
                Ui.Click(form, "button_cta_write_Click", "button_cta_write");
                Assert.Equal(11, grid.RowCount);
                Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.Equal("", r.Cells[1].Value));
                Assert.Equal(450, Ui.Word(0x00E8));
            }
        }

        [Fact]
        public void Compensation_back_correction_and_auto_zero_switch_the_device_and_show_its_state()
        {
            using (FormMain form = FactoryForm())
            {
                FormMain.SwitchButton comp = Ui.Field<FormMain.SwitchButton>(form, "button_cta_compensation");
                FormMain.SwitchButton back = Ui.Field<FormMain.SwitchButton>(form, "button_cta_back_correction");
                // Both switches read their state from the device status on entering. With status
                // 0x6000 both are on.
                Assert.True(comp.ActiveState);                      // status 0x6000
                Assert.True(back.ActiveState);
                Ui.Switch(form, "button_cta_compensation");
                Ui.Switch(form, "button_cta_back_correction");
                // Switching both off leaves 0x2001 at 0x0500, and both buttons then show off.
                Assert.Equal(0x2001, Ui.Word(0x0500));
                Assert.False(comp.ActiveState);
                Assert.False(back.ActiveState);
                Ui.Switch(form, "button_cta_autozero");
                // Auto zero writes 0xFFFF to 0x0580 and reports done.
                Assert.Equal(0xFFFF, Ui.Word(0x0580));
                Assert.Equal("Enable CTA Auto Zero Done", Status());
            }
        }

        [Fact]
        public void Tcomp_is_read_on_entering_and_written_as_five_floats()
        {
            using (FormMain form = FactoryForm())
            {
                // Entering the page reads C1 (shown as 0.012) and a warm-up time of 30.
                Assert.Equal("0.012", Ui.Field<TextBox>(form, "textBox_Tcomp_C1").Text);
                Assert.Equal(30, Ui.Field<NumericUpDown>(form, "numericUpDown_warmup_time").Value);
                Ui.Field<TextBox>(form, "textBox_Tcomp_C2").Text = "1.5";
                Ui.Field<TextBox>(form, "textBox_Back_Flow_Offset").Text = "-0.2";
                Ui.Field<NumericUpDown>(form, "numericUpDown_warmup_time").Value = 45;
                // The write sends C2 as a float to 0x0578, the warm-up time as the second word at
                // 0x0580, and the back-flow offset as a float to 0x0584.
                Ui.Click(form, "button_Tcomp_K_write_Click", "button_Tcomp_K_write");
                Assert.Equal(1.5f, Ui.Float(0x0578));
                Assert.Equal(new ushort[] { 0, 45 }, Ui.Words(0x0580, 2));
                Assert.Equal(-0.2f, Ui.Float(0x0584));
            }
        }

        [Fact]
        public void Tcomp_write_refuses_a_value_that_is_no_number()
        {
            using (FormMain form = FactoryForm())
            {
                Ui.Field<TextBox>(form, "textBox_Tcomp_C2").Text = "x";
                string text = null;
                // The message box is answered by capturing its text. It must name the invalid
                // number, and C2 on the device stays 1.0.
                Ui.AnswerMessageBox(t => text = t);
                Ui.Click(form, "button_Tcomp_K_write_Click", "button_Tcomp_K_write");
                Assert.Contains("invalid number", text);
                Assert.Equal(1.0f, Ui.Float(0x0578));
            }
        }

        [Fact]
        public void CTA_init_recalibrates_resets_and_sets_the_maximum_flow_by_press_length()
        {
            using (FormMain form = FactoryForm())
            {
                // A short press sends {0x0406, 1}. State 1 writes 0 to 0x052E. State 2 asks for a
                // maximum flow and stores it times 10: 12.3 → 123.
                Ui.Click(form, "button_cta_init_Click", "button_cta_init");
                Assert.Equal(new ushort[] { 0x0406, 1 }, Mailbox());
                Hold(form, "button_cta_init", 1);
                Ui.Click(form, "button_cta_init_Click", "button_cta_init");
                Assert.Equal(0, Ui.Word(0x052E));
                Hold(form, "button_cta_init", 2);
                Ui.AnswerInput("12.3");
                Ui.Click(form, "button_cta_init_Click", "button_cta_init");
                Assert.Equal(123, Ui.Word(0x052E));
            }
        }

        [Fact]
        public void Backup_confirmed_writes_the_date_then_backs_up()
        {
            using (FormMain form = FactoryForm())
            {
                // The query is answered Yes before the click. The date is written before command
                // 0x0404 is sent.
                Ui.AnswerQuery(true);
                Ui.Click(form, "buttonFat_Calib_Backup_Ex_Click", "buttonFat_Calib_Backup_Ex");
                DateTime d = DateTime.Now;
                // The date is packed in one word: year minus 2000 from bit 9, month in bits 5–8,
                // day in bits 0–4.
                Assert.Equal((d.Year - 2000) << 9 | d.Month << 5 | d.Day, Ui.Word(0x0518));
                Assert.Equal(new ushort[] { 0x0404, 1 }, Mailbox());
                Assert.Equal("Calibration Backup OK", Status());
            }
        }

        [Fact]
        public void Backup_and_recall_refused_send_nothing_and_recall_confirmed_recalls()
        {
            using (FormMain form = FactoryForm())
            {
                // With both queries answered No, the date word keeps its earlier 0x306F and
                // neither backup nor recall is sent.
                Ui.AnswerQuery(false);
                Ui.Click(form, "buttonFat_Calib_Backup_Ex_Click", "buttonFat_Calib_Backup_Ex");
                Ui.AnswerQuery(false);
                Ui.Click(form, "buttonFat_Calib_Recall_Ex_Click", "buttonFat_Calib_Recall_Ex");
                Assert.Equal(0x306F, Ui.Word(0x0518));
                Assert.DoesNotContain(Mailbox()[0], new ushort[] { 0x0404, 0x0405 });
                Ui.AnswerQuery(true);
                Ui.Click(form, "buttonFat_Calib_Recall_Ex_Click", "buttonFat_Calib_Recall_Ex");
                Assert.Equal(new ushort[] { 0x0405, 1 }, Mailbox());
                Assert.Equal("Calib Recall OK", Status());
            }
        }

        [Fact]
        public void Manufacturing_switch_on_clears_bit_0_and_follows_the_serial_numbers_station()
        {
            using (FormMain form = FactoryForm())
            {
                // The serial number is written to 0x0050 as five words, two ASCII characters each
                // with the first in the low byte.
                Assert.True(modbus.WriteUInt16(1, 0x0050, 5, new ushort[] { 'S' | 'N' << 8, '2' | '4' << 8, '0' | '3' << 8, '1' | '5' << 8, '1' | '2' << 8 }));
                Assert.False(Ui.Field<FormMain.SwitchButton>(form, "buttonMNF_SW").ActiveState);
                // Switching on clears bit 0 of 0x0516. With this serial the target station becomes
                // 12, and the form title shows it.
                Ui.Switch(form, "buttonMNF_SW");
                Assert.Equal(0x0000, Ui.Word(0x0516));
                Assert.Equal(12, Ctrl_Profile.ctrl.unitTargetStationID);
                Assert.Contains("Station 12", form.Text);
            }
        }

        [Fact]
        public void Manufacturing_switch_off_sets_bit_0_and_keeps_the_device_station()
        {
            using (FormMain form = FactoryForm(page: false))
            {
                // 0x0516 is cleared before the page is entered, so the switch reads it as on.
                Assert.True(modbus.WriteSingleUInt16(1, 0x0516, 0x0000));
                Ui.SelectTab(form, "tabPageFactory");
                Assert.True(Ui.Field<FormMain.SwitchButton>(form, "buttonMNF_SW").ActiveState);
                // Switching off sets bit 0 again and keeps station 1.
                Ui.Switch(form, "buttonMNF_SW");
                Assert.Equal(0x0001, Ui.Word(0x0516));
                Assert.Equal(1, Ctrl_Profile.ctrl.unitTargetStationID);
                Assert.Equal("Manufacture mode OK", Status());
            }
        }

        [Fact]
        public void Live_readouts_show_TS1_and_CTA_and_the_display_CTA_box_shows_CTA_volts()
        {
            using (FormMain form = FactoryForm())
            {
                // The TS1 value is written as the 16-bit two's complement of -200. The tick shows
                // it divided by 10 as "-20.0 °C".
                Assert.True(modbus.WriteSingleUInt16(1, 0x0596 + 4, unchecked((ushort)-200)));
                Assert.True(modbus.WriteSingleFloat(1, 0x000C, 1.5f));
                Ui.Call(form, "timerDisplay_Tick", null, null);
                Assert.Equal("-20.0 °C", Ui.Field<Label>(form, "labelFat_Ts1").Text);
                Assert.Equal("1.500", Ui.Field<Label>(form, "labelFat_CTA").Text);
                Ui.SelectTab(form, "tabPageDisplay");
                Ui.Field<CheckBox>(form, "checkBoxOut1_CTA").Checked = true;
                Application.DoEvents();
                Assert.Equal("CTA\nVolt", Ui.Field<Label>(form, "labelQuantity1").Text);
                Assert.Equal("1.500", Ui.Field<Label>(form, "labelValue1").Text);
            }
        }
    }
}
