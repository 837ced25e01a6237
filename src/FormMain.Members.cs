using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using static SELDALIX.Ctrl_Profile;
using static SELDALIX.Modbus_Poll;

namespace SELDALIX
{
    public partial class FormMain : Form
    {
        #region Tabs
        /// <summary>
        /// 100 marks a page that is absent; the constructor removes both pages, and
        /// mainform_totalizer_tab or enable_factory_ui set 5 or 6 when one is added.
        /// </summary>
        int mainTabControl_index_Totalizer = 100;
        int mainTabControl_index_Factory = 100;
        // -1 makes the next caller initialise the selected tab again.
        int _last_init_tab_index = -1;
        #endregion

        #region Display
        // Display line i+1 shows the CTA volts instead of its quantity.
        bool[] bDisplayCTA = new bool[2];
        // Quantity + "\n" + unit of each display line.
        string[] strMeasures = { "", "" };
        int meas_ch1_index = 0;
        int meas_ch2_index = 0;
        string meas_ch1_fmt = "F2";
        string meas_ch2_fmt = "F2";
        // -1 forces the first chart build.
        int output_cfg_display_line_number_last = -1;

        /// <summary>
        /// Quantity codes 0-14 (unit mask bits 0-14): 0-1 velocity, 2-4 volume flow, 5 reserved,
        /// 6-7 temperature, 8-14 total. The total units are the first seven
        /// TotalizerUnitLabel entries.
        /// </summary>
        string[] output_quantity_list = {
            "Velocity", "Velocity",
            "Volume Flow", "Volume Flow", "Volume Flow",
            "",
            "Temperature", "Temperature",
            "Total", "Total", "Total", "Total", "Total", "Total", "Total" };
        string[] output_unit_list = {
            "m/s", "ft/s",
            "L/min", "m³/h", "m³/min",
            "",
            "°C", "°F",
            "m³", "L", "ft³", "gal", "Nm³", "NL", "SCF" };
        #endregion

        #region Plot, Logger
        // Two entries at least even for one channel: plot_axis_y2 reads _plot_ch_name[1].
        private string[] _plot_ch_name = Enumerable.Repeat("", PLOT_DATA_CHANNELS_MAXIMUM).ToArray();
        private string[] _plot_ch_unit = Enumerable.Repeat("", PLOT_DATA_CHANNELS_MAXIMUM).ToArray();
        private List<DateTime> _plot_data_time = new List<DateTime>();
        // True until plot_add drops the placeholder point.
        private bool _plot_empty = true;
        private bool _plot_axis_y_title = false;
        private bool _plot_axis_x_title = false;
        private bool _plot_legend = false;
        // plot_init presets these; the button handlers toggle them.
        private bool plot_app_y_title = false;
        private bool plot_app_x_title = false;
        private bool plot_app_legend = false;
        private bool plot_app_secondary_axis = false;

        /// <summary>
        /// Y box step and decimals per grid index of plot_get_formatter (following its
        /// formats): index 0 shows thousands, index 9 eight decimals.
        /// </summary>
        private decimal[] _plot_grid_format_increment = { 1000m, 10m, 1m, 0.1m, 0.01m, 0.001m, 0.0001m, 0.00001m, 0.000001m, 0.00000001m };
        private int[] _plot_grid_format_decimals = { 0, 0, 0, 1, 2, 3, 4, 5, 6, 8 };

        private double[] _plot_logger_buffer = new double[PLOT_DATA_CHANNELS_MAXIMUM];
        private double[] _plot_logger_last_data = new double[PLOT_DATA_CHANNELS_MAXIMUM];
        // Readings averaged into one log row; the Log Interval menu sets 1, 10, 30, 60 or 600.
        private int _plot_logger_interval = PLOT_LOG_POINTS_INTERVAL;

        // The line type button cycles these; [0] is the start type.
        private readonly SeriesChartType[] PLOT_CHART_TYPE = { SeriesChartType.Line, SeriesChartType.Spline, SeriesChartType.StepLine };
        /// <summary>
        /// X zoom steps: visible points - 1 at one point a second. [3] is the default 15-minute
        /// view.
        /// </summary>
        private readonly int[] PLOT_ZOOM_AXISX_SCALE = { 59, 299, 599, 899, 1799, 3599 };
        private readonly string[] PLOT_ZOOM_AXISX_LABEL = { "1 min", "5 min", "10 min", "15 min", "30 min", "1 hour" };
        // Indexed by PLOT_ZOOM_AXISY_AUTO_ZOOM, _AUTO_SCALE and _MANUAL.
        private readonly string[] PLOT_ZOOM_AXISY_LABEL = { "Auto Zoom", "Auto Scale", "Manual" };
        // Chart width = form width - margin: the chart fills the Display page's width.
        private const int PLOT_RESIZE_FORM_WIDTH_MARGIN = PLOT_RESIZE_TAB_WIDTH_MARGIN + PLOT_RESIZE_TAB_CLIENT_WIDTH_MARGIN;
        #endregion

