/*
 * Holds the main form's instance state: bit-mask constants for two tool registers and for the
 * autotest function word, tab positions, Modbus link settings, language selection, plot and logger
 * limits and counters, configuration-menu controls, quantity and display index tables, and the
 * form's controls. The fields are private to FormMain except VersionCode, which is internal, and
 * the AUTOTEST_FUNC flags, which are public. Within each mask group every constant uses its own
 * bit, so masks can be combined with | and tested with &, except for the J51 pair noted below.
 * Many reference fields start null and the counters start at zero, so they must be assigned before
 * use.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Media;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace SELDALIX
{
    public partial class FormMain : Form
    {
        const string TitlePrefix = "";
        /// <summary>
        /// Internal, unlike the neighbouring title constants, so other classes in this assembly can
        /// read the version; as a const, its value is fixed at compile time.
        /// </summary>
        internal const string VersionCode = "1.0.1";
        const string TitlePostfix = "";

        // factory mode
        bool bFactoryMode = false;

        /// <summary>
        /// Tab positions as consecutive zero-based indices 0 to 4, one per main tab; as constants
        /// they do not follow any reordering of pages at run time.
        /// </summary>
        const int mainTabControl_index_Display = 0;
        const int mainTabControl_index_Output = 1;
        const int mainTabControl_index_Setting = 2;
        const int mainTabControl_index_Calib = 3;
        const int mainTabControl_index_Info = 4;
        bool mainTabControl_busy_flag = false;
        /// <summary>
        /// Boolean is the same type as bool, so these two flags behave exactly like
        /// mainTabControl_busy_flag; all three start false.
        /// </summary>
        Boolean mainTabControl_unit1_flag = false;
        Boolean mainTabControl_unit2_flag = false;

        const int AutoTest_Error_NoUsed = 9999;
        /// <summary>
        /// Modbus link settings are plain ints with no initializer, so they read 0 until assigned;
        /// no range is enforced here.
        /// </summary>
        int ModbusID;
        int ModbusBaud;
        int ModbusParity;
        int ModbusStopBit;

        /***************************************************/
        /* MODBUS NONVOLATILE REGISTER - MB server
        /***************************************************/
        #region Modbus_Nonvolatile_Register
        const ushort TOOL03_CONNECT_AO_VOLT = (ushort)(1 << 10);
        /// <summary>
        /// TOOL03 masks each select one bit of a 16-bit word: AO_VOLT is 1&lt;&lt;10 = 1024 and
        /// AO_CURR is 1&lt;&lt;9 = 512, so both together give 1536 and each is tested separately
        /// with &amp;.
        /// </summary>
        const ushort TOOL03_CONNECT_AO_CURR = (ushort)(1 << 9);

        /// <summary>
        /// Analog-input bits sit on the even positions 0, 2, 4 and 6, with AI_6 split across two
        /// bits, H at bit 7 (128) and L at bit 8 (256), so the two halves can be set independently.
        /// </summary>
        const ushort TOOL03_CONNECT_AI_2 = (ushort)(1 << 0);
        const ushort TOOL03_CONNECT_AI_3 = (ushort)(1 << 2);
        const ushort TOOL03_CONNECT_AI_4 = (ushort)(1 << 4);
        const ushort TOOL03_CONNECT_AI_5 = (ushort)(1 << 6);
        const ushort TOOL03_CONNECT_AI_6_L = (ushort)(1 << 8);
        const ushort TOOL03_CONNECT_AI_6_H = (ushort)(1 << 7);

        /// <summary>
        /// COM bits fill the odd positions 1, 3 and 5 between the AI bits, so AI_2 | COM_2 is 1 | 2
        /// = 3.
        /// </summary>
        const ushort TOOL03_CONNECT_COM_2 = (ushort)(1 << 1);
        const ushort TOOL03_CONNECT_COM_3 = (ushort)(1 << 3);
        const ushort TOOL03_CONNECT_COM_4 = (ushort)(1 << 5);

        /// <summary>
        /// PWR takes bit 11 (2048); the twelve TOOL03 masks cover bits 0 to 11 once each, so OR-ing
        /// all of them gives 0x0FFF = 4095 with no overlap.
        /// </summary>
        const ushort TOOL03_CONNECT_PWR = (ushort)(1 << 11);

        /// <summary>
        /// TOOL04 relay masks: PWR is bit 13 (8192) and relays 1 to 6 take bits 0 to 5 in order.
        /// </summary>
        const ushort TOOL04_RELAY_PWR = (ushort)(1 << 13);
        const ushort TOOL04_RELAY_1 = (ushort)(1 << 0);
        const ushort TOOL04_RELAY_2 = (ushort)(1 << 1);
        const ushort TOOL04_RELAY_3 = (ushort)(1 << 2);
        const ushort TOOL04_RELAY_4 = (ushort)(1 << 3);
        const ushort TOOL04_RELAY_5 = (ushort)(1 << 4);
        const ushort TOOL04_RELAY_6 = (ushort)(1 << 5);
        const ushort TOOL04_RELAY_7 = (ushort)(1 << 7); // 128"=(1<<7) KEEP 64"=(1<<6)
        /// <summary>
        /// Relays 8 to 12 use the bit equal to their number (RELAY_8 = 256); with relays 7 and 13
        /// on bits 7 and 6, the fourteen relay masks cover bits 0 to 13 once each, OR = 0x3FFF =
        /// 16383.
        /// </summary>
        const ushort TOOL04_RELAY_8 = (ushort)(1 << 8);
        const ushort TOOL04_RELAY_9 = (ushort)(1 << 9);
        const ushort TOOL04_RELAY_10 = (ushort)(1 << 10);
        const ushort TOOL04_RELAY_11 = (ushort)(1 << 11);
        const ushort TOOL04_RELAY_12 = (ushort)(1 << 12);
        const ushort TOOL04_RELAY_13 = (ushort)(1 << 6); // KEEP 128"=(1<<7) 64"=(1<<6)

        /// <summary>
        /// J51 masks reuse bits 0 and 1, the same values as TOOL04_RELAY_1 and TOOL04_RELAY_2 (1
        /// and 2), so they stay distinguishable from those relays only when held in a different
        /// word.
        /// </summary>
        const ushort TOOL04_J51_1 = (ushort)(1 << 0);
        const ushort TOOL04_J51_2_RL14 = (ushort)(1 << 1);
        #endregion Modbus_Nonvolatile_Register

        /*******************************************************
         *  MODBUS HOLDING REGISTER (VALUES) - MB client       *
         *******************************************************/
        #region Modbus_Holding_Register_USE

        public const uint AUTOTEST_FUNC_AO_VOLT = (1 << 0);
        /// <summary>
        /// AUTOTEST_FUNC flags are bits of one 32-bit uint word: the analog-output group uses bits
        /// 0 to 5 (all six together = 0x3F = 63), and bits 6 to 9 carry no flag.
        /// </summary>
        public const uint AUTOTEST_FUNC_AO_CURR = (1 << 1);
        public const uint AUTOTEST_FUNC_AO_VOLT_2 = (1 << 2);
        public const uint AUTOTEST_FUNC_AO_CURR_2 = (1 << 3);
        public const uint AUTOTEST_FUNC_AO_FREQ = (1 << 4);
        public const uint AUTOTEST_FUNC_AO_RELAY = (1 << 5);

        /// <summary>
        /// Analog-input flags run from bit 10 (AI_VOLT10V = 1024) to bit 25 (AI_VOLT_COM =
        /// 33554432), sixteen contiguous bits whose union is 0x03FFFC00, so AI flags and AO flags
        /// never share a bit.
        /// </summary>
        public const uint AUTOTEST_FUNC_AI_VOLT10V = (1 << 10);
        public const uint AUTOTEST_FUNC_AI_VOLT1V = (1 << 11);
        public const uint AUTOTEST_FUNC_AI_VOLT100mV = (1 << 12);
        public const uint AUTOTEST_FUNC_AI_CURR = (1 << 13);
        /// <summary>
        /// The R2W, R3W and R4W groups each take three consecutive bits in 15K, 7K5, 350R order, so
        /// the bit is 14 + 3 × group + range; for example R3W_7K5 is 14 + 3 + 1 = 18, value 262144.
        /// </summary>
        public const uint AUTOTEST_FUNC_AI_R2W_15K = (1 << 14);
        public const uint AUTOTEST_FUNC_AI_R2W_7K5 = (1 << 15);
        public const uint AUTOTEST_FUNC_AI_R2W_350R = (1 << 16);
        public const uint AUTOTEST_FUNC_AI_R3W_15K = (1 << 17);
        public const uint AUTOTEST_FUNC_AI_R3W_7K5 = (1 << 18);
        public const uint AUTOTEST_FUNC_AI_R3W_350R = (1 << 19);
        public const uint AUTOTEST_FUNC_AI_R4W_15K = (1 << 20);
        public const uint AUTOTEST_FUNC_AI_R4W_7K5 = (1 << 21);
        public const uint AUTOTEST_FUNC_AI_R4W_350R = (1 << 22);
        /// <summary>
        /// The two CJC flags and VOLT_COM follow the resistance groups at bits 23, 24 and 25; the
        /// highest, 1&lt;&lt;25, stays well inside the uint range.
        /// </summary>
        public const uint AUTOTEST_FUNC_AI_R2W_CJC = (1 << 23);
        public const uint AUTOTEST_FUNC_AI_VOLT_CJC = (1 << 24);
        public const uint AUTOTEST_FUNC_AI_VOLT_COM = (1 << 25);

        #region For App_Plot_Logger
        /// <summary>
        /// All four plot flags start false.
        /// </summary>
        private bool plot_start;
        private bool plot_lock_tab;
        private bool plot_lock_axis_x;
        private bool plot_lock_axis_x_mask;
        #endregion For App_Plot_Logger
        #endregion Modbus_Holding_Register_USE

        #region Language Selection
        /// <summary>
        /// The two language flags are distinct bits (1 and 2), so _LangEnable can be tested per
        /// flag with &amp;; its starting value 0 has neither bit set.
        /// </summary>
        private const UInt32 _LangHanT = 0x0001;
	    private const UInt32 _LangHanS = 0x0002;
	    private UInt32 _LangEnable = 0;
        /// <summary>
        /// _LangRm stays null until a ResourceManager is assigned, so a lookup through it before
        /// then throws NullReferenceException.
        /// </summary>
        private ResourceManager _LangRm = null;
        #endregion

        float pipe_area = 0.0f;
        /// <summary>
        /// InterpolPointMax caps the interpolation points at 10, and InterPointsCount starts at 2,
        /// inside that cap.
        /// </summary>
        const int InterpolPointMax = 10;
        int InterPointsCount = 2;

        // auto-resizing
        int _interpol_panel_w = 0;
        int _interpol_panel_h = 0;
        int _interpol_size_delta_w = 0;
        int _interpol_size_delta_h = 0;

        Ctrl_Profile.output OutputCfg1;
        Ctrl_Profile.output OutputCfg2;
        ushort OutputCfg1_phyQuantity;
        /// <summary>
        /// The OUTPUT_QUANTITY constants run 0 to 7 with 5 marked RESERVED, one value per entry of
        /// the two quantity index tables further down.
        /// </summary>
        const int OUTPUT_QUANTITY_FLOW1_MS = 0;
        const int OUTPUT_QUANTITY_FLOW2_FTS = 1;
        const int OUTPUT_QUANTITY_FLOW3_LPM = 2;
        const int OUTPUT_QUANTITY_FLOW4_CMH = 3;
        const int OUTPUT_QUANTITY_FLOW5_CMM = 4;
        const int OUTPUT_QUANTITY_RESERVED = 5;
        const int OUTPUT_QUANTITY_CELSIUS = 6;
        const int OUTPUT_QUANTITY_FAHRENHEIT = 7;

        /*******************************************************
         * 06A/D Output Configuration
         *******************************************************/
        ExComboBox cfgIN = null;
        /// <summary>
        /// Configuration-menu controls are declared null; reading a member through one before it is
        /// created throws NullReferenceException.
        /// </summary>
        ExComboBox cfgRANG_IA = null;
        ExComboBox cfgRANG_IV = null;
        ExComboBox cfgDECP_R = null;
        ExComboBox cfgUNIT_R = null;
        ExComboBox cfgTIME_R = null;
        ExComboBox cfgDECP_T = null;
        ExComboBox cfgUNIT_T = null;
        ExComboBox cfgPVAL = null;
        ExComboBox cfgUNIT_P = null;
        ExComboBox cfgMODE = null;
        ExComboBox cfgBAUD_MA = null;
        ExComboBox cfgPCHK_MA = null;
        ExComboBox cfgSTOP_MA = null;
        ExComboBox cfgBAUD = null;
        ExComboBox cfgPCHK = null;
        ExComboBox cfgSTOP = null;
        ExComboBox cfgRTYP = null;
        ExComboBox cfgSWAP = null;
        ExComboBox cfgFACT = null;
        ExComboBox cfgFUN_R1 = null;
        ExComboBox cfgALM_R1 = null;
        ExComboBox cfgERR_R1 = null;
        ExComboBox cfgTYPE_AO = null;
        ExComboBox cfgRANG_OA = null;
        ExComboBox cfgRANG_OV = null;
        ExComboBox cfgERR_AO = null;

        ExComboBox cfgLINE = null;
        ExComboBox cfgPASS_EN = null;
        ExComboBox cfgPAUSE = null;

        ExTextBox cfgFRLO = null;
        ExTextBox cfgFRHI = null;
        ExTextBox cfgDILO = null;
        ExTextBox cfgDIHI = null;
        ExTextBox cfgPF = null;
        ExTextBox cfgID_MA = null;
        ExTextBox cfgADDR_MA = null;
        ExTextBox cfgID = null;
        ExTextBox cfgSP_R1 = null;
        ExTextBox cfgSP_T1 = null;
        ExTextBox cfgHYS_R1 = null;
        ExTextBox cfgHYS_T1 = null;
        ExTextBox cfgON_R1 = null;
        ExTextBox cfgOFF_R1 = null;
        ExTextBox cfgAOLO = null;
        ExTextBox cfgAOHI = null;
        ExTextBox cfgLOWC = null;
        ExTextBox cfgRESP = null;
        ExTextBox cfgPASS = null;
        ExTextBox cfgLIGHT = null;
        /// <summary>
        /// cfgAREA is the only ExTextBoxFloat among these fields; the other text inputs are
        /// ExTextBox.
        /// </summary>
        ExTextBoxFloat cfgAREA = null;
        
        /// <summary>
        /// cfgRESET_T and cfgRESET are plain Buttons and, like the other cfg fields, start null.
        /// </summary>
        Button cfgRESET_T = null;
        Button cfgRESET = null;

        bool _delay_init = false;

        /// <summary>
        /// __string_counter starts at 0 and __string_buffer is null with no length fixed here, so
        /// the array has to be allocated before any element is written.
        /// </summary>
        int __string_counter;
        string [] __string_buffer;

        #region Display and Sample Data Viewer
        /// <summary>
        /// Unit enable flags are one bit each (1, 2, 4, 8), so all four together are 0x000F = 15.
        /// </summary>
        private const ushort FDM06_UNIT_ENABLE_VELOCITY = (ushort)0x0001;    // 1
        private const ushort FDM06_UNIT_ENABLE_RATE = (ushort)0x0002;        // 2
        private const ushort FDM06_UNIT_ENABLE_TEMPERATURE = (ushort)0x0004; // 4
        private const ushort FDM06_UNIT_ENABLE_TOTAL = (ushort)0x0008;       // 8

        // get from ui combo-box selection to firmware
        private const ushort FDM06_UNIT_MASK_VELOCITY = (ushort)0x0003;      // 5S,5F,5M
        /// <summary>
        /// The MASK constants split the low 15 bits into non-overlapping fields: velocity bits 0–1,
        /// rate bits 2–5, temperature bits 6–7, total bits 8–14; their union is 0x7FFF and bit 15
        /// belongs to none. For example, 0x0084 &amp; RATE gives 0x0004 and 0x0084 &amp;
        /// TEMPERATURE gives 0x0080.
        /// </summary>
        private const ushort FDM06_UNIT_MASK_RATE = (ushort)0x003C;
        private const ushort FDM06_UNIT_MASK_TEMPERATURE = (ushort)0x00C0;
        private const ushort FDM06_UNIT_MASK_TOTAL = (ushort)0x7F00;

        private short output_cfg_display_line_number = 0;
        private ushort menu_disp_unit_mask_line1 = 0;
        private ushort menu_disp_unit_mask_line2 = FDM06_UNIT_MASK_TEMPERATURE;
        private ushort menu_disp_unit_mask_line3 = 0;

        /// <summary>
        /// The display thread reference starts null and its enable flag false.
        /// </summary>
        private System.Threading.Thread display_timer_thread = null;
        private Boolean display_timer_enable = false;

        /// <summary>
        /// The output channel starts at index 1, with its DAC address taken from
        /// Ctrl_Profile.OutputChannelHighAddress when the form is constructed.
        /// </summary>
        private int ChOutputChannelIdx = 1;
        private UInt16 ChOutputChannelDAC = Ctrl_Profile.OutputChannelHighAddress;
        #endregion Display and Sample Data Viewer

        #region Totalizer
        private bool _dgv_sorting = false;
        #endregion

        #region Device Configuration
        /// <summary>
        /// The configuration block is 45 words, and the byte size is derived as 45 &lt;&lt; 1 = 90
        /// because each word is two bytes, so changing the word count updates the byte count too;
        /// the buffer stays null until allocated.
        /// </summary>
        private const int menu_config_block_word_size = 45;
        private const int menu_config_block_byte_size = (menu_config_block_word_size << 1);
        private BufferBlock menu_config_block_buffer = null;
        #endregion

        #region Excel Format
        private Boolean excel_create_new = true;
        #endregion

        #region TextBox
        private Boolean validation_textbox_NonNumberEntered = false;
        #endregion

        #region Application - Plot & Logger
        private int plot_app_ch_name_idx = 0;
        private Boolean plot_app_log = false;
        /// <summary>
        /// plot_logger_lock_tab_state starts Unchecked; as a CheckState it can also hold Checked or
        /// Indeterminate.
        /// </summary>
        private CheckState plot_logger_lock_tab_state = CheckState.Unchecked;

        private const int PLOT_DIM_LEGEND_HEIGHT = 5;
        private const int PLOT_DIM_CHART_MARGIN_UPPER = 5;
        private const int PLOT_DIM_CHART_MARGIN_LOWER = 10;
        private const int PLOT_DIM_CHART_MARGIN_LOWER_LABEL = 5;
        private const int PLOT_DIM_CHART_MARGIN_LEFT = 8;
        private const int PLOT_DIM_CHART_MARGIN_LEFT_LABEL = 8;
        private const int PLOT_DIM_CHART_MARGIN_RIGHT = 4;
        private const int PLOT_DIM_CHART_MARGIN_RIGHT_AXIS = 4;
        private const int PLOT_DIM_CHART_MARGIN_RIGHT_LABEL = 8;

        /// <summary>
        /// Up to 10 plot channels, with _plot_channel_num starting at 2.
        /// </summary>
        private const int PLOT_DATA_CHANNELS_MAXIMUM = 10;
        private const int PLOT_DATA_POINTS_MAXIMUM = 24 * 60 * 60; // one day only, 24 (hour) x 60 (minute) x 60 (second)
        private const int PLOT_LOG_POINTS_INTERVAL = 10;    // 10 seconds

        /// <summary>
        /// Y-axis zoom modes 0, 1 and 2; _plot_scale_view_y_type starts at AUTO_ZOOM (0).
        /// </summary>
        private const int PLOT_ZOOM_AXISY_AUTO_ZOOM = 0;
        private const int PLOT_ZOOM_AXISY_AUTO_SCALE = 1;
        private const int PLOT_ZOOM_AXISY_MANUAL = 2;

        private int _plot_chart_type_id = 0;
        private bool _plot_init = false;
        private bool _plot_direct_set_text = false;
        private bool _plot_scale_view_y_range_error = false;
        private bool _plot_axis_y2 = false;
        private int _plot_channel_num = 2;
        /// <summary>
        /// The default X view of 900 points is 1/96 of PLOT_DATA_POINTS_MAXIMUM (86400 / 900 = 96).
        /// </summary>
        private int _plot_scale_view_x_count = 15 * 60; // default: 15 mins (15 x 60 seconds)
        private int _plot_scale_view_y_type = PLOT_ZOOM_AXISY_AUTO_ZOOM;
        /// <summary>
        /// The Y defaults span 0 to 100, but the current and last ranges start at 0 to 10, so at
        /// start the current range does not equal the defaults.
        /// </summary>
        private double _plot_scale_view_y_min_default = 0.0;
        private double _plot_scale_view_y_max_default = 100.0;
        private double _plot_scale_view_y_min = 0.0;
        private double _plot_scale_view_y_max = 10.0;
        private double _plot_scale_view_y_min_last = 0.0;
        private double _plot_scale_view_y_max_last = 10.0;
        private int _plot_data_counter = 0;
        private int _plot_data_view_counter = 0;

        /// <summary>
        /// The logger StreamWriter, file name and extension start null; the file, data and buffer
        /// counters start at 0, and logging starts disabled.
        /// </summary>
        private StreamWriter _plot_logger_sw = null;
        private String _plot_logger_file_name;
        private String _plot_logger_file_extname;
        private int _plot_logger_file_counter = 0;
        private Boolean _plot_logger_enable = false;
        private int _plot_logger_data_counter = 0;
        private int _plot_logger_buffer_index = 0;

        private int _plot_scale_grid_idx = 0;

        /// <summary>
        /// 65536 = 2^16 logger entries; the comma separator produces comma-separated lines.
        /// </summary>
        private const int PLOT_LOGGER_DATA_MAXIMUM = 65536;
        private const char PLOT_LOG_FILE_SEPARATE = (',');

        private const int PLOT_RESIZE_FORM_WIDTH_MIN = 700;
        /// <summary>
        /// The minimum form height resolves to 375 + (196 + 35) = 606; C# constants may refer to
        /// constants declared later in the class, so the order of these two lines does not matter.
        /// </summary>
        private const int PLOT_RESIZE_FORM_HEIGHT_MIN = 375 + PLOT_RESIZE_FORM_HEIGHT_MARGIN;
        private const int PLOT_RESIZE_FORM_HEIGHT_MARGIN = 196 + 35;
        private const int PLOT_RESIZE_TAB_WIDTH_MARGIN = 10;
        private const int PLOT_RESIZE_TAB_HEIGHT_MARGIN = 85;
        private const int PLOT_RESIZE_TAB_CLIENT_WIDTH_MARGIN = 20;
        private const int PLOT_RESIZE_TAB_CLIENT_HEIGHT_MARGIN = 110;
        #endregion

        #region Display and Sample Data Viewer
        /// <summary>
        /// The instant volume rate starts at 0.0f and raw ADC display starts off;
        /// OriginalDataLabel_X is fixed caption text for the x axis.
        /// </summary>
        private float totalizer_instant_volume_rate = 0.0f;
        private Boolean _DisplayRawADC_Enable = false;
        private const int OriginalDataGroup = 11;
        private const int OriginalDataGroup2 = 21;
        private const string OriginalDataLabel_X = "Voltage [V]";
        #endregion Display and Sample Data Viewer

        #region Config Output and Display Unit
        /// <summary>
        /// Both quantity tables are identity maps over 0..7, so converting a firmware index to a UI
        /// index and back returns the same value, e.g. fw_to_ui[6] = 6 = OUTPUT_QUANTITY_CELSIUS;
        /// an index outside 0..7 throws IndexOutOfRangeException. The arrays are ordinary mutable
        /// fields, not readonly.
        /// </summary>
        int[] output_quantity_index_fw_to_ui = {
                0, // table_quantity_flow_rate = 0 // Velocity #1
                1, // table_quantity_volume_flow_rate_standard = 1 // (sft/s)
                2, // table_quantity_volume_flow_rate_actual = 2   // (lpm)
                3, // table_quantity_mass_flow_rate_actual = 3     // (cmh, normal condition)
                4, // table_quantity_mass_flow_rate = 4            // (cmm, normal condition)
                5, // table_quantity_mass_flow = 5                 // reserved
                6, // table_quantity_temperature_1 = 6
                7, // table_quantity_temperature_2 = 7
            };

        int[] output_quantity_index_ui_to_fw = {
                0, // zero_table_quantity_flow_rate = 0               // Velocity #1
                1, // one_table_quantity_volume_flow_rate_standard = 1 // (sft/s)
                2, // two_table_quantity_volume_flow_rate_actual = 2    // (lpm)
                3, // three_table_quantity_mass_flow_rate_actual = 3   // (cmh, normal condition)
                4, // four_table_quantity_mass_flow_rate = 4          // (cmm, normal condition)
                5, // five_table_quantity_mass_flow = 5               // reserved
                6, // six_table_quantity_temperature_1 = 6
                7, // seven_table_quantity_temperature_2 = 7
            };

        /// <summary>
        /// The quantity mask and the relay-range and offset settings have no initializer, so they
        /// read 0 until assigned.
        /// </summary>
        ushort output_quantity_mask;
        int output_relay_range_min;      // e.g. 0 in 0 ~ 200
        int output_relay_range_decimal;  // e.g. 2 in 0 ~ 200.00
        int output_cfg_offset_rate_index;   // for offset correction, 06C offset0
        int output_cfg_offset_rate_decimal; // for offset correction, 06C offset0
        int output_cfg_offset_temperature_index;   // for offset correction, 06C offset1
        int output_cfg_offset_temperature_decimal; // for offset correction, 06C offset1

        /// <summary>
        /// The display index tables have no initializer and stay null until assigned, so indexing
        /// them before then throws NullReferenceException; the three display masks start at 0.
        /// </summary>
        int[] output_display_index_fw_to_ui1;
        int[] output_display_index_fw_to_ui2;
        int[] output_display_index_fw_to_ui3;
        int[] output_display_index_ui_to_fw1;
        int[] output_display_index_ui_to_fw2;
        int[] output_display_index_ui_to_fw3;
        ushort output_display_mask1;
        ushort output_display_mask2;
        ushort output_display_mask3;

        #endregion

        #region Form Controls
        /// <summary>
        /// components has no initializer and stays null until assigned.
        /// </summary>
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem interfaceToolStripMenuItem;
        private ToolStripMenuItem configToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem aaboutToolStripMenuItem;
        private TabControl tabControlMain;
        private TabPage tabPageFactory;
        private GroupBox groupBox1;
        private TextBox textBoxAnalogOutput;
        private Button buttonCh2Curr;
        private Button buttonCh2Volt;
        private Button buttonCh1Curr;
        private Button buttonCh1Volt;
        private Label labelAnalogOutput;
        private Button buttonAnalogOutputCalib;
        private TabPage tabPageOutput;
        private StatusStrip statusStrip1;
        private Label labelAnalogOutputUnit;
        private ToolStripStatusLabel toolStripStatusLabelCtrl;
        private ToolStripStatusLabel toolStripStatusLabelUnit;
        private ToolStripStatusLabel toolStripStatusLabelMb;
        private TabPage tabPageCalib;
        private TabPage tabPageSetting;
        private TabPage tabPageInfo;
        private Label label26;
        private Label labelInfo_RHCalDate;
        private Label label24;
        private Label labelInfo_SerialNo;
        private Label label22;
        private Label labelInfo_FwChkSum;
        private Label label21;
        private Label labelInfo_FwVer;
        private GroupBox groupBox10;
        private GroupBox groupBoxModbusProtocol;
        private ComboBox comboBoxDeviceFrameType;
        private ComboBox comboBoxDeviceBaudRate;
        private Label label27;
        private Label label25;
        private NumericUpDown numericUpDownDeviceID;
        private Label label23;
        private Button buttonSettingRead;
        private Button buttonSettingApply;
        /// <summary>
        /// Written as System.Windows.Forms.Timer because System.Threading, also imported, declares
        /// its own Timer, and the bare name would be ambiguous.
        /// </summary>
        private System.Windows.Forms.Timer timerDisplay;
        private Label labelInfo_AO;
        private Label label48;
        private Label labelInfo_ModelName;
        private Label labelInfo_DAC1_Curr;
        private Label label79;
        private Label labelInfo_DAC1_Volt;
        private Label label81;
        private Label label73;
        private Button buttonInfo_Write;
        private Button buttonInfo_Open;
        private Button buttonAnalogOutputCalibPoint;
        private TabPage tabPageDisplay;
        private NumericUpDown plot_numericUpDownYUpper;
        private NumericUpDown plot_numericUpDownYLower;
        private Label plot_labelYZoom;
        private Label plot_labelXZoom;
        private TrackBar plot_trackBarYZoom;
        private TrackBar plot_trackBarXZoom;
        private Button plot_buttonExport;
        private Button plot_buttonLog;
        private Button plot_buttonSnapshot;
        private Button plot_buttonLegend;
        private Button plot_buttonXTitle;
        private Button plot_buttonYTitle;
        private Button plot_buttonAxis2;
        private Button plot_buttonChColor;
        private Button plot_buttonChName;
        private Button plot_buttonLineType;
        private Button plot_buttonClear;
        private Label labelValue2;
        private Label labelQuantity2;
        private Label labelValue1;
        private Label labelQuantity1;
        private ColorDialog plot_colorDialogLine;
        private ToolStripMenuItem LockTabStripMenuItem;
        private ToolStripMenuItem logIntervalToolStripMenuItem;
        private ToolStripMenuItem LogIntervalToolStripMenuItem_1;
        private ToolStripMenuItem LogIntervalToolStripMenuItem_10;
        private ToolStripMenuItem LogIntervalToolStripMenuItem_30;
        private ToolStripMenuItem LogIntervalToolStripMenuItem_60;
        private ToolStripMenuItem LogIntervalToolStripMenuItem_600;
        private ToolStripMenuItem FreezePlotStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem englishToolStripMenuItem;
        private ToolStripMenuItem chineseToolStripMenuItem;
        private ToolStripMenuItem simplifiedChineseToolStripMenuItem;
        private Label label38;
        private Label labelInfo_Volt;
        private Label label36;
        private Label labelInfo_CalibCurr;
        private PressButtonEx buttonFat_Calib_Recall_Ex;
        private PressButtonEx buttonFat_Calib_Backup_Ex;
        private Label label54;
        private Label label55;
        private Label label47;
        private Label labelInfo_AI;
        private DataGridView dataGridViewInter;
        private Button buttonInterApply;
        private Button buttonInterRead;
        private Chart chartInter;
        private Button buttonInterResetChart;
        private Button buttonSetting_Menu_Save;
        private Button buttonSetting_Menu_Open;
        private Button buttonSetting_Menu_Write;
        private Button buttonSetting_Menu_Read;
        private Label label20;
        private TextBox textBoxMenu_Info;
        private Label labelInfo_FactoryMode;
        private Label label64;
        private SwitchButton buttonMNF_SW;
        private Label labelInfo_LogFileName;
        private ErrorProvider errorProvider1;
        private Label label3;
        private Label labelInfo_Total;
        private TabPage tabPageTotalizer;
        private GroupBox groupBoxTotaliser;
        private ComboBox comboBox_totalizer_factor2;
        private ComboBox comboBox_totalizer_factor1;
        private Button button_total1_scaling_factor2_set;
        private Button button_total1_scaling_factor1_set;
        private TextBox textBox_total1_scaling_factor2;
        private Label label1;
        private TextBox textBox_total1_scaling_factor1;
        private Label label2;
        private Label textBox_total1_accumulation_unit2;
        private TextBox textBox_total1_accumulation_flow2;
        private Label label62;
        private Label textBox_total1_accumulation_unit1;
        private TextBox textBox_total1_accumulation_flow1;
        private Label label35;
        private Label textBox_total1_volume_unit;
        private TextBox textBox_total1_volume_rate;
        private Label textBox_total1_volume_label;
        private Label textBox_total1_velocity_unit;
        private TextBox textBox_total1_velocity_rate;
        private Label label4;
        private SwitchButton button_totalizer_enable;
        private SwitchButton button_total1_enable;
        private SwitchButton button_total2_enable;
        private PressButtonEx button_total2_reset;
        private PressButtonEx button_total1_reset;
        private GroupBox groupBox3;
        private Label labelFat_CTA;
        private Label labelFat_Ts1;
        private PressButtonEx button_Ts1_Refer;
        private GroupBox groupBox4;
        private DataGridView OriginalDataGrid;
        private PressButtonEx button_cta_write;
        private SwitchButton button_cta_compensation;
        private Label label45;
        private Label label40;
        private TextBox textBox_Tcomp_C1;
        private TextBox textBox_Tcomp_C2;
        private Button button_Tcomp_K_read;
        private Button button_Tcomp_K_write;
        private PressButtonEx button_cta_init;
        private GroupBox groupBoxOut2;
        private Label labelLowerLevel2;
        private Label labelUpperLevel2;
        private Label labelAlarmLevel;
        private ComboBox comboBoxAlarmPolarity2;
        private ComboBox comboBoxOutGroup2;
        private NumericUpDown numericUpDownResponseRate2;
        private Button buttonOutputApply2;
        private NumericUpDown numericUpDownLevelUpper2;
        private NumericUpDown numericUpDownSwitchLower2;
        private NumericUpDown numericUpDownSwitchUpper2;
        private Label labelLowerPoint2;
        private Label labelUpperPoint2;
        private Label label31;
        private Label label33;
        private Label label34;
        private GroupBox groupBoxOut1;
        private ComboBox comboBoxOutGroup1;
        private NumericUpDown numericUpDownResponseRate1;
        private NumericUpDown numericUpDownLevelLower1;
        private NumericUpDown numericUpDownLevelUpper1;
        private NumericUpDown numericUpDownSwitchLower1;
        private NumericUpDown numericUpDownSwitchUpper1;
        private NumericUpDown numericUpDownAnalogLower1;
        private NumericUpDown numericUpDownAnalogUpper1;
        private Button buttonOutputApply1;
        private Label labelLowerLevel1;
        private Label labelUpperLevel1;
        private Label labelLowerPoint1;
        private Label labelUpperPoint1;
        private Label label14;
        private Label label15;
        private Label labelAnalogRange1;
        private CheckBox checkBoxAlarmEnable1;
        private ComboBox comboBoxAnalogRange1;
        private RadioButton radioButtonCurr1;
        private RadioButton radioButtonVolt1;
        private Label label18;
        private Label label19;
        private ComboBox comboBoxAnalogDecimal2;
        private Label label28;
        private ComboBox comboBoxAnalogDecimal1;
        private Label label17;
        private NumericUpDown numericUpDownLevelLower2;
        private SwitchButton buttonCh2Relay;
        private GroupBox groupBox5;
        private Label label13;
        private Label label12;
        private Label label11;
        private Label label_flow_unit;
        private TextBox textBox_lowcut;
        private TextBox textBox_temperature_offset;
        private TextBox textBox_flow_offset;
        private Label label_temperature_unit;
        private Label label_lowcut_unit;
        private Button buttonOffsetRead;
        private PressButtonEx buttonOffsetApply;
        private Chart plot_chart;
        private CheckBox checkBoxOut2_CTA;
        private CheckBox checkBoxOut1_CTA;
        private PressButtonEx button_Ts1_Upper;
        private PressButtonEx button_Ts1_Lower;
        private SwitchButton buttonInterEnable;
        private GroupBox groupBox_pipe;
        private Button buttonPipeApply;
        private Button buttonPipeRead;
        private TextBox textBox_pipe_pf;
        private Label label9;
        private Label labelPP_Height;
        private TextBox textBox_Height;
        private ComboBox comboBoxProcessPipeShape;
        private Label labelPP_PipeShape;
        private Label labelPP_Diameter_Width;
        private TextBox textBox_Diameter_Width;
        private Label labelInfo_CalUnit;
        private Label label5;
        private Button buttonFat_Calib_Tair;
        private Label label6;
        private TextBox textBox_Tcomp_cta_adj;
        private TextBox textBox_scalar;
        private Label label7;
        private NumericUpDown numericUpDown_warmup_time;
        private Label label8;
        private SwitchButton button_cta_autozero;
        private CheckBox checkBoxDirection1;
        private Label label32;
        private TextBox textBox_Back_Flow_Offset;
        private SwitchButton button_cta_back_correction;
        private ComboBox comboBoxBidirectional2;
        private Button buttonOutputApply06A;
        private ComboBox comboBox_Diameter_Width;
        private GroupBox groupBox2;
        private ComboBox comboBoxDecp1;
        private ComboBox comboBoxLine1;
        private Label label10;
        private Button buttonDispApply;
        private Button buttonDispRead;
        private ComboBox comboBoxDecp2;
        private ComboBox comboBoxLine2;
        private Label label_Setting_Line2;
        private NumericUpDown numericUpDownPassword;
        private Label label30;
        private ComboBox comboBoxBrightness;
        private Label label29;
        private ComboBox comboBoxError1;
        private Label label37;
        private Label labelInfo_Installation;
        private Label label41;
        private Label label_Setting_Line3;
        private ComboBox comboBoxDecp3;
        private ComboBox comboBoxLine3;
        #endregion
    }
}
