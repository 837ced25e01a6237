using System;

namespace SELDALIX
{
    /// <summary>
    /// These are start addresses of device registers, and how long a field is shows only in the
    /// distance to the next constant.
    /// </summary>
    class Regs
    {
        // mb_table
        // addr 00
        public const UInt16 output = 0x0000;

        // mb_table_user
        // addr 64
        public const UInt16 modelName = 0x0040;
        /// <summary>
        /// The model name spans 0x0040 to 0x004F, which is 16 registers, and the scan reads only
        /// the first 8.
        /// </summary>
        public const UInt16 serialNo = 0x0050;
        public const UInt16 firmwareVersion = 0x0060;
        public const UInt16 firmwareChecksum = 0x0070;
        /// <summary>
        /// The RS485 settings are spaced two registers apart.
        /// </summary>
        public const UInt16 address485 = 0x0080;
        public const UInt16 baud485 = 0x0082;
        public const UInt16 dataType485 = 0x0084;
        public const UInt16 delayTime485 = 0x0086;
        public const UInt16 ch1_voltageOrCurrent = 0x0088;
        public const UInt16 ch1_upperOutRange = 0x008A;
        public const UInt16 ch1_lowerOutRange = 0x008C;
        public const UInt16 ch1_phyQuantity = 0x008E;
        /// <summary>
        /// Measure ranges and alarm points are four registers apart, for example 0x0090 to 0x0094.
        /// </summary>
        public const UInt16 ch1_upperMeasureRange = 0x0090;
        public const UInt16 ch1_lowerMeasureRange = 0x0094;
        public const UInt16 ch1_responseRate = 0x0098;
        public const UInt16 ch1_alarmMode = 0x009A;
        public const UInt16 ch1_upperPoint = 0x009C;
        public const UInt16 ch1_lowerPoint = 0x00A0;
        public const UInt16 ch1_upperLevel = 0x00A4;
        public const UInt16 ch1_lowerLevel = 0x00A6;
        public const UInt16 ch2_voltageOrCurrent = 0x00A8;
        public const UInt16 ch2_upperOutRange = 0x00AA;
        public const UInt16 ch2_lowerOutRange = 0x00AC;
        public const UInt16 ch2_phyQuantity = 0x00AE;
        public const UInt16 ch2_upperMeasureRange = 0x00B0;
        public const UInt16 ch2_lowerMeasureRange = 0x00B4;
        public const UInt16 ch2_responseRate = 0x00B8;
        public const UInt16 ch2_alarmMode = 0x00BA;
        public const UInt16 ch2_upperPoint = 0x00BC;
        public const UInt16 ch2_lowerPoint = 0x00C0;
        public const UInt16 ch2_upperLevel = 0x00C4;
        public const UInt16 ch2_lowerLevel = 0x00C6;

        // MeasurementCalCurveBlock
        public const UInt16 OriginalVoltage = 0x00E8;
        /// <summary>
        /// OriginalVoltage spans 0xFE - 0xE8 = 22 registers.
        /// </summary>
        public const UInt16 StandardFlow = 0x00FE;
        /// <summary>
        /// Each extended block spans 0x13E - 0x114 = 42 registers.
        /// </summary>
        public const UInt16 OriginalVoltageEx = 0x0114;
        public const UInt16 StandardFlowEx = 0x013E;
        /// <summary>
        /// The Bk copies repeat the sizes of the Ex blocks, 42 registers each, so resizing one
        /// means resizing both.
        /// </summary>
        public const UInt16 OriginalVoltageExBk = 0x0168;
        public const UInt16 StandardFlowExBk = 0x0192;

        // Config_Block;
        public const UInt16 Config_Block = 0x01BC;

        // Linear Correction
        public const UInt16 LINEAR_calculationType = 0x0284;
        public const UInt16 LINEAR_input = 0x028C;
        public const UInt16 LINEAR_output = 0x02B4;
        
