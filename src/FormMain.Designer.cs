using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace SELDALIX
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Designer layout: controls are suspended first and resumed last so layout runs once after
        /// all properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LockTabStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logIntervalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LogIntervalToolStripMenuItem_1 = new System.Windows.Forms.ToolStripMenuItem();
            this.LogIntervalToolStripMenuItem_10 = new System.Windows.Forms.ToolStripMenuItem();
            this.LogIntervalToolStripMenuItem_30 = new System.Windows.Forms.ToolStripMenuItem();
            this.LogIntervalToolStripMenuItem_60 = new System.Windows.Forms.ToolStripMenuItem();
            this.LogIntervalToolStripMenuItem_600 = new System.Windows.Forms.ToolStripMenuItem();
            this.FreezePlotStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simplifiedChineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interfaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aaboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageDisplay = new System.Windows.Forms.TabPage();
            this.checkBoxOut2_CTA = new System.Windows.Forms.CheckBox();
            this.checkBoxOut1_CTA = new System.Windows.Forms.CheckBox();
            this.plot_chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.plot_numericUpDownYUpper = new System.Windows.Forms.NumericUpDown();
            this.plot_numericUpDownYLower = new System.Windows.Forms.NumericUpDown();
            this.plot_labelYZoom = new System.Windows.Forms.Label();
            this.plot_labelXZoom = new System.Windows.Forms.Label();
            this.plot_trackBarYZoom = new System.Windows.Forms.TrackBar();
            this.plot_trackBarXZoom = new System.Windows.Forms.TrackBar();
            this.plot_buttonExport = new System.Windows.Forms.Button();
            this.plot_buttonLog = new System.Windows.Forms.Button();
            this.plot_buttonSnapshot = new System.Windows.Forms.Button();
            this.plot_buttonLegend = new System.Windows.Forms.Button();
            this.plot_buttonXTitle = new System.Windows.Forms.Button();
            this.plot_buttonYTitle = new System.Windows.Forms.Button();
            this.plot_buttonAxis2 = new System.Windows.Forms.Button();
            this.plot_buttonChColor = new System.Windows.Forms.Button();
            this.plot_buttonChName = new System.Windows.Forms.Button();
            this.plot_buttonLineType = new System.Windows.Forms.Button();
            this.plot_buttonClear = new System.Windows.Forms.Button();
            this.labelValue2 = new System.Windows.Forms.Label();
            this.labelQuantity2 = new System.Windows.Forms.Label();
            this.labelValue1 = new System.Windows.Forms.Label();
            this.labelQuantity1 = new System.Windows.Forms.Label();
            this.tabPageOutput = new System.Windows.Forms.TabPage();
            this.buttonOutputApply06A = new System.Windows.Forms.Button();
            this.groupBoxOut2 = new System.Windows.Forms.GroupBox();
            this.comboBoxError1 = new System.Windows.Forms.ComboBox();
            this.label37 = new System.Windows.Forms.Label();
            this.comboBoxBidirectional2 = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.comboBoxAnalogDecimal2 = new System.Windows.Forms.ComboBox();
            this.labelLowerLevel2 = new System.Windows.Forms.Label();
            this.numericUpDownSwitchLower2 = new System.Windows.Forms.NumericUpDown();
            this.labelUpperLevel2 = new System.Windows.Forms.Label();
            this.comboBoxAlarmPolarity2 = new System.Windows.Forms.ComboBox();
            this.labelAlarmLevel = new System.Windows.Forms.Label();
            this.comboBoxOutGroup2 = new System.Windows.Forms.ComboBox();
            this.numericUpDownResponseRate2 = new System.Windows.Forms.NumericUpDown();
            this.buttonOutputApply2 = new System.Windows.Forms.Button();
            this.numericUpDownLevelLower2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownLevelUpper2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownSwitchUpper2 = new System.Windows.Forms.NumericUpDown();
            this.labelLowerPoint2 = new System.Windows.Forms.Label();
            this.labelUpperPoint2 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.groupBoxOut1 = new System.Windows.Forms.GroupBox();
            this.checkBoxDirection1 = new System.Windows.Forms.CheckBox();
            this.label28 = new System.Windows.Forms.Label();
            this.comboBoxAnalogDecimal1 = new System.Windows.Forms.ComboBox();
            this.comboBoxOutGroup1 = new System.Windows.Forms.ComboBox();
            this.numericUpDownResponseRate1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownLevelLower1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownLevelUpper1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownSwitchLower1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownSwitchUpper1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownAnalogLower1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownAnalogUpper1 = new System.Windows.Forms.NumericUpDown();
            this.buttonOutputApply1 = new System.Windows.Forms.Button();
            this.labelLowerLevel1 = new System.Windows.Forms.Label();
            this.labelUpperLevel1 = new System.Windows.Forms.Label();
            this.labelLowerPoint1 = new System.Windows.Forms.Label();
            this.labelUpperPoint1 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.labelAnalogRange1 = new System.Windows.Forms.Label();
            this.checkBoxAlarmEnable1 = new System.Windows.Forms.CheckBox();
            this.comboBoxAnalogRange1 = new System.Windows.Forms.ComboBox();
            this.radioButtonCurr1 = new System.Windows.Forms.RadioButton();
            this.radioButtonVolt1 = new System.Windows.Forms.RadioButton();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.tabPageSetting = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label_Setting_Line3 = new System.Windows.Forms.Label();
            this.comboBoxDecp3 = new System.Windows.Forms.ComboBox();
            this.comboBoxLine3 = new System.Windows.Forms.ComboBox();
            this.numericUpDownPassword = new System.Windows.Forms.NumericUpDown();
            this.label30 = new System.Windows.Forms.Label();
            this.comboBoxBrightness = new System.Windows.Forms.ComboBox();
            this.label29 = new System.Windows.Forms.Label();
            this.label_Setting_Line2 = new System.Windows.Forms.Label();
            this.comboBoxDecp2 = new System.Windows.Forms.ComboBox();
            this.comboBoxLine2 = new System.Windows.Forms.ComboBox();
            this.comboBoxDecp1 = new System.Windows.Forms.ComboBox();
            this.comboBoxLine1 = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.buttonDispApply = new System.Windows.Forms.Button();
            this.buttonDispRead = new System.Windows.Forms.Button();
            this.groupBox_pipe = new System.Windows.Forms.GroupBox();
            this.comboBox_Diameter_Width = new System.Windows.Forms.ComboBox();
            this.labelPP_Height = new System.Windows.Forms.Label();
            this.textBox_Height = new System.Windows.Forms.TextBox();
            this.comboBoxProcessPipeShape = new System.Windows.Forms.ComboBox();
            this.labelPP_PipeShape = new System.Windows.Forms.Label();
            this.labelPP_Diameter_Width = new System.Windows.Forms.Label();
            this.textBox_Diameter_Width = new System.Windows.Forms.TextBox();
            this.buttonPipeApply = new System.Windows.Forms.Button();
            this.buttonPipeRead = new System.Windows.Forms.Button();
            this.textBox_pipe_pf = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.textBox_scalar = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.buttonOffsetApply = new FormMain.PressButtonEx();
            this.buttonOffsetRead = new System.Windows.Forms.Button();
            this.label_temperature_unit = new System.Windows.Forms.Label();
            this.label_lowcut_unit = new System.Windows.Forms.Label();
            this.label_flow_unit = new System.Windows.Forms.Label();
            this.textBox_lowcut = new System.Windows.Forms.TextBox();
            this.textBox_temperature_offset = new System.Windows.Forms.TextBox();
            this.textBox_flow_offset = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBoxModbusProtocol = new System.Windows.Forms.GroupBox();
            this.buttonSettingApply = new System.Windows.Forms.Button();
            this.buttonSettingRead = new System.Windows.Forms.Button();
            this.comboBoxDeviceFrameType = new System.Windows.Forms.ComboBox();
            this.comboBoxDeviceBaudRate = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.numericUpDownDeviceID = new System.Windows.Forms.NumericUpDown();
            this.label23 = new System.Windows.Forms.Label();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.textBoxMenu_Info = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.buttonSetting_Menu_Save = new System.Windows.Forms.Button();
            this.buttonSetting_Menu_Open = new System.Windows.Forms.Button();
            this.buttonSetting_Menu_Write = new System.Windows.Forms.Button();
            this.buttonSetting_Menu_Read = new System.Windows.Forms.Button();
            this.tabPageCalib = new System.Windows.Forms.TabPage();
            this.buttonInterEnable = new FormMain.SwitchButton();
            this.buttonInterResetChart = new System.Windows.Forms.Button();
            this.chartInter = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.buttonInterApply = new System.Windows.Forms.Button();
            this.buttonInterRead = new System.Windows.Forms.Button();
            this.dataGridViewInter = new System.Windows.Forms.DataGridView();
            this.tabPageInfo = new System.Windows.Forms.TabPage();
            this.labelInfo_Installation = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.labelInfo_CalUnit = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelInfo_Total = new System.Windows.Forms.Label();
            this.labelInfo_LogFileName = new System.Windows.Forms.Label();
            this.labelInfo_FactoryMode = new System.Windows.Forms.Label();
            this.label64 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.labelInfo_AI = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.labelInfo_Volt = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.labelInfo_CalibCurr = new System.Windows.Forms.Label();
            this.buttonInfo_Write = new System.Windows.Forms.Button();
            this.buttonInfo_Open = new System.Windows.Forms.Button();
            this.labelInfo_DAC1_Curr = new System.Windows.Forms.Label();
            this.label79 = new System.Windows.Forms.Label();
            this.labelInfo_DAC1_Volt = new System.Windows.Forms.Label();
            this.label81 = new System.Windows.Forms.Label();
            this.label73 = new System.Windows.Forms.Label();
            this.labelInfo_AO = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.labelInfo_ModelName = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.labelInfo_RHCalDate = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.labelInfo_SerialNo = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.labelInfo_FwChkSum = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.labelInfo_FwVer = new System.Windows.Forms.Label();
            this.tabPageTotalizer = new System.Windows.Forms.TabPage();
            this.groupBoxTotaliser = new System.Windows.Forms.GroupBox();
            this.button_total2_reset = new FormMain.PressButtonEx();
            this.button_total1_reset = new FormMain.PressButtonEx();
            this.button_total1_enable = new FormMain.SwitchButton();
            this.button_total2_enable = new FormMain.SwitchButton();
            this.button_totalizer_enable = new FormMain.SwitchButton();
            this.textBox_total1_accumulation_unit1 = new System.Windows.Forms.Label();
            this.textBox_total1_accumulation_flow1 = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.textBox_total1_volume_unit = new System.Windows.Forms.Label();
            this.textBox_total1_volume_rate = new System.Windows.Forms.TextBox();
            this.textBox_total1_volume_label = new System.Windows.Forms.Label();
            this.textBox_total1_velocity_unit = new System.Windows.Forms.Label();
            this.textBox_total1_velocity_rate = new System.Windows.Forms.TextBox();
            this.label62 = new System.Windows.Forms.Label();
            this.textBox_total1_accumulation_flow2 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_total1_accumulation_unit2 = new System.Windows.Forms.Label();
            this.comboBox_totalizer_factor1 = new System.Windows.Forms.ComboBox();
            this.button_total1_scaling_factor2_set = new System.Windows.Forms.Button();
            this.button_total1_scaling_factor1_set = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_total1_scaling_factor1 = new System.Windows.Forms.TextBox();
            this.textBox_total1_scaling_factor2 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_totalizer_factor2 = new System.Windows.Forms.ComboBox();
            this.tabPageFactory = new System.Windows.Forms.TabPage();
            this.buttonFat_Calib_Tair = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.button_cta_back_correction = new FormMain.SwitchButton();
            this.label32 = new System.Windows.Forms.Label();
            this.textBox_Back_Flow_Offset = new System.Windows.Forms.TextBox();
            this.numericUpDown_warmup_time = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.button_cta_autozero = new FormMain.SwitchButton();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_Tcomp_cta_adj = new System.Windows.Forms.TextBox();
            this.button_cta_init = new FormMain.PressButtonEx();
            this.label45 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.textBox_Tcomp_C1 = new System.Windows.Forms.TextBox();
            this.textBox_Tcomp_C2 = new System.Windows.Forms.TextBox();
            this.button_Tcomp_K_read = new System.Windows.Forms.Button();
            this.button_Tcomp_K_write = new System.Windows.Forms.Button();
            this.button_cta_compensation = new FormMain.SwitchButton();
            this.button_cta_write = new FormMain.PressButtonEx();
            this.OriginalDataGrid = new System.Windows.Forms.DataGridView();
            this.label54 = new System.Windows.Forms.Label();
            this.labelFat_CTA = new System.Windows.Forms.Label();
            this.labelFat_Ts1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonCh2Relay = new FormMain.SwitchButton();
            this.buttonAnalogOutputCalibPoint = new System.Windows.Forms.Button();
            this.labelAnalogOutputUnit = new System.Windows.Forms.Label();
            this.textBoxAnalogOutput = new System.Windows.Forms.TextBox();
            this.buttonCh2Curr = new System.Windows.Forms.Button();
            this.buttonCh2Volt = new System.Windows.Forms.Button();
            this.buttonCh1Curr = new System.Windows.Forms.Button();
            this.buttonCh1Volt = new System.Windows.Forms.Button();
            this.labelAnalogOutput = new System.Windows.Forms.Label();
            this.buttonAnalogOutputCalib = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.button_Ts1_Lower = new FormMain.PressButtonEx();
            this.button_Ts1_Upper = new FormMain.PressButtonEx();
            this.button_Ts1_Refer = new FormMain.PressButtonEx();
            this.buttonMNF_SW = new FormMain.SwitchButton();
            this.buttonFat_Calib_Backup_Ex = new FormMain.PressButtonEx();
            this.buttonFat_Calib_Recall_Ex = new FormMain.PressButtonEx();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelCtrl = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelUnit = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelMb = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerDisplay = new System.Windows.Forms.Timer(this.components);
            this.plot_colorDialogLine = new System.Windows.Forms.ColorDialog();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.menuStrip1.SuspendLayout();
            this.tabControlMain.SuspendLayout();
            this.tabPageDisplay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plot_chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_numericUpDownYUpper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_numericUpDownYLower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_trackBarYZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_trackBarXZoom)).BeginInit();
            this.tabPageOutput.SuspendLayout();
            this.groupBoxOut2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchLower2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResponseRate2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelLower2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelUpper2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchUpper2)).BeginInit();
            this.groupBoxOut1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResponseRate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelLower1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelUpper1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchLower1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchUpper1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAnalogLower1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAnalogUpper1)).BeginInit();
            this.tabPageSetting.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPassword)).BeginInit();
            this.groupBox_pipe.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBoxModbusProtocol.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDeviceID)).BeginInit();
            this.groupBox10.SuspendLayout();
            this.tabPageCalib.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartInter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInter)).BeginInit();
            this.tabPageInfo.SuspendLayout();
            this.tabPageTotalizer.SuspendLayout();
            this.groupBoxTotaliser.SuspendLayout();
            this.tabPageFactory.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_warmup_time)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OriginalDataGrid)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.interfaceToolStripMenuItem,
            this.aaboutToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LockTabStripMenuItem,
            this.logIntervalToolStripMenuItem,
            this.FreezePlotStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            // 
            // LockTabStripMenuItem
            // 
            this.LockTabStripMenuItem.CheckOnClick = true;
            this.LockTabStripMenuItem.Name = "LockTabStripMenuItem";
            resources.ApplyResources(this.LockTabStripMenuItem, "LockTabStripMenuItem");
            this.LockTabStripMenuItem.CheckStateChanged += new System.EventHandler(this.LockTabStripMenuItem_CheckStateChanged);
            // 
            // logIntervalToolStripMenuItem
            // 
            this.logIntervalToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LogIntervalToolStripMenuItem_1,
            this.LogIntervalToolStripMenuItem_10,
            this.LogIntervalToolStripMenuItem_30,
            this.LogIntervalToolStripMenuItem_60,
            this.LogIntervalToolStripMenuItem_600});
            this.logIntervalToolStripMenuItem.Name = "logIntervalToolStripMenuItem";
            resources.ApplyResources(this.logIntervalToolStripMenuItem, "logIntervalToolStripMenuItem");
            // 
            // LogIntervalToolStripMenuItem_1
            // 
            this.LogIntervalToolStripMenuItem_1.Name = "LogIntervalToolStripMenuItem_1";
            resources.ApplyResources(this.LogIntervalToolStripMenuItem_1, "LogIntervalToolStripMenuItem_1");
            this.LogIntervalToolStripMenuItem_1.Click += new System.EventHandler(this.LogIntervalToolStripMenuItem_1_Click);
            // 
            // LogIntervalToolStripMenuItem_10
            // 
            this.LogIntervalToolStripMenuItem_10.Name = "LogIntervalToolStripMenuItem_10";
            resources.ApplyResources(this.LogIntervalToolStripMenuItem_10, "LogIntervalToolStripMenuItem_10");
            this.LogIntervalToolStripMenuItem_10.Click += new System.EventHandler(this.LogIntervalToolStripMenuItem_10_Click);
            // 
            // LogIntervalToolStripMenuItem_30
            // 
            this.LogIntervalToolStripMenuItem_30.Name = "LogIntervalToolStripMenuItem_30";
            resources.ApplyResources(this.LogIntervalToolStripMenuItem_30, "LogIntervalToolStripMenuItem_30");
            this.LogIntervalToolStripMenuItem_30.Click += new System.EventHandler(this.LogIntervalToolStripMenuItem_30_Click);
            // 
            // LogIntervalToolStripMenuItem_60
            // 
            this.LogIntervalToolStripMenuItem_60.Name = "LogIntervalToolStripMenuItem_60";
            resources.ApplyResources(this.LogIntervalToolStripMenuItem_60, "LogIntervalToolStripMenuItem_60");
            this.LogIntervalToolStripMenuItem_60.Click += new System.EventHandler(this.LogIntervalToolStripMenuItem_60_Click);
            // 
            // LogIntervalToolStripMenuItem_600
            // 
            this.LogIntervalToolStripMenuItem_600.Name = "LogIntervalToolStripMenuItem_600";
            resources.ApplyResources(this.LogIntervalToolStripMenuItem_600, "LogIntervalToolStripMenuItem_600");
            this.LogIntervalToolStripMenuItem_600.Click += new System.EventHandler(this.LogIntervalToolStripMenuItem_600_Click);
            // 
            // FreezePlotStripMenuItem
            // 
            this.FreezePlotStripMenuItem.CheckOnClick = true;
            this.FreezePlotStripMenuItem.Name = "FreezePlotStripMenuItem";
            resources.ApplyResources(this.FreezePlotStripMenuItem, "FreezePlotStripMenuItem");
            this.FreezePlotStripMenuItem.CheckStateChanged += new System.EventHandler(this.FreezePlotStripMenuItem_CheckStateChanged);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.chineseToolStripMenuItem,
            this.simplifiedChineseToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.CheckOnClick = true;
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // chineseToolStripMenuItem
            // 
            this.chineseToolStripMenuItem.CheckOnClick = true;
            this.chineseToolStripMenuItem.Name = "chineseToolStripMenuItem";
            resources.ApplyResources(this.chineseToolStripMenuItem, "chineseToolStripMenuItem");
            this.chineseToolStripMenuItem.Click += new System.EventHandler(this.chineseToolStripMenuItem_Click);
            // 
            // simplifiedChineseToolStripMenuItem
            // 
            this.simplifiedChineseToolStripMenuItem.CheckOnClick = true;
            this.simplifiedChineseToolStripMenuItem.Name = "simplifiedChineseToolStripMenuItem";
            resources.ApplyResources(this.simplifiedChineseToolStripMenuItem, "simplifiedChineseToolStripMenuItem");
            this.simplifiedChineseToolStripMenuItem.Click += new System.EventHandler(this.simplifiedChineseToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // interfaceToolStripMenuItem
            // 
            this.interfaceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.configToolStripMenuItem});
            resources.ApplyResources(this.interfaceToolStripMenuItem, "interfaceToolStripMenuItem");
            this.interfaceToolStripMenuItem.Name = "interfaceToolStripMenuItem";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // configToolStripMenuItem
            // 
            this.configToolStripMenuItem.Name = "configToolStripMenuItem";
            resources.ApplyResources(this.configToolStripMenuItem, "configToolStripMenuItem");
            this.configToolStripMenuItem.Click += new System.EventHandler(this.configToolStripMenuItem_Click);
            // 
            // aaboutToolStripMenuItem
            // 
            resources.ApplyResources(this.aaboutToolStripMenuItem, "aaboutToolStripMenuItem");
            this.aaboutToolStripMenuItem.Name = "aaboutToolStripMenuItem";
            this.aaboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageDisplay);
            this.tabControlMain.Controls.Add(this.tabPageOutput);
            this.tabControlMain.Controls.Add(this.tabPageSetting);
            this.tabControlMain.Controls.Add(this.tabPageCalib);
            this.tabControlMain.Controls.Add(this.tabPageInfo);
            this.tabControlMain.Controls.Add(this.tabPageTotalizer);
            this.tabControlMain.Controls.Add(this.tabPageFactory);
            resources.ApplyResources(this.tabControlMain, "tabControlMain");
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlMain_Selecting);
            this.tabControlMain.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlMain_Selected);
            this.tabControlMain.Deselected += new System.Windows.Forms.TabControlEventHandler(this.tabControlMain_Deselected);
            // 
            // tabPageDisplay
            // 
            this.tabPageDisplay.Controls.Add(this.checkBoxOut2_CTA);
            this.tabPageDisplay.Controls.Add(this.checkBoxOut1_CTA);
            this.tabPageDisplay.Controls.Add(this.plot_chart);
            this.tabPageDisplay.Controls.Add(this.plot_numericUpDownYUpper);
            this.tabPageDisplay.Controls.Add(this.plot_numericUpDownYLower);
            this.tabPageDisplay.Controls.Add(this.plot_labelYZoom);
            this.tabPageDisplay.Controls.Add(this.plot_labelXZoom);
            this.tabPageDisplay.Controls.Add(this.plot_trackBarYZoom);
            this.tabPageDisplay.Controls.Add(this.plot_trackBarXZoom);
            this.tabPageDisplay.Controls.Add(this.plot_buttonExport);
            this.tabPageDisplay.Controls.Add(this.plot_buttonLog);
            this.tabPageDisplay.Controls.Add(this.plot_buttonSnapshot);
            this.tabPageDisplay.Controls.Add(this.plot_buttonLegend);
            this.tabPageDisplay.Controls.Add(this.plot_buttonXTitle);
            this.tabPageDisplay.Controls.Add(this.plot_buttonYTitle);
            this.tabPageDisplay.Controls.Add(this.plot_buttonAxis2);
            this.tabPageDisplay.Controls.Add(this.plot_buttonChColor);
            this.tabPageDisplay.Controls.Add(this.plot_buttonChName);
            this.tabPageDisplay.Controls.Add(this.plot_buttonLineType);
            this.tabPageDisplay.Controls.Add(this.plot_buttonClear);
            this.tabPageDisplay.Controls.Add(this.labelValue2);
            this.tabPageDisplay.Controls.Add(this.labelQuantity2);
            this.tabPageDisplay.Controls.Add(this.labelValue1);
            this.tabPageDisplay.Controls.Add(this.labelQuantity1);
            resources.ApplyResources(this.tabPageDisplay, "tabPageDisplay");
            this.tabPageDisplay.Name = "tabPageDisplay";
            this.tabPageDisplay.UseVisualStyleBackColor = true;
            // 
            // checkBoxOut2_CTA
            // 
            resources.ApplyResources(this.checkBoxOut2_CTA, "checkBoxOut2_CTA");
            this.checkBoxOut2_CTA.Name = "checkBoxOut2_CTA";
            this.checkBoxOut2_CTA.UseVisualStyleBackColor = true;
            this.checkBoxOut2_CTA.CheckedChanged += new System.EventHandler(this.checkBoxOut2_CTA_CheckedChanged);
            // 
            // checkBoxOut1_CTA
            // 
            resources.ApplyResources(this.checkBoxOut1_CTA, "checkBoxOut1_CTA");
            this.checkBoxOut1_CTA.Name = "checkBoxOut1_CTA";
            this.checkBoxOut1_CTA.UseVisualStyleBackColor = true;
            this.checkBoxOut1_CTA.CheckedChanged += new System.EventHandler(this.checkBoxOut1_CTA_CheckedChanged);
            // 
            // plot_chart
            // 
            chartArea1.Name = "ChartArea1";
            this.plot_chart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.plot_chart.Legends.Add(legend1);
            resources.ApplyResources(this.plot_chart, "plot_chart");
            this.plot_chart.Name = "plot_chart";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.plot_chart.Series.Add(series1);
            // 
            // plot_numericUpDownYUpper
            // 
            resources.ApplyResources(this.plot_numericUpDownYUpper, "plot_numericUpDownYUpper");
            this.plot_numericUpDownYUpper.Name = "plot_numericUpDownYUpper";
            this.plot_numericUpDownYUpper.ValueChanged += new System.EventHandler(this.plot_numericUpDownYUpper_ValueChanged);
            this.plot_numericUpDownYUpper.KeyDown += new System.Windows.Forms.KeyEventHandler(this.plot_numericUpDownYUpper_KeyDown);
            this.plot_numericUpDownYUpper.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.plot_numericUpDownYUpper_KeyPress);
            // 
            // plot_numericUpDownYLower
            // 
            resources.ApplyResources(this.plot_numericUpDownYLower, "plot_numericUpDownYLower");
            this.plot_numericUpDownYLower.Name = "plot_numericUpDownYLower";
            this.plot_numericUpDownYLower.ValueChanged += new System.EventHandler(this.plot_numericUpDownYLower_ValueChanged);
            this.plot_numericUpDownYLower.KeyDown += new System.Windows.Forms.KeyEventHandler(this.plot_numericUpDownYLower_KeyDown);
            this.plot_numericUpDownYLower.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.plot_numericUpDownYLower_KeyPress);
            // 
            // plot_labelYZoom
            // 
            resources.ApplyResources(this.plot_labelYZoom, "plot_labelYZoom");
            this.plot_labelYZoom.Name = "plot_labelYZoom";
            // 
            // plot_labelXZoom
            // 
            resources.ApplyResources(this.plot_labelXZoom, "plot_labelXZoom");
            this.plot_labelXZoom.Name = "plot_labelXZoom";
            // 
            // plot_trackBarYZoom
            // 
            resources.ApplyResources(this.plot_trackBarYZoom, "plot_trackBarYZoom");
            this.plot_trackBarYZoom.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.plot_trackBarYZoom.Name = "plot_trackBarYZoom";
            this.plot_trackBarYZoom.ValueChanged += new System.EventHandler(this.plot_trackBarYZoom_ValueChanged);
            // 
            // plot_trackBarXZoom
            // 
            resources.ApplyResources(this.plot_trackBarXZoom, "plot_trackBarXZoom");
            this.plot_trackBarXZoom.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.plot_trackBarXZoom.Name = "plot_trackBarXZoom";
            this.plot_trackBarXZoom.ValueChanged += new System.EventHandler(this.plot_trackBarXZoom_ValueChanged);
            // 
            // plot_buttonExport
            // 
            resources.ApplyResources(this.plot_buttonExport, "plot_buttonExport");
            this.plot_buttonExport.Name = "plot_buttonExport";
            this.plot_buttonExport.UseVisualStyleBackColor = true;
            this.plot_buttonExport.Click += new System.EventHandler(this.plot_buttonExport_Click);
            // 
            // plot_buttonLog
            // 
            resources.ApplyResources(this.plot_buttonLog, "plot_buttonLog");
            this.plot_buttonLog.Name = "plot_buttonLog";
            this.plot_buttonLog.UseVisualStyleBackColor = true;
            this.plot_buttonLog.Click += new System.EventHandler(this.plot_buttonLog_Click);
            // 
            // plot_buttonSnapshot
            // 
            resources.ApplyResources(this.plot_buttonSnapshot, "plot_buttonSnapshot");
            this.plot_buttonSnapshot.Name = "plot_buttonSnapshot";
            this.plot_buttonSnapshot.UseVisualStyleBackColor = true;
            this.plot_buttonSnapshot.Click += new System.EventHandler(this.plot_buttonSnapshot_Click);
            // 
            // plot_buttonLegend
            // 
            resources.ApplyResources(this.plot_buttonLegend, "plot_buttonLegend");
            this.plot_buttonLegend.Name = "plot_buttonLegend";
            this.plot_buttonLegend.UseVisualStyleBackColor = true;
            this.plot_buttonLegend.Click += new System.EventHandler(this.plot_buttonLegend_Click);
            // 
            // plot_buttonXTitle
            // 
            resources.ApplyResources(this.plot_buttonXTitle, "plot_buttonXTitle");
            this.plot_buttonXTitle.Name = "plot_buttonXTitle";
            this.plot_buttonXTitle.UseVisualStyleBackColor = true;
            this.plot_buttonXTitle.Click += new System.EventHandler(this.plot_buttonXTitle_Click);
            // 
            // plot_buttonYTitle
            // 
            resources.ApplyResources(this.plot_buttonYTitle, "plot_buttonYTitle");
            this.plot_buttonYTitle.Name = "plot_buttonYTitle";
            this.plot_buttonYTitle.UseVisualStyleBackColor = true;
            this.plot_buttonYTitle.Click += new System.EventHandler(this.plot_buttonYTitle_Click);
            // 
            // plot_buttonAxis2
            // 
            resources.ApplyResources(this.plot_buttonAxis2, "plot_buttonAxis2");
            this.plot_buttonAxis2.Name = "plot_buttonAxis2";
            this.plot_buttonAxis2.UseVisualStyleBackColor = true;
            this.plot_buttonAxis2.Click += new System.EventHandler(this.plot_buttonAxis2_Click);
            // 
            // plot_buttonChColor
            // 
            resources.ApplyResources(this.plot_buttonChColor, "plot_buttonChColor");
            this.plot_buttonChColor.Name = "plot_buttonChColor";
            this.plot_buttonChColor.UseVisualStyleBackColor = true;
            this.plot_buttonChColor.Click += new System.EventHandler(this.plot_buttonChColor_Click);
            // 
            // plot_buttonChName
            // 
            resources.ApplyResources(this.plot_buttonChName, "plot_buttonChName");
            this.plot_buttonChName.Name = "plot_buttonChName";
            this.plot_buttonChName.UseVisualStyleBackColor = true;
            this.plot_buttonChName.Click += new System.EventHandler(this.plot_buttonChName_Click);
            // 
            // plot_buttonLineType
            // 
            resources.ApplyResources(this.plot_buttonLineType, "plot_buttonLineType");
            this.plot_buttonLineType.Name = "plot_buttonLineType";
            this.plot_buttonLineType.UseVisualStyleBackColor = true;
            this.plot_buttonLineType.Click += new System.EventHandler(this.plot_buttonLineType_Click);
            // 
            // plot_buttonClear
            // 
            resources.ApplyResources(this.plot_buttonClear, "plot_buttonClear");
            this.plot_buttonClear.Name = "plot_buttonClear";
            this.plot_buttonClear.UseVisualStyleBackColor = true;
            this.plot_buttonClear.Click += new System.EventHandler(this.plot_buttonClear_Click);
            // 
            // labelValue2
            // 
            resources.ApplyResources(this.labelValue2, "labelValue2");
            this.labelValue2.Name = "labelValue2";
            // 
            // labelQuantity2
            // 
            resources.ApplyResources(this.labelQuantity2, "labelQuantity2");
            this.labelQuantity2.Name = "labelQuantity2";
            // 
            // labelValue1
            // 
            resources.ApplyResources(this.labelValue1, "labelValue1");
            this.labelValue1.Name = "labelValue1";
            // 
            // labelQuantity1
            // 
            resources.ApplyResources(this.labelQuantity1, "labelQuantity1");
            this.labelQuantity1.Name = "labelQuantity1";
            // 
            // tabPageOutput
            // 
            this.tabPageOutput.Controls.Add(this.buttonOutputApply06A);
            this.tabPageOutput.Controls.Add(this.groupBoxOut2);
            this.tabPageOutput.Controls.Add(this.groupBoxOut1);
            resources.ApplyResources(this.tabPageOutput, "tabPageOutput");
            this.tabPageOutput.Name = "tabPageOutput";
            this.tabPageOutput.UseVisualStyleBackColor = true;
            // 
            // buttonOutputApply06A
            // 
            resources.ApplyResources(this.buttonOutputApply06A, "buttonOutputApply06A");
            this.buttonOutputApply06A.Name = "buttonOutputApply06A";
            this.buttonOutputApply06A.UseVisualStyleBackColor = true;
            this.buttonOutputApply06A.Click += new System.EventHandler(this.buttonOutputApply06A_Click);
            // 
            // groupBoxOut2
            // 
            this.groupBoxOut2.Controls.Add(this.comboBoxError1);
            this.groupBoxOut2.Controls.Add(this.label37);
            this.groupBoxOut2.Controls.Add(this.comboBoxBidirectional2);
            this.groupBoxOut2.Controls.Add(this.label19);
            this.groupBoxOut2.Controls.Add(this.comboBoxAnalogDecimal2);
            this.groupBoxOut2.Controls.Add(this.labelLowerLevel2);
            this.groupBoxOut2.Controls.Add(this.numericUpDownSwitchLower2);
            this.groupBoxOut2.Controls.Add(this.labelUpperLevel2);
            this.groupBoxOut2.Controls.Add(this.comboBoxAlarmPolarity2);
            this.groupBoxOut2.Controls.Add(this.labelAlarmLevel);
            this.groupBoxOut2.Controls.Add(this.comboBoxOutGroup2);
            this.groupBoxOut2.Controls.Add(this.numericUpDownResponseRate2);
            this.groupBoxOut2.Controls.Add(this.buttonOutputApply2);
            this.groupBoxOut2.Controls.Add(this.numericUpDownLevelLower2);
            this.groupBoxOut2.Controls.Add(this.numericUpDownLevelUpper2);
            this.groupBoxOut2.Controls.Add(this.numericUpDownSwitchUpper2);
            this.groupBoxOut2.Controls.Add(this.labelLowerPoint2);
            this.groupBoxOut2.Controls.Add(this.labelUpperPoint2);
            this.groupBoxOut2.Controls.Add(this.label31);
            this.groupBoxOut2.Controls.Add(this.label33);
            this.groupBoxOut2.Controls.Add(this.label34);
            resources.ApplyResources(this.groupBoxOut2, "groupBoxOut2");
            this.groupBoxOut2.Name = "groupBoxOut2";
            this.groupBoxOut2.TabStop = false;
            // 
            // comboBoxError1
            // 
            this.comboBoxError1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxError1.FormattingEnabled = true;
            this.comboBoxError1.Items.AddRange(new object[] {
            resources.GetString("comboBoxError1.Items"),
            resources.GetString("comboBoxError1.Items1"),
            resources.GetString("comboBoxError1.Items2"),
            resources.GetString("comboBoxError1.Items3")});
            resources.ApplyResources(this.comboBoxError1, "comboBoxError1");
            this.comboBoxError1.Name = "comboBoxError1";
            // 
            // label37
            // 
            resources.ApplyResources(this.label37, "label37");
            this.label37.Name = "label37";
            // 
            // comboBoxBidirectional2
            // 
            this.comboBoxBidirectional2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBidirectional2.FormattingEnabled = true;
            this.comboBoxBidirectional2.Items.AddRange(new object[] {
            resources.GetString("comboBoxBidirectional2.Items"),
            resources.GetString("comboBoxBidirectional2.Items1")});
            resources.ApplyResources(this.comboBoxBidirectional2, "comboBoxBidirectional2");
            this.comboBoxBidirectional2.Name = "comboBoxBidirectional2";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // comboBoxAnalogDecimal2
            // 
            this.comboBoxAnalogDecimal2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAnalogDecimal2.FormattingEnabled = true;
            this.comboBoxAnalogDecimal2.Items.AddRange(new object[] {
            resources.GetString("comboBoxAnalogDecimal2.Items"),
            resources.GetString("comboBoxAnalogDecimal2.Items1"),
            resources.GetString("comboBoxAnalogDecimal2.Items2"),
            resources.GetString("comboBoxAnalogDecimal2.Items3"),
            resources.GetString("comboBoxAnalogDecimal2.Items4")});
            resources.ApplyResources(this.comboBoxAnalogDecimal2, "comboBoxAnalogDecimal2");
            this.comboBoxAnalogDecimal2.Name = "comboBoxAnalogDecimal2";
            this.comboBoxAnalogDecimal2.SelectedIndexChanged += new System.EventHandler(this.comboBoxAnalogDecimal2_SelectedIndexChanged);
            // 
            // labelLowerLevel2
            // 
            resources.ApplyResources(this.labelLowerLevel2, "labelLowerLevel2");
            this.labelLowerLevel2.Name = "labelLowerLevel2";
            // 
            // numericUpDownSwitchLower2
            // 
            this.numericUpDownSwitchLower2.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownSwitchLower2, "numericUpDownSwitchLower2");
            this.numericUpDownSwitchLower2.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownSwitchLower2.Name = "numericUpDownSwitchLower2";
            this.numericUpDownSwitchLower2.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // labelUpperLevel2
            // 
            resources.ApplyResources(this.labelUpperLevel2, "labelUpperLevel2");
            this.labelUpperLevel2.Name = "labelUpperLevel2";
            // 
            // comboBoxAlarmPolarity2
            // 
            this.comboBoxAlarmPolarity2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAlarmPolarity2.FormattingEnabled = true;
            this.comboBoxAlarmPolarity2.Items.AddRange(new object[] {
            resources.GetString("comboBoxAlarmPolarity2.Items"),
            resources.GetString("comboBoxAlarmPolarity2.Items1")});
            resources.ApplyResources(this.comboBoxAlarmPolarity2, "comboBoxAlarmPolarity2");
            this.comboBoxAlarmPolarity2.Name = "comboBoxAlarmPolarity2";
            // 
            // labelAlarmLevel
            // 
            resources.ApplyResources(this.labelAlarmLevel, "labelAlarmLevel");
            this.labelAlarmLevel.Name = "labelAlarmLevel";
            // 
            // comboBoxOutGroup2
            // 
            this.comboBoxOutGroup2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOutGroup2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxOutGroup2, "comboBoxOutGroup2");
            this.comboBoxOutGroup2.Name = "comboBoxOutGroup2";
            // 
            // numericUpDownResponseRate2
            // 
            resources.ApplyResources(this.numericUpDownResponseRate2, "numericUpDownResponseRate2");
            this.numericUpDownResponseRate2.Name = "numericUpDownResponseRate2";
            this.numericUpDownResponseRate2.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // buttonOutputApply2
            // 
            resources.ApplyResources(this.buttonOutputApply2, "buttonOutputApply2");
            this.buttonOutputApply2.Name = "buttonOutputApply2";
            this.buttonOutputApply2.UseVisualStyleBackColor = true;
            this.buttonOutputApply2.Click += new System.EventHandler(this.buttonOutputApply2_Click);
            // 
            // numericUpDownLevelLower2
            // 
            resources.ApplyResources(this.numericUpDownLevelLower2, "numericUpDownLevelLower2");
            this.numericUpDownLevelLower2.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.numericUpDownLevelLower2.Name = "numericUpDownLevelLower2";
            // 
            // numericUpDownLevelUpper2
            // 
            resources.ApplyResources(this.numericUpDownLevelUpper2, "numericUpDownLevelUpper2");
            this.numericUpDownLevelUpper2.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.numericUpDownLevelUpper2.Name = "numericUpDownLevelUpper2";
            // 
            // numericUpDownSwitchUpper2
            // 
            this.numericUpDownSwitchUpper2.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownSwitchUpper2, "numericUpDownSwitchUpper2");
            this.numericUpDownSwitchUpper2.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownSwitchUpper2.Name = "numericUpDownSwitchUpper2";
            this.numericUpDownSwitchUpper2.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            // 
            // labelLowerPoint2
            // 
            resources.ApplyResources(this.labelLowerPoint2, "labelLowerPoint2");
            this.labelLowerPoint2.Name = "labelLowerPoint2";
            // 
            // labelUpperPoint2
            // 
            resources.ApplyResources(this.labelUpperPoint2, "labelUpperPoint2");
            this.labelUpperPoint2.Name = "labelUpperPoint2";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.Name = "label34";
            // 
            // groupBoxOut1
            // 
            this.groupBoxOut1.Controls.Add(this.checkBoxDirection1);
            this.groupBoxOut1.Controls.Add(this.label28);
            this.groupBoxOut1.Controls.Add(this.comboBoxAnalogDecimal1);
            this.groupBoxOut1.Controls.Add(this.comboBoxOutGroup1);
            this.groupBoxOut1.Controls.Add(this.numericUpDownResponseRate1);
            this.groupBoxOut1.Controls.Add(this.numericUpDownLevelLower1);
            this.groupBoxOut1.Controls.Add(this.numericUpDownLevelUpper1);
            this.groupBoxOut1.Controls.Add(this.numericUpDownSwitchLower1);
            this.groupBoxOut1.Controls.Add(this.numericUpDownSwitchUpper1);
            this.groupBoxOut1.Controls.Add(this.numericUpDownAnalogLower1);
            this.groupBoxOut1.Controls.Add(this.numericUpDownAnalogUpper1);
            this.groupBoxOut1.Controls.Add(this.buttonOutputApply1);
            this.groupBoxOut1.Controls.Add(this.labelLowerLevel1);
            this.groupBoxOut1.Controls.Add(this.labelUpperLevel1);
            this.groupBoxOut1.Controls.Add(this.labelLowerPoint1);
            this.groupBoxOut1.Controls.Add(this.labelUpperPoint1);
            this.groupBoxOut1.Controls.Add(this.label14);
            this.groupBoxOut1.Controls.Add(this.label15);
            this.groupBoxOut1.Controls.Add(this.labelAnalogRange1);
            this.groupBoxOut1.Controls.Add(this.checkBoxAlarmEnable1);
            this.groupBoxOut1.Controls.Add(this.comboBoxAnalogRange1);
            this.groupBoxOut1.Controls.Add(this.radioButtonCurr1);
            this.groupBoxOut1.Controls.Add(this.radioButtonVolt1);
            this.groupBoxOut1.Controls.Add(this.label17);
            this.groupBoxOut1.Controls.Add(this.label18);
            resources.ApplyResources(this.groupBoxOut1, "groupBoxOut1");
            this.groupBoxOut1.Name = "groupBoxOut1";
            this.groupBoxOut1.TabStop = false;
            // 
            // checkBoxDirection1
            // 
            resources.ApplyResources(this.checkBoxDirection1, "checkBoxDirection1");
            this.checkBoxDirection1.Name = "checkBoxDirection1";
            this.checkBoxDirection1.UseVisualStyleBackColor = true;
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // comboBoxAnalogDecimal1
            // 
            this.comboBoxAnalogDecimal1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAnalogDecimal1.FormattingEnabled = true;
            this.comboBoxAnalogDecimal1.Items.AddRange(new object[] {
            resources.GetString("comboBoxAnalogDecimal1.Items"),
            resources.GetString("comboBoxAnalogDecimal1.Items1"),
            resources.GetString("comboBoxAnalogDecimal1.Items2"),
            resources.GetString("comboBoxAnalogDecimal1.Items3"),
            resources.GetString("comboBoxAnalogDecimal1.Items4")});
            resources.ApplyResources(this.comboBoxAnalogDecimal1, "comboBoxAnalogDecimal1");
            this.comboBoxAnalogDecimal1.Name = "comboBoxAnalogDecimal1";
            this.comboBoxAnalogDecimal1.SelectedIndexChanged += new System.EventHandler(this.comboBoxAnalogDecimal1_SelectedIndexChanged);
            // 
            // comboBoxOutGroup1
            // 
            this.comboBoxOutGroup1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOutGroup1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxOutGroup1, "comboBoxOutGroup1");
            this.comboBoxOutGroup1.Name = "comboBoxOutGroup1";
            // 
            // numericUpDownResponseRate1
            // 
            resources.ApplyResources(this.numericUpDownResponseRate1, "numericUpDownResponseRate1");
            this.numericUpDownResponseRate1.Name = "numericUpDownResponseRate1";
            this.numericUpDownResponseRate1.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // numericUpDownLevelLower1
            // 
            this.numericUpDownLevelLower1.DecimalPlaces = 1;
            this.numericUpDownLevelLower1.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numericUpDownLevelLower1, "numericUpDownLevelLower1");
            this.numericUpDownLevelLower1.Name = "numericUpDownLevelLower1";
            this.numericUpDownLevelLower1.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // numericUpDownLevelUpper1
            // 
            this.numericUpDownLevelUpper1.DecimalPlaces = 1;
            this.numericUpDownLevelUpper1.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numericUpDownLevelUpper1, "numericUpDownLevelUpper1");
            this.numericUpDownLevelUpper1.Name = "numericUpDownLevelUpper1";
            this.numericUpDownLevelUpper1.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // numericUpDownSwitchLower1
            // 
            this.numericUpDownSwitchLower1.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownSwitchLower1, "numericUpDownSwitchLower1");
            this.numericUpDownSwitchLower1.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownSwitchLower1.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numericUpDownSwitchLower1.Name = "numericUpDownSwitchLower1";
            this.numericUpDownSwitchLower1.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
            // 
            // numericUpDownSwitchUpper1
            // 
            this.numericUpDownSwitchUpper1.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownSwitchUpper1, "numericUpDownSwitchUpper1");
            this.numericUpDownSwitchUpper1.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownSwitchUpper1.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numericUpDownSwitchUpper1.Name = "numericUpDownSwitchUpper1";
            this.numericUpDownSwitchUpper1.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            // 
            // numericUpDownAnalogLower1
            // 
            this.numericUpDownAnalogLower1.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownAnalogLower1, "numericUpDownAnalogLower1");
            this.numericUpDownAnalogLower1.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownAnalogLower1.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numericUpDownAnalogLower1.Name = "numericUpDownAnalogLower1";
            // 
            // numericUpDownAnalogUpper1
            // 
            this.numericUpDownAnalogUpper1.DecimalPlaces = 1;
            resources.ApplyResources(this.numericUpDownAnalogUpper1, "numericUpDownAnalogUpper1");
            this.numericUpDownAnalogUpper1.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numericUpDownAnalogUpper1.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numericUpDownAnalogUpper1.Name = "numericUpDownAnalogUpper1";
            this.numericUpDownAnalogUpper1.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // buttonOutputApply1
            // 
            resources.ApplyResources(this.buttonOutputApply1, "buttonOutputApply1");
            this.buttonOutputApply1.Name = "buttonOutputApply1";
            this.buttonOutputApply1.UseVisualStyleBackColor = true;
            this.buttonOutputApply1.Click += new System.EventHandler(this.buttonOutputApply1_Click);
            // 
            // labelLowerLevel1
            // 
            resources.ApplyResources(this.labelLowerLevel1, "labelLowerLevel1");
            this.labelLowerLevel1.Name = "labelLowerLevel1";
            // 
            // labelUpperLevel1
            // 
            resources.ApplyResources(this.labelUpperLevel1, "labelUpperLevel1");
            this.labelUpperLevel1.Name = "labelUpperLevel1";
            // 
            // labelLowerPoint1
            // 
            resources.ApplyResources(this.labelLowerPoint1, "labelLowerPoint1");
            this.labelLowerPoint1.Name = "labelLowerPoint1";
            // 
            // labelUpperPoint1
            // 
            resources.ApplyResources(this.labelUpperPoint1, "labelUpperPoint1");
            this.labelUpperPoint1.Name = "labelUpperPoint1";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // labelAnalogRange1
            // 
            resources.ApplyResources(this.labelAnalogRange1, "labelAnalogRange1");
            this.labelAnalogRange1.Name = "labelAnalogRange1";
            // 
            // checkBoxAlarmEnable1
            // 
            resources.ApplyResources(this.checkBoxAlarmEnable1, "checkBoxAlarmEnable1");
            this.checkBoxAlarmEnable1.Name = "checkBoxAlarmEnable1";
            this.checkBoxAlarmEnable1.UseVisualStyleBackColor = true;
            this.checkBoxAlarmEnable1.CheckedChanged += new System.EventHandler(this.checkBoxAlarmEnable1_CheckedChanged);
            // 
            // comboBoxAnalogRange1
            // 
            this.comboBoxAnalogRange1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAnalogRange1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxAnalogRange1, "comboBoxAnalogRange1");
            this.comboBoxAnalogRange1.Name = "comboBoxAnalogRange1";
            this.comboBoxAnalogRange1.SelectedIndexChanged += new System.EventHandler(this.comboBoxAnalogRange1_SelectedIndexChanged);
            // 
            // radioButtonCurr1
            // 
            resources.ApplyResources(this.radioButtonCurr1, "radioButtonCurr1");
            this.radioButtonCurr1.Name = "radioButtonCurr1";
            this.radioButtonCurr1.UseVisualStyleBackColor = true;
            this.radioButtonCurr1.CheckedChanged += new System.EventHandler(this.radioButtonCurr1_CheckedChanged);
            // 
            // radioButtonVolt1
            // 
            resources.ApplyResources(this.radioButtonVolt1, "radioButtonVolt1");
            this.radioButtonVolt1.Name = "radioButtonVolt1";
            this.radioButtonVolt1.UseVisualStyleBackColor = true;
            this.radioButtonVolt1.CheckedChanged += new System.EventHandler(this.radioButtonVolt1_CheckedChanged);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // tabPageSetting
            // 
            this.tabPageSetting.Controls.Add(this.groupBox2);
            this.tabPageSetting.Controls.Add(this.groupBox_pipe);
            this.tabPageSetting.Controls.Add(this.groupBox5);
            this.tabPageSetting.Controls.Add(this.groupBoxModbusProtocol);
            this.tabPageSetting.Controls.Add(this.groupBox10);
            resources.ApplyResources(this.tabPageSetting, "tabPageSetting");
            this.tabPageSetting.Name = "tabPageSetting";
            this.tabPageSetting.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label_Setting_Line3);
            this.groupBox2.Controls.Add(this.comboBoxDecp3);
            this.groupBox2.Controls.Add(this.comboBoxLine3);
            this.groupBox2.Controls.Add(this.numericUpDownPassword);
            this.groupBox2.Controls.Add(this.label30);
            this.groupBox2.Controls.Add(this.comboBoxBrightness);
            this.groupBox2.Controls.Add(this.label29);
            this.groupBox2.Controls.Add(this.label_Setting_Line2);
            this.groupBox2.Controls.Add(this.comboBoxDecp2);
            this.groupBox2.Controls.Add(this.comboBoxLine2);
            this.groupBox2.Controls.Add(this.comboBoxDecp1);
            this.groupBox2.Controls.Add(this.comboBoxLine1);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.buttonDispApply);
            this.groupBox2.Controls.Add(this.buttonDispRead);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label_Setting_Line3
            // 
            resources.ApplyResources(this.label_Setting_Line3, "label_Setting_Line3");
            this.label_Setting_Line3.Name = "label_Setting_Line3";
            // 
            // comboBoxDecp3
            // 
            this.comboBoxDecp3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDecp3.FormattingEnabled = true;
            this.comboBoxDecp3.Items.AddRange(new object[] {
            resources.GetString("comboBoxDecp3.Items"),
            resources.GetString("comboBoxDecp3.Items1"),
            resources.GetString("comboBoxDecp3.Items2"),
            resources.GetString("comboBoxDecp3.Items3"),
            resources.GetString("comboBoxDecp3.Items4")});
            resources.ApplyResources(this.comboBoxDecp3, "comboBoxDecp3");
            this.comboBoxDecp3.Name = "comboBoxDecp3";
            // 
            // comboBoxLine3
            // 
            this.comboBoxLine3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLine3.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxLine3, "comboBoxLine3");
            this.comboBoxLine3.Name = "comboBoxLine3";
            this.comboBoxLine3.SelectedIndexChanged += new System.EventHandler(this.comboBoxLine3_SelectedIndexChanged);
            // 
            // numericUpDownPassword
            // 
            resources.ApplyResources(this.numericUpDownPassword, "numericUpDownPassword");
            this.numericUpDownPassword.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDownPassword.Name = "numericUpDownPassword";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // comboBoxBrightness
            // 
            this.comboBoxBrightness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBrightness.FormattingEnabled = true;
            this.comboBoxBrightness.Items.AddRange(new object[] {
            resources.GetString("comboBoxBrightness.Items"),
            resources.GetString("comboBoxBrightness.Items1"),
            resources.GetString("comboBoxBrightness.Items2"),
            resources.GetString("comboBoxBrightness.Items3"),
            resources.GetString("comboBoxBrightness.Items4"),
            resources.GetString("comboBoxBrightness.Items5"),
            resources.GetString("comboBoxBrightness.Items6"),
            resources.GetString("comboBoxBrightness.Items7"),
            resources.GetString("comboBoxBrightness.Items8"),
            resources.GetString("comboBoxBrightness.Items9")});
            resources.ApplyResources(this.comboBoxBrightness, "comboBoxBrightness");
            this.comboBoxBrightness.Name = "comboBoxBrightness";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // label_Setting_Line2
            // 
            resources.ApplyResources(this.label_Setting_Line2, "label_Setting_Line2");
            this.label_Setting_Line2.Name = "label_Setting_Line2";
            // 
            // comboBoxDecp2
            // 
            this.comboBoxDecp2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDecp2.FormattingEnabled = true;
            this.comboBoxDecp2.Items.AddRange(new object[] {
            resources.GetString("comboBoxDecp2.Items"),
            resources.GetString("comboBoxDecp2.Items1"),
            resources.GetString("comboBoxDecp2.Items2"),
            resources.GetString("comboBoxDecp2.Items3")});
            resources.ApplyResources(this.comboBoxDecp2, "comboBoxDecp2");
            this.comboBoxDecp2.Name = "comboBoxDecp2";
            // 
            // comboBoxLine2
            // 
            this.comboBoxLine2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLine2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxLine2, "comboBoxLine2");
            this.comboBoxLine2.Name = "comboBoxLine2";
            this.comboBoxLine2.SelectedIndexChanged += new System.EventHandler(this.comboBoxLine2_SelectedIndexChanged);
            // 
            // comboBoxDecp1
            // 
            this.comboBoxDecp1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDecp1.FormattingEnabled = true;
            this.comboBoxDecp1.Items.AddRange(new object[] {
            resources.GetString("comboBoxDecp1.Items"),
            resources.GetString("comboBoxDecp1.Items1"),
            resources.GetString("comboBoxDecp1.Items2"),
            resources.GetString("comboBoxDecp1.Items3")});
            resources.ApplyResources(this.comboBoxDecp1, "comboBoxDecp1");
            this.comboBoxDecp1.Name = "comboBoxDecp1";
            // 
            // comboBoxLine1
            // 
            this.comboBoxLine1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLine1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxLine1, "comboBoxLine1");
            this.comboBoxLine1.Name = "comboBoxLine1";
            this.comboBoxLine1.SelectedIndexChanged += new System.EventHandler(this.comboBoxLine1_SelectedIndexChanged);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // buttonDispApply
            // 
            resources.ApplyResources(this.buttonDispApply, "buttonDispApply");
            this.buttonDispApply.Name = "buttonDispApply";
            this.buttonDispApply.UseVisualStyleBackColor = true;
            this.buttonDispApply.Click += new System.EventHandler(this.buttonDispApply_Click);
            // 
            // buttonDispRead
            // 
            resources.ApplyResources(this.buttonDispRead, "buttonDispRead");
            this.buttonDispRead.Name = "buttonDispRead";
            this.buttonDispRead.UseVisualStyleBackColor = true;
            this.buttonDispRead.Click += new System.EventHandler(this.buttonDispRead_Click);
            // 
            // groupBox_pipe
            // 
            this.groupBox_pipe.Controls.Add(this.comboBox_Diameter_Width);
            this.groupBox_pipe.Controls.Add(this.labelPP_Height);
            this.groupBox_pipe.Controls.Add(this.textBox_Height);
            this.groupBox_pipe.Controls.Add(this.comboBoxProcessPipeShape);
            this.groupBox_pipe.Controls.Add(this.labelPP_PipeShape);
            this.groupBox_pipe.Controls.Add(this.labelPP_Diameter_Width);
            this.groupBox_pipe.Controls.Add(this.textBox_Diameter_Width);
            this.groupBox_pipe.Controls.Add(this.buttonPipeApply);
            this.groupBox_pipe.Controls.Add(this.buttonPipeRead);
            this.groupBox_pipe.Controls.Add(this.textBox_pipe_pf);
            this.groupBox_pipe.Controls.Add(this.label9);
            resources.ApplyResources(this.groupBox_pipe, "groupBox_pipe");
            this.groupBox_pipe.Name = "groupBox_pipe";
            this.groupBox_pipe.TabStop = false;
            // 
            // comboBox_Diameter_Width
            // 
            this.comboBox_Diameter_Width.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Diameter_Width.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_Diameter_Width, "comboBox_Diameter_Width");
            this.comboBox_Diameter_Width.Name = "comboBox_Diameter_Width";
            // 
            // labelPP_Height
            // 
            resources.ApplyResources(this.labelPP_Height, "labelPP_Height");
            this.labelPP_Height.Name = "labelPP_Height";
            // 
            // textBox_Height
            // 
            this.textBox_Height.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textBox_Height, "textBox_Height");
            this.textBox_Height.Name = "textBox_Height";
            // 
            // comboBoxProcessPipeShape
            // 
            this.comboBoxProcessPipeShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProcessPipeShape.FormattingEnabled = true;
            this.comboBoxProcessPipeShape.Items.AddRange(new object[] {
            resources.GetString("comboBoxProcessPipeShape.Items"),
            resources.GetString("comboBoxProcessPipeShape.Items1")});
            resources.ApplyResources(this.comboBoxProcessPipeShape, "comboBoxProcessPipeShape");
            this.comboBoxProcessPipeShape.Name = "comboBoxProcessPipeShape";
            this.comboBoxProcessPipeShape.SelectedIndexChanged += new System.EventHandler(this.comboBoxProcessPipeShape_SelectedIndexChanged);
            // 
            // labelPP_PipeShape
            // 
            resources.ApplyResources(this.labelPP_PipeShape, "labelPP_PipeShape");
            this.labelPP_PipeShape.Name = "labelPP_PipeShape";
            // 
            // labelPP_Diameter_Width
            // 
            resources.ApplyResources(this.labelPP_Diameter_Width, "labelPP_Diameter_Width");
            this.labelPP_Diameter_Width.Name = "labelPP_Diameter_Width";
            // 
            // textBox_Diameter_Width
            // 
            this.textBox_Diameter_Width.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textBox_Diameter_Width, "textBox_Diameter_Width");
            this.textBox_Diameter_Width.Name = "textBox_Diameter_Width";
            // 
            // buttonPipeApply
            // 
            resources.ApplyResources(this.buttonPipeApply, "buttonPipeApply");
            this.buttonPipeApply.Name = "buttonPipeApply";
            this.buttonPipeApply.UseVisualStyleBackColor = true;
            this.buttonPipeApply.Click += new System.EventHandler(this.buttonPipeApply_Click);
            // 
            // buttonPipeRead
            // 
            resources.ApplyResources(this.buttonPipeRead, "buttonPipeRead");
            this.buttonPipeRead.Name = "buttonPipeRead";
            this.buttonPipeRead.UseVisualStyleBackColor = true;
            this.buttonPipeRead.Click += new System.EventHandler(this.buttonPipeRead_Click);
            // 
            // textBox_pipe_pf
            // 
            resources.ApplyResources(this.textBox_pipe_pf, "textBox_pipe_pf");
            this.textBox_pipe_pf.Name = "textBox_pipe_pf";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.textBox_scalar);
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Controls.Add(this.buttonOffsetApply);
            this.groupBox5.Controls.Add(this.buttonOffsetRead);
            this.groupBox5.Controls.Add(this.label_temperature_unit);
            this.groupBox5.Controls.Add(this.label_lowcut_unit);
            this.groupBox5.Controls.Add(this.label_flow_unit);
            this.groupBox5.Controls.Add(this.textBox_lowcut);
            this.groupBox5.Controls.Add(this.textBox_temperature_offset);
            this.groupBox5.Controls.Add(this.textBox_flow_offset);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.label12);
            this.groupBox5.Controls.Add(this.label11);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // textBox_scalar
            // 
            resources.ApplyResources(this.textBox_scalar, "textBox_scalar");
            this.textBox_scalar.Name = "textBox_scalar";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // buttonOffsetApply
            // 
            resources.ApplyResources(this.buttonOffsetApply, "buttonOffsetApply");
            this.buttonOffsetApply.Name = "buttonOffsetApply";
            this.buttonOffsetApply.StateTimeIntervalMs = 2000;
            this.buttonOffsetApply.UseVisualStyleBackColor = true;
            this.buttonOffsetApply.Click += new System.EventHandler(this.buttonOffsetApply_Click);
            // 
            // buttonOffsetRead
            // 
            resources.ApplyResources(this.buttonOffsetRead, "buttonOffsetRead");
            this.buttonOffsetRead.Name = "buttonOffsetRead";
            this.buttonOffsetRead.UseVisualStyleBackColor = true;
            this.buttonOffsetRead.Click += new System.EventHandler(this.buttonOffsetRead_Click);
            // 
            // label_temperature_unit
            // 
            resources.ApplyResources(this.label_temperature_unit, "label_temperature_unit");
            this.label_temperature_unit.Name = "label_temperature_unit";
            // 
            // label_lowcut_unit
            // 
            resources.ApplyResources(this.label_lowcut_unit, "label_lowcut_unit");
            this.label_lowcut_unit.Name = "label_lowcut_unit";
            // 
            // label_flow_unit
            // 
            resources.ApplyResources(this.label_flow_unit, "label_flow_unit");
            this.label_flow_unit.Name = "label_flow_unit";
            // 
            // textBox_lowcut
            // 
            resources.ApplyResources(this.textBox_lowcut, "textBox_lowcut");
            this.textBox_lowcut.Name = "textBox_lowcut";
            // 
            // textBox_temperature_offset
            // 
            resources.ApplyResources(this.textBox_temperature_offset, "textBox_temperature_offset");
            this.textBox_temperature_offset.Name = "textBox_temperature_offset";
            // 
            // textBox_flow_offset
            // 
            resources.ApplyResources(this.textBox_flow_offset, "textBox_flow_offset");
            this.textBox_flow_offset.Name = "textBox_flow_offset";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // groupBoxModbusProtocol
            // 
            this.groupBoxModbusProtocol.Controls.Add(this.buttonSettingApply);
            this.groupBoxModbusProtocol.Controls.Add(this.buttonSettingRead);
            this.groupBoxModbusProtocol.Controls.Add(this.comboBoxDeviceFrameType);
            this.groupBoxModbusProtocol.Controls.Add(this.comboBoxDeviceBaudRate);
            this.groupBoxModbusProtocol.Controls.Add(this.label27);
            this.groupBoxModbusProtocol.Controls.Add(this.label25);
            this.groupBoxModbusProtocol.Controls.Add(this.numericUpDownDeviceID);
            this.groupBoxModbusProtocol.Controls.Add(this.label23);
            resources.ApplyResources(this.groupBoxModbusProtocol, "groupBoxModbusProtocol");
            this.groupBoxModbusProtocol.Name = "groupBoxModbusProtocol";
            this.groupBoxModbusProtocol.TabStop = false;
            // 
            // buttonSettingApply
            // 
            resources.ApplyResources(this.buttonSettingApply, "buttonSettingApply");
            this.buttonSettingApply.Name = "buttonSettingApply";
            this.buttonSettingApply.UseVisualStyleBackColor = true;
            this.buttonSettingApply.Click += new System.EventHandler(this.buttonSettingApply_Click);
            // 
            // buttonSettingRead
            // 
            resources.ApplyResources(this.buttonSettingRead, "buttonSettingRead");
            this.buttonSettingRead.Name = "buttonSettingRead";
            this.buttonSettingRead.UseVisualStyleBackColor = true;
            this.buttonSettingRead.Click += new System.EventHandler(this.buttonSettingRead_Click);
            // 
            // comboBoxDeviceFrameType
            // 
            this.comboBoxDeviceFrameType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDeviceFrameType.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDeviceFrameType, "comboBoxDeviceFrameType");
            this.comboBoxDeviceFrameType.Name = "comboBoxDeviceFrameType";
            // 
            // comboBoxDeviceBaudRate
            // 
            this.comboBoxDeviceBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDeviceBaudRate.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDeviceBaudRate, "comboBoxDeviceBaudRate");
            this.comboBoxDeviceBaudRate.Name = "comboBoxDeviceBaudRate";
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // numericUpDownDeviceID
            // 
            resources.ApplyResources(this.numericUpDownDeviceID, "numericUpDownDeviceID");
            this.numericUpDownDeviceID.Maximum = new decimal(new int[] {
            247,
            0,
            0,
            0});
            this.numericUpDownDeviceID.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownDeviceID.Name = "numericUpDownDeviceID";
            this.numericUpDownDeviceID.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.textBoxMenu_Info);
            this.groupBox10.Controls.Add(this.label20);
            this.groupBox10.Controls.Add(this.buttonSetting_Menu_Save);
            this.groupBox10.Controls.Add(this.buttonSetting_Menu_Open);
            this.groupBox10.Controls.Add(this.buttonSetting_Menu_Write);
            this.groupBox10.Controls.Add(this.buttonSetting_Menu_Read);
            resources.ApplyResources(this.groupBox10, "groupBox10");
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.TabStop = false;
            // 
            // textBoxMenu_Info
            // 
            this.textBoxMenu_Info.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxMenu_Info, "textBoxMenu_Info");
            this.textBoxMenu_Info.Name = "textBoxMenu_Info";
            this.textBoxMenu_Info.ReadOnly = true;
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // buttonSetting_Menu_Save
            // 
            resources.ApplyResources(this.buttonSetting_Menu_Save, "buttonSetting_Menu_Save");
            this.buttonSetting_Menu_Save.Name = "buttonSetting_Menu_Save";
            this.buttonSetting_Menu_Save.UseVisualStyleBackColor = true;
            this.buttonSetting_Menu_Save.Click += new System.EventHandler(this.buttonSetting_Menu_Save_Click);
            // 
            // buttonSetting_Menu_Open
            // 
            resources.ApplyResources(this.buttonSetting_Menu_Open, "buttonSetting_Menu_Open");
            this.buttonSetting_Menu_Open.Name = "buttonSetting_Menu_Open";
            this.buttonSetting_Menu_Open.UseVisualStyleBackColor = true;
            this.buttonSetting_Menu_Open.Click += new System.EventHandler(this.buttonSetting_Menu_Open_Click);
            // 
            // buttonSetting_Menu_Write
            // 
            resources.ApplyResources(this.buttonSetting_Menu_Write, "buttonSetting_Menu_Write");
            this.buttonSetting_Menu_Write.Name = "buttonSetting_Menu_Write";
            this.buttonSetting_Menu_Write.UseVisualStyleBackColor = true;
            this.buttonSetting_Menu_Write.Click += new System.EventHandler(this.buttonSetting_Menu_Write_Click);
            // 
            // buttonSetting_Menu_Read
            // 
            resources.ApplyResources(this.buttonSetting_Menu_Read, "buttonSetting_Menu_Read");
            this.buttonSetting_Menu_Read.Name = "buttonSetting_Menu_Read";
            this.buttonSetting_Menu_Read.UseVisualStyleBackColor = true;
            this.buttonSetting_Menu_Read.Click += new System.EventHandler(this.buttonSetting_Menu_Read_Click);
            // 
            // tabPageCalib
            // 
            this.tabPageCalib.Controls.Add(this.buttonInterEnable);
            this.tabPageCalib.Controls.Add(this.buttonInterResetChart);
            this.tabPageCalib.Controls.Add(this.chartInter);
            this.tabPageCalib.Controls.Add(this.buttonInterApply);
            this.tabPageCalib.Controls.Add(this.buttonInterRead);
            this.tabPageCalib.Controls.Add(this.dataGridViewInter);
            resources.ApplyResources(this.tabPageCalib, "tabPageCalib");
            this.tabPageCalib.Name = "tabPageCalib";
            this.tabPageCalib.UseVisualStyleBackColor = true;
            // 
            // buttonInterEnable
            // 
            this.buttonInterEnable.ActiveState = false;
            this.buttonInterEnable.BarHeight = 5;
            this.buttonInterEnable.BarMarginY = 5;
            resources.ApplyResources(this.buttonInterEnable, "buttonInterEnable");
            this.buttonInterEnable.Name = "buttonInterEnable";
            this.buttonInterEnable.UseVisualStyleBackColor = true;
            this.buttonInterEnable.Click += new System.EventHandler(this.buttonInterEnable_Click);
            // 
            // buttonInterResetChart
            // 
            resources.ApplyResources(this.buttonInterResetChart, "buttonInterResetChart");
            this.buttonInterResetChart.Name = "buttonInterResetChart";
            this.buttonInterResetChart.UseVisualStyleBackColor = true;
            this.buttonInterResetChart.Click += new System.EventHandler(this.buttonInterResetChart_Click);
            // 
            // chartInter
            // 
            chartArea2.Name = "ChartArea1";
            this.chartInter.ChartAreas.Add(chartArea2);
            legend2.Name = "Legend1";
            this.chartInter.Legends.Add(legend2);
            resources.ApplyResources(this.chartInter, "chartInter");
            this.chartInter.Name = "chartInter";
            series2.ChartArea = "ChartArea1";
            series2.Legend = "Legend1";
            series2.Name = "Series1";
            this.chartInter.Series.Add(series2);
            // 
            // buttonInterApply
            // 
            resources.ApplyResources(this.buttonInterApply, "buttonInterApply");
            this.buttonInterApply.Name = "buttonInterApply";
            this.buttonInterApply.UseVisualStyleBackColor = true;
            this.buttonInterApply.Click += new System.EventHandler(this.buttonInterApply_Click);
            // 
            // buttonInterRead
            // 
            resources.ApplyResources(this.buttonInterRead, "buttonInterRead");
            this.buttonInterRead.Name = "buttonInterRead";
            this.buttonInterRead.UseVisualStyleBackColor = true;
            this.buttonInterRead.Click += new System.EventHandler(this.buttonInterRead_Click);
            // 
            // dataGridViewInter
            // 
            this.dataGridViewInter.AllowUserToAddRows = false;
            this.dataGridViewInter.AllowUserToDeleteRows = false;
            this.dataGridViewInter.AllowUserToResizeRows = false;
            this.dataGridViewInter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridViewInter, "dataGridViewInter");
            this.dataGridViewInter.Name = "dataGridViewInter";
            this.dataGridViewInter.RowTemplate.Height = 24;
            this.dataGridViewInter.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewInter_CellEndEdit);
            this.dataGridViewInter.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewInter_CellValidating);
            this.dataGridViewInter.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewInter_RowValidating);
            // 
            // tabPageInfo
            // 
            this.tabPageInfo.Controls.Add(this.labelInfo_Installation);
            this.tabPageInfo.Controls.Add(this.label41);
            this.tabPageInfo.Controls.Add(this.labelInfo_CalUnit);
            this.tabPageInfo.Controls.Add(this.label5);
            this.tabPageInfo.Controls.Add(this.label3);
            this.tabPageInfo.Controls.Add(this.labelInfo_Total);
            this.tabPageInfo.Controls.Add(this.labelInfo_LogFileName);
            this.tabPageInfo.Controls.Add(this.labelInfo_FactoryMode);
            this.tabPageInfo.Controls.Add(this.label64);
            this.tabPageInfo.Controls.Add(this.label47);
            this.tabPageInfo.Controls.Add(this.labelInfo_AI);
            this.tabPageInfo.Controls.Add(this.label55);
            this.tabPageInfo.Controls.Add(this.label38);
            this.tabPageInfo.Controls.Add(this.labelInfo_Volt);
            this.tabPageInfo.Controls.Add(this.label36);
            this.tabPageInfo.Controls.Add(this.labelInfo_CalibCurr);
            this.tabPageInfo.Controls.Add(this.buttonInfo_Write);
            this.tabPageInfo.Controls.Add(this.buttonInfo_Open);
            this.tabPageInfo.Controls.Add(this.labelInfo_DAC1_Curr);
            this.tabPageInfo.Controls.Add(this.label79);
            this.tabPageInfo.Controls.Add(this.labelInfo_DAC1_Volt);
            this.tabPageInfo.Controls.Add(this.label81);
            this.tabPageInfo.Controls.Add(this.label73);
            this.tabPageInfo.Controls.Add(this.labelInfo_AO);
            this.tabPageInfo.Controls.Add(this.label48);
            this.tabPageInfo.Controls.Add(this.labelInfo_ModelName);
            this.tabPageInfo.Controls.Add(this.label26);
            this.tabPageInfo.Controls.Add(this.labelInfo_RHCalDate);
            this.tabPageInfo.Controls.Add(this.label24);
            this.tabPageInfo.Controls.Add(this.labelInfo_SerialNo);
            this.tabPageInfo.Controls.Add(this.label22);
            this.tabPageInfo.Controls.Add(this.labelInfo_FwChkSum);
            this.tabPageInfo.Controls.Add(this.label21);
            this.tabPageInfo.Controls.Add(this.labelInfo_FwVer);
            resources.ApplyResources(this.tabPageInfo, "tabPageInfo");
            this.tabPageInfo.Name = "tabPageInfo";
            this.tabPageInfo.UseVisualStyleBackColor = true;
            // 
            // labelInfo_Installation
            // 
            resources.ApplyResources(this.labelInfo_Installation, "labelInfo_Installation");
            this.labelInfo_Installation.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_Installation.Name = "labelInfo_Installation";
            // 
            // label41
            // 
            resources.ApplyResources(this.label41, "label41");
            this.label41.Name = "label41";
            // 
            // labelInfo_CalUnit
            // 
            resources.ApplyResources(this.labelInfo_CalUnit, "labelInfo_CalUnit");
            this.labelInfo_CalUnit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_CalUnit.Name = "labelInfo_CalUnit";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // labelInfo_Total
            // 
            resources.ApplyResources(this.labelInfo_Total, "labelInfo_Total");
            this.labelInfo_Total.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_Total.Name = "labelInfo_Total";
            // 
            // labelInfo_LogFileName
            // 
            resources.ApplyResources(this.labelInfo_LogFileName, "labelInfo_LogFileName");
            this.labelInfo_LogFileName.Name = "labelInfo_LogFileName";
            // 
            // labelInfo_FactoryMode
            // 
            resources.ApplyResources(this.labelInfo_FactoryMode, "labelInfo_FactoryMode");
            this.labelInfo_FactoryMode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_FactoryMode.Name = "labelInfo_FactoryMode";
            // 
            // label64
            // 
            resources.ApplyResources(this.label64, "label64");
            this.label64.Name = "label64";
            // 
            // label47
            // 
            resources.ApplyResources(this.label47, "label47");
            this.label47.Name = "label47";
            // 
            // labelInfo_AI
            // 
            resources.ApplyResources(this.labelInfo_AI, "labelInfo_AI");
            this.labelInfo_AI.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_AI.Name = "labelInfo_AI";
            // 
            // label55
            // 
            resources.ApplyResources(this.label55, "label55");
            this.label55.Name = "label55";
            // 
            // label38
            // 
            resources.ApplyResources(this.label38, "label38");
            this.label38.Name = "label38";
            // 
            // labelInfo_Volt
            // 
            resources.ApplyResources(this.labelInfo_Volt, "labelInfo_Volt");
            this.labelInfo_Volt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_Volt.Name = "labelInfo_Volt";
            // 
            // label36
            // 
            resources.ApplyResources(this.label36, "label36");
            this.label36.Name = "label36";
            // 
            // labelInfo_CalibCurr
            // 
            resources.ApplyResources(this.labelInfo_CalibCurr, "labelInfo_CalibCurr");
            this.labelInfo_CalibCurr.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_CalibCurr.Name = "labelInfo_CalibCurr";
            // 
            // buttonInfo_Write
            // 
            resources.ApplyResources(this.buttonInfo_Write, "buttonInfo_Write");
            this.buttonInfo_Write.Name = "buttonInfo_Write";
            this.buttonInfo_Write.UseVisualStyleBackColor = true;
            this.buttonInfo_Write.Click += new System.EventHandler(this.buttonInfo_Write_Click);
            // 
            // buttonInfo_Open
            // 
            resources.ApplyResources(this.buttonInfo_Open, "buttonInfo_Open");
            this.buttonInfo_Open.Name = "buttonInfo_Open";
            this.buttonInfo_Open.UseVisualStyleBackColor = true;
            this.buttonInfo_Open.Click += new System.EventHandler(this.buttonInfo_Open_Click);
            // 
            // labelInfo_DAC1_Curr
            // 
            resources.ApplyResources(this.labelInfo_DAC1_Curr, "labelInfo_DAC1_Curr");
            this.labelInfo_DAC1_Curr.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_DAC1_Curr.Name = "labelInfo_DAC1_Curr";
            // 
            // label79
            // 
            resources.ApplyResources(this.label79, "label79");
            this.label79.Name = "label79";
            // 
            // labelInfo_DAC1_Volt
            // 
            resources.ApplyResources(this.labelInfo_DAC1_Volt, "labelInfo_DAC1_Volt");
            this.labelInfo_DAC1_Volt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_DAC1_Volt.Name = "labelInfo_DAC1_Volt";
            // 
            // label81
            // 
            resources.ApplyResources(this.label81, "label81");
            this.label81.Name = "label81";
            // 
            // label73
            // 
            resources.ApplyResources(this.label73, "label73");
            this.label73.Name = "label73";
            // 
            // labelInfo_AO
            // 
            resources.ApplyResources(this.labelInfo_AO, "labelInfo_AO");
            this.labelInfo_AO.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_AO.Name = "labelInfo_AO";
            // 
            // label48
            // 
            resources.ApplyResources(this.label48, "label48");
            this.label48.Name = "label48";
            // 
            // labelInfo_ModelName
            // 
            resources.ApplyResources(this.labelInfo_ModelName, "labelInfo_ModelName");
            this.labelInfo_ModelName.BackColor = System.Drawing.Color.Transparent;
            this.labelInfo_ModelName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_ModelName.Name = "labelInfo_ModelName";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // labelInfo_RHCalDate
            // 
            resources.ApplyResources(this.labelInfo_RHCalDate, "labelInfo_RHCalDate");
            this.labelInfo_RHCalDate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_RHCalDate.Name = "labelInfo_RHCalDate";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // labelInfo_SerialNo
            // 
            resources.ApplyResources(this.labelInfo_SerialNo, "labelInfo_SerialNo");
            this.labelInfo_SerialNo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_SerialNo.Name = "labelInfo_SerialNo";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // labelInfo_FwChkSum
            // 
            resources.ApplyResources(this.labelInfo_FwChkSum, "labelInfo_FwChkSum");
            this.labelInfo_FwChkSum.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_FwChkSum.Name = "labelInfo_FwChkSum";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // labelInfo_FwVer
            // 
            resources.ApplyResources(this.labelInfo_FwVer, "labelInfo_FwVer");
            this.labelInfo_FwVer.BackColor = System.Drawing.Color.Transparent;
            this.labelInfo_FwVer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelInfo_FwVer.Name = "labelInfo_FwVer";
            // 
            // tabPageTotalizer
            // 
            this.tabPageTotalizer.Controls.Add(this.groupBoxTotaliser);
            this.tabPageTotalizer.Controls.Add(this.comboBox_totalizer_factor1);
            this.tabPageTotalizer.Controls.Add(this.button_total1_scaling_factor2_set);
            this.tabPageTotalizer.Controls.Add(this.button_total1_scaling_factor1_set);
            this.tabPageTotalizer.Controls.Add(this.label1);
            this.tabPageTotalizer.Controls.Add(this.textBox_total1_scaling_factor1);
            this.tabPageTotalizer.Controls.Add(this.textBox_total1_scaling_factor2);
            this.tabPageTotalizer.Controls.Add(this.label2);
            this.tabPageTotalizer.Controls.Add(this.comboBox_totalizer_factor2);
            resources.ApplyResources(this.tabPageTotalizer, "tabPageTotalizer");
            this.tabPageTotalizer.Name = "tabPageTotalizer";
            this.tabPageTotalizer.UseVisualStyleBackColor = true;
            // 
            // groupBoxTotaliser
            // 
            this.groupBoxTotaliser.Controls.Add(this.button_total2_reset);
            this.groupBoxTotaliser.Controls.Add(this.button_total1_reset);
            this.groupBoxTotaliser.Controls.Add(this.button_total1_enable);
            this.groupBoxTotaliser.Controls.Add(this.button_total2_enable);
            this.groupBoxTotaliser.Controls.Add(this.button_totalizer_enable);
            this.groupBoxTotaliser.Controls.Add(this.textBox_total1_accumulation_unit1);
            this.groupBoxTotaliser.Controls.Add(this.textBox_total1_accumulation_flow1);
            this.groupBoxTotaliser.Controls.Add(this.label35);
            this.groupBoxTotaliser.Controls.Add(this.textBox_total1_volume_unit);
            this.groupBoxTotaliser.Controls.Add(this.textBox_total1_volume_rate);
            this.groupBoxTotaliser.Controls.Add(this.textBox_total1_volume_label);
            this.groupBoxTotaliser.Controls.Add(this.textBox_total1_velocity_unit);
            this.groupBoxTotaliser.Controls.Add(this.textBox_total1_velocity_rate);
            this.groupBoxTotaliser.Controls.Add(this.label62);
            this.groupBoxTotaliser.Controls.Add(this.textBox_total1_accumulation_flow2);
            this.groupBoxTotaliser.Controls.Add(this.label4);
            this.groupBoxTotaliser.Controls.Add(this.textBox_total1_accumulation_unit2);
            resources.ApplyResources(this.groupBoxTotaliser, "groupBoxTotaliser");
            this.groupBoxTotaliser.Name = "groupBoxTotaliser";
            this.groupBoxTotaliser.TabStop = false;
            // 
            // button_total2_reset
            // 
            resources.ApplyResources(this.button_total2_reset, "button_total2_reset");
            this.button_total2_reset.Name = "button_total2_reset";
            this.button_total2_reset.StateTimeIntervalMs = 2000;
            this.button_total2_reset.UseVisualStyleBackColor = true;
            this.button_total2_reset.Click += new System.EventHandler(this.button_total2_reset_Click);
            // 
            // button_total1_reset
            // 
            resources.ApplyResources(this.button_total1_reset, "button_total1_reset");
            this.button_total1_reset.Name = "button_total1_reset";
            this.button_total1_reset.StateTimeIntervalMs = 2000;
            this.button_total1_reset.UseVisualStyleBackColor = true;
            this.button_total1_reset.Click += new System.EventHandler(this.button_total1_reset_Click);
            // 
            // button_total1_enable
            // 
            this.button_total1_enable.ActiveState = false;
            this.button_total1_enable.BarHeight = 5;
            this.button_total1_enable.BarMarginY = 3;
            resources.ApplyResources(this.button_total1_enable, "button_total1_enable");
            this.button_total1_enable.Name = "button_total1_enable";
            this.button_total1_enable.UseVisualStyleBackColor = true;
            this.button_total1_enable.Click += new System.EventHandler(this.button_total1_enable_Click);
            // 
            // button_total2_enable
            // 
            this.button_total2_enable.ActiveState = false;
            this.button_total2_enable.BarHeight = 5;
            this.button_total2_enable.BarMarginY = 3;
            resources.ApplyResources(this.button_total2_enable, "button_total2_enable");
            this.button_total2_enable.Name = "button_total2_enable";
            this.button_total2_enable.UseVisualStyleBackColor = true;
            this.button_total2_enable.Click += new System.EventHandler(this.button_total2_enable_Click);
            // 
            // button_totalizer_enable
            // 
            this.button_totalizer_enable.ActiveState = false;
            this.button_totalizer_enable.BarHeight = 6;
            this.button_totalizer_enable.BarMarginY = 4;
            resources.ApplyResources(this.button_totalizer_enable, "button_totalizer_enable");
            this.button_totalizer_enable.Name = "button_totalizer_enable";
            this.button_totalizer_enable.UseVisualStyleBackColor = true;
            this.button_totalizer_enable.Click += new System.EventHandler(this.button_totalizer_enable_Click);
            // 
            // textBox_total1_accumulation_unit1
            // 
            resources.ApplyResources(this.textBox_total1_accumulation_unit1, "textBox_total1_accumulation_unit1");
            this.textBox_total1_accumulation_unit1.Name = "textBox_total1_accumulation_unit1";
            // 
            // textBox_total1_accumulation_flow1
            // 
            this.textBox_total1_accumulation_flow1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textBox_total1_accumulation_flow1, "textBox_total1_accumulation_flow1");
            this.textBox_total1_accumulation_flow1.Name = "textBox_total1_accumulation_flow1";
            this.textBox_total1_accumulation_flow1.ReadOnly = true;
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.Name = "label35";
            // 
            // textBox_total1_volume_unit
            // 
            resources.ApplyResources(this.textBox_total1_volume_unit, "textBox_total1_volume_unit");
            this.textBox_total1_volume_unit.Name = "textBox_total1_volume_unit";
            this.textBox_total1_volume_unit.DoubleClick += new System.EventHandler(this.textBox_total1_volume_unit_DoubleClick);
            // 
            // textBox_total1_volume_rate
            // 
            this.textBox_total1_volume_rate.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textBox_total1_volume_rate, "textBox_total1_volume_rate");
            this.textBox_total1_volume_rate.Name = "textBox_total1_volume_rate";
            this.textBox_total1_volume_rate.ReadOnly = true;
            // 
            // textBox_total1_volume_label
            // 
            resources.ApplyResources(this.textBox_total1_volume_label, "textBox_total1_volume_label");
            this.textBox_total1_volume_label.Name = "textBox_total1_volume_label";
            // 
            // textBox_total1_velocity_unit
            // 
            resources.ApplyResources(this.textBox_total1_velocity_unit, "textBox_total1_velocity_unit");
            this.textBox_total1_velocity_unit.Name = "textBox_total1_velocity_unit";
            // 
            // textBox_total1_velocity_rate
            // 
            this.textBox_total1_velocity_rate.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textBox_total1_velocity_rate, "textBox_total1_velocity_rate");
            this.textBox_total1_velocity_rate.Name = "textBox_total1_velocity_rate";
            this.textBox_total1_velocity_rate.ReadOnly = true;
            // 
            // label62
            // 
            resources.ApplyResources(this.label62, "label62");
            this.label62.Name = "label62";
            // 
            // textBox_total1_accumulation_flow2
            // 
            this.textBox_total1_accumulation_flow2.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textBox_total1_accumulation_flow2, "textBox_total1_accumulation_flow2");
            this.textBox_total1_accumulation_flow2.Name = "textBox_total1_accumulation_flow2";
            this.textBox_total1_accumulation_flow2.ReadOnly = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // textBox_total1_accumulation_unit2
            // 
            resources.ApplyResources(this.textBox_total1_accumulation_unit2, "textBox_total1_accumulation_unit2");
            this.textBox_total1_accumulation_unit2.Name = "textBox_total1_accumulation_unit2";
            // 
            // comboBox_totalizer_factor1
            // 
            this.comboBox_totalizer_factor1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_totalizer_factor1, "comboBox_totalizer_factor1");
            this.comboBox_totalizer_factor1.Name = "comboBox_totalizer_factor1";
            this.comboBox_totalizer_factor1.SelectedIndexChanged += new System.EventHandler(this.comboBox_totalizer_factor1_SelectedIndexChanged);
            // 
            // button_total1_scaling_factor2_set
            // 
            resources.ApplyResources(this.button_total1_scaling_factor2_set, "button_total1_scaling_factor2_set");
            this.button_total1_scaling_factor2_set.Name = "button_total1_scaling_factor2_set";
            this.button_total1_scaling_factor2_set.UseVisualStyleBackColor = true;
            this.button_total1_scaling_factor2_set.Click += new System.EventHandler(this.button_total1_scaling_factor2_set_Click);
            // 
            // button_total1_scaling_factor1_set
            // 
            resources.ApplyResources(this.button_total1_scaling_factor1_set, "button_total1_scaling_factor1_set");
            this.button_total1_scaling_factor1_set.Name = "button_total1_scaling_factor1_set";
            this.button_total1_scaling_factor1_set.UseVisualStyleBackColor = true;
            this.button_total1_scaling_factor1_set.Click += new System.EventHandler(this.button_total1_scaling_factor1_set_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBox_total1_scaling_factor1
            // 
            this.textBox_total1_scaling_factor1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textBox_total1_scaling_factor1, "textBox_total1_scaling_factor1");
            this.textBox_total1_scaling_factor1.Name = "textBox_total1_scaling_factor1";
            // 
            // textBox_total1_scaling_factor2
            // 
            this.textBox_total1_scaling_factor2.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textBox_total1_scaling_factor2, "textBox_total1_scaling_factor2");
            this.textBox_total1_scaling_factor2.Name = "textBox_total1_scaling_factor2";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBox_totalizer_factor2
            // 
            this.comboBox_totalizer_factor2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_totalizer_factor2, "comboBox_totalizer_factor2");
            this.comboBox_totalizer_factor2.Name = "comboBox_totalizer_factor2";
            this.comboBox_totalizer_factor2.SelectedIndexChanged += new System.EventHandler(this.comboBox_totalizer_factor2_SelectedIndexChanged);
            // 
            // tabPageFactory
            // 
            this.tabPageFactory.Controls.Add(this.buttonFat_Calib_Tair);
            this.tabPageFactory.Controls.Add(this.groupBox4);
            this.tabPageFactory.Controls.Add(this.label54);
            this.tabPageFactory.Controls.Add(this.labelFat_CTA);
            this.tabPageFactory.Controls.Add(this.labelFat_Ts1);
            this.tabPageFactory.Controls.Add(this.groupBox1);
            this.tabPageFactory.Controls.Add(this.groupBox3);
            this.tabPageFactory.Controls.Add(this.buttonMNF_SW);
            this.tabPageFactory.Controls.Add(this.buttonFat_Calib_Backup_Ex);
            this.tabPageFactory.Controls.Add(this.buttonFat_Calib_Recall_Ex);
            resources.ApplyResources(this.tabPageFactory, "tabPageFactory");
            this.tabPageFactory.Name = "tabPageFactory";
            this.tabPageFactory.UseVisualStyleBackColor = true;
            // 
            // buttonFat_Calib_Tair
            // 
            resources.ApplyResources(this.buttonFat_Calib_Tair, "buttonFat_Calib_Tair");
            this.buttonFat_Calib_Tair.Name = "buttonFat_Calib_Tair";
            this.buttonFat_Calib_Tair.UseVisualStyleBackColor = true;
            this.buttonFat_Calib_Tair.Click += new System.EventHandler(this.buttonFat_Calib_Tair_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.button_cta_back_correction);
            this.groupBox4.Controls.Add(this.label32);
            this.groupBox4.Controls.Add(this.textBox_Back_Flow_Offset);
            this.groupBox4.Controls.Add(this.numericUpDown_warmup_time);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.button_cta_autozero);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.textBox_Tcomp_cta_adj);
            this.groupBox4.Controls.Add(this.button_cta_init);
            this.groupBox4.Controls.Add(this.label45);
            this.groupBox4.Controls.Add(this.label40);
            this.groupBox4.Controls.Add(this.textBox_Tcomp_C1);
            this.groupBox4.Controls.Add(this.textBox_Tcomp_C2);
            this.groupBox4.Controls.Add(this.button_Tcomp_K_read);
            this.groupBox4.Controls.Add(this.button_Tcomp_K_write);
            this.groupBox4.Controls.Add(this.button_cta_compensation);
            this.groupBox4.Controls.Add(this.button_cta_write);
            this.groupBox4.Controls.Add(this.OriginalDataGrid);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // button_cta_back_correction
            // 
            this.button_cta_back_correction.ActiveState = false;
            this.button_cta_back_correction.BarHeight = 5;
            this.button_cta_back_correction.BarMarginY = 3;
            resources.ApplyResources(this.button_cta_back_correction, "button_cta_back_correction");
            this.button_cta_back_correction.Name = "button_cta_back_correction";
            this.button_cta_back_correction.UseVisualStyleBackColor = true;
            this.button_cta_back_correction.Click += new System.EventHandler(this.button_cta_back_correction_Click);
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // 
            // textBox_Back_Flow_Offset
            // 
            this.textBox_Back_Flow_Offset.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textBox_Back_Flow_Offset, "textBox_Back_Flow_Offset");
            this.textBox_Back_Flow_Offset.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBox_Back_Flow_Offset.Name = "textBox_Back_Flow_Offset";
            this.textBox_Back_Flow_Offset.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_Back_Flow_Offset_KeyDown);
            // 
            // numericUpDown_warmup_time
            // 
            resources.ApplyResources(this.numericUpDown_warmup_time, "numericUpDown_warmup_time");
            this.numericUpDown_warmup_time.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numericUpDown_warmup_time.Name = "numericUpDown_warmup_time";
            this.numericUpDown_warmup_time.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // button_cta_autozero
            // 
            this.button_cta_autozero.ActiveState = false;
            this.button_cta_autozero.BarHeight = 5;
            this.button_cta_autozero.BarMarginY = 3;
            resources.ApplyResources(this.button_cta_autozero, "button_cta_autozero");
            this.button_cta_autozero.Name = "button_cta_autozero";
            this.button_cta_autozero.UseVisualStyleBackColor = true;
            this.button_cta_autozero.Click += new System.EventHandler(this.button_cta_autozero_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // textBox_Tcomp_cta_adj
            // 
            this.textBox_Tcomp_cta_adj.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textBox_Tcomp_cta_adj, "textBox_Tcomp_cta_adj");
            this.textBox_Tcomp_cta_adj.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBox_Tcomp_cta_adj.Name = "textBox_Tcomp_cta_adj";
            // 
            // button_cta_init
            // 
            resources.ApplyResources(this.button_cta_init, "button_cta_init");
            this.button_cta_init.Name = "button_cta_init";
            this.button_cta_init.StateTimeIntervalMs = 2000;
            this.button_cta_init.UseVisualStyleBackColor = true;
            this.button_cta_init.Click += new System.EventHandler(this.button_cta_init_Click);
            // 
            // label45
            // 
            resources.ApplyResources(this.label45, "label45");
            this.label45.Name = "label45";
            // 
            // label40
            // 
            resources.ApplyResources(this.label40, "label40");
            this.label40.Name = "label40";
            // 
            // textBox_Tcomp_C1
            // 
            this.textBox_Tcomp_C1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textBox_Tcomp_C1, "textBox_Tcomp_C1");
            this.textBox_Tcomp_C1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBox_Tcomp_C1.Name = "textBox_Tcomp_C1";
            // 
            // textBox_Tcomp_C2
            // 
            this.textBox_Tcomp_C2.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.textBox_Tcomp_C2, "textBox_Tcomp_C2");
            this.textBox_Tcomp_C2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBox_Tcomp_C2.Name = "textBox_Tcomp_C2";
            // 
            // button_Tcomp_K_read
            // 
            resources.ApplyResources(this.button_Tcomp_K_read, "button_Tcomp_K_read");
            this.button_Tcomp_K_read.Name = "button_Tcomp_K_read";
            this.button_Tcomp_K_read.UseVisualStyleBackColor = true;
            this.button_Tcomp_K_read.Click += new System.EventHandler(this.button_Tcomp_K_read_Click);
            // 
            // button_Tcomp_K_write
            // 
            resources.ApplyResources(this.button_Tcomp_K_write, "button_Tcomp_K_write");
            this.button_Tcomp_K_write.Name = "button_Tcomp_K_write";
            this.button_Tcomp_K_write.UseVisualStyleBackColor = true;
            this.button_Tcomp_K_write.Click += new System.EventHandler(this.button_Tcomp_K_write_Click);
            // 
            // button_cta_compensation
            // 
            this.button_cta_compensation.ActiveState = false;
            this.button_cta_compensation.BarHeight = 5;
            this.button_cta_compensation.BarMarginY = 3;
            resources.ApplyResources(this.button_cta_compensation, "button_cta_compensation");
            this.button_cta_compensation.Name = "button_cta_compensation";
            this.button_cta_compensation.UseVisualStyleBackColor = true;
            this.button_cta_compensation.Click += new System.EventHandler(this.button_cta_compensation_Click);
            // 
            // button_cta_write
            // 
            resources.ApplyResources(this.button_cta_write, "button_cta_write");
            this.button_cta_write.Name = "button_cta_write";
            this.button_cta_write.StateTimeIntervalMs = 2000;
            this.button_cta_write.UseVisualStyleBackColor = true;
            this.button_cta_write.Click += new System.EventHandler(this.button_cta_write_Click);
            // 
            // OriginalDataGrid
            // 
            this.OriginalDataGrid.AllowUserToAddRows = false;
            this.OriginalDataGrid.AllowUserToDeleteRows = false;
            this.OriginalDataGrid.AllowUserToResizeColumns = false;
            this.OriginalDataGrid.AllowUserToResizeRows = false;
            this.OriginalDataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.OriginalDataGrid.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            resources.ApplyResources(this.OriginalDataGrid, "OriginalDataGrid");
            this.OriginalDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.OriginalDataGrid.MultiSelect = false;
            this.OriginalDataGrid.Name = "OriginalDataGrid";
            this.OriginalDataGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.OriginalDataGrid.RowTemplate.Height = 24;
            this.OriginalDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.OriginalDataGrid.RowHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.OriginalDataGrid_RowHeaderMouseDoubleClick);
            // 
            // label54
            // 
            resources.ApplyResources(this.label54, "label54");
            this.label54.Name = "label54";
            // 
            // labelFat_CTA
            // 
            resources.ApplyResources(this.labelFat_CTA, "labelFat_CTA");
            this.labelFat_CTA.Name = "labelFat_CTA";
            // 
            // labelFat_Ts1
            // 
            resources.ApplyResources(this.labelFat_Ts1, "labelFat_Ts1");
            this.labelFat_Ts1.Name = "labelFat_Ts1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonCh2Relay);
            this.groupBox1.Controls.Add(this.buttonAnalogOutputCalibPoint);
            this.groupBox1.Controls.Add(this.labelAnalogOutputUnit);
            this.groupBox1.Controls.Add(this.textBoxAnalogOutput);
            this.groupBox1.Controls.Add(this.buttonCh2Curr);
            this.groupBox1.Controls.Add(this.buttonCh2Volt);
            this.groupBox1.Controls.Add(this.buttonCh1Curr);
            this.groupBox1.Controls.Add(this.buttonCh1Volt);
            this.groupBox1.Controls.Add(this.labelAnalogOutput);
            this.groupBox1.Controls.Add(this.buttonAnalogOutputCalib);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // buttonCh2Relay
            // 
            this.buttonCh2Relay.ActiveState = false;
            this.buttonCh2Relay.BarHeight = 8;
            this.buttonCh2Relay.BarMarginY = 4;
            resources.ApplyResources(this.buttonCh2Relay, "buttonCh2Relay");
            this.buttonCh2Relay.Name = "buttonCh2Relay";
            this.buttonCh2Relay.UseVisualStyleBackColor = true;
            this.buttonCh2Relay.Click += new System.EventHandler(this.buttonCh2Relay_Click);
            // 
            // buttonAnalogOutputCalibPoint
            // 
            resources.ApplyResources(this.buttonAnalogOutputCalibPoint, "buttonAnalogOutputCalibPoint");
            this.buttonAnalogOutputCalibPoint.Name = "buttonAnalogOutputCalibPoint";
            this.buttonAnalogOutputCalibPoint.UseVisualStyleBackColor = true;
            this.buttonAnalogOutputCalibPoint.Click += new System.EventHandler(this.buttonAnalogOutputCalibPoint_Click);
            // 
            // labelAnalogOutputUnit
            // 
            resources.ApplyResources(this.labelAnalogOutputUnit, "labelAnalogOutputUnit");
            this.labelAnalogOutputUnit.Name = "labelAnalogOutputUnit";
            // 
            // textBoxAnalogOutput
            // 
            resources.ApplyResources(this.textBoxAnalogOutput, "textBoxAnalogOutput");
            this.textBoxAnalogOutput.Name = "textBoxAnalogOutput";
            this.textBoxAnalogOutput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAnalogOutput_KeyPress);
            // 
            // buttonCh2Curr
            // 
            resources.ApplyResources(this.buttonCh2Curr, "buttonCh2Curr");
            this.buttonCh2Curr.Name = "buttonCh2Curr";
            this.buttonCh2Curr.UseVisualStyleBackColor = true;
            this.buttonCh2Curr.Click += new System.EventHandler(this.buttonCh2Curr_Click);
            // 
            // buttonCh2Volt
            // 
            resources.ApplyResources(this.buttonCh2Volt, "buttonCh2Volt");
            this.buttonCh2Volt.Name = "buttonCh2Volt";
            this.buttonCh2Volt.UseVisualStyleBackColor = true;
            this.buttonCh2Volt.Click += new System.EventHandler(this.buttonCh2Volt_Click);
            // 
            // buttonCh1Curr
            // 
            resources.ApplyResources(this.buttonCh1Curr, "buttonCh1Curr");
            this.buttonCh1Curr.Name = "buttonCh1Curr";
            this.buttonCh1Curr.UseVisualStyleBackColor = true;
            this.buttonCh1Curr.Click += new System.EventHandler(this.buttonCh1Curr_Click);
            // 
            // buttonCh1Volt
            // 
            resources.ApplyResources(this.buttonCh1Volt, "buttonCh1Volt");
            this.buttonCh1Volt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonCh1Volt.Name = "buttonCh1Volt";
            this.buttonCh1Volt.UseVisualStyleBackColor = true;
            this.buttonCh1Volt.Click += new System.EventHandler(this.buttonCh1Volt_Click);
            // 
            // labelAnalogOutput
            // 
            resources.ApplyResources(this.labelAnalogOutput, "labelAnalogOutput");
            this.labelAnalogOutput.Name = "labelAnalogOutput";
            // 
            // buttonAnalogOutputCalib
            // 
            resources.ApplyResources(this.buttonAnalogOutputCalib, "buttonAnalogOutputCalib");
            this.buttonAnalogOutputCalib.Name = "buttonAnalogOutputCalib";
            this.buttonAnalogOutputCalib.UseVisualStyleBackColor = true;
            this.buttonAnalogOutputCalib.Click += new System.EventHandler(this.buttonAnalogOutputCalib_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.button_Ts1_Lower);
            this.groupBox3.Controls.Add(this.button_Ts1_Upper);
            this.groupBox3.Controls.Add(this.button_Ts1_Refer);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // button_Ts1_Lower
            // 
            resources.ApplyResources(this.button_Ts1_Lower, "button_Ts1_Lower");
            this.button_Ts1_Lower.Name = "button_Ts1_Lower";
            this.button_Ts1_Lower.StateTimeIntervalMs = 2000;
            this.button_Ts1_Lower.UseVisualStyleBackColor = true;
            this.button_Ts1_Lower.Click += new System.EventHandler(this.button_Ts1_Lower_Click);
            // 
            // button_Ts1_Upper
            // 
            resources.ApplyResources(this.button_Ts1_Upper, "button_Ts1_Upper");
            this.button_Ts1_Upper.Name = "button_Ts1_Upper";
            this.button_Ts1_Upper.StateTimeIntervalMs = 2000;
            this.button_Ts1_Upper.UseVisualStyleBackColor = true;
            this.button_Ts1_Upper.Click += new System.EventHandler(this.button_Ts1_Upper_Click);
            // 
            // button_Ts1_Refer
            // 
            resources.ApplyResources(this.button_Ts1_Refer, "button_Ts1_Refer");
            this.button_Ts1_Refer.Name = "button_Ts1_Refer";
            this.button_Ts1_Refer.StateTimeIntervalMs = 2000;
            this.button_Ts1_Refer.UseVisualStyleBackColor = true;
            this.button_Ts1_Refer.Click += new System.EventHandler(this.button_Ts1_Refer_Click);
            // 
            // buttonMNF_SW
            // 
            this.buttonMNF_SW.ActiveState = false;
            this.buttonMNF_SW.BarHeight = 5;
            this.buttonMNF_SW.BarMarginY = 5;
            resources.ApplyResources(this.buttonMNF_SW, "buttonMNF_SW");
            this.buttonMNF_SW.Name = "buttonMNF_SW";
            this.buttonMNF_SW.UseVisualStyleBackColor = true;
            this.buttonMNF_SW.Click += new System.EventHandler(this.buttonMNF_SW_Click);
            // 
            // buttonFat_Calib_Backup_Ex
            // 
            resources.ApplyResources(this.buttonFat_Calib_Backup_Ex, "buttonFat_Calib_Backup_Ex");
            this.buttonFat_Calib_Backup_Ex.Name = "buttonFat_Calib_Backup_Ex";
            this.buttonFat_Calib_Backup_Ex.StateTimeIntervalMs = 2000;
            this.buttonFat_Calib_Backup_Ex.UseVisualStyleBackColor = true;
            this.buttonFat_Calib_Backup_Ex.Click += new System.EventHandler(this.buttonFat_Calib_Backup_Ex_Click);
            // 
            // buttonFat_Calib_Recall_Ex
            // 
            resources.ApplyResources(this.buttonFat_Calib_Recall_Ex, "buttonFat_Calib_Recall_Ex");
            this.buttonFat_Calib_Recall_Ex.Name = "buttonFat_Calib_Recall_Ex";
            this.buttonFat_Calib_Recall_Ex.StateTimeIntervalMs = 2000;
            this.buttonFat_Calib_Recall_Ex.UseVisualStyleBackColor = true;
            this.buttonFat_Calib_Recall_Ex.Click += new System.EventHandler(this.buttonFat_Calib_Recall_Ex_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelCtrl,
            this.toolStripStatusLabelUnit,
            this.toolStripStatusLabelMb});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabelCtrl
            // 
            this.toolStripStatusLabelCtrl.Name = "toolStripStatusLabelCtrl";
            resources.ApplyResources(this.toolStripStatusLabelCtrl, "toolStripStatusLabelCtrl");
            // 
            // toolStripStatusLabelUnit
            // 
            this.toolStripStatusLabelUnit.Name = "toolStripStatusLabelUnit";
            resources.ApplyResources(this.toolStripStatusLabelUnit, "toolStripStatusLabelUnit");
            // 
            // toolStripStatusLabelMb
            // 
            this.toolStripStatusLabelMb.Name = "toolStripStatusLabelMb";
            resources.ApplyResources(this.toolStripStatusLabelMb, "toolStripStatusLabelMb");
            // 
            // timerDisplay
            // 
            this.timerDisplay.Interval = 1000;
            this.timerDisplay.Tick += new System.EventHandler(this.timerDisplay_Tick);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // FormMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Resize += new System.EventHandler(this.FormMain_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControlMain.ResumeLayout(false);
            this.tabPageDisplay.ResumeLayout(false);
            this.tabPageDisplay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plot_chart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_numericUpDownYUpper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_numericUpDownYLower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_trackBarYZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plot_trackBarXZoom)).EndInit();
            this.tabPageOutput.ResumeLayout(false);
            this.groupBoxOut2.ResumeLayout(false);
            this.groupBoxOut2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchLower2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResponseRate2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelLower2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelUpper2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchUpper2)).EndInit();
            this.groupBoxOut1.ResumeLayout(false);
            this.groupBoxOut1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResponseRate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelLower1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevelUpper1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchLower1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSwitchUpper1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAnalogLower1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAnalogUpper1)).EndInit();
            this.tabPageSetting.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPassword)).EndInit();
            this.groupBox_pipe.ResumeLayout(false);
            this.groupBox_pipe.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBoxModbusProtocol.ResumeLayout(false);
            this.groupBoxModbusProtocol.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDeviceID)).EndInit();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.tabPageCalib.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartInter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInter)).EndInit();
            this.tabPageInfo.ResumeLayout(false);
            this.tabPageInfo.PerformLayout();
            this.tabPageTotalizer.ResumeLayout(false);
            this.tabPageTotalizer.PerformLayout();
            this.groupBoxTotaliser.ResumeLayout(false);
            this.groupBoxTotaliser.PerformLayout();
            this.tabPageFactory.ResumeLayout(false);
            this.tabPageFactory.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_warmup_time)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OriginalDataGrid)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
