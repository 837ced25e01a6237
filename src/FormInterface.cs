/*
 * Serial-port setup dialog for a Modbus connection. The constructor fills the port, baud and
 * frame-type lists and the timeout and retry sliders from the shared Ctrl_Profile.ctrl settings,
 * and builds the device grid from the last scan. A WMI device-change watcher restarts a 250 ms
 * timer, so a burst of events leads to a single port rescan once the burst ends. The rescan runs
 * off the UI thread and reaches the controls through Invoke. Apply reopens Modbus_Poll.modbus with
 * the chosen settings and saves them to the profile only if the open succeeds. Scan runs the Scan
 * dialog on the chosen port and reloads the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Management;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

namespace SELDALIX
{
    public partial class FormInterface : Form
    {
        /// <summary>
        /// Orders "COMn" strings by the number after the first three characters, so "COM9" sorts
        /// before "COM10" (9 &lt; 10 gives -1), where plain string order would put "COM10" first.
        /// </summary>
        public class ComNumberComparer : IComparer
        {
            public Int32 Compare(Object x, Object y)
            {
                string s1 = (string)x;
                string s2 = (string)y;
                string ss1 = s1.Substring(3);
                string ss2 = s2.Substring(3);
                UInt16 n1 = System.Convert.ToUInt16(ss1);
                UInt16 n2 = System.Convert.ToUInt16(ss2);
                if (n1 < n2)
                {
                    return -1;
                }
                else
                {
                    return (n1 > n2) ? 1 : 0;
                }
            }

        }

        /// <summary>
        /// Delegate types that let port_init and the button-enable helpers call themselves again
        /// through Control.Invoke when they are reached from a worker thread.
        /// </summary>
        private delegate void ui_cb_button_enable(bool enable);
        private delegate void ui_cb_comboBox_init(string items);

        /// <summary>
        /// Sorted COM numbers from the last port listing. Each rescan is compared against it, and
        /// it is replaced only when the set of ports has changed.
        /// </summary>
        private int[] port_last;
        /// <summary>
        /// Written by port_list_check on the timer thread and then read by port_init. It holds the
        /// list index of the first newly added port, or -1 when no port was added.
        /// </summary>
        private int port_prefer_index = 0;
        private ManagementEventWatcher watcher;
        /// <summary>
        /// A System.Timers.Timer, so Elapsed runs on a thread-pool thread rather than the UI
        /// thread.
        /// </summary>
        private Timer Timer;

        /// <summary>
        /// Index-aligned with the baud combo box. Apply and Scan turn the selected index back into
        /// a rate through this array.
        /// </summary>
        private int[] baudrates = { 9600, 19200, 38400, 57600, 115200 };
        /// <summary>
        /// Entries here correspond by index to the parity and stopbits arrays. For example, index
        /// 3, "Even-8Bit-2Stop", maps to Parity.Even and StopBits.Two.
        /// </summary>
        private string[] dataTypes = { "None-8Bit-1Stop", "None-8Bit-2Stop", "Even-8Bit-1Stop", "Even-8Bit-2Stop", "Odd-8Bit-1Stop", "Odd-8Bit-2Stop" };
        private Parity[] parity = { Parity.None, Parity.None, Parity.Even, Parity.Even, Parity.Odd, Parity.Odd };
        private StopBits[] stopbits = { StopBits.One, StopBits.Two, StopBits.One, StopBits.Two, StopBits.One, StopBits.Two };

        public FormInterface()
        {
            InitializeComponent();
            // Must run before the grid and the watcher are set up, because it fills the combo
            // boxes that LoadScanTable and the timer handler depend on.
            LoadListboxes();
            dataGridViewDevice.ColumnCount = 5;
            dataGridViewDevice.Columns[0].Name = "Station ID";
            dataGridViewDevice.Columns[1].Name = "Baud Rate";
            dataGridViewDevice.Columns[2].Name = "Data Type";
            dataGridViewDevice.Columns[3].Name = "Model Name";
            dataGridViewDevice.Columns[4].Name = "FW Version";
            dataGridViewDevice.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            LoadScanTable();
            // Each WMI device-change event that matches this query raises HandleEvent on a WMI
            // thread. The port list itself is re-read only later, in TimerElapsed.
            WqlEventQuery insertQuery = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent Where EventType=1");
            watcher = new ManagementEventWatcher(insertQuery);
            watcher.EventArrived += new EventArrivedEventHandler(HandleEvent);
            watcher.Start();

            // The timer is created but not started here. Only HandleEvent starts it, and
            // TimerElapsed stops it again, so each burst of events fires it once.
            Timer = new Timer();
            Timer.Interval = 250.0;
            Timer.Elapsed += TimerElapsed;
        }
        /// <summary>
        /// Fills each selector from the profile. The port whose name equals portName is selected,
        /// and index 0 is used when nothing matches. Apply and Scan are disabled when no serial
        /// port exists.
        /// </summary>
        private void LoadListboxes()
        {
            int index = 0, number = 0;
            string[] ports = SerialPort.GetPortNames();
            // Produces the sorted COM numbers and also sets the baseline that later rescans
            // compare against.
            port_name_to_number(ports, out port_last);
            foreach (int com_num in port_last)
            {
                string com = "COM" + com_num.ToString();
                comboBoxPort.Items.Add(com);
                if (Ctrl_Profile.ctrl.portName == com)
                {
                    index = number;
                }
                number++;
            }

            // ------------------------------------Serial Port Settings-------------------------------------------
            if (number > 0)
            {
                comboBoxPort.SelectedIndex = index;
                buttonApply.Enabled = true;
                buttonScanModbus.Enabled = true;
            }
            else
            {
                buttonApply.Enabled = false;
                buttonScanModbus.Enabled = false;
            }
            index = number = 0;
            foreach (int n in baudrates)
            {
                comboBoxBaud.Items.Add(n.ToString());
                if (Ctrl_Profile.ctrl.portRate == n)
                {
                    index = number;
                }
                number++;
            }
            comboBoxBaud.SelectedIndex = index;

            index = number = 0;
            foreach (string n in dataTypes)
            {
                comboBoxData.Items.Add(n);
                if (Ctrl_Profile.ctrl.portDataType == n)
                {
                    index = number;
                }
                number++;
            }
            comboBoxData.SelectedIndex = index;

            trackBarTimeout.Maximum = 1000;
            trackBarTimeout.Minimum = 100;
            // The profile value must lie between 100 and 1000, because TrackBar throws when Value
            // is set outside Minimum and Maximum. Minimum and Maximum are set on the lines above
            // for that reason.
            trackBarTimeout.Value = Ctrl_Profile.ctrl.portReadTimeout;
            trackBarTimeout.TickFrequency = 100;
            trackBarTimeout.SmallChange = 100;
            trackBarTimeout.LargeChange = 500;

            trackBarRetry.Maximum = 5;
            trackBarRetry.Minimum = 0;
            // portMaxTrial must be in the range 0 to 5 for the same reason.
            trackBarRetry.Value = Ctrl_Profile.ctrl.portMaxTrial;
            trackBarRetry.TickFrequency = 1;
            trackBarRetry.SmallChange = 1;
            trackBarRetry.LargeChange = 2;
            // The handlers ignore their arguments. Calling them with null here writes the initial
            // slider labels before the user moves either slider.
            trackBarTimeout_Scroll(null, null);
            trackBarRetry_Scroll(null, null);

            textBoxStationID.Text = Ctrl_Profile.ctrl.unitTargetStationID.ToString();
        }
        private void FormInterface_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stopping the timer and the watcher before disposing them keeps any callback from
            // touching this form's controls after it closes.
            Timer.Stop();
            Timer.Dispose();
            watcher.Stop();
            watcher.Dispose();
        }
        private void trackBarTimeout_Scroll(object sender, EventArgs e)
        {
            // objectFormMain must hold the FormMain instance; it supplies the localized unit text.
            FormMain frm = (FormMain)Ctrl_Profile.ctrl.objectFormMain;
            labelTimeout.Text = trackBarTimeout.Value.ToString() + " " + frm.get_local_string("MB_MS");
        }
        private void trackBarRetry_Scroll(object sender, EventArgs e)
        {
            FormMain frm = (FormMain)Ctrl_Profile.ctrl.objectFormMain;
            labelRetry.Text = trackBarRetry.Value.ToString() + " " + frm.get_local_string("MB_Times");
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Ctrl_Profile.ctrl.interfaceCancelled = true;
            this.Close();
        }
        /// <summary>
        /// Closes the current Modbus connection, then opens it again with the selected settings.
        /// The chosen settings are written to the profile and the dialog closes only when both
        /// steps succeed. If either step fails, Apply is enabled again and the dialog stays open.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            // The button is disabled first and DoEvents repaints it, so the greyed-out state shows
            // while Close and Open run on the UI thread.
            buttonApply.Enabled = false;
            Application.DoEvents();

            Ctrl_Profile.ctrl.unitTargetStationID = Convert.ToByte(textBoxStationID.Text);
            Ctrl_Profile.ctrl.portRateIndex = comboBoxBaud.SelectedIndex;
            Ctrl_Profile.ctrl.frameTypeIndex = comboBoxData.SelectedIndex;
            if (!Modbus_Poll.modbus.Close())
            {
                buttonApply.Enabled = true;
            }
            else if (!Modbus_Poll.modbus.Open(comboBoxPort.SelectedItem.ToString(), baudrates[comboBoxBaud.SelectedIndex], 8, parity[comboBoxData.SelectedIndex], stopbits[comboBoxData.SelectedIndex], trackBarTimeout.Value, trackBarTimeout.Value, trackBarRetry.Value, true))
            {
                buttonApply.Enabled = true;
            }
            else
            {
                Ctrl_Profile.ctrl.unitTargetStationID = Convert.ToByte(textBoxStationID.Text);
                Modbus_Poll.modbus.CheckStationID = true;
                Ctrl_Profile.ctrl.portName = comboBoxPort.SelectedItem.ToString();
                Ctrl_Profile.ctrl.portRate = baudrates[comboBoxBaud.SelectedIndex];
                Ctrl_Profile.ctrl.portDataType = comboBoxData.SelectedItem.ToString();
                Ctrl_Profile.ctrl.portParity = parity[comboBoxData.SelectedIndex];
                Ctrl_Profile.ctrl.portStopBits = stopbits[comboBoxData.SelectedIndex];
                Ctrl_Profile.ctrl.portReadTimeout = Ctrl_Profile.ctrl.portWriteTimeout = trackBarTimeout.Value;
                Ctrl_Profile.ctrl.portMaxTrial = trackBarRetry.Value;
                Ctrl_Profile.ctrl.port485 = true;

                this.Close();
            }
            // This runs whatever the outcome, so the menu text and title follow the real port
            // state. portMenuItem must hold a ToolStripMenuItem.
            FormMain frm = (FormMain)Ctrl_Profile.ctrl.objectFormMain;
            Ctrl_Profile.ctrl.portOpen = Modbus_Poll.modbus.IsOpen();
            ToolStripMenuItem tsmenu = (ToolStripMenuItem)Ctrl_Profile.ctrl.portMenuItem;
            if (Ctrl_Profile.ctrl.portOpen)
            {
                tsmenu.Text = frm.get_local_string("MB_Close");
            }
            else
            {
                tsmenu.Text = frm.get_local_string("MB_Open");
            }
            frm.InitFormTitle();
            frm.updateStatusLabel();
        }
        private void textBoxStationID_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyDown fires before KeyPress for the same key, so this sets
            // nonNumberEntered_unsigned before textBoxStationID_KeyPress reads it.
            Ctrl_Profile.ctrl.validate_textbox_keydown_unsigned_number(sender, e);
        }
        private void textBoxStationID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Ctrl_Profile.ctrl.nonNumberEntered_unsigned == true)
            {
                // Marking the keystroke as handled keeps the rejected character out of the text
                // box.
                e.Handled = true;
                return;
            }
            if (e.KeyChar == (char)Keys.Return)
            {
                // Pressing Enter in the station ID box has the same effect as clicking Apply.
                buttonApply_Click(sender, e);
            }
        }
        /// <summary>
        /// Builds one grid row per entry in mb_device, up to mb_device_count, so row i always
        /// matches mb_device[i]. It then highlights the row whose id equals unitTargetStationID,
        /// using the last match if there are several. With no match it highlights the first row.
        /// </summary>
        private void LoadScanTable()
        {
            int i;
            int index = -1;
            string[] row = new string[5];
            dataGridViewDevice.Rows.Clear();
            for (i = 0; i < Ctrl_Profile.ctrl.mb_device_count; i++)
            {
                if (Ctrl_Profile.ctrl.mb_device[i].id == Ctrl_Profile.ctrl.unitTargetStationID)
                {
                    index = i;
                }
                row[0] = Ctrl_Profile.ctrl.mb_device[i].id.ToString();
                row[1] = Ctrl_Profile.ctrl.mb_device[i].baud_string;
                row[2] = Ctrl_Profile.ctrl.mb_device[i].data_type_string;
                row[3] = Ctrl_Profile.ctrl.mb_device[i].model_name;
                row[4] = Ctrl_Profile.ctrl.mb_device[i].fw_version;
                dataGridViewDevice.Rows.Add(row);
            }
            if (Ctrl_Profile.ctrl.mb_device_count > 0)
            {
                if (index != -1)
                {
                    i = index;
                }
                else
                {
                    i = 0;
                }
                // Setting CurrentCell selects cell 0, and cells 1 to 4 are added one by one, so
                // the whole row appears selected.
                dataGridViewDevice.CurrentCell = dataGridViewDevice.Rows[i].Cells[0];
                dataGridViewDevice.Rows[i].Cells[1].Selected = true;
                dataGridViewDevice.Rows[i].Cells[2].Selected = true;
                dataGridViewDevice.Rows[i].Cells[3].Selected = true;
                dataGridViewDevice.Rows[i].Cells[4].Selected = true;
            }
        }
        /// <summary>
        /// The port must open through TryOpen before the modal Scan dialog starts. The port is
        /// closed again with TryClose after the dialog returns, whatever the scan found.
        /// </summary>
        private void buttonScanModbus_Click(object sender, EventArgs e)
        {
            Ctrl_Profile.ctrl.portName = comboBoxPort.SelectedItem.ToString();
            Ctrl_Profile.ctrl.portRateIndex = comboBoxBaud.SelectedIndex;
            Ctrl_Profile.ctrl.frameTypeIndex = comboBoxData.SelectedIndex;
            if (!Modbus_Poll.modbus.TryOpen(Ctrl_Profile.ctrl.portName))
            {
                FormMain frm = (FormMain)Ctrl_Profile.ctrl.objectFormMain;
                string title = frm.get_local_string("MB_Port_Error");
                string Message = frm.get_local_string("MB_Scan_Open_Port") + " " + Ctrl_Profile.ctrl.portName + " " + frm.get_local_string("MB_Scan_Can_Not_Start");
                AckBox ak = new AckBox(title, Message);
                ak.ShowDialog();
                return;
            }
            Scan scan = new Scan();
            scan.ShowDialog(this);
            Modbus_Poll.modbus.TryClose();
            if (Ctrl_Profile.ctrl.mb_device_table_update == true)
            {
                LoadScanTable();
                // When the scan finds exactly one device, its station ID, baud index and frame
                // type are copied straight into the controls, ready for Apply.
                if (Ctrl_Profile.ctrl.mb_device_count == 1)
                {
                    textBoxStationID.Text = Ctrl_Profile.ctrl.mb_device[0].id.ToString();
                    comboBoxBaud.SelectedIndex = Ctrl_Profile.ctrl.mb_device[0].baud_id;
                    comboBoxData.SelectedIndex = Ctrl_Profile.ctrl.mb_device[0].data_type;
                }
            }
        }
        private void dataGridViewDevice_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Relies on grid row order matching mb_device order, as LoadScanTable builds it.
            textBoxStationID.Text = Ctrl_Profile.ctrl.mb_device[e.RowIndex].id.ToString();
            comboBoxBaud.SelectedIndex = Ctrl_Profile.ctrl.mb_device[e.RowIndex].baud_id;
            comboBoxData.SelectedIndex = Ctrl_Profile.ctrl.mb_device[e.RowIndex].data_type;
        }

        private void dataGridViewDevice_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the column header reports RowIndex -1, which has no matching device, so
            // it is ignored.
            if (e.RowIndex < 0)
            {
                return;
            }
            textBoxStationID.Text = Ctrl_Profile.ctrl.mb_device[e.RowIndex].id.ToString();
            comboBoxBaud.SelectedIndex = Ctrl_Profile.ctrl.mb_device[e.RowIndex].baud_id;
            comboBoxData.SelectedIndex = Ctrl_Profile.ctrl.mb_device[e.RowIndex].data_type;
        }

        /// <summary>
        /// Restarting the timer on every event pushes the rescan back 250 ms, so the rescan waits
        /// until the device events stop arriving.
        /// </summary>
        private void HandleEvent(object sender, EventArrivedEventArgs e)
        {
            Timer.Stop();
            Timer.Start();
        }
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // The timer is stopped first because it would otherwise fire again every 250 ms.
            Timer.Stop();
            int[] port_num;
            string[] ports = SerialPort.GetPortNames();
            port_name_to_number(ports, out port_num);
            // Only a changed port set rebuilds the combo box. The changed list is passed as one
            // comma-joined string, for example "COM1,COM4". When no ports remain, the joined
            // string is empty.
            if (port_list_check(port_last, port_num, out port_prefer_index))
            {
                string port_names = "";
                bool enable;
                for (int i = 0; i < port_num.Length; i++)
                {
                    if (i > 0)
                    {
                        port_names += ",";
                    }
                    port_names += "COM" + port_num[i].ToString();
                }
                port_init(port_names);
                enable = port_num.Length != 0;
                button_apply_enable(enable);
                button_scan_enable(enable);
                // The baseline moves forward only after the UI has been updated.
                port_last = port_num;
            }
        }
        /// <summary>
        /// Takes the text after the first three characters of each name, keeps only its digits, and
        /// sorts the numbers in ascending order. For example, "COM12" gives "12", which gives 12.
        /// </summary>
        private void port_name_to_number(string[] ports, out int[] list)
        {
            string[] searchChars = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
            list = new int[ports.Length];
            for (int j = 0; j < ports.Length; j++)
            {
                string cut = ports[j].Substring(3);
                string number = "";
                for (int i = 0; i < cut.Length; i++)
                {
                    string token = cut.Substring(i, 1);
                    for (int k = 0; k < searchChars.Length; k++)
                    {
                        if (token == searchChars[k])
                        {
                            number += token;
                            break;
                        }
                    }
                }
                list[j] = Convert.ToInt16(number);
            }
            Array.Sort(list);
        }
        /// <summary>
        /// Matches each number in X against an unused equal entry in Y. Entries in X with no match
        /// count as removed, and unmatched entries in Y count as added. index is the Y position of
        /// the first added port, or -1. Example: X={1,3} and Y={1,4,5} gives index 1 and returns
        /// true.
        /// </summary>
        private bool port_list_check(int[] X, int[] Y, out int index)
        {
            int i, j;
            int removed_count = 0;
            int added_count = 0;
            int output_index = -1;
            bool[] y_match_table = new bool[Y.Length];
            int[] removed_ports = new int[X.Length];
            int[] added_ports = new int[Y.Length];
            for (j = 0; j < Y.Length; j++)
            {
                y_match_table[j] = false;
            }
            for (i = 0; i < X.Length; i++)
            {
                bool already_match = false;
                for (j = 0; j < Y.Length; j++)
                {
                    if (y_match_table[j] == false && X[i] == Y[j])
                    {
                        y_match_table[j] = true;
                        already_match = true;
                        break;
                    }
                }
                if (!already_match)
                {
                    removed_ports[removed_count] = X[i];
                    removed_count++;
                }
            }
            bool first_y_get = false;
            for (j = 0; j < Y.Length; j++)
            {
                if (y_match_table[j] == false)
                {
                    if (!first_y_get)
                    {
                        output_index = j;
                        first_y_get = true;
                    }
                    added_ports[added_count] = Y[j];
                    added_count++;
                }
            }
            index = output_index;
            return !(added_count == 0 && removed_count == 0);
        }
        /// <summary>
        /// Through port_prefer_index, a newly added port takes the selection. When none was added,
        /// the previous index is kept and clamped to the new list. Example: with COM1 and COM3
        /// listed and index 1 selected, removing COM3 leaves index -1, then 1, clamped to 0.
        /// </summary>
        private void port_init(string list)
        {
            int old_index;
            if (this.InvokeRequired)
            {
                ui_cb_comboBox_init obj = new ui_cb_comboBox_init(port_init);
                // Invoke waits until the UI thread has run the call, so the timer thread continues
                // only after the combo box is rebuilt.
                this.Invoke(obj, new Object[] { list });
                return;
            }
            old_index = comboBoxPort.SelectedIndex;
            // An empty list string splits into a single empty item, so the combo box then holds
            // one blank entry.
            string[] items = list.Split(new char[] { ',' });
            comboBoxPort.Items.Clear();
            foreach (string txt in items)
            {
                comboBoxPort.Items.Add(txt);
            }
            if (port_prefer_index < 0)
            {
                port_prefer_index = old_index;
            }
            if (port_prefer_index > items.Length - 1)
            {
                port_prefer_index = items.Length - 1;
            }
            comboBoxPort.SelectedIndex = port_prefer_index;
        }
        private void button_apply_enable(bool enable)
        {
            if (this.InvokeRequired)
            {
                ui_cb_button_enable obj = new ui_cb_button_enable(button_apply_enable);
                this.Invoke(obj, new Object[] { enable });
            }
            else
            {
                buttonApply.Enabled = enable;
            }
        }
        private void button_scan_enable(bool enable)
        {
            if (this.InvokeRequired)
            {
                ui_cb_button_enable obj = new ui_cb_button_enable(button_scan_enable);
                this.Invoke(obj, new Object[] { enable });
            }
            else
            {
                buttonScanModbus.Enabled = enable;
            }
        }
    }
}