        // Function
        public const UInt16 Main_Function      = 0x0300;
        public const UInt16 Sub_Function       = 0x0301;
        public const UInt16 Values             = 0x0302;
        public const UInt16 ValuesEX           = 0x0304;
        /// <summary>
        /// Float outputs are four registers apart, and the int outputs below follow the same step.
        /// </summary>
        public const UInt16 Flow_Output_Float_1 = 0x0400;
        public const UInt16 Flow_Output_Float_2 = 0x0404;
        public const UInt16 Flow_Output_Float_3 = 0x0408;
        public const UInt16 Flow_Output_Float_4 = 0x040C;
        public const UInt16 Flow_Output_Float_5 = 0x0410;
        public const UInt16 Temperature_Output_Float_1 = 0x0414;
        public const UInt16 Temperature_Output_Float_2 = 0x0418;
        public const UInt16 Flow_Output_Int_1 = 0x0420;
        public const UInt16 Flow_Output_Int_2 = 0x0424;
        public const UInt16 Flow_Output_Int_3 = 0x0428;
        public const UInt16 Flow_Output_Int_4 = 0x042C;
        public const UInt16 Flow_Output_Int_5 = 0x0430;
        public const UInt16 Temperature_Output_Int_1 = 0x0434;
        public const UInt16 Temperature_Output_Int_2 = 0x0438;
        /// <summary>
        /// The control register takes two registers, and velocity, volume rate, counters and
        /// scalers take four each.
        /// </summary>
        public const UInt16 Totalizer_control = 0x0476;
        public const UInt16 Totalizer_velocity = 0x0478;
        public const UInt16 Totalizer_volume_rate = 0x047C;
        public const UInt16 Totalizer1_counter = 0x0480;
        public const UInt16 Totalizer2_counter = 0x0484;
        public const UInt16 Totalizer1_scaler  = 0x0488;
        public const UInt16 Totalizer2_scaler = 0x048C;
        public const UInt16 Totalizer2_offset = 0x0490;
        public const UInt16 System_status = 0x0500;

        // sys_reserved
        public const UInt16 outputMask = 0x0510;
        public const UInt16 quantityMask = 0x0512;
        public const UInt16 manufacturing = 0x0516;
        public const UInt16 calibrationDate = 0x0518;
        public const UInt16 modelDescript = 0x051A;
        public const UInt16 sys_reserved = 0x052E;

        public const UInt16 type = 0x0534;
        public const UInt16 width = 0x0536;
        public const UInt16 height = 0x0538;
        public const UInt16 diameter = 0x053A;
        public const UInt16 area = 0x053C;
        public const UInt16 gas_type = 0x0540;
        public const UInt16 gas_density = 0x0542;
        public const UInt16 gas_humidity = 0x0546;
        public const UInt16 gas_pressure = 0x0548;
        public const UInt16 flow_offset = 0x054C;
        public const UInt16 flow_lowcut = 0x0550;
        public const UInt16 flow_scaler = 0x0554;
        public const UInt16 flow_profile_factor = 0x0558;
        public const UInt16 temperature_offset = 0x055C;
        public const UInt16 coefficient_p = 0x0560;
        public const UInt16 coefficient_i = 0x0564;
        public const UInt16 coefficient_d = 0x0568;
        public const UInt16 pid_reserved = 0x056C;
        /// <summary>
        /// This has the same address as pid_reserved, so writing either name touches the same
        /// registers.
        /// </summary>
        public const UInt16 FTM06A_disp_cfg_line3 = 0x056C;
        public const UInt16 pid_reserved_word1 = 0x056E;
        public const UInt16 FTM06A_disp_cfg_line = 0x0570;
        public const UInt16 zero_C1    = 0x0574;
        public const UInt16 span_C2    = 0x0578;
        public const UInt16 adj_enable = 0x0580;
        public const UInt16 warmup_delay = 0x0582;
        public const UInt16 back_offset = 0x0584;
        public const UInt16 compensation_reserved = 0x0588;

        /// <summary>
        /// This checksum word sits directly after compensation_reserved.
        /// </summary>
        public const UInt16 crc16 = 0x0594;
        public const UInt16 TB_ADC = 0x0596;
        public const UInt16 CTA_ADC = 0x0598;
        public const UInt16 RTS1_ADC = 0x059A;
        public const UInt16 RTS2_ADC = 0x059C;
        public const UInt16 TIM_FREQ = 0x059E;

        /// <summary>
        /// These are backups sized like OriginalVoltage and StandardFlow: 0x5B8 - 0x5A2 = 22 and
        /// 0x5CE - 0x5B8 = 22.
        /// </summary>
        public const UInt16 OriginalVoltageBk = 0x05A2;
        public const UInt16 StandardFlowBk = 0x05B8;
        
        public const UInt16 OutVoltage = 0x05CE;
        public const UInt16 OutVoltageDAC = 0x05D8;
        public const UInt16 OutCurrent = 0x05E2;
        public const UInt16 OutCurrentDAC = 0x05EC;
        public const UInt16 RTS1_DegCelsius = 0x05F6;

        public const UInt16 RTS1_DegCelsiusADC = 0x05FA;
        public const UInt16 RTS2_DegCelsius = 0x05FE;
        public const UInt16 RTS2_DegCelsiusADC = 0x0602;
        public const UInt16 DegCelsiusOffset = 0x0606;
        public const UInt16 adc_reserved = 0x060C;

        public const UInt16 RiseTimeCTA  = 0x0614;
        public const UInt16 RiseTimeRTS1  = 0x0616;
        public const UInt16 RiseTimeRTS2  = 0x0618;

        //FunctionBuffer
        public const UInt16 FunctionBuffer  = 0x061A;

