/*
 * These xUnit tests drive FormMain's Display tab against the shared device from DeviceFixture and
 * check the labels, chart, plot buttons, Y zoom checks, CSV export and logging, link loss and tab
 * locking. Each test builds a connected form with Ui.NewForm and sets the device's line values by
 * writing floats over modbus. Instead of waiting for the display timer, a test calls its private
 * tick handler, so every tick reads and plots exactly once. All tests in the "device" collection
 * share one device and one static modbus link, so xUnit runs them one after another, and a test
 * that moves the station must move it back. The plot options under test live on the form, so each
 * test starts a new form.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace SELDALIX.Tests
{
    [Collection("device")]
    public class DisplayTests
    {
        readonly DeviceFixture device;
        /// <summary>
        /// Points at the single static Modbus_Poll instance the form uses, so what a test writes
        /// here is what the form's next read sees.
        /// </summary>
        static Modbus_Poll modbus => Modbus_Poll.modbus;

        public DisplayTests(DeviceFixture device)
        {
            this.device = device;
        }

        /// <summary>
        /// Calls the private timerDisplay_Tick handler directly with null sender and args, once per
        /// count. Each call is one synchronous read, label update and plot step, which keeps point
        /// counts and log rows exact.
        /// </summary>
        static void Tick(FormMain form, int times = 1)
        {
            for (int i = 0; i < times; i++)
                Ui.Call(form, "timerDisplay_Tick", null, null);
        }

        static void Values(float line1, float line2)
        {
            Assert.True(modbus.WriteFloat(1, 0x0000, 2, new[] { line1, line2 }));
        }

        static Series Line(FormMain form, int i)
        {
            return Ui.Field<Chart>(form, "plot_chart").Series[i];
        }

        /// <summary>
        /// A fresh GUID-named folder per call keeps files from other tests and earlier runs apart.
        /// A rollover file such as log_002.csv is then the only other file beside the given name.
        /// </summary>
        static string TempCsv(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "seldalix-display-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// Splits on CRLF or LF without dropping empty parts, so a trailing newline would add an
        /// empty last element. The exact row counts the tests assert depend on this.
        /// </summary>
        static string[] Rows(string path)
        {
            return File.ReadAllText(path).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        }

        [Fact]
        public void Entering_the_tab_names_the_lines_and_a_tick_shows_the_values_with_their_decimals()
        {
            // The settings text given to NewForm asks for a connected unit, so the display timer
            // runs from the start.
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                // Line 1 m³/h with 3 decimals, line 2 °F with 1 decimal.
                Assert.True(modbus.WriteUInt16(1, 0x0570, 2, new ushort[] { 0x0303, 0x0107 }));
                // With 3 decimals, 12.34567 rounds to "12.346", and with 1 decimal, 98.76 rounds
                // to "98.8". These are the label texts asserted below.
                Values(12.34567f, 98.76f);
                TabControl tabs = Ui.Field<TabControl>(form, "tabControlMain");
                // Leaving the tab and coming back makes a selection change fire on the Display
                // tab, which sets the quantity and unit names. DoEvents then handles the queued
                // messages before the tick.
                tabs.SelectedIndex = 1;
                tabs.SelectedIndex = 0;
                Application.DoEvents();
                Tick(form);
                Assert.Equal("Volume Flow\nm³/h", Ui.Field<Label>(form, "labelQuantity1").Text);
                Assert.Equal("Temperature\n°F", Ui.Field<Label>(form, "labelQuantity2").Text);
                Assert.Equal("12.346", Ui.Field<Label>(form, "labelValue1").Text);
                Assert.Equal("98.8", Ui.Field<Label>(form, "labelValue2").Text);
            }
        }

        [Fact]
        public void A_NaN_value_shows_NA()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                Values(float.NaN, 20.5f);
                Tick(form);
                Assert.Equal("N/A", Ui.Field<Label>(form, "labelValue1").Text);
                Assert.Equal("20.5", Ui.Field<Label>(form, "labelValue2").Text);
            }
        }

        [Fact]
        public void A_failed_read_stops_the_timer_and_the_link_check_restarts_it_when_the_device_answers()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                Timer timer = Ui.Field<Timer>(form, "timerDisplay");
                // The connected form starts with the display timer running. Only this makes the
                // later False mean that the failed read stopped it.
                Assert.True(timer.Enabled);
                // The device moves to station 2 and no longer answers station 1.
                Assert.True(modbus.WriteSingleUInt16(1, 0x0080, 2));
                // This read goes to station 1, which no longer answers, so the tick fails and
                // disables the timer.
                Tick(form);
                Assert.False(timer.Enabled);
                // The device now answers only station 2, so the station is written back there.
                // Then the form's station 1 works again.
                Assert.True(modbus.WriteSingleUInt16(2, 0x0080, 1));
                // The link check ends once it has restarted the timer and retitled the form.
                for (int i = 0; i < 100 && Ui.Field<bool>(form, "display_timer_enable"); i++)
                {
                    System.Threading.Thread.Sleep(50);
                    Application.DoEvents();
                }
                Assert.True(timer.Enabled);
            }
        }

        [Fact]
        public void Close_while_the_link_check_waits_on_the_window_does_not_hang()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                // Same link loss and recovery as the previous test. This time the test pumps no
                // messages, so the link check stays blocked waiting on the UI thread.
                Assert.True(modbus.WriteSingleUInt16(1, 0x0080, 2));
                Tick(form);
                Assert.True(modbus.WriteSingleUInt16(2, 0x0080, 1));
                // The link check finds the device again and waits in Invoke, as no message is pumped.
                System.Threading.Thread.Sleep(3000);
                // A watchdog interrupts this thread if closing has not finished within 10 s. A
                // hang then becomes a thread-interrupt failure instead of a stuck test run.
                System.Threading.Thread ui = System.Threading.Thread.CurrentThread;
                var closed = new System.Threading.ManualResetEvent(false);
                new System.Threading.Thread(() => { if (!closed.WaitOne(10000)) ui.Interrupt(); }).Start();
                // Calls the Interface menu handler, which closes the port while the link check is
                // still waiting.
                Ui.Click(form, "openToolStripMenuItem_Click", "openToolStripMenuItem");
                closed.Set();
                // Once the close has returned, the port must be closed.
                Assert.False(modbus.IsOpen());
            }
        }

        [Fact]
        public void Enter_on_a_lone_sign_in_a_Y_box_keeps_its_value()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                NumericUpDown upper = Ui.Field<NumericUpDown>(form, "plot_numericUpDownYUpper");
                decimal before = upper.Value;
                // Sets the inner edit box of the NumericUpDown to a bare minus sign, which is no
                // number, without going through Value.
                upper.Controls.OfType<TextBox>().Single().Text = "-";
                // Both the KeyDown and the KeyPress handlers get the Enter key, as a real key
                // press would send them. Neither may change the value it had before.
                Ui.Call(form, "plot_numericUpDownYUpper_KeyDown", upper, new KeyEventArgs(Keys.Return));
                Ui.Call(form, "plot_numericUpDownYUpper_KeyPress", upper, new KeyPressEventArgs('\r'));
                Assert.Equal(before, upper.Value);
            }
        }

        [Fact]
        public void Each_tick_plots_a_point_per_line_and_the_plot_buttons_act_on_the_chart()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                Chart chart = Ui.Field<Chart>(form, "plot_chart");
                // Clearing first leaves both series empty, so two ticks give exactly two points
                // per line.
                Ui.Click(form, "plot_buttonClear_Click", "plot_buttonClear");
                Values(1.5f, 30.25f);
                Tick(form, 2);
                Assert.Equal(new[] { 1.5, 1.5 }, Line(form, 0).Points.Select(p => p.YValues[0]));
                Assert.Equal(new[] { 30.25, 30.25 }, Line(form, 1).Points.Select(p => p.YValues[0]));
                Ui.Click(form, "plot_buttonLineType_Click", "plot_buttonLineType");
                Assert.Equal(SeriesChartType.Spline, Line(form, 1).ChartType);
                // OUT2 selected, then a colour picked in the colour dialog.
                Ui.Click(form, "plot_buttonChName_Click", "plot_buttonChName");
                // The dialog's colour is set before it opens. The answer handler then closes the
                // window titled "Color" with OK, so the colour button applies red to the selected
                // line.
                Ui.Field<ColorDialog>(form, "plot_colorDialogLine").Color = System.Drawing.Color.Red;
                Ui.Answer(f => f.Text == "Color", f => f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick());
                Ui.Click(form, "plot_buttonChColor_Click", "plot_buttonChColor");
                Assert.Equal(System.Drawing.Color.Red, Line(form, 1).Color);
                Ui.Click(form, "plot_buttonAxis2_Click", "plot_buttonAxis2");
                Assert.Equal(AxisType.Primary, Line(form, 1).YAxisType);
                Ui.Click(form, "plot_buttonAxis2_Click", "plot_buttonAxis2");
                Ui.Click(form, "plot_buttonYTitle_Click", "plot_buttonYTitle");
                // After the Y title button the secondary Y axis title is empty.
                Assert.Equal("", chart.ChartAreas[0].AxisY2.Title);
                Ui.Click(form, "plot_buttonXTitle_Click", "plot_buttonXTitle");
                Assert.Equal("", chart.ChartAreas[0].AxisX.Title);
                Ui.Click(form, "plot_buttonLegend_Click", "plot_buttonLegend");
                Assert.False(chart.Legends[0].Enabled);
                // Setting a TrackBar value raises its change handler, which updates the zoom
                // label: X zoom 0 shows "1 min" and Y zoom 0 shows "Auto Zoom".
                Ui.Field<TrackBar>(form, "plot_trackBarXZoom").Value = 0;
                Assert.Equal("1 min", Ui.Field<Label>(form, "plot_labelXZoom").Text);
                Ui.Field<TrackBar>(form, "plot_trackBarYZoom").Value = 0;
                Assert.Equal("Auto Zoom", Ui.Field<Label>(form, "plot_labelYZoom").Text);
                Ui.Click(form, "plot_buttonClear_Click", "plot_buttonClear");
                // After Clear each series holds one point with a NaN value instead of none.
                Assert.True(double.IsNaN(Line(form, 0).Points.Single().YValues[0]));
            }
        }

        [Fact]
        public void An_emptied_Y_upper_box_in_manual_zoom_says_so_and_goes_back_to_auto_scale()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                // Two ticks put data on the chart before manual zoom is turned on.
                Tick(form, 2);
                TrackBar zoom = Ui.Field<TrackBar>(form, "plot_trackBarYZoom");
                // Y zoom 2 is manual zoom, the mode in which the upper and lower boxes limit the
                // axis.
                zoom.Value = 2;
                // The user clears the upper box and then steps the lower one.
                Ui.Field<NumericUpDown>(form, "plot_numericUpDownYUpper").Controls.OfType<TextBox>().Single().Text = "";
                string text = null;
                // Answer registers a handler for the next AckBox and returns a function that
                // reports whether one was shown. The handler copies the message text and closes
                // the box.
                var answered = Ui.Answer<AckBox>(a => { text = Ui.Field<TextBox>(a, "textBoxMsg").Text; a.Close(); });
                // Changing the lower value makes the form check both boxes, which finds the empty
                // upper box.
                Ui.Field<NumericUpDown>(form, "plot_numericUpDownYLower").Value = 5;
                Assert.True(answered());
                Assert.Equal("Y maximum can not be empty", text);
                // After the message the Y zoom falls back from 2 to 1.
                Assert.Equal(1, zoom.Value);
            }
        }

        [Fact]
        public void A_Y_upper_below_the_lower_in_manual_zoom_says_so_and_keeps_the_last_range()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                Chart chart = Ui.Field<Chart>(form, "plot_chart");
                Tick(form, 2);
                Ui.Field<TrackBar>(form, "plot_trackBarYZoom").Value = 2;
                NumericUpDown upper = Ui.Field<NumericUpDown>(form, "plot_numericUpDownYUpper");
                NumericUpDown lower = Ui.Field<NumericUpDown>(form, "plot_numericUpDownYLower");
                // A valid pair (upper 50, lower 10) is applied to the axis first and becomes the
                // last good range.
                upper.Value = 50;
                lower.Value = 10;
                Assert.Equal(50, chart.ChartAreas[0].AxisY.Maximum);
                Assert.Equal(10, chart.ChartAreas[0].AxisY.Minimum);
                string text = null;
                // The message box opens on a thread of its own.
                var answered = Ui.Answer<AckBox>(a => { text = Ui.Field<TextBox>(a, "textBoxMsg").Text; a.Close(); });
                // Upper 5 below lower 10 is refused. The loop then pumps messages for at most 100
                // × 20 ms until the box has been answered.
                upper.Value = 5;
                for (int i = 0; i < 100 && !answered(); i++)
                {
                    System.Threading.Thread.Sleep(20);
                    Application.DoEvents();
                }
                Assert.Equal("Y maximum can not be below the minimum", text);
                // Both boxes are back at the last good range 50 and 10.
                Assert.Equal(50, upper.Value);
                Assert.Equal(10, lower.Value);
            }
        }

        [Fact]
        public void Snapshot_puts_the_chart_picture_on_the_clipboard()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                // Text is put on the clipboard first, so an image there can only come from the
                // snapshot button.
                Clipboard.SetText("before");
                Tick(form, 2);
                Ui.Click(form, "plot_buttonSnapshot_Click", "plot_buttonSnapshot");
                // Under Mono on Xvfb the clipboard reports the image but hands back none.
                Assert.True(Clipboard.ContainsImage());
            }
        }

        [Fact]
        public void Export_writes_the_header_and_one_row_per_stored_point()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                Ui.Click(form, "plot_buttonClear_Click", "plot_buttonClear");
                // After Clear, three ticks give three stored points of 2.5 and 21.5.
                Values(2.5f, 21.5f);
                Tick(form, 3);
                string path = TempCsv("export.csv");
                // The export asks for its own file through the dialog answered below and must not
                // replace the workbook path kept for the Info tab.
                string workbook = Ui.Field<string>(form, "ExcelFilePath");
                var answered = Ui.AnswerFile(path);
                Ui.Click(form, "plot_buttonExport_Click", "plot_buttonExport");
                Assert.True(answered());
                // The Info tab's workbook stays where it was.
                Assert.Equal(workbook, Ui.Field<string>(form, "ExcelFilePath"));
                string[] rows = Rows(path);
                Assert.Equal("Time,OUT1 Velocity [m/s],OUT2 Temperature [°C]", rows[0]);
                // The file holds the header plus three rows, one per stored point, with no
                // trailing empty line. Each row ends with the two line values.
                Assert.Equal(4, rows.Length);
                Assert.EndsWith(",2.5,21.5", rows[3]);
            }
        }

        [Fact]
        public void Log_writes_one_averaged_row_per_ten_samples_locks_the_tab_and_closes_when_toggled_off()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                string path = TempCsv("log.csv");
                var answered = Ui.AnswerFile(path);
                // Starting the log asks for a file, answered with the temp path, and checks Lock
                // Tab.
                Ui.Click(form, "plot_buttonLog_Click", "plot_buttonLog");
                Assert.True(answered());
                Assert.Equal(CheckState.Checked, Ui.Field<ToolStripMenuItem>(form, "LockTabStripMenuItem").CheckState);
                Values(1f, 20f);
                // Five ticks of 1 and 20 and five of 2 and 30 make up one block of ten samples.
                // The averages are (1+2)/2 = 1.5 and (20+30)/2 = 25.
                Tick(form, 5);
                Values(2f, 30f);
                Tick(form, 5);
                Ui.Click(form, "plot_buttonLog_Click", "plot_buttonLog");
                Assert.Equal(CheckState.Unchecked, Ui.Field<ToolStripMenuItem>(form, "LockTabStripMenuItem").CheckState);
                // After logging is turned off, ten more ticks must add no row.
                Tick(form, 10);
                string[] rows = Rows(path);
                Assert.Equal(2, rows.Length);
                Assert.EndsWith(",1.5,25", rows[1]);
            }
        }

        [Fact]
        public void A_full_log_file_rolls_over_to_name_002()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                // Interval 1 writes a row on every tick.
                Ui.Click(form, "LogIntervalToolStripMenuItem_1_Click");
                string path = TempCsv("log.csv");
                var answered = Ui.AnswerFile(path);
                Ui.Click(form, "plot_buttonLog_Click", "plot_buttonLog");
                Assert.True(answered());
                // Sets the private row counter to 65536 by reflection so the next tick finds the
                // file full.
                typeof(FormMain).GetField("_plot_logger_data_counter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, 65536);
                Tick(form);
                Ui.Click(form, "plot_buttonLog_Click", "plot_buttonLog");
                // The rollover file sits beside log.csv with "_002" added to its name. It starts
                // with its own header and holds the one row of that tick.
                string[] rows = Rows(Path.Combine(Path.GetDirectoryName(path), "log_002.csv"));
                Assert.Equal(2, rows.Length);
                Assert.StartsWith("Time,", rows[0]);
            }
        }

        [Fact]
        public void Log_interval_moves_the_check_mark_and_the_rows_follow_it()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                ToolStripMenuItem one = Ui.Field<ToolStripMenuItem>(form, "LogIntervalToolStripMenuItem_1");
                // Picking interval 1 moves the check mark away from interval 10, the item checked
                // before.
                one.PerformClick();
                Assert.True(one.Checked);
                Assert.False(Ui.Field<ToolStripMenuItem>(form, "LogIntervalToolStripMenuItem_10").Checked);
                string path = TempCsv("log.csv");
                var answered = Ui.AnswerFile(path);
                Ui.Click(form, "plot_buttonLog_Click", "plot_buttonLog");
                Assert.True(answered());
                Tick(form, 3);
                Ui.Click(form, "plot_buttonLog_Click", "plot_buttonLog");
                // With interval 1, three ticks give three rows after the header.
                Assert.Equal(4, Rows(path).Length);
            }
        }

        [Fact]
        public void Freeze_plot_stops_the_X_axis_while_points_keep_arriving()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                Chart chart = Ui.Field<Chart>(form, "plot_chart");
                Ui.Click(form, "plot_buttonClear_Click", "plot_buttonClear");
                // X zoom 0 sets a one-minute view, and freezing stops that view from following new
                // points.
                Ui.Field<TrackBar>(form, "plot_trackBarXZoom").Value = 0;
                Ui.Field<ToolStripMenuItem>(form, "FreezePlotStripMenuItem").PerformClick();
                Tick(form, 70);
                // Points are still added while the plot is frozen: 70 ticks give 70 points, and
                // the view minimum stays at 1.
                Assert.Equal(70, Line(form, 0).Points.Count);
                Assert.Equal(1, chart.ChartAreas[0].AxisX.ScaleView.ViewMinimum);
                Ui.Field<ToolStripMenuItem>(form, "FreezePlotStripMenuItem").PerformClick();
                Tick(form);
                // After unfreezing, a single tick moves the view minimum to 13.
                Assert.Equal(13, chart.ChartAreas[0].AxisX.ScaleView.ViewMinimum);
            }
        }

        [Fact]
        public void Lock_tab_keeps_the_display_tab_selected()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                TabControl tabs = Ui.Field<TabControl>(form, "tabControlMain");
                Ui.Field<ToolStripMenuItem>(form, "LockTabStripMenuItem").PerformClick();
                // With the lock on, the selection returns to the Display tab (index 0) once
                // DoEvents has handled the change. With the lock off, index 2 stays selected.
                tabs.SelectedIndex = 2;
                Application.DoEvents();
                Assert.Equal(0, tabs.SelectedIndex);
                Ui.Field<ToolStripMenuItem>(form, "LockTabStripMenuItem").PerformClick();
                tabs.SelectedIndex = 2;
                Assert.Equal(2, tabs.SelectedIndex);
            }
        }
    }
}
