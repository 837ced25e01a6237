/*
 * Checks the Output tab against the two 16-register output blocks of the stub device. OutputTab
 * connects a form, optionally rewrites the registers through its callback, and then enters the tab
 * so the tab's read shows those values. Each Apply test changes controls through the small
 * helpers, clicks a button and compares the raw registers. A test also checks the block it should
 * leave alone, since Apply on output 1 copies some settings onto output 2's controls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SELDALIX.Tests
{
    /// <summary>
    /// The Output tab: output 1 (analog with alarm) at 0x0088 and output 2 (relay) at 0x00A8,
    /// read on entering the tab and written by its Apply buttons.
    /// </summary>
    [Collection("device")]
    public class OutputTests
    {
        readonly DeviceFixture device;

        public OutputTests(DeviceFixture device)
        {
            this.device = device;
        }

        // stubs/device.txt: output 1 current 4-20 mA, m/s, 0.00..20.00, rate 10, 2 decimals, alarm
        // off, points 15.00 / 5.00, levels 20.0 / 4.0 mA; output 2 polarity 0, range as output 1,
        // 2 decimals, error mode 0, switch 15.00 / 5.00, delays 2 / 2 s. Both outputs present.
        static readonly ushort[] Output1 = { 1, 200, 40, 0, 2000, 0, 0, 0, 10, 4, 1500, 0, 500, 0, 200, 40 };
        /// <summary>
        /// Each block is laid out as follows. Word 3 is the quantity and word 8 the rate. Word 9 is
        /// alarmMode. Words 10 to 11 and 12 to 13 are the upper and lower points as 32-bit values,
        /// low word first. Words 14 and 15 are the levels for output 1 and the delays for output 2.
        /// </summary>
        static readonly ushort[] Output2 = { 0, 0xFFFF, 0xFFFF, 0, 2000, 0, 0, 0, 10, 4, 1500, 0, 500, 0, 2, 2 };

        // A connected FormMain showing the Output tab, as a user opens it.
        FormMain OutputTab(Action before = null)
        {
            // The form connects while it is being built, so register changes made before this call
            // would be read here and not on entering the tab.
            FormMain form = Ui.NewForm(device, "unitConnect=True\n");
            // The before callback runs after connecting and before entering the tab, so the values
            // it writes are the ones the tab reads.
            before?.Invoke();
            Ui.SelectTab(form, 1);
            return form;
        }

        static T F<T>(FormMain form, string name) => Ui.Field<T>(form, name);
        static decimal Num(FormMain form, string name) => F<NumericUpDown>(form, name).Value;
        static void Set(FormMain form, string name, decimal value) => F<NumericUpDown>(form, name).Value = value;
        static int Idx(FormMain form, string name) => F<ComboBox>(form, name).SelectedIndex;
        static void Pick(FormMain form, string name, int index) => F<ComboBox>(form, name).SelectedIndex = index;

        [Fact]
        public void Entering_the_tab_shows_both_channels_as_the_device_holds_them()
        {
            // Output 1: voltage 0-5 V, m3/h, 12.345 .. -0.500, rate 3, alarm on with 3 decimals,
            // points 10.000 / 2.000, levels 4.5 / 0.5 V. Output 2: polarity 1, m3/h, rate 3,
            // 3 decimals, bidirectional, error mode 3, switch 9.000 / 1.000, delays 7 / 9 s.
            using (FormMain form = OutputTab(() =>
            {
                // Values are 32-bit integers scaled by the number of decimals, low word first.
                // With 3 decimals, 12.345 is 12345, 0, and -0.500 is -500, stored as 0xFE0C,
                // 0xFFFF. The levels 45 and 5 are in tenths of a volt.
                Assert.True(Modbus_Poll.modbus.WriteUInt16(1, 0x0088, 16, new ushort[] { 0, 50, 0, 3, 12345, 0, 0xFE0C, 0xFFFF, 3, 0x07, 10000, 0, 2000, 0, 45, 5 }));
                // The same 12.345 / -0.500 range appears in output 2's block, but the expected
                // display for output 2 checks none of it.
                Assert.True(Modbus_Poll.modbus.WriteUInt16(1, 0x00A8, 16, new ushort[] { 1, 0xFFFF, 0xFFFF, 3, 12345, 0, 0xFE0C, 0xFFFF, 3, 0x76, 9000, 0, 1000, 0, 7, 9 }));
            }))
            {
                Assert.True(F<GroupBox>(form, "groupBoxOut1").Visible);
                Assert.True(F<GroupBox>(form, "groupBoxOut2").Visible);
                Assert.True(F<Button>(form, "buttonOutputApply06A").Visible);

                Assert.Equal("m³/h", F<ComboBox>(form, "comboBoxOutGroup1").Text);
                Assert.Equal(3, Num(form, "numericUpDownResponseRate1"));
                Assert.True(F<RadioButton>(form, "radioButtonVolt1").Checked);
                Assert.Equal("0-5 V", F<ComboBox>(form, "comboBoxAnalogRange1").Text);
                Assert.Equal(3, Idx(form, "comboBoxAnalogDecimal1"));
                Assert.Equal(12.345m, Num(form, "numericUpDownAnalogUpper1"));
                Assert.Equal(-0.5m, Num(form, "numericUpDownAnalogLower1"));
                Assert.True(F<CheckBox>(form, "checkBoxAlarmEnable1").Checked);
                // Turning the alarm on enables the alarm point controls, so the enabled state
                // follows word 9.
                Assert.True(F<NumericUpDown>(form, "numericUpDownSwitchUpper1").Enabled);
                Assert.Equal(10m, Num(form, "numericUpDownSwitchUpper1"));
                Assert.Equal(2m, Num(form, "numericUpDownSwitchLower1"));
                Assert.Equal(4.5m, Num(form, "numericUpDownLevelUpper1"));
                Assert.Equal(0.5m, Num(form, "numericUpDownLevelLower1"));

                Assert.Equal(1, Idx(form, "comboBoxAlarmPolarity2"));
                Assert.Equal("m³/h", F<ComboBox>(form, "comboBoxOutGroup2").Text);
                Assert.Equal(3, Num(form, "numericUpDownResponseRate2"));
                Assert.Equal(3, Idx(form, "comboBoxAnalogDecimal2"));
                Assert.Equal(1, Idx(form, "comboBoxBidirectional2"));
                // comboBoxError1 belongs to output 2 despite its name: it shows output 2's error
                // mode.
                Assert.Equal(3, Idx(form, "comboBoxError1"));
                Assert.Equal(9m, Num(form, "numericUpDownSwitchUpper2"));
                Assert.Equal(1m, Num(form, "numericUpDownSwitchLower2"));
                // For output 2, words 14 and 15 are delays in seconds, not tenths of a unit, so 7
                // and 9 are shown unscaled.
                Assert.Equal(7, Num(form, "numericUpDownLevelUpper2"));
                Assert.Equal(9, Num(form, "numericUpDownLevelLower2"));
            }
        }

        [Fact]
        public void Apply_output_1_writes_channel_1_and_copies_quantity_rate_and_direction_to_output_2()
        {
            using (FormMain form = OutputTab())
            {
                Pick(form, "comboBoxOutGroup1", 2);                 // °C, quantity 6
                Set(form, "numericUpDownResponseRate1", 7);
                Pick(form, "comboBoxAnalogRange1", 0);              // 0-20 mA
                Set(form, "numericUpDownAnalogUpper1", 50.5m);
                Set(form, "numericUpDownAnalogLower1", -1.25m);
                F<CheckBox>(form, "checkBoxAlarmEnable1").Checked = true;
                F<CheckBox>(form, "checkBoxDirection1").Checked = true;
                Set(form, "numericUpDownSwitchUpper1", 30.25m);
                Set(form, "numericUpDownSwitchLower1", 10.5m);
                Set(form, "numericUpDownLevelUpper1", 18.5m);
                Set(form, "numericUpDownLevelLower1", 0.5m);
                // With 2 decimals, 50.5 is written as 5050 and 30.25 as 3025. The level 18.5 mA
                // becomes 185 tenths.
                Ui.Click(form, "buttonOutputApply1_Click", "buttonOutputApply1");

                // alarmMode 0x15: alarm on, 2 decimals, bidirectional; -1.25 is -125
                Assert.Equal(new ushort[] { 1, 200, 0, 6, 5050, 0, 0xFF83, 0xFFFF, 7, 0x15, 3025, 0, 1050, 0, 185, 5 }, Ui.Words(0x0088, 16));
                // Output 2's registers are unchanged even though its quantity, rate and direction
                // controls now copy output 1's.
                Assert.Equal(Output2, Ui.Words(0x00A8, 16));
                Assert.Equal(2, Idx(form, "comboBoxOutGroup2"));
                Assert.Equal(7, Num(form, "numericUpDownResponseRate2"));
                Assert.Equal(1, Idx(form, "comboBoxBidirectional2"));
            }
        }

        [Fact]
        public void Apply_output_2_writes_channel_2()
        {
            using (FormMain form = OutputTab())
            {
                // Index 1 of the polarity combo is written as 1 in word 0.
                Pick(form, "comboBoxAlarmPolarity2", 1);
                Pick(form, "comboBoxOutGroup2", 1);                 // m³/h, quantity 3
                Set(form, "numericUpDownResponseRate2", 4);
                Pick(form, "comboBoxBidirectional2", 1);
                Pick(form, "comboBoxError1", 2);
                Set(form, "numericUpDownSwitchUpper2", 25m);
                Set(form, "numericUpDownSwitchLower2", 12.5m);
                Set(form, "numericUpDownLevelUpper2", 3);
                Set(form, "numericUpDownLevelLower2", 5);
                // The switch points 25.00 and 12.50 become 2500 and 1250 with 2 decimals. The
                // delays 3 and 5 are written unscaled.
                Ui.Click(form, "buttonOutputApply2_Click", "buttonOutputApply2");

                // alarmMode 0x54: 2 decimals, bidirectional, error mode 2; measure range of output 1
                Assert.Equal(new ushort[] { 1, 0xFFFF, 0xFFFF, 3, 2000, 0, 0, 0, 4, 0x54, 2500, 0, 1250, 0, 3, 5 }, Ui.Words(0x00A8, 16));
                // Output 1's block keeps exactly the stub's values.
                Assert.Equal(Output1, Ui.Words(0x0088, 16));
            }
        }

        [Fact]
        public void Apply_writes_output_1_then_output_2_with_its_quantity_and_rate()
        {
            using (FormMain form = OutputTab())
            {
                Pick(form, "comboBoxOutGroup1", 1);                 // m³/h, quantity 3
                Set(form, "numericUpDownResponseRate1", 9);
                Set(form, "numericUpDownSwitchUpper2", 20m);
                Set(form, "numericUpDownLevelUpper2", 6);
                // The combined button writes both blocks in one click.
                Ui.Click(form, "buttonOutputApply06A_Click", "buttonOutputApply06A");

                Assert.Equal(new ushort[] { 1, 200, 40, 3, 2000, 0, 0, 0, 9, 4, 1500, 0, 500, 0, 200, 40 }, Ui.Words(0x0088, 16));
                // Output 2 takes quantity 3 and rate 9 from output 1, along with its own upper
                // switch point 2000 (20.00) and its first delay of 6.
                Assert.Equal(new ushort[] { 0, 0xFFFF, 0xFFFF, 3, 2000, 0, 0, 0, 9, 4, 2000, 0, 500, 0, 6, 2 }, Ui.Words(0x00A8, 16));
            }
        }

        [Fact]
        public void An_upper_alarm_point_not_above_the_lower_one_is_refused_with_its_message()
        {
            using (FormMain form = OutputTab())
            {
                F<CheckBox>(form, "checkBoxAlarmEnable1").Checked = true;
                // An upper point equal to the lower 5.00 is refused, because the check requires
                // upper to be strictly greater than lower.
                Set(form, "numericUpDownSwitchUpper1", 5m);         // = lower 5.00
                Set(form, "numericUpDownResponseRate1", 9);
                string shown = null;
                // The message box is answered as soon as it opens and its text is recorded.
                // answered() reports whether one opened.
                Func<bool> answered = Ui.AnswerMessageBox(text => shown = text);
                Ui.Click(form, "buttonOutputApply1_Click", "buttonOutputApply1");

                Assert.True(answered());
                Assert.Contains("Invalid Alarm Point (Must Upper > Lower), Setting Not Written", shown);
                // The refused Apply writes nothing, not even the changed rate.
                Assert.Equal(Output1, Ui.Words(0x0088, 16));
            }
        }

        [Fact]
        public void Voltage_offers_the_voltage_ranges_and_their_limits_and_is_written_as_voltage()
        {
            using (FormMain form = OutputTab())
            {
                // PerformClick followed by DoEvents lets the radio button's handler refill the
                // range list before it is read.
                F<RadioButton>(form, "radioButtonVolt1").PerformClick();
                Application.DoEvents();
                ComboBox range = F<ComboBox>(form, "comboBoxAnalogRange1");
                Assert.Equal(new[] { "0-10 V", "0-5 V" }, range.Items.Cast<string>());
                Assert.Equal(0, range.SelectedIndex);
                range.SelectedIndex = 1;
                NumericUpDown upperLevel = F<NumericUpDown>(form, "numericUpDownLevelUpper1");
                // With the 0-5 V range chosen, the level controls are bounded to 0..5.
                Assert.Equal(5, upperLevel.Maximum);
                Assert.Equal(0, upperLevel.Minimum);
                // Word 0 becomes 0 for voltage and word 1 becomes 50 for 5.0 V. The 20.0 level is
                // held to the range's maximum of 50 tenths, while the 4.0 lower level stays at 40.
                Ui.Click(form, "buttonOutputApply1_Click", "buttonOutputApply1");

                // voltage 0-5 V; the 20.0 level is held to the range's 5.0
                Assert.Equal(new ushort[] { 0, 50, 0, 0, 2000, 0, 0, 0, 10, 4, 1500, 0, 500, 0, 50, 40 }, Ui.Words(0x0088, 16));
            }
        }
    }
}