        #region Language
        // "en", "zh-TW" or "zh-CN", from the ini file.
        private string _Lang = "en";
        /// <summary>
        /// English texts of get_local_string, rows of {key, text}; the zh-TW and zh-CN resources
        /// hold the same keys.
        /// </summary>
        private readonly string[,] _string_table = {
            { "ON", "ON" },
            { "OFF", "OFF" },
            { "STOP", "STOP" },
            { "RESUME", "RESUME" },
            { "Confirmation", "Confirmation" },
            { "Calib_ALL_Backup", "Calibration Backup " },
            { "Data_Check", "Data Check" },
            { "Fat_1_Point", "1 Point" },
            { "Fat_Plural_Point", "Points" },
            { "Fat_Enable", "Enable" },
            { "Fat_Disable", "Disable" },
            { "Fat_ID_Override", "The station ID will change. Continue?" },
            { "Fat_Input_OUT1V", "Input measured OUT1 voltage" },
            { "Fat_Input_OUT1C", "Input measured OUT1 current" },
            { "Fat_Input_OUT2V", "Input measured OUT2 voltage" },
            { "Fat_Input_OUT2C", "Input measured OUT2 current" },
            { "Fat_MNF_Done", "Manufacture mode " },
            { "Fat_OUT", "OUT" },
            { "Fat_Unit_V", "V" },
            { "Fat_Unit_mA", "mA" },
            { "Info_Enable", "Enable" },
            { "Info_Disable", "Disable" },
            { "Info_NA", "N/A" },
            { "Info_File_Error", "File Error" },
            { "Info_Excel_Error", "Cannot write the workbook" },
            { "Int_Info", "At least two points are needed" },
            { "Int_Input", "Input" },
            { "Int_Output", "Output" },
            { "MB_Calib_Write_Done", "Write Done" },
            { "MB_Open", "Open" },
            { "MB_Close", "Close" },
            { "MB_Error", "Modbus Error" },
            { "MB_MS", "ms" },
            { "MB_Times", "times" },
            { "MB_Port_Error", "Port Error" },
            { "MB_Scan_Open_Port", "Open port" },
            { "MB_Scan_Can_Not_Start", "failed, scan can not start" },
            { "Plot_Axis2", "Axis 2" },
            { "Plot_Title", "Title" },
            { "Plot_Legend", "Legend" },
            { "Plot_Log", "Log" },
            { "Plot_Time", "Time" },
            { "Plot_Description", "Description" },
            { "Plot_Error", "Plot Error" },
            { "Plot_Error_Log", "Log Error" },
            { "Plot_Error_Create_File", "Cannot create the file" },
            { "Plot_Error_Reopen_File", "Cannot reopen the file" },
            { "Plot_AxisY_Max_Can_Not_Empty", "Y maximum can not be empty" },
            { "Plot_AxisY_Min_Can_Not_Empty", "Y minimum can not be empty" },
            { "Plot_AxisY_Max_Can_Not_Below_Min", "Y maximum can not be below the minimum" },
            { "Restart", "Restart now to apply the language?" },
            { "Result_OK", "OK" },
            { "Result_FAIL", "FAIL" },
            { "User_Break", "User Break" },
        };
        #endregion

        #region Config Block
        // Word i holds bytes 2i and 2i+1 of menu_config_block.
        private ushort[] dmp_menu_config_block_backup = new ushort[menu_config_block_word_size];

