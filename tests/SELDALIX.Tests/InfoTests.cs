/*
 * Checks the Info tab. With the port open, the test first overwrites the model name and the
 * calibration date on the device, so the labels can only match if entering the tab reads the
 * device again. The model name goes in two characters per register, low byte first: 'Q' with 'Z'
 * in the high byte, then '9'. With the port closed, entering the tab must leave the labels as they
 * were.
 */
using Xunit;

namespace SELDALIX.Tests
{
    [Collection("device")]
    public class InfoTests
    {
        readonly DeviceFixture device;

        public InfoTests(DeviceFixture device)
        {
            this.device = device;
        }

        [Fact]
        public void Entering_the_tab_shows_the_device_information()
        {
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\n"))
            {
                // A model and a calibration date other than the starting memory's: 2025-11-3.
                Assert.True(Modbus_Poll.modbus.WriteUInt16(1, 0x0040, 2, new ushort[] { 'Q' | 'Z' << 8, '9' }));
                // The date is packed into one register as 25 shifted left 9 bits, 11 shifted left
                // 5 and 3 in the low bits: 12800 + 352 + 3 = 13155, which the tab must show as
                // 2025-11-3.
                Assert.True(Modbus_Poll.modbus.WriteSingleUInt16(1, 0x0518, 25 << 9 | 11 << 5 | 3));
                // The tab is entered only after both writes, so its labels can show them only if
                // it reads the device on entry.
                Ui.SelectTab(form, 4);
                Assert.Equal("QZ9", Ui.Text(form, "labelInfo_ModelName"));
                Assert.Equal("V2.1.0", Ui.Text(form, "labelInfo_FwVer"));
                Assert.Equal("SN24031501", Ui.Text(form, "labelInfo_SerialNo"));
                Assert.Equal("5A3C", Ui.Text(form, "labelInfo_FwChkSum"));
                Assert.Equal("Disable", Ui.Text(form, "labelInfo_FactoryMode"));
                Assert.Equal("m/s", Ui.Text(form, "labelInfo_CalUnit"));
                // Capability 0x37B6: clear bits m/s, m³/h, °C, totalizer, analog, relay; duct.
                Assert.Equal("m/s, m³/hour, °C", Ui.Text(form, "labelInfo_AO"));
                Assert.Equal("(D) Duct Type", Ui.Text(form, "labelInfo_Installation"));
                Assert.Equal("Analog, Relay", Ui.Text(form, "labelInfo_AI"));
                Assert.Equal("Enable", Ui.Text(form, "labelInfo_Total"));
                Assert.Equal("2025-11-3", Ui.Text(form, "labelInfo_RHCalDate"));
                Assert.Equal("0.000, 2.500, 5.000, 7.500, 10.000", Ui.Text(form, "labelInfo_DAC1_Volt"));
                Assert.Equal("4.000, 8.000, 12.000, 16.000, 20.000", Ui.Text(form, "labelInfo_DAC1_Curr"));
                Assert.Equal("4.00, 20.00", Ui.Text(form, "labelInfo_CalibCurr"));
                Assert.Equal("0.00, 2.00, 4.00, 6.00, 8.00, 10.00", Ui.Text(form, "labelInfo_Volt"));
                // The workbook row reads the DAC codes from the same log.
                Assert.Equal(3276, Ui.Field<ushort[]>(form, "LogDAC")[19]);
            }
        }

        [Fact]
        public void With_the_port_closed_the_tab_reads_nothing()
        {
            using (FormMain form = Ui.NewForm(device))
            {
                // The label text before entering the tab is kept, so the test can show that
                // entering with the port closed changes nothing and never shows the device's
                // model.
                string model = Ui.Text(form, "labelInfo_ModelName");
                Ui.SelectTab(form, 4);
                Assert.Equal(model, Ui.Text(form, "labelInfo_ModelName"));
                Assert.NotEqual("SLX-100", model);
                // The status line names the information read even though the labels stayed the
                // same.
                Assert.Equal("Read FCM01 Information", Ctrl_Profile.ctrl.ctrlStatus);
            }
        }
    }
}
