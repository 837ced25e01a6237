/*
 * Exercises the Interface dialog and menu against the shared test device. It covers Apply, Cancel
 * and Enter in the settings dialog, the station box's key filter, the list of scanned devices, and
 * a port appearing while the dialog is open. It also covers the scan window with stop, resume and
 * export, Open and Close with the Totalizer page, and Exit. The nested Port class makes serial
 * ports as symbolic links to the fixture's ports, so the dialog can list a port under a fresh name
 * and, when asked, open it. Results are read back from the dialog's controls, Ctrl_Profile.ctrl,
 * the static Modbus_Poll.modbus and the MB section of the INI file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SELDALIX.Tests
{
    /// <summary>
    /// Interface: port settings (Interface > Settings), a port appearing, the device scan,
    /// Interface > Open / Close and File > Exit.
    /// </summary>
    [Collection("device")]
    public class InterfaceTests
    {
        readonly DeviceFixture device;

        public InterfaceTests(DeviceFixture device)
        {
            this.device = device;
        }

        [Fact]
        public void Settings_Apply_reopens_the_port_with_the_dialog_settings_and_saves_them()
        {
            // Port 0 links to device.HostPort under a new COM name, so selecting it in the dialog
            // still reaches the device.
            using (Port port = new Port(0, device.HostPort))
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                Ui.Answer<FormInterface>(f =>
                {
                    Ui.Field<ComboBox>(f, "comboBoxPort").SelectedItem = port.Name;
                    // Index 1 of the baud and frame boxes is what the saved values below show as
                    // 19200 and None-8Bit-2Stop.
                    Ui.Field<ComboBox>(f, "comboBoxBaud").SelectedIndex = 1;
                    Ui.Field<ComboBox>(f, "comboBoxData").SelectedIndex = 1;
                    Ui.Field<TrackBar>(f, "trackBarTimeout").Value = 300;
                    Ui.Field<TrackBar>(f, "trackBarRetry").Value = 3;
                    Ui.Click(f, "buttonApply_Click", "buttonApply");
                });
                Ui.Click(form, "configToolStripMenuItem_Click", "configToolStripMenuItem");

                Assert.True(Modbus_Poll.modbus.IsOpen());
                Assert.Equal(port.Name, Ctrl_Profile.ctrl.portName);
                // Every dialog value must be in the MB section after Apply; unitTargetStationID
                // stays 1, as the station box was left as it was.
                Assert.Equal(new[] { port.Name, "19200", "None-8Bit-2Stop", "300", "3", "1", "True" },
                    Saved("portName", "portRate", "portDataType", "portReadTimeout", "portMaxTrial", "unitTargetStationID", "unitConnect"));
                Assert.Contains("Station 1", form.Text);
            }
        }

        [Fact]
        public void Settings_Apply_on_a_port_that_does_not_open_keeps_Apply_and_the_saved_settings()
        {
            // Port 1 is linked only under /dev/ttyUSB, so the dialog lists it but opening it
            // fails.
            using (Port port = new Port(1, device.SparePort, opens: false))
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                // The INI text is kept before the dialog runs, so the test can show that a failed
                // Apply writes nothing.
                string saved = File.ReadAllText(Ctrl_Profile.ctrl.FileNameIni);
                bool applyEnabled = false;
                Ui.Answer<FormInterface>(f =>
                {
                    Ui.Field<ComboBox>(f, "comboBoxPort").SelectedItem = port.Name;
                    Ui.Field<ComboBox>(f, "comboBoxBaud").SelectedIndex = 1;
                    Ui.Click(f, "buttonApply_Click", "buttonApply");
                    // Read right after the failed Apply: the dialog must still be shown with Apply
                    // enabled; Cancel then closes it.
                    applyEnabled = f.Visible && Ui.Field<Button>(f, "buttonApply").Enabled;
                    Ui.Click(f, "buttonCancel_Click", "buttonCancel");
                });
                Ui.Click(form, "configToolStripMenuItem_Click", "configToolStripMenuItem");

                Assert.True(applyEnabled);
                Assert.Equal(saved, File.ReadAllText(Ctrl_Profile.ctrl.FileNameIni));
                // The profile keeps the fixture's host port and 9600 rather than the selected port
                // and index 1's 19200, and the menu shows Open, so the port is left closed.
                Assert.Equal(device.HostPort, Ctrl_Profile.ctrl.portName);
                Assert.Equal(9600, Ctrl_Profile.ctrl.portRate);
                Assert.Equal("Open", Ui.Field<ToolStripMenuItem>(form, "openToolStripMenuItem").Text);
            }
        }

        [Fact]
        public void Settings_Cancel_leaves_the_port_open_and_the_settings_as_they_were()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                string saved = File.ReadAllText(Ctrl_Profile.ctrl.FileNameIni);
                Ui.Answer<FormInterface>(f =>
                {
                    // Index 2 differs from the saved 9600; Cancel must discard it, leaving the
                    // port open and the INI file exactly as before.
                    Ui.Field<ComboBox>(f, "comboBoxBaud").SelectedIndex = 2;
                    Ui.Click(f, "buttonCancel_Click", "buttonCancel");
                });
                Ui.Click(form, "configToolStripMenuItem_Click", "configToolStripMenuItem");

                Assert.True(Modbus_Poll.modbus.IsOpen());
                Assert.Equal(9600, Ctrl_Profile.ctrl.portRate);
                Assert.Equal(saved, File.ReadAllText(Ctrl_Profile.ctrl.FileNameIni));
            }
        }

        [Fact]
        public void Settings_Enter_in_the_station_box_applies()
        {
            using (Port port = new Port(0, device.HostPort))
            using (FormMain form = Ui.NewForm(device))
            {
                Ui.Answer<FormInterface>(f =>
                {
                    Ui.Field<ComboBox>(f, "comboBoxPort").SelectedItem = port.Name;
                    // Return typed in the station box must act like Apply: the port opens and the
                    // name and unitConnect=True are saved.
                    Type(f, Keys.Return, '\r');
                });
                Ui.Click(form, "configToolStripMenuItem_Click", "configToolStripMenuItem");

                Assert.True(Modbus_Poll.modbus.IsOpen());
                Assert.Equal(new[] { port.Name, "True" }, Saved("portName", "unitConnect"));
            }
        }

        [Fact]
        public void Settings_station_box_refuses_a_key_that_is_not_a_digit()
        {
            using (FormMain form = Ui.NewForm(device))
            {
                // Each flag starts at the opposite of the expected result, so the asserts also
                // fail if the dialog steps never ran.
                bool letterRefused = false, digitRefused = true;
                Ui.Answer<FormInterface>(f =>
                {
                    letterRefused = Type(f, Keys.A, 'a');
                    digitRefused = Type(f, Keys.D5, '5');
                    Ui.Click(f, "buttonCancel_Click", "buttonCancel");
                });
                Ui.Click(form, "configToolStripMenuItem_Click", "configToolStripMenuItem");

                Assert.True(letterRefused);
                Assert.False(digitRefused);
            }
        }

        [Fact]
        public void Settings_lists_the_last_scan_and_a_row_fills_station_baud_and_frame()
        {
            using (FormMain form = Ui.NewForm(device))
            {
                // What an earlier scan's Export left: one device, station 7, 38400, N82.
                Ctrl_Profile.ctrl.mb_device[0] = new Ctrl_Profile.ModbusDevice { id = 7, baud_id = 2, data_type = 1, baud_string = "38400", data_type_string = "N82", model_name = "SLX-100", fw_version = "V2.1.0" };
                // One entry in mb_device with mb_device_count 1 must give exactly one row;
                // data_type 1 is the frame the box then shows as None-8Bit-2Stop, not the entry's
                // N82 string.
                Ctrl_Profile.ctrl.mb_device_count = 1;
                string[] filled = null;
                int rows = 0;
                Ui.Answer<FormInterface>(f =>
                {
                    DataGridView grid = Ui.Field<DataGridView>(f, "dataGridViewDevice");
                    rows = grid.Rows.Count;
                    // Clicking column 1 of row 0 must copy that device's station, baud and frame
                    // into the settings boxes.
                    Ui.Call(f, "dataGridViewDevice_CellClick", grid, new DataGridViewCellEventArgs(1, 0));
                    filled = new[] { Ui.Field<TextBox>(f, "textBoxStationID").Text, Ui.Field<ComboBox>(f, "comboBoxBaud").Text, Ui.Field<ComboBox>(f, "comboBoxData").Text };
                    Ui.Click(f, "buttonCancel_Click", "buttonCancel");
                });
                Ui.Click(form, "configToolStripMenuItem_Click", "configToolStripMenuItem");

                Assert.Equal(1, rows);
                Assert.Equal(new[] { "7", "38400", "None-8Bit-2Stop" }, filled);
            }
        }

        [Fact]
        public void A_port_that_appears_while_Settings_is_open_is_listed_and_selected()
        {
            using (FormMain form = Ui.NewForm(device))
            {
                // Declared outside the dialog steps so the finally block can remove the link even
                // if the click throws; it stays null if the steps never ran, hence the ?. call.
                Port port = null;
                bool selected = false;
                Ui.Answer<FormInterface>(f =>
                {
                    ComboBox ports = Ui.Field<ComboBox>(f, "comboBoxPort");
                    // The link is made only once the dialog is showing, so it can be listed only
                    // if the dialog notices ports while open; Until pumps messages for up to 10 s
                    // while waiting.
                    port = new Port(2, device.SparePort, opens: false);
                    selected = Until(() => port.Name.Equals(ports.SelectedItem));
                    Ui.Click(f, "buttonCancel_Click", "buttonCancel");
                });
                try
                {
                    Ui.Click(form, "configToolStripMenuItem_Click", "configToolStripMenuItem");
                }
                finally
                {
                    port?.Dispose();
                }

                Assert.True(selected);
            }
        }

        [Fact]
        public void Scan_finds_the_device_stops_resumes_and_Export_fills_Settings()
        {
            using (Port port = new Port(0, device.HostPort))
            using (FormMain form = Ui.NewForm(device))
            {
                // The device moves to station 5; the dialog still says 1.
                device.OpenHost();
                Modbus_Poll.modbus.WriteSingleUInt16(1, 0x0080, 5);
                // Closing frees the port before the dialog opens its own link to the same device.
                Modbus_Poll.modbus.Close();
                string[] scan = null, table = null;
                string station = null;
                Ui.Answer<FormInterface>(f =>
                {
                    Ui.Field<ComboBox>(f, "comboBoxPort").SelectedItem = port.Name;
                    // The port is set to 19200; the scan still probes 9600, the device's rate.
                    Ui.Field<ComboBox>(f, "comboBoxBaud").SelectedIndex = 1;
                    Ui.Answer<Scan>(s =>
                    {
                        DataGridView grid = Ui.Field<DataGridView>(s, "dataGridView1");
                        Button button = Ui.Field<Button>(s, "buttonStartStop");
                        // found waits for the first row; stopped and resumed wait for the button
                        // text to flip to RESUME and back to STOP, each for up to 10 s.
                        bool found = Until(() => grid.Rows.Count > 0);
                        Ui.Click(s, "buttonStartStop_Click", "buttonStartStop");
                        bool stopped = Until(() => button.Text == "RESUME");
                        Ui.Click(s, "buttonStartStop_Click", "buttonStartStop");
                        bool resumed = Until(() => button.Text == "STOP");
                        // The flags and row count are joined into one string ahead of the first
                        // row's cells, so one assert checks them all, such as True True True 1
                        // when all three waits held and one device was found.
                        scan = new[] { found + " " + stopped + " " + resumed + " " + grid.Rows.Count }.Concat(Cells(grid)).ToArray();
                        Ui.Click(s, "buttonExport_Click", "buttonExport");
                    });
                    // The scan window opens from this click; after its Export, the device table
                    // and station box are read back from the dialog.
                    Ui.Click(f, "buttonScanModbus_Click", "buttonScanModbus");
                    table = Cells(Ui.Field<DataGridView>(f, "dataGridViewDevice"));
                    station = Ui.Field<TextBox>(f, "textBoxStationID").Text;
                    Ui.Click(f, "buttonCancel_Click", "buttonCancel");
                });
                Ui.Click(form, "configToolStripMenuItem_Click", "configToolStripMenuItem");

                // The device answers at station 5, 9600 and N81 although the dialog was set to
                // 19200 and station 1, and Export must copy that same row into the dialog and the
                // station into the station box.
                string[] device5 = { "5", "9600", "N81", "SLX-100", "V2.1.0" };
                Assert.Equal(new[] { "True True True 1" }.Concat(device5), scan);
                Assert.Equal(device5, table);
                Assert.Equal("5", station);
            }
        }

        [Fact]
        public void Scan_on_a_port_that_does_not_open_says_it_cannot_start()
        {
            using (Port port = new Port(1, device.SparePort, opens: false))
            using (FormMain form = Ui.NewForm(device))
            {
                string message = null;
                Ui.Answer<FormInterface>(f =>
                {
                    Ui.Field<ComboBox>(f, "comboBoxPort").SelectedItem = port.Name;
                    Ui.Answer<AckBox>(a =>
                    {
                        message = a.Text + ": " + Ui.Field<TextBox>(a, "textBoxMsg").Text;
                        a.Close();
                    });
                    Ui.Click(f, "buttonScanModbus_Click", "buttonScanModbus");
                    Ui.Click(f, "buttonCancel_Click", "buttonCancel");
                });
                Ui.Click(form, "configToolStripMenuItem_Click", "configToolStripMenuItem");

                // The message joins the AckBox title and its text box with a colon, so this checks
                // both.
                Assert.Equal("Port Error: Open port " + port.Name + " failed, scan can not start", message);
            }
        }

        [Fact]
        public void Open_with_the_saved_settings_reads_the_device_and_adds_Totalizer_and_Close_reverses_it()
        {
            // The saved station 5 matches the station the device is then moved to, so Open with
            // the saved settings reaches it.
            using (FormMain form = Ui.NewForm(device, "unitTargetStationID=5\n"))
            {
                device.OpenHost();
                Modbus_Poll.modbus.WriteSingleUInt16(1, 0x0080, 5);
                Modbus_Poll.modbus.Close();
                ToolStripMenuItem open = Ui.Field<ToolStripMenuItem>(form, "openToolStripMenuItem");
                TabControl tabs = Ui.Field<TabControl>(form, "tabControlMain");

                Ui.Click(form, "openToolStripMenuItem_Click", "openToolStripMenuItem");
                Assert.True(Modbus_Poll.modbus.IsOpen());
                Assert.Equal("Configuration Brief", Ui.Field<Label>(form, "label20").Text);
                Assert.Contains(Ui.Field<TabPage>(form, "tabPageTotalizer"), tabs.TabPages.Cast<TabPage>());
                // TrimEnd drops any trailing asterisks from the title before checking that it ends
                // with the station.
                Assert.EndsWith("Station 5", form.Text.TrimEnd('*'));
                Assert.Equal("Close", open.Text);
                Assert.Equal("Open Port", Ui.Field<ToolStripStatusLabel>(form, "toolStripStatusLabelCtrl").Text);

                // A second click on the same item closes the port and must undo the title change
                // and the caption.
                Ui.Click(form, "openToolStripMenuItem_Click", "openToolStripMenuItem");
                Assert.False(Modbus_Poll.modbus.IsOpen());
                Assert.DoesNotContain("Station", form.Text);
                Assert.Equal("Open", open.Text);
            }
        }

        [Fact]
        public void Open_adds_no_Totalizer_page_when_the_device_has_none()
        {
            using (FormMain form = Ui.NewForm(device))
            {
                // Capabilities 0x0510 with bit 0x0800 set: no totalizer.
                device.OpenHost();
                Modbus_Poll.modbus.WriteSingleUInt16(1, 0x0510, 0x3FB6);
                Modbus_Poll.modbus.Close();

                Ui.Click(form, "openToolStripMenuItem_Click", "openToolStripMenuItem");

                Assert.True(Modbus_Poll.modbus.IsOpen());
                Assert.DoesNotContain(Ui.Field<TabPage>(form, "tabPageTotalizer"), Ui.Field<TabControl>(form, "tabControlMain").TabPages.Cast<TabPage>());
            }
        }

        [Fact]
        public void Exit_closes_the_port_and_saves_the_port_name()
        {
            // There is no using block because Exit itself must dispose the form, which the first
            // assert checks.
            FormMain form = Ui.NewForm(device, "unitConnect=True\n");
            Ui.Click(form, "exitToolStripMenuItem_Click", "exitToolStripMenuItem");

            Assert.True(form.IsDisposed);
            Assert.False(Modbus_Poll.modbus.IsOpen());
            // On exit the host port name must be written under COMM PORT in the profile's INI
            // file.
            Assert.Equal(device.HostPort, new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni).IniReadValue("COMM", "PORT"));
        }

        /// <summary>
        /// Reads the given keys from the MB section of the profile's INI file, in order, with
        /// missing keys giving empty strings.
        /// </summary>
        static string[] Saved(params string[] keys)
        {
            Ini.IniFile ini = new Ini.IniFile(Ctrl_Profile.ctrl.FileNameIni);
            return keys.Select(k => ini.IniReadValue("MB", k)).ToArray();
        }

        static string[] Cells(DataGridView grid)
        {
            // Only the first row is returned, as strings, and a grid with no rows gives an empty
            // array, so a scan that found nothing fails the comparison instead of throwing.
            return grid.Rows.Count == 0 ? new string[0] : grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray();
        }

        /// <summary>
        /// A key typed in the station box: KeyDown, then KeyPress, as the TextBox raises them.
        /// True when the key is refused.
        /// </summary>
        static bool Type(FormInterface f, Keys key, char c)
        {
            TextBox box = Ui.Field<TextBox>(f, "textBoxStationID");
            Ui.Call(f, "textBoxStationID_KeyDown", box, new KeyEventArgs(key));
            KeyPressEventArgs press = new KeyPressEventArgs(c);
            Ui.Call(f, "textBoxStationID_KeyPress", box, press);
            // Handled set by the KeyPress handler marks the key as refused.
            return press.Handled;
        }

        /// <summary>
        /// Pumps messages until done() holds, for at most 10 s.
        /// </summary>
        static bool Until(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // done() is checked once more after the loop, so a condition met during the last sleep
            // still counts.
            return done();
        }

        /// <summary>
        /// Creates a symbolic link through the C library; 0 means success.
        /// </summary>
        [DllImport("libc", SetLastError = true)]
        static extern int symlink(string target, string link);

        /// <summary>
        /// A port the dialog lists as COM{n}, linked as start.sh links COM7: /dev/ttyUSB{n}, which
        /// Mono lists, and, when it is to open, COM{n} in the working folder, which Mono opens.
        /// Numbers far from the ones the start script and other runs use.
        /// </summary>
        sealed class Port : IDisposable
        {
            /// <summary>
            /// The base number comes from the process id, taken mod 10000 and rounded down to a
            /// multiple of 3, so each run gets its own block of three numbers for indexes 0 to 2.
            /// For process id 12345: 12345 % 10000 = 2345, 2345 / 3 = 781, times 3 is 2343, so
            /// First is 22343 and the ports are COM22343 to COM22345.
            /// </summary>
            static readonly int First = 20000 + Process.GetCurrentProcess().Id % 10000 / 3 * 3;
            public readonly string Name;
            /// <summary>
            /// Every link made for this port, all deleted again by Dispose.
            /// </summary>
            readonly string[] links;

            public Port(int index, string target, bool opens = true)
            {
                int n = First + index;
                Name = "COM" + n;
                // A port that is to open also gets COMn in the working folder; one that is not
                // gets only the /dev/ttyUSB link, so it is listed but fails to open.
                links = opens ? new[] { "/dev/ttyUSB" + n, Path.Combine(Environment.CurrentDirectory, Name) } : new[] { "/dev/ttyUSB" + n };
                foreach (string link in links)
                {
                    // A link left from an earlier run with the same number is removed first, since
                    // symlink fails on an existing path; the assert stops the test if a link could
                    // not be made.
                    File.Delete(link);
                    Assert.Equal(0, symlink(target, link));
                }
            }

            public void Dispose()
            {
                foreach (string link in links)
                    File.Delete(link);
            }
        }
    }
}