        /// <summary>
        /// Byte offsets into the 90-byte configuration block; widths are byte unless noted. Each
        /// matches by meaning and width a constant of class Offset.
        /// </summary>
        static class Menu_Table
        {
            public const int AO1_PHYSICAL = 0x03;
            public const int AO1_PHYSICAL_POS = 0x04;
            public const int AO1_RANGE_LOW = 0x05;              // int
            public const int AO1_RANGE_HIGH = 0x09;             // int
            public const int MEASURE_1_RESP = 0x0D;
            public const int RELAY_CLOSE = 0x11;                // int
            public const int RELAY_CONFIG_FUNCTION_RATE = 0x15;
            public const int RELAY_OPEN = 0x16;                 // int
            public const int RELAY_FLAGS = 0x1A;
            public const int RELAY_PULSE_WIDTH = 0x1B;          // ushort
            public const int RELAY_RATE_MAX = 0x1D;             // ushort
            public const int AO1_TYPE = 0x1F;                   // 0 current
            public const int AO1_CURRENT_RANGE = 0x20;          // 0 = 0-20 mA, 1 = 4-20 mA
            public const int AO1_VOLTAGE_RANGE = 0x21;          // 0 = 0-10 V, 1 = 0-5 V
            public const int AO1_CURRENT_ERROR = 0x22;
            public const int LINEARIZATION = 0x30;
            public const int FLOW_CUTOFF = 0x31;                // int
            public const int FLOW_OFFSET = 0x35;                // int
            public const int TEMP_OFFSET = 0x3D;                // int
            public const int FLOW_BIDIRECTIONAL = 0x45;
            public const int MODBUS_STATION_ID = 0x49;
            public const int MODBUS_BAUD_RATE = 0x4A;
            public const int MODBUS_PARITY = 0x4B;
            public const int MODBUS_STOP_BIT = 0x4C;
            public const int OPTION_PASSWORD_SYS = 0x4D;
            public const int OPTION_PASSWORD_CODE = 0x4E;       // ushort
            public const int MEASURE_1_UNIT = 0x51;
            public const int MEASURE_1_DECP = 0x52;
            public const int MEASURE_2_UNIT = 0x53;
            public const int MEASURE_2_DECP = 0x54;
            public const int OPTION_BRIGHTNESS = 0x55;
        }

        // Cleared only to skip the 0xC003 command after one block write.
        bool CfgBlockWriteTriggerMenuInit = true;
        // 1 once a block has been explained, so its serial settings can be applied.
        int ModbusType = 0;
        bool output_relay_function_rate = false;
        #endregion

        #region Serial
        // Index = device baud code and frame code (parity * 2 + stop bits).
        int[] baudrates = { 9600, 19200, 38400, 57600, 115200 };
        string[] dataTypes = { "None-8Bit-1Stop", "None-8Bit-2Stop", "Even-8Bit-1Stop", "Even-8Bit-2Stop", "Odd-8Bit-1Stop", "Odd-8Bit-2Stop" };
        #endregion

        #region Output Ranges
        /// <summary>
        /// Analog output ranges in device-code order, limits in tenths (after the block
        /// codes: voltage 0 = 0-10 V, 1 = 0-5 V; current 0 = 0-20 mA, 1 = 4-20 mA).
        /// </summary>
        string[] voltage_ranges = { "0-10 V", "0-5 V" };
        ushort[] voltage_ranges_min = { 0, 0 };
        ushort[] voltage_ranges_max = { 100, 50 };
        string[] current_ranges = { "0-20 mA", "4-20 mA" };
        ushort[] current_ranges_min = { 0, 40 };
        ushort[] current_ranges_max = { 200, 200 };
        #endregion

        #region Pipe, Interpolation, Factory DAC
        // Words at 0x0534: shape, width, height, diameter (0.1 mm), area float low and high word.
        UInt16[] pipe_parameters = new UInt16[6];
        // Inner diameters in 0.1 mm, one per DN item; the nominal size is taken as the bore.
        UInt16[] menu_range_diameter = { 150, 200, 250, 320, 400, 500, 650, 800, 1000, 1250, 1500, 2000, 2500, 3000 };
        // NaN marks an empty point.
        float[] InterPointsInput = Enumerable.Repeat(float.NaN, InterpolPointMax).ToArray();
        float[] InterPointsOutput = Enumerable.Repeat(float.NaN, InterpolPointMax).ToArray();
        // 100 is the start marker of each calibration index.
        int[] ChOutputPointIdx = { 100, 100, 100, 100 };
        int ChOutputChannelMax = 2;
        // Calibration index 0 OUT1 V, 1 OUT1 mA, 2 OUT2 V, 3 OUT2 mA; type 0 = volt.
        int[] CalibIdx2Channel = { 0, 0, 1, 1 };
        int[] CalibIdx2Type = { 0, 1, 0, 1 };
        #endregion

