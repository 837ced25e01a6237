/*
 * Drives the Calib tab's interpolation table against the stub device and checks the grid, the
 * chart and the device registers together. Every test except the first builds a FormMain through
 * OpenTab, connected or not, and then acts on it. Device state is set through WriteTable or a
 * single register write, and it is read back through Ui.Floats, Ui.Float and Ui.Word. Grid edits
 * go through Type, which commits a cell as a user would. Rows and Chart turn the grid and the
 * chart series into values the tests can compare.
 */
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace SELDALIX.Tests
{
    /// <summary>
    /// The Calib tab's interpolation table: inputs at 0x028C, outputs at 0x02B4 (ten floats each,
    /// NaN = unused), switched by command 0x0409 and shown from status bit 0x2000 of 0x0500.
    /// stubs/device.txt starts with the points (0, 0) (5, 5.1) (10, 10.2) (20, 19.8), switch on.
    /// </summary>
    [Collection("device")]
    public class InterpolationTests
    {
        /// <summary>
        /// The fixture is shared by every class in the "device" collection, and xUnit runs those
        /// classes one after another, so each test starts from the same stub device.
        /// </summary>
        readonly DeviceFixture device;
        /// <summary>
        /// This is the shared static instance, so register writes made here reach the same device
        /// the form reads from.
        /// </summary>
        Modbus_Poll modbus => Modbus_Poll.modbus;

        public InterpolationTests(DeviceFixture device)
        {
            this.device = device;
        }

        [Fact]
        public void Entering_the_tab_shows_the_device_table_chart_and_switch()
        {
            // Connecting reads the table too (the menu block explained), so it changes after.
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                // The table is written after connecting, so only the read done on entering the tab
                // can bring these two points into view. The other eight slots become NaN.
                WriteTable(new[] { 1f, 3 }, new[] { 2f, 4 });
                Ui.SelectTab(form, "tabPageCalib");
                DataGridView grid = Ui.Field<DataGridView>(form, "dataGridViewInter");
                Assert.Equal("Input (m/s)", grid.Columns[0].HeaderText);
                Assert.Equal("Output (m/s)", grid.Columns[1].HeaderText);
                // Rows joins empty cells into " ", so the third entry is the grid's blank new row.
                // It shows that the NaN slots are left out of the table.
                Assert.Equal(new[] { "1 2", "3 4", " " }, Rows(grid, 3));
                // The chart's x values are the inputs and its y values are the outputs of each
                // row.
                Assert.Equal(new[] { 1, 3.0 }, Chart(form).Series[0].Points.Select(p => p.XValue));
                Assert.True(Ui.Field<FormMain.SwitchButton>(form, "buttonInterEnable").ActiveState);
            }
        }

        [Fact]
        public void With_the_port_closed_the_tab_says_not_supported_and_is_disabled()
        {
            using (FormMain form = OpenTab(false))
            {
                // With no open port the chart carries one annotation in place of a curve.
                Assert.Equal("Function Not Support", Chart(form).Annotations.Single().Text);
                // The second argument to Assert.False names the control that failed, so a failure
                // shows which one stayed enabled.
                foreach (string name in new[] { "buttonInterRead", "buttonInterApply", "buttonInterResetChart", "buttonInterEnable", "dataGridViewInter" })
                    Assert.False(Ui.Field<Control>(form, name).Enabled, name);
            }
        }

        [Fact]
        public void Read_shows_the_device_table_sorted()
        {
            using (FormMain form = OpenTab(true))
            {
                // Each input stays paired with its output: the point 8 / 7.5 is read first but
                // ends up last once the rows are sorted by input.
                WriteTable(new[] { 8f, 1, 2 }, new[] { 7.5f, 1.5f, 3 });
                Ui.Click(form, "buttonInterRead_Click", "buttonInterRead");
                Assert.Equal(new[] { "1 1.5", "2 3", "8 7.5", " " }, Rows(Ui.Field<DataGridView>(form, "dataGridViewInter"), 4));
                Assert.Equal(new[] { 1.5, 3, 7.5 }, Chart(form).Series[0].Points.Select(p => p.YValues[0]));
            }
        }

        [Fact]
        public void A_point_typed_into_the_grid_is_sorted_in_and_drawn()
        {
            using (FormMain form = OpenTab(true))
            {
                DataGridView grid = Ui.Field<DataGridView>(form, "dataGridViewInter");
                // Row 4 is the blank row below the stub's four points. An input alone is accepted,
                // because EndEdit returns true, but the row is flagged.
                Assert.True(Type(grid, 4, 0, "15"));
                Assert.Equal("Output can not empty", grid.Rows[4].ErrorText);
                Assert.True(Type(grid, 4, 1, "14"));
                // Once its output is given, the point 15 / 14 is sorted in between 10 and 20, and
                // the blank row drops out of the first five.
                Assert.Equal(new[] { "0 0", "5 5.1", "10 10.2", "15 14", "20 19.8" }, Rows(grid, 5));
                Assert.Equal(new[] { 0, 5, 10, 15, 20.0 }, Chart(form).Series[0].Points.Select(p => p.XValue));
            }
        }

        [Fact]
        public void Apply_writes_inputs_then_outputs_and_NaN_past_the_points()
        {
            using (FormMain form = OpenTab(true))
            {
                // Clearing the 20 / 19.8 row leaves three points; the device's fourth becomes NaN.
                DataGridView grid = Ui.Field<DataGridView>(form, "dataGridViewInter");
                // Clearing both cells of row 3 removes the 20 / 19.8 point and leaves three.
                Type(grid, 3, 0, "");
                Type(grid, 3, 1, "");
                Ui.Click(form, "buttonInterApply_Click", "buttonInterApply");
                // Twenty floats are read: the inputs at indexes 0 to 9 and the outputs at indexes
                // 10 to 19.
                float[] data = Ui.Floats(0x028C, 20);
                Assert.Equal(new[] { 0, 5, 10f }, data.Take(3));
                Assert.Equal(new[] { 0, 5.1f, 10.2f }, data.Skip(10).Take(3));
                // Indexes 3 to 9 and 13 to 19 cover every slot past the three remaining points.
                Assert.All(data.Skip(3).Take(7).Concat(data.Skip(13)), v => Assert.True(float.IsNaN(v)));
            }
        }

        [Fact]
        public void Reset_chart_empties_the_table_but_not_the_device()
        {
            using (FormMain form = OpenTab(true))
            {
                Ui.Click(form, "buttonInterResetChart_Click", "buttonInterResetChart");
                Assert.Equal(Enumerable.Repeat(" ", 10), Rows(Ui.Field<DataGridView>(form, "dataGridViewInter"), 10));
                Assert.Empty(Chart(form).Series[0].Points);
                // The stub's first input is 0. An Apply of an empty table would put NaN there, so
                // reading 0 shows the device was not written.
                Assert.Equal(0f, Ui.Float(0x028C));
            }
        }

        [Fact]
        public void Enable_sends_the_command_and_shows_the_status_bit()
        {
            using (FormMain form = OpenTab(true))
            {
                FormMain.SwitchButton button = Ui.Field<FormMain.SwitchButton>(form, "buttonInterEnable");
                // The stub starts with the switch on, so the first click turns it off. DoEvents
                // lets the click's work finish before the state is read.
                button.PerformClick();
                Application.DoEvents();
                Assert.False(button.ActiveState);
                // Bit 0x2000 of word 0x0500 follows the switch in both directions.
                Assert.Equal(0, Ui.Word(0x0500) & 0x2000);
                button.PerformClick();
                Application.DoEvents();
                Assert.True(button.ActiveState);
                Assert.Equal(0x2000, Ui.Word(0x0500) & 0x2000);
            }
        }

        [Fact]
        public void A_non_number_cell_is_refused_and_the_table_kept()
        {
            using (FormMain form = OpenTab(true))
            {
                DataGridView grid = Ui.Field<DataGridView>(form, "dataGridViewInter");
                // EndEdit returns false here because the grid refused the text.
                Assert.False(Type(grid, 4, 0, "abc"));
                Assert.Equal("the value must a float number", grid.Rows[4].ErrorText);
                // CancelEdit drops the refused text, so the grid leaves edit mode with the old
                // table.
                grid.CancelEdit();
                Assert.Equal(4, Chart(form).Series[0].Points.Count);
            }
        }

        [Fact]
        public void Fewer_than_two_points_show_the_annotation_instead_of_a_curve()
        {
            using (FormMain form = OpenTab(true))
            {
                DataGridView grid = Ui.Field<DataGridView>(form, "dataGridViewInter");
                // Clearing row 0 removes that point, and the next one moves up into row 0. Three
                // rounds leave only the last point.
                for (int i = 0; i < 3; i++)
                {
                    Type(grid, 0, 0, "");
                    Type(grid, 0, 1, "");
                }
                Assert.Equal(new[] { "20 19.8", " " }, Rows(grid, 2));
                Assert.Empty(Chart(form).Series[0].Points);
                Assert.Equal("At least two points are needed", Chart(form).Annotations.Single().Text);
            }
        }

        [Fact]
        public void A_failed_read_reports_and_keeps_the_table()
        {
            // The station write is still sent to station 1. Only the requests that follow it go
            // unanswered.
            using (FormMain form = OpenTab(true))
            {
                // The device answers station 2 from now on, so station 1's read gets no reply.
                Assert.True(modbus.WriteSingleUInt16(1, 0x0080, 2));
                string text = null;
                // The AckBox is closed as soon as it opens, after its title and message are
                // recorded. answered() reports whether that happened.
                var answered = Ui.Answer<AckBox>(box => { text = box.Text + "\n" + Ui.Field<TextBox>(box, "textBoxMsg").Text; box.Close(); });
                Ui.Click(form, "buttonInterRead_Click", "buttonInterRead");
                Assert.True(answered());
                Assert.Equal("ERROR\nRead Interpolation Point Failed", text);
                Assert.Equal(new[] { "0 0", "5 5.1", "10 10.2", "20 19.8" }, Rows(Ui.Field<DataGridView>(form, "dataGridViewInter"), 4));
            }
        }

        /// <summary>A FormMain, connected or not, with the Calib tab selected.</summary>
        FormMain OpenTab(bool connected)
        {
            // The INI text "unitConnect=True" makes the form connect on start. An empty text
            // leaves the port closed.
            FormMain form = Ui.NewForm(device, connected ? "unitConnect=True\n" : "");
            Ui.SelectTab(form, "tabPageCalib");
            return form;
        }

        static Chart Chart(FormMain form) => Ui.Field<Chart>(form, "chartInter");

        /// <summary>The first n rows as "input output".</summary>
        static string[] Rows(DataGridView grid, int n) =>
            grid.Rows.Cast<DataGridViewRow>().Take(n).Select(r => r.Cells[0].Value + " " + r.Cells[1].Value).ToArray();

        /// <summary>Types text into a cell as a user does and leaves it; false if the grid refused it.</summary>
        static bool Type(DataGridView grid, int row, int column, string text)
        {
            // Making the cell current first is needed, because BeginEdit and EndEdit act on the
            // current cell.
            grid.CurrentCell = grid.Rows[row].Cells[column];
            // Passing true selects the cell's existing text, so the new text replaces it rather
            // than being added to it.
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            // EndEdit runs the grid's validation and returns false when the value is refused.
            bool done = grid.EndEdit();
            // DoEvents lets any work the edit queued, such as the resort or the redraw, run before
            // the caller checks.
            Application.DoEvents();
            return done;
        }

        void WriteTable(float[] inputs, float[] outputs)
        {
            // The table is a block of twenty floats: inputs at indexes 0 to 9 and outputs at 10 to
            // 19, with NaN in every unused slot.
            float[] data = Enumerable.Repeat(float.NaN, 20).ToArray();
            inputs.CopyTo(data, 0);
            outputs.CopyTo(data, 10);
            Assert.True(modbus.WriteFloat(1, 0x028C, 20, data));
        }
    }
}
