/*
 * Drives the Totalizer tab of a connected FormMain: tests seed the totalizer registers at station
 * 1, select or use the tab, and check the switches, text boxes and registers the handlers change.
 * The word at 0x0476 packs the two enables into bits 0 and 1 and the unit codes of totalizers 1
 * and 2 into the four-bit fields at bits 2 and 6. Counters are Int32 at 0x0480 and 0x0484, and the
 * scaling factors are floats at 0x0488 and 0x048C. Dialogs are answered by handlers armed before
 * the click or press that opens them.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SELDALIX.Tests
{
    [Collection("device")]
    public class TotalizerTests
    {
        /// <summary>
        /// Fixture shared by the "device" collection; each test passes it to Ui.NewForm.
        /// </summary>
        readonly DeviceFixture device;
        /// <summary>
        /// Read on each use, so the tests always go through whatever Modbus_Poll.modbus holds at
        /// the time.
        /// </summary>
        Modbus_Poll modbus => Modbus_Poll.modbus;

        public TotalizerTests(DeviceFixture device)
        {
            this.device = device;
        }

        // The stand-in's capability mask has a totalizer, so the page is added at index 5.
        FormMain TotalizerTab()
        {
            FormMain form = Ui.NewForm(device, "unitConnect=True\n");
            Ui.SelectTab(form, 5);
            return form;
        }

        int Counter(ushort address)
        {
            int[] value = new int[1];
            // Always reads at station 1; the assert carries modbusStatus, so a failed read reports
            // the driver's reason.
            Assert.True(modbus.ReadInt32(1, address, 1, ref value), modbus.modbusStatus);
            return value[0];
        }

        [Fact]
        public void Entering_the_tab_shows_the_totalizer_and_the_timer_keeps_it_current()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                // Totalizer 1 on in L (1), totalizer 2 off in NL (5).
                Assert.True(modbus.WriteSingleUInt16(1, 0x0476, 5 << 6 | 1 << 2 | 1));
                // The registers are written before the tab is selected, so the values the tab
                // shows on entry come from them; -42 checks that the counter keeps its sign.
                Assert.True(modbus.WriteSingleInt32(1, 0x0480, 500) && modbus.WriteSingleInt32(1, 0x0484, -42));
                Assert.True(modbus.WriteFloat(1, 0x0488, 2, new[] { 2.5f, 0.5f }));
                Ui.SelectTab(form, 5);
                Assert.True(Ui.Field<FormMain.SwitchButton>(form, "button_total1_enable").ActiveState);
                Assert.False(Ui.Field<FormMain.SwitchButton>(form, "button_total2_enable").ActiveState);
                // The shared switch stays active while at least one totalizer is on; here only
                // totalizer 1 is.
                Assert.True(Ui.Field<FormMain.SwitchButton>(form, "button_totalizer_enable").ActiveState);
                Assert.Equal("L", Ui.Text(form, "textBox_total1_accumulation_unit1"));
                Assert.Equal("NL", Ui.Text(form, "textBox_total1_accumulation_unit2"));
                Assert.Equal("1.23", Ui.Text(form, "textBox_total1_velocity_rate"));
                Assert.Equal("8.6944", Ui.Text(form, "textBox_total1_volume_rate"));
                Assert.Equal("500", Ui.Text(form, "textBox_total1_accumulation_flow1"));
                Assert.Equal("-42", Ui.Text(form, "textBox_total1_accumulation_flow2"));
                Assert.Equal("2.5", Ui.Text(form, "textBox_total1_scaling_factor1"));
                Assert.Equal("0.5", Ui.Text(form, "textBox_total1_scaling_factor2"));
                // The display timer reads the counters again.
                Assert.True(modbus.WriteSingleInt32(1, 0x0480, 777));
                // Polls up to 300 times at 10 ms, about three seconds; DoEvents pumps the message
                // queue so the display timer can fire while the test waits, and the loop leaves as
                // soon as the text reads 777.
                for (int i = 0; i < 300 && Ui.Text(form, "textBox_total1_accumulation_flow1") != "777"; i++)
                {
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
                Assert.Equal("777", Ui.Text(form, "textBox_total1_accumulation_flow1"));
            }
        }

        [Fact]
        public void Enable_switches_both_and_each_totalizer()
        {
            using (FormMain form = TotalizerTab())
            {
                Ui.Switch(form, "button_totalizer_enable");                     // both off: 32
                // The master switch turns both off, clearing bits 0 and 1, and turns totalizer 1's
                // switch off with it.
                Assert.Equal(0, Ui.Word(0x0476) & 3);
                Assert.False(Ui.Field<FormMain.SwitchButton>(form, "button_total1_enable").ActiveState);
                Ui.Switch(form, "button_total2_enable");                        // totalizer 2 on: 17
                // Turning totalizer 2 on sets only bit 1 and brings the master switch back on.
                Assert.Equal(2, Ui.Word(0x0476) & 3);
                Assert.True(Ui.Field<FormMain.SwitchButton>(form, "button_totalizer_enable").ActiveState);
                Ui.Switch(form, "button_total1_enable");                        // totalizer 1 on: 1
                Assert.Equal(3, Ui.Word(0x0476) & 3);
                // Status names the last switch used.
                Assert.Equal("Enable Totalizer1", Ctrl_Profile.ctrl.ctrlStatus);
            }
        }

        [Fact]
        public void Set_writes_the_counter_entered()
        {
            using (FormMain form = TotalizerTab())
            {
                // A short press opens an input box; the armed reply types 4321 and confirms, and
                // the count is written to counter 1 and shown.
                Func<bool> answered = Ui.AnswerInput("4321");
                Ui.Press(form, "button_total1_reset");
                Assert.True(answered());
                Assert.Equal(4321, Counter(0x0480));
                Assert.Equal("4321", Ui.Text(form, "textBox_total1_accumulation_flow1"));
            }
        }

        [Fact]
        public void Set_cancelled_writes_nothing()
        {
            using (FormMain form = TotalizerTab())
            {
                // With ok: false the input is cancelled; counter 2 keeps the 678 it held, and
                // status reports the cancel.
                Func<bool> answered = Ui.AnswerInput("4321", ok: false);
                Ui.Press(form, "button_total2_reset");
                Assert.True(answered());
                Assert.Equal(678, Counter(0x0484));
                Assert.Equal("Set Totalizer2 Counter Cancelled", Ctrl_Profile.ctrl.ctrlStatus);
            }
        }

        [Fact]
        public void Long_press_resets_the_counter_after_the_confirmation()
        {
            using (FormMain form = TotalizerTab())
            {
                string asked = null;
                // Yes confirms; the prompt is captured so the test checks a reset was asked for
                // before counter 2 drops to 0.
                Ui.AnswerMessageBox(text => asked = text, DialogResult.Yes);
                Ui.Press(form, "button_total2_reset", hold: true);
                Assert.Contains("Reset Totalizer2 Counter, Continue?", asked);
                Assert.Equal(0, Counter(0x0484));
                Assert.Equal("0", Ui.Text(form, "textBox_total1_accumulation_flow2"));
            }
        }

        [Fact]
        public void Units_and_the_user_scaling_factor_are_written()
        {
            using (FormMain form = TotalizerTab())
            {
                // A unit combo writes as soon as it changes, with no apply button: index 0 puts 0
                // into bits 6 to 9.
                Ui.Field<ComboBox>(form, "comboBox_totalizer_factor2").SelectedIndex = 0;   // m³
                Assert.Equal(0, Ui.Word(0x0476) >> 6 & 0xF);
                // Index 8, a user unit, writes 8 into bits 2 to 5, relabels the unit "User 1" and
                // shows the scaling factor box.
                Ui.Field<ComboBox>(form, "comboBox_totalizer_factor1").SelectedIndex = 8;   // user unit
                Assert.Equal(8, Ui.Word(0x0476) >> 2 & 0xF);
                Assert.Equal("User 1", Ui.Text(form, "textBox_total1_accumulation_unit1"));
                Assert.True(Ui.Field<TextBox>(form, "textBox_total1_scaling_factor1").Visible);
                Ui.Field<TextBox>(form, "textBox_total1_scaling_factor1").Text = "2.5";
                // Set writes the parsed factor as the float at 0x0488.
                Ui.Click(form, "button_total1_scaling_factor1_set_Click", "button_total1_scaling_factor1_set");
                Assert.Equal(2.5f, Ui.Float(0x0488));
            }
        }

        [Fact]
        public void A_scaling_factor_that_does_not_parse_is_refused()
        {
            using (FormMain form = TotalizerTab())
            {
                Ui.Field<ComboBox>(form, "comboBox_totalizer_factor2").SelectedIndex = 8;
                // "2,5x" does not parse, so Set shows the message and the float at 0x048C keeps
                // 1.0.
                Ui.Field<TextBox>(form, "textBox_total1_scaling_factor2").Text = "2,5x";
                string shown = null;
                Ui.AnswerMessageBox(text => shown = text);
                Ui.Click(form, "button_total1_scaling_factor2_set_Click", "button_total1_scaling_factor2_set");
                Assert.Contains("The scaling factor2 is invalid", shown);
                Assert.Equal(1.0f, Ui.Float(0x048C));
            }
        }

        [Fact]
        public void Double_click_on_the_rate_unit_shows_the_next_unit()
        {
            using (FormMain form = TotalizerTab())
            {
                // OnDoubleClick raises the DoubleClick event as a real double click would; the
                // unit moves to m³/min and the rate is divided by 60, 8.6944 / 60 ≈ 0.14491,
                // checked to five decimals.
                Ui.Call(Ui.Field<Control>(form, "textBox_total1_volume_unit"), "OnDoubleClick", EventArgs.Empty);
                Assert.Equal("m³/min", Ui.Text(form, "textBox_total1_volume_unit"));
                Assert.Equal(8.6944 / 60, double.Parse(Ui.Text(form, "textBox_total1_volume_rate")), 5);
            }
        }
    }
}