        #region Info Logs, Workbook
        // [0-4] volt points x1000, [5-9] their DAC codes, [10-14] current points, [15-19] codes.
        ushort[] LogDAC = new ushort[20];
        ushort[] LogADC_Curr_Value = new ushort[2];
        ushort[] LogADC_Volt_Value = new ushort[6];
        // Not read from the device; only written to the workbook.
        ushort[] LogADC_Ohm_Value = new ushort[18];
        int[] LogADC_Curr_ADC2 = new int[2];
        int[] LogADC_Volt_ADC2 = new int[6];
        int[] LogADC_Ohm_ADC2 = new int[18];
        ushort[] LogADC_Vref_Value = new ushort[2];
        ushort[] LogADC_Rref_Value = new ushort[2];
        ushort[] LogADC_Vref_ADC = new ushort[2];
        ushort[] LogADC_Rref_ADC = new ushort[2];
        ushort[] LogTM = new ushort[2];
        // Sign of value n: bit n % 16 of word n / 16.
        ushort[] LogADC_SignBitArray = new ushort[2];

        /// <summary>
        /// Workbook columns in the order buttonInfo_Write_Click fills data[].
        /// </summary>
        string[] DataType = info_workbook_columns();
        string ExcelFilePath = "";
        const string ExcelName = "Information.xls";
        string SheetName = "Sheet1";

        private static string[] info_workbook_columns()
        {
            List<string> names = new List<string> { "Serial No", "Model Name", "FW Version", "FW Checksum", "Reserved 1", "AO", "AI", "Calibration Date" };
            foreach (string dac in new[] { "DAC V", "DAC mA", "DAC V Code", "DAC mA Code" })
                for (int i = 1; i <= 5; i++)
                    names.Add(dac + " " + i);
            names.AddRange(new[] { "Reserved 2", "TM", "ADC mA 1", "ADC mA 2", "ADC mA Sample 1", "ADC mA Sample 2" });
            foreach (string adc in new[] { "ADC mV", "MOD 0R", "MOD Full", "MOD 350R" })
                for (int i = 1; i <= 6; i += 2)
                    names.AddRange(new[] { adc + " " + i, adc + " " + (i + 1), adc + " Sample " + i, adc + " Sample " + (i + 1) });
            names.AddRange(new[] { "Vref 1", "Vref 2", "Vref Sample 1", "Vref Sample 2", "Rref 1", "Rref 2", "Rref Sample 1", "Rref Sample 2" });
            return names.Select(n => "[" + n + "] VarChar").ToArray();
        }
        #endregion

        #region Totalizer, Misc
        // Total units of the unit combos, index 0-7; index 8 is the user unit.
        string[] TotalizerUnitLabel = { "m³", "L", "ft³", "gal", "Nm³", "NL", "SCF", "kL" };
        string[] TotalizerUnitUser = { "User 1", "User 2" };
        /// <summary>
        /// Units the volume rate (read in m³/h) is shown in, cycled by a double-click.
        /// </summary>
        string[] totalizer_instant_unit_labels = { "m³/h", "m³/min", "L/min", "ft³/min" };
        string[] totalizer_instant_unit_items = { "Volume Flow", "Volume Flow", "Volume Flow", "Volume Flow" };
        float[] totalizer_instant_unit_factors = { 1.0f, 1.0f / 60.0f, 1000.0f / 60.0f, 35.3147f / 60.0f };
        float totalizer_instant_unit_factor = 1.0f;
        // Window title.
        const string ModelCode = TitlePrefix + "SELDALIX " + VersionCode + TitlePostfix;
        string OriginalDataLabel_Y = "Flow [m/s]";
        #endregion