        /// <summary>
        /// This checksum sits right before the DeltaCTA block.
        /// </summary>
        public const UInt16 DeltaCTA_crc16 = 0x069A;
        public const UInt16 DeltaCTA = 0x069C;
        public const UInt16 tableVerCode = 0x0900;
    }

    /// <summary>
    /// These are positions inside a block, not register addresses, and the gap to the next entry
    /// gives each field's width.
    /// </summary>
    class Offset
    {
        public const int PASS_IN        = 0x00;// j 0  Password input  Protect password setting
        public const int MAIN           = 0x02;// j 2  Main Function Code 
        public const int AOUT           = 0x03;// j 3  Output  Analog signal output
        public const int DECP           = 0x04;// j 4  Decimal Places  Mechina value display decimal point location
        /// <summary>
        /// DILO at 5 and DIHI at 9 leave four units for each display limit.
        /// </summary>
        public const int DILO           = 0x05;// j 5  Display Lower Limit Display screen lower bound (FsL)
        public const int DIHI           = 0x09;// jf 9  Display Upper Limit Display screen upper bound (FsH)
        public const int RESP           = 0x0D;// j d  Response Speed Digital display update frequency & 485 return data frequency
        public const int SYS            = 0x0E;// jE 14 System switch
        public const int SYS_RT         = 0x0F;// j F 15  Reset Off Time
        public const int SSUB_RT        = 0x10;// j10 16  Secondary Function Code
        /// <summary>
        /// Switch point, lowcut, offsets and scale factor each take four units, for example SP_R1
        /// at 0x11 and ALM_R1 at 0x15.
        /// </summary>
        public const int SP_R1          = 0x11;// j11 17  Switch point
        public const int ALM_R1         = 0x15;// j15 21  Alarm Mode
        public const int HYS_R1         = 0x16;// j16 22  Hysteresis
        public const int ERR_R1         = 0x1A;// j1A 26  Action When System Error
        public const int ON_R1          = 0x1B;// j1B 27  Switch 1 ON delay time
        public const int OFF_R1         = 0x1D;// j1D 29  Switch 1 OFF delay time
        public const int TYPE_AO        = 0x1F;// j1F 31  Spec of Output Type
        public const int RANG_OA        = 0x20;// j20 32  Spec of Output Range
        public const int RANG_OV        = 0x21;// j21 33  Spec of Output Range
        public const int ERR_AO         = 0x22;// j22 34  Fail-Safe
        public const int PIPE_T         = 0x23;// j23 35  Pipe thickness
        public const int DN             = 0x24;// j24 36  Nominal diameter
        public const int DIAM           = 0x26;// j26 38  Inner diameter
        public const int RECT_W         = 0x28;//  j28 40  Inner width
        public const int RECT_H         = 0x2A;//  j2A 42  Inner height
        public const int PF             = 0x2C;//  j2C 44  Velocity/Ueocity profile factor
        public const int LINE           = 0x30;//  j30 48  Linearity Setting {OFF ON}
        public const int LOWC           = 0x31;// j31 49 Lowcut Value
        public const int OFST_F         = 0x35;// j35 53 Flow Value Offset
        public const int SF             = 0x39;// j39 57 Scale Factor
        public const int OFST_T         = 0x3D;// j3D 61 Tempature Value Offset
        public const int CAL_OL         = 0x41;//  j41 65 Point Calibration,output Lo
        public const int CAL_OH         = 0x43;//  j43 67 Point Calibration,output Hi
        public const int DIR            = 0x45;//  j45 69 Flow Direction Switch
        public const int RESET          = 0x46;//  j46 70 Factory Reset
        public const int SURE           = 0x47;//  j47 71 Factory Reset Sure? {YES,NO}
        public const int SETUP          = 0x48;//  j48 72 RS485 Setup Keep, {%, 232, 485}
        /// <summary>
        /// ID, BAUD, PCHK and STOP take one unit each.
        /// </summary>
        public const int ID             = 0x49;//  j49 73 Address
        public const int BAUD           = 0x4A;//  j4A 74 Baud Rate
        public const int PCHK           = 0x4B;//  j4B 75 Parity
        public const int STOP           = 0x4C;//  j4C 76 Stop Bit
        public const int PASS_EN        = 0x4D;//  j4D 77 User Password Check
        public const int PASS           = 0x4E;//  j4E 78 User Password Setting
        public const int DISP           = 0x50;//  j50 80 Display main function
        public const int LINE1          = 0x51;//  j51 81 display Primary Line:
        public const int DECP1          = 0x52;//  j52 82 Smart Dimension:Primary
        public const int LINE2          = 0x53;//  j53 83 Display Secondary Line:
        public const int DECP2          = 0x54;//  j54 84 Smart Dimension:Secondary
        public const int LIGHT          = 0x55;//  j55 85 Display LED brightness
    }
}
