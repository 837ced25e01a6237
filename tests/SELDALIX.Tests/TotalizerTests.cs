using System;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SELDALIX.Tests
{
    [Collection("device")]
    public class TotalizerTests
    {
        readonly DeviceFixture device;
        Modbus_Poll modbus => Modbus_Poll.modbus;

        public TotalizerTests(DeviceFixture device)
        {
            this.device = device;
        }

        // The stand-in's capability mask has a totalizer, so the page is added at index 5.
        FormMain TotalizerTab()
        {
            FormMain form = Ui.NewForm(device, "unitConnect=True\n");
            Ui.Field<TabControl>(form, "tabControlMain").SelectedIndex = 5;
            Application.DoEvents();
            return form;
        }

        static string Text(FormMain form, string name) => Ui.Field<Control>(form, name).Text;

        ushort Word(ushort address)
        {
            ushort value = 0;
            Assert.True(modbus.ReadSingleUInt16(1, address, ref value), modbus.modbusStatus);
            return value;
        }

        int Counter(ushort address)
        {
            int[] value = new int[1];
            Assert.True(modbus.ReadInt32(1, address, 1, ref value), modbus.modbusStatus);
            return value[0];
        }

        float Factor(ushort address)
        {
            float value = 0;
            Assert.True(modbus.ReadSingleFloat(1, address, ref value), modbus.modbusStatus);
            return value;
        }

        // A click on a switch button: it toggles, then its handler runs.
        static void Switch(FormMain form, string button)
        {
            Ui.Call(Ui.Field<Control>(form, button), "OnClick", EventArgs.Empty);
        }

        // A press of a PressButtonEx, held through one state step when hold is set.
        static void Press(FormMain form, string name, bool hold = false)
        {
            FormMain.PressButtonEx button = Ui.Field<FormMain.PressButtonEx>(form, name);
            button.StateTimeIntervalMs = 100;
            MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            Ui.Call(button, "OnMouseDown", press);
            for (int i = 0; hold && i < 15; i++)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            Ui.Call(button, "OnMouseUp", press);
        }

        static Func<bool> Input(string value, bool ok = true)
        {
            return Ui.Answer<Calib.FormInput>(f =>
            {
                Ui.Field<TextBox>(f, "textBoxValue1").Text = value;
                Ui.Click(f, ok ? "buttonOK_Click" : "buttonCancel_Click");
            });
        }

        [Fact]
        public void Entering_the_tab_shows_the_totalizer_and_the_timer_keeps_it_current()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                // Totalizer 1 on in L (1), totalizer 2 off in NL (5).
                Assert.True(modbus.WriteSingleUInt16(1, 0x0476, 5 << 6 | 1 << 2 | 1));
                Assert.True(modbus.WriteSingleInt32(1, 0x0480, 500) && modbus.WriteSingleInt32(1, 0x0484, -42));
                Assert.True(modbus.WriteFloat(1, 0x0488, 2, new[] { 2.5f, 0.5f }));
                Ui.Field<TabControl>(form, "tabControlMain").SelectedIndex = 5;
                Application.DoEvents();
                Assert.True(Ui.Field<FormMain.SwitchButton>(form, "button_total1_enable").ActiveState);
                Assert.False(Ui.Field<FormMain.SwitchButton>(form, "button_total2_enable").ActiveState);
                Assert.True(Ui.Field<FormMain.SwitchButton>(form, "button_totalizer_enable").ActiveState);
                Assert.Equal("L", Text(form, "textBox_total1_accumulation_unit1"));
                Assert.Equal("NL", Text(form, "textBox_total1_accumulation_unit2"));
                Assert.Equal("1.23", Text(form, "textBox_total1_velocity_rate"));
                Assert.Equal("8.6944", Text(form, "textBox_total1_volume_rate"));
                Assert.Equal("500", Text(form, "textBox_total1_accumulation_flow1"));
                Assert.Equal("-42", Text(form, "textBox_total1_accumulation_flow2"));
                Assert.Equal("2.5", Text(form, "textBox_total1_scaling_factor1"));
                Assert.Equal("0.5", Text(form, "textBox_total1_scaling_factor2"));
                // The display timer reads the counters again.
                Assert.True(modbus.WriteSingleInt32(1, 0x0480, 777));
                for (int i = 0; i < 300 && Text(form, "textBox_total1_accumulation_flow1") != "777"; i++)
                {
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
                Assert.Equal("777", Text(form, "textBox_total1_accumulation_flow1"));
            }
        }

        [Fact]
        public void Enable_switches_both_and_each_totalizer()
        {
            using (FormMain form = TotalizerTab())
            {
                Switch(form, "button_totalizer_enable");                     // both off: 32
                Assert.Equal(0, Word(0x0476) & 3);
                Assert.False(Ui.Field<FormMain.SwitchButton>(form, "button_total1_enable").ActiveState);
                Switch(form, "button_total2_enable");                        // totalizer 2 on: 17
                Assert.Equal(2, Word(0x0476) & 3);
                Assert.True(Ui.Field<FormMain.SwitchButton>(form, "button_totalizer_enable").ActiveState);
                Switch(form, "button_total1_enable");                        // totalizer 1 on: 1
                Assert.Equal(3, Word(0x0476) & 3);
                Assert.Equal("Enable Totalizer1", Ctrl_Profile.ctrl.ctrlStatus);
            }
        }

        [Fact]
        public void Set_writes_the_counter_entered()
        {
            using (FormMain form = TotalizerTab())
            {
                Func<bool> answered = Input("4321");
                Press(form, "button_total1_reset");
                Assert.True(answered());
                Assert.Equal(4321, Counter(0x0480));
                Assert.Equal("4321", Text(form, "textBox_total1_accumulation_flow1"));
            }
        }

        [Fact]
        public void Set_cancelled_writes_nothing()
        {
            using (FormMain form = TotalizerTab())
            {
                Func<bool> answered = Input("4321", ok: false);
                Press(form, "button_total2_reset");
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
                Ui.AnswerMessageBox(text => asked = text, DialogResult.Yes);
                Press(form, "button_total2_reset", hold: true);
                Assert.Contains("Reset Totalizer2 Counter, Continue?", asked);
                Assert.Equal(0, Counter(0x0484));
                Assert.Equal("0", Text(form, "textBox_total1_accumulation_flow2"));
            }
        }

        [Fact]
        public void Units_and_the_user_scaling_factor_are_written()
        {
            using (FormMain form = TotalizerTab())
            {
                Ui.Field<ComboBox>(form, "comboBox_totalizer_factor2").SelectedIndex = 0;   // m³
                Assert.Equal(0, Word(0x0476) >> 6 & 0xF);
                Ui.Field<ComboBox>(form, "comboBox_totalizer_factor1").SelectedIndex = 8;   // user unit
                Assert.Equal(8, Word(0x0476) >> 2 & 0xF);
                Assert.Equal("User 1", Text(form, "textBox_total1_accumulation_unit1"));
                Assert.True(Ui.Field<TextBox>(form, "textBox_total1_scaling_factor1").Visible);
                Ui.Field<TextBox>(form, "textBox_total1_scaling_factor1").Text = "2.5";
                Ui.Click(form, "button_total1_scaling_factor1_set_Click", "button_total1_scaling_factor1_set");
                Assert.Equal(2.5f, Factor(0x0488));
            }
        }

        [Fact]
        public void A_scaling_factor_that_does_not_parse_is_refused()
        {
            using (FormMain form = TotalizerTab())
            {
                Ui.Field<ComboBox>(form, "comboBox_totalizer_factor2").SelectedIndex = 8;
                Ui.Field<TextBox>(form, "textBox_total1_scaling_factor2").Text = "2,5x";
                string shown = null;
                Ui.AnswerMessageBox(text => shown = text);
                Ui.Click(form, "button_total1_scaling_factor2_set_Click", "button_total1_scaling_factor2_set");
                Assert.Contains("The scaling factor2 is invalid", shown);
                Assert.Equal(1.0f, Factor(0x048C));
            }
        }

        [Fact]
        public void Double_click_on_the_rate_unit_shows_the_next_unit()
        {
            using (FormMain form = TotalizerTab())
            {
                Ui.Call(Ui.Field<Control>(form, "textBox_total1_volume_unit"), "OnDoubleClick", EventArgs.Empty);
                Assert.Equal("m³/min", Text(form, "textBox_total1_volume_unit"));
                Assert.Equal(8.6944 / 60, double.Parse(Text(form, "textBox_total1_volume_rate")), 5);
            }
        }
    }
}
