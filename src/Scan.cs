/*
 * Probes a Modbus serial line for devices by trying each of five baud rates, six frame formats and
 * station IDs 1 to 247. Each responder's ID, rate, frame, model name and firmware version is
 * listed in a grid. The constructor starts a background thread running ScanModbus2 and sets _RUN
 * through buttonStartStop_Click. That thread walks the three nested indices, polls each
 * combination, and hands every UI update to the form thread through Invoke wrappers. The
 * Start/Stop button flips _RUN, which pauses the walk at its current position so a later press
 * resumes there. Export copies the found devices into Ctrl_Profile.ctrl, and closing waits until
 * the scan thread has exited.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Threading;

namespace SELDALIX
{
    public partial class Scan : Form
    {
        /// <summary>
        /// Highest station ID probed. It is also the length of the result arrays and the Maximum of
        /// the station and overall progress bars.
        /// </summary>
        const int addressMax = 247;

        /// <summary>
        /// The poll call and the result arrays store indices into these arrays, not the values.
        /// baudratesDelay in ScanModbus2 is indexed in step with baudrates, so the two must keep
        /// the same length and order.
        /// </summary>
        int[] baudrates = { 9600, 19200, 38400, 57600, 115200 };
        string[] dataTypes = { "N81", "N82", "E81", "E82", "O81", "O82" };
        /// <summary>
        /// Current scan position. These keep their values when a scan pauses, so a resume continues
        /// at the same station, frame and rate. The inner loop leaves station_id_now at 248, which
        /// still fits in a byte.
        /// </summary>
        byte station_id_now = 1;
        byte station_id_found = 1;
        int progress_max = 1;
        Thread myThread;
        Thread myThread2;
        int baud_now = 0;
        int data_type_now = 0;
        /// <summary>
        /// Rate, frame and station of the latest response, set just before myUIScanTable reads
        /// them.
        /// </summary>
        int baud_found = 0;
        int data_type_found = 0;
        /// <summary>
        /// Number of entries stored in the mb_tbl arrays; it goes back to 0 only when the grid is
        /// cleared.
        /// </summary>
        int device_count = 0;

        /// <summary>
        /// Holds this form; DelayTask passes it to myUIForm for the final close.
        /// </summary>
        Scan Itself;

        public int mb_tbl_count = 0;
        /// <summary>
        /// Parallel arrays filled at index device_count, one entry per listed device: station ID,
        /// rate index, frame index, model and version. buttonExport_Click copies them out.
        /// </summary>
        public int[] mb_tbl_id = new int[addressMax];
        public int[] mb_tbl_rate = new int[addressMax];
        public int[] mb_tbl_type = new int[addressMax];

        public string[] mb_tbl_name = new string[addressMax];
        public string[] mb_tbl_ver = new string[addressMax];

        private string Lang_STOP = "";
        private string Lang_RESUME = "";

        /// <summary>
        /// _RUN means scanning is wanted. _PAUSE marks a pass that was interrupted and must
        /// continue without clearing the grid. _EXIT makes the scan thread leave its loop.
        /// </summary>
        private bool _RUN = false;
        private bool _PAUSE = false;
        private bool _EXIT = false;

        public Scan()
        {
            InitializeComponent();

            progressBarBaud.Minimum = 0;
            progressBarBaud.Maximum = baudrates.Length;

            progressBarDataType.Minimum = 0;
            progressBarDataType.Maximum = dataTypes.Length;

            progressBarStationID.Minimum = 1;
            progressBarStationID.Maximum = addressMax;
            progressBarProgress.Minimum = 1;
            // 5 * 6 * 247 = 7410 steps, one per rate, frame and station combination. progress_max
            // keeps this for the percentage math on the scan thread.
            progressBarProgress.Maximum = baudrates.Length * dataTypes.Length * addressMax;

            progress_max = progressBarProgress.Maximum;

            dataGridView1.ColumnCount = 5;

            dataGridView1.Columns[0].Name = "Station ID";
            dataGridView1.Columns[1].Name = "Baud Rate";
            dataGridView1.Columns[2].Name = "Data Type";
            dataGridView1.Columns[3].Name = "Model Name";
            dataGridView1.Columns[4].Name = "FW Version";
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            // Every pass starts at the first rate and frame, whatever the port's own setting, so
            // that each rate and frame is probed.
            baud_now = 0;
            data_type_now = 0;

            FormMain formMain = (FormMain)Ctrl_Profile.ctrl.objectFormMain;

            Lang_STOP = formMain.get_local_string("STOP");
            Lang_RESUME = formMain.get_local_string("RESUME");
            
            // The thread starts before _RUN is set and idles in 100 ms sleeps until then. Passing
            // null, null makes the handler set _RUN true, since it starts false, so scanning
            // begins at once.
            myThread = new Thread(this.ScanModbus2);
            myThread.Start();
            buttonStartStop_Click(null, null);
            Itself = this;
        }

        private void ScanModbus2()
        {
            // Delay passed to TryReadFc3 for each rate, indexed like baudrates: 50 for 9600 down
            // to 22 for 115200.
            int[] baudratesDelay = { 50, 35, 28, 25, 22 };
            Ctrl_Profile.ctrl.mb_device_table_update = false;

            while (!_EXIT)
            {
                if (_RUN)
                {
                    // A resumed pass keeps the rows found before the pause; only a fresh pass
                    // clears them.
                    if (!_PAUSE)
                    {
                        myUIScanTable(true, dataGridView1);
                    }

                    myUIButton(Lang_STOP, buttonStartStop);

                    while (baud_now < baudrates.Length)
                    {
                        myUIProgBar(baud_now, progressBarBaud);
                        myUILabel(baudrates[baud_now].ToString(), labelBaud);

                        while (data_type_now < dataTypes.Length)
                        {
                            myUIProgBar(data_type_now, progressBarDataType);
                            myUILabel(dataTypes[data_type_now], labelDataType);

                            while (station_id_now <= addressMax)
                            {
                                // Checked before every poll, so Stop takes effect within one
                                // station. The jump to idle skips the index resets below and
                                // leaves the position for a later resume.
                                if (!_RUN)
                                {
                                    _PAUSE = true;
                                    myUIButton(Lang_RESUME, buttonStartStop);
                                    goto idle;
                                }

                                // Reads one register at Flow_Output_Float_1 as a presence test; a
                                // true result means the station answered at this rate and frame.
                                bool found = Modbus_Poll.modbus.TryReadFc3(baud_now, 
                                                                           baudratesDelay[baud_now],
                                                                           data_type_now,
                                                                           station_id_now,
                                                                           Regs.Flow_Output_Float_1,
                                                                           1);
                                // Progress is redrawn only on a hit, on every third station, or
                                // when stopping, which cuts the number of blocking Invoke calls.
                                if (found || ((station_id_now % 3) == 0) || (!_RUN))
                                {
                                    myUIProgBar(station_id_now, progressBarStationID);
                                    myUILabel(station_id_now.ToString(), labelStationID);

                                    // Example: rate index 1, frame index 2 and station 10 give
                                    // 1*6*247 + 2*247 + 10 = 1986. Then 100*1986/7410 ≈ 26.8,
                                    // which Convert.ToInt16 rounds to 27.
                                    int progress_now = baud_now * dataTypes.Length * addressMax + data_type_now * addressMax + station_id_now;
                                    int percent = Convert.ToInt16(100.0 * progress_now / progress_max);

                                    myUIProgBar(progress_now, progressBarProgress);
                                    myUILabel(percent.ToString() + "%", labelProgress);
                                }

                                if (found)
                                {
                                    baud_found = baud_now;
                                    data_type_found = data_type_now;
                                    station_id_found = station_id_now;
                                    // Invoke is synchronous, so this returns only after the device
                                    // is queried and its row added. Meanwhile station_id_now still
                                    // names the station that answered.
                                    myUIScanTable(false, dataGridView1);
                                    Thread.Sleep(20);
                                }

                                station_id_now++;
                            }

                            station_id_now = 1;
                            data_type_now++;
                        }

                        data_type_now = 0;
                        baud_now++;
                    }

                    // The rate goes back to 0, as the format already did, for the next pass.
                    baud_now = 0;

                    // Set to the bar maxima because the loops exit with their indices already
                    // reset, and the last station may not have been drawn.
                    myUIProgBar(baudrates.Length, progressBarBaud);
                    myUIProgBar(dataTypes.Length, progressBarDataType);
                    myUIProgBar(addressMax, progressBarStationID);
                    myUILabel(addressMax.ToString(), labelStationID);

                    myUIProgBar(progress_max, progressBarProgress);
                    myUILabel("100%", labelProgress);


                    // Clearing both flags makes the next button press start a new pass from an
                    // empty grid.
                    _RUN = false;
                    _PAUSE = false;
                    Ctrl_Profile.ctrl.portScanning = _RUN;
                    myUIButton("SCAN", buttonStartStop);
                }
            // Reached after a finished pass and while paused; the loop re-checks _EXIT and _RUN
            // every 100 ms.
            idle:
                Application.DoEvents();
                Thread.Sleep(100);
            }
        }

        private delegate void myUICallBackLabel(string myStr, Label ctl);
        /// <summary>
        /// Every myUI helper works the same way. Called from a non-UI thread, it re-calls itself
        /// through Invoke, which blocks until the form thread has run it. On the form thread,
        /// InvokeRequired is false and the control is set directly. This one also discards any
        /// exception from setting the text.
        /// </summary>
        private void myUILabel(string myStr, Label ctl)
        {
            if (this.InvokeRequired)
            {
                myUICallBackLabel myUpdate = new myUICallBackLabel(myUILabel);
                this.Invoke(myUpdate, myStr, ctl);
            }
            else
            {
                try
                {
                    ctl.Text = myStr;
                }
                catch (Exception)
                {
                }
            }
        }

        private delegate void myUICallBackButton(string myStr, Button ctl);
        private void myUIButton(string myStr, Button ctl)
        {
            if (this.InvokeRequired)
            {
                myUICallBackButton myUpdate = new myUICallBackButton(myUIButton);
                this.Invoke(myUpdate, myStr, ctl);
            }
            else
            {
                ctl.Text = myStr;
            }
        }

        private delegate void myUICallBackProgBar(int myInt, ProgressBar ctl);
        /// <summary>
        /// ProgressBar.Value throws if myInt is outside Minimum..Maximum. The station and overall
        /// bars start at 1, so callers never pass 0 to them.
        /// </summary>
        private void myUIProgBar(int myInt, ProgressBar ctl)
        {
            if (this.InvokeRequired)
            {
                myUICallBackProgBar myUpdate = new myUICallBackProgBar(myUIProgBar);
                this.Invoke(myUpdate, myInt, ctl);
            }
            else
            {
                ctl.Value = myInt;
            }
        }

        private delegate void myUICallBackScanTable(bool reset, DataGridView ctl);
        /// <summary>
        /// With reset true, it clears the grid and the device count. Otherwise it queries the
        /// station just found and adds a row only if the model and version reads succeed.
        /// </summary>
        private void myUIScanTable(bool reset, DataGridView ctl)
        {
            if (this.InvokeRequired)
            {
                myUICallBackScanTable myUpdate = new myUICallBackScanTable(myUIScanTable);
                this.Invoke(myUpdate, reset, ctl);
            }
            else if (reset)
            {
                ctl.Rows.Clear();
                device_count = 0;
            }
            else
            {
                int i, j;
                UInt16[] setting = new UInt16[3];

                UInt16[] fw_version = new UInt16[0x08];
                UInt16[] model_name = new UInt16[0x08];

                object[] cell = { "", "", "", "", "" };
                cell[0] = station_id_now.ToString();
                cell[1] = baudrates[baud_found].ToString();
                cell[2] = dataTypes[data_type_found];

                Modbus_Poll.modbus.SetReadTimeOut(250);
                // Reads three words from address485. A failed read skips this check. A successful
                // read whose second or third word differs from the hit's rate and frame indices
                // adds no row.
                if (Modbus_Poll.modbus.ReadUInt16(station_id_now, Regs.address485, (UInt16)setting.Length, ref setting))
                {
                    if (setting[1] != baud_found || setting[2] != data_type_found)
                        return;
                }

                // Eight registers give 16 bytes, taken low byte first. j stops at the first zero
                // byte, or stays 16 when there is none. Example: 0x4241 and 0x0043 give bytes
                // 0x41, 0x42, 0x43 and 0x00, so j = 3.
                if (Modbus_Poll.modbus.ReadUInt16(station_id_now, Regs.modelName, (UInt16)model_name.Length, ref model_name))
                {
                    byte[] model_name_bytes = new byte[model_name.Length * 2];
                    j = model_name.Length * 2;
                    for (i = 0; i < model_name.Length; i++)
                    {
                        model_name_bytes[i * 2 + 0] = (byte)(model_name[i] & 0x00FF);
                        model_name_bytes[i * 2 + 1] = (byte)(model_name[i] >> 0x08);
                        if (model_name_bytes[i * 2 + 0] == 0x00)
                        {
                            j = i * 2 + 0;
                            break;
                        }
                        else if (model_name_bytes[i * 2 + 1] == 0x00)
                        {
                            j = i * 2 + 1;
                            break;
                        }
                    }
                    cell[3] = Encoding.ASCII.GetString(model_name_bytes, 0, j);
                }
                else
                    return;

                // Unpacked the same way as the model name; a failed read drops the whole row.
                if (Modbus_Poll.modbus.ReadUInt16(station_id_now, Regs.firmwareVersion, (UInt16)fw_version.Length, ref fw_version))
                {
                    byte[] fw_version_bytes = new byte[fw_version.Length * 2];
                    j = fw_version.Length * 2;
                    for (i = 0; i < fw_version.Length; i++)
                    {
                        fw_version_bytes[i * 2 + 0] = (byte)(fw_version[i] & 0x00FF);
                        fw_version_bytes[i * 2 + 1] = (byte)(fw_version[i] >> 0x08);
                        if (fw_version_bytes[i * 2 + 0] == 0x00)
                        {
                            j = i * 2 + 0;
                            break;
                        }
                        else if (fw_version_bytes[i * 2 + 1] == 0x00)
                        {
                            j = i * 2 + 1;
                            break;
                        }
                    }
                    cell[4] = Encoding.ASCII.GetString(fw_version_bytes, 0, j);
                }
                else
                    return;

                ctl.Rows.Add(cell);

                // The row and the array entries are written together, so index k in the arrays
                // matches grid row k.
                mb_tbl_id[device_count] = station_id_now;
                mb_tbl_rate[device_count] = baud_found;
                mb_tbl_type[device_count] = data_type_found;
                mb_tbl_name[device_count] = (string)cell[3];
                mb_tbl_ver[device_count] = (string)cell[4];
                device_count++;
                Thread.Sleep(20);
            }
            Application.DoEvents();
        }

        private void buttonStartStop_Click(object sender, EventArgs e)
        {
            // Toggling _RUN only signals the scan thread, which checks it before its next poll.
            // portScanning mirrors _RUN in the shared profile.
            if (_RUN == false) 
            {
                _RUN = true;
                Ctrl_Profile.ctrl.portScanning = _RUN;
            }
            else
            {
                _RUN = false;
                Ctrl_Profile.ctrl.portScanning = _RUN;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            // Stops scanning, then copies device_count entries, turning the rate and frame indices
            // into their text forms. It raises mb_device_table_update, which the scan thread
            // cleared when it started.
            _RUN = false;
            Ctrl_Profile.ctrl.portScanning = _RUN;

            Ctrl_Profile.ctrl.mb_device_count = device_count;

            for(int index = 0; index < device_count; index++)
            {
                Ctrl_Profile.ctrl.mb_device[index].id = mb_tbl_id[index];
                Ctrl_Profile.ctrl.mb_device[index].baud_id = mb_tbl_rate[index];
                Ctrl_Profile.ctrl.mb_device[index].data_type = mb_tbl_type[index];
                Ctrl_Profile.ctrl.mb_device[index].baud_string = baudrates[mb_tbl_rate[index]].ToString();
                Ctrl_Profile.ctrl.mb_device[index].data_type_string = dataTypes[mb_tbl_type[index]];
                Ctrl_Profile.ctrl.mb_device[index].model_name = mb_tbl_name[index];
                Ctrl_Profile.ctrl.mb_device[index].fw_version = mb_tbl_ver[index];
            }
            
            Ctrl_Profile.ctrl.mb_device_table_update = true;
            Close();
        }

        private void Scan_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The first close is cancelled and the scan thread is told to stop and exit. DelayTask
            // closes the form again once that thread is gone; _EXIT is true by then, so that close
            // proceeds.
            if (_EXIT == false)
            { 
                e.Cancel = true;
                _RUN = false;
                _EXIT = true;
                myThread2 = new Thread(this.DelayTask);
                myThread2.Start();
            }
        }

        /// <summary>
        /// Waits on its own thread rather than the form thread. The scan thread may be blocked in
        /// Invoke until the form thread runs its update, so waiting on the form thread would stall
        /// both.
        /// </summary>
        private void DelayTask()
        {
            while(myThread.IsAlive == true) 
            {  
                Thread.Sleep(20);
            }
            Ctrl_Profile.ctrl.portScanning = false;
            myUIForm(Itself);
        }

        private delegate void myUICallBackForm(Scan frm);
        private void myUIForm(Scan frm)
        {
            if (this.InvokeRequired)
            {
                myUICallBackForm myUpdate = new myUICallBackForm(myUIForm);
                this.Invoke(myUpdate, frm);
            }
            else
            {
                // Clears the shared Modbus status text before the final close.
                Modbus_Poll.modbus.modbusStatus = "";
                frm.Close();
            } 
        }
    }
}