        public FormMain()
        {
            // FormInterface and Scan reach this form through the profile.
            ctrl.objectFormMain = this;

            // The culture must be set before InitializeComponent reads the resources.
            _Lang = ini_read_lang();
            if (_Lang == "zh-TW" || _Lang == "zh-CN")
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(_Lang);
            _LangRm = new ResourceManager(typeof(FormMain));

            InitializeComponent();

            // The interpolation chart keeps its offsets to the tab control when the form resizes.
            _interpol_size_delta_w = chartInter.Width - tabControlMain.Width;
            _interpol_size_delta_h = chartInter.Height - tabControlMain.Height;

            englishToolStripMenuItem.Checked = (_Lang == "en");
            chineseToolStripMenuItem.Checked = (_Lang == "zh-TW");
            simplifiedChineseToolStripMenuItem.Checked = (_Lang == "zh-CN");

            // Saved settings; a missing key keeps the profile's default.
            ini_read_modbus("portName", ref ctrl.portName);
            ini_read_modbus("portRate", ref ctrl.portRate);
            ini_read_modbus("portDataType", ref ctrl.portDataType);
            ini_read_modbus("portReadTimeout", ref ctrl.portReadTimeout);
            ini_read_modbus("portMaxTrial", ref ctrl.portMaxTrial);
            ini_read_modbus("port485", ref ctrl.port485);
            ini_read_modbus("unitTargetStationID", ref ctrl.unitTargetStationID);
            ini_read_modbus("unitConnect", ref ctrl.unitConnect);
            ini_read_modbus("plotStart", ref plot_start);
            // The unsaved port settings follow from the saved ones.
            ctrl.frameTypeIndex = Math.Max(0, Array.IndexOf(dataTypes, ctrl.portDataType));
            ctrl.portParity = new Parity[] { Parity.None, Parity.Even, Parity.Odd }[ctrl.frameTypeIndex / 2];
            ctrl.portStopBits = (ctrl.frameTypeIndex % 2 == 0) ? StopBits.One : StopBits.Two;
            ctrl.portRateIndex = Math.Max(0, Array.IndexOf(baudrates, ctrl.portRate));
            ctrl.portWriteTimeout = ctrl.portReadTimeout;
            ini_update_excel_filename();
            ini_read_AutoTest_ErrTable_all();

            InitSettingOption();
            InitOutputOption();
            InitInformationTable();

            // Interpolation table: input and output columns, one row per point.
            dataGridViewInter.ColumnCount = 2;
            dataGridViewInter.Columns[0].Name = get_local_string("Int_Input");
            dataGridViewInter.Columns[1].Name = get_local_string("Int_Output");
            dataGridViewInter.RowCount = InterpolPointMax;
            FitClientSize(dataGridViewInter);

            // Combos that no handler fills.
            foreach (UInt16 diameter in menu_range_diameter)
                comboBox_Diameter_Width.Items.Add("DN" + (diameter / 10).ToString());
            comboBox_totalizer_factor1.Items.AddRange(TotalizerUnitLabel);
            comboBox_totalizer_factor1.Items.Add(TotalizerUnitUser[0]);
            comboBox_totalizer_factor2.Items.AddRange(TotalizerUnitLabel);
            comboBox_totalizer_factor2.Items.Add(TotalizerUnitUser[1]);

            // Long-press states; state 0 keeps the caption from the resources.
            void states(PressButtonEx button, params string[] labels) =>
                button.SetStates(labels.Length + 1, new[] { button.Text }.Concat(labels).ToArray());
            states(buttonOffsetApply, "Auto Zero");
            states(button_total1_reset, "Reset");
            states(button_total2_reset, "Reset");
            states(button_Ts1_Upper, "TS1", "TS2");
            states(button_Ts1_Lower, "TS1", "TS2");
            states(button_Ts1_Refer, "TS1", "TS2", "Reset", "Read Zero");
            states(button_cta_write, "Clear");
            states(button_cta_init, "Reset Max", "Set Max");
            states(buttonFat_Calib_Backup_Ex);
            states(buttonFat_Calib_Recall_Ex);

            // The totalizer and factory pages are added when needed; their indexes read 100
            // (absent) from the start.
            _delay_init = true;
            tabControlMain.Controls.Remove(tabPageTotalizer);
            tabControlMain.Controls.Remove(tabPageFactory);
            _delay_init = false;

            // Check the item of the default interval.
            LogIntervalToolStripMenuItem_10_Click(null, null);

            textBox_total1_volume_unit_init(ctrl.totalizerCurrentRateIndex);
            openToolStripMenuItem.Text = get_local_string("MB_Open");
            InitFormTitle();
            updateStatusLabel();

            // Reconnect when the port was open at exit, as Interface > Open does.
            if (ctrl.unitConnect)
                openToolStripMenuItem_Click(this, EventArgs.Empty);

            // The tab that was open at exit ([MB] tabPageIndex, saved on each selection). Without
            // a window the Selected event does not run, so the page is built and read here.
            int tabPageIndex = 0;
            ini_read_modbus("tabPageIndex", ref tabPageIndex);
            if (tabPageIndex < tabControlMain.TabCount && tabPageIndex != tabControlMain.SelectedIndex)
            {
                tabControlMain.SelectedIndex = tabPageIndex;
                InitSelectedTab(tabPageIndex);
            }
        }
    }
}
