/*
 * Drives the main window against the shared test device. The first test toggles Interface > Open /
 * Close and checks the port state, the title and the menu caption after each click. The second
 * starts from a saved connected state and a saved tab, checks values read back from the device,
 * then walks every tab page, requiring the port to stay open throughout.
 */
using System.Windows.Forms;
using Xunit;

namespace SELDALIX.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one at a time, which these need because they all use the
    /// static Modbus_Poll.modbus and Ctrl_Profile.ctrl and the one device.
    /// </summary>
    [Collection("device")]
    public class FormMainTests
    {
        readonly DeviceFixture device;

        public FormMainTests(DeviceFixture device)
        {
            this.device = device;
        }

        [Fact]
        public void Interface_Open_connects_and_the_title_shows_the_station()
        {
            using (FormMain form = Ui.NewForm(device))
            {
                // A form built with no saved connection starts closed, so no station appears in
                // its title yet.
                Assert.DoesNotContain("Station", form.Text);
                ToolStripMenuItem open = Ui.Field<ToolStripMenuItem>(form, "openToolStripMenuItem");
                open.PerformClick();
                // Messages queued by the open are pumped before the title is checked.
                Application.DoEvents();
                Assert.True(Modbus_Poll.modbus.IsOpen());
                Assert.Contains("Station 1", form.Text);
                Assert.Equal("Close", open.Text);
                // The same item now closes the port, and its caption must return to Open.
                open.PerformClick();
                Assert.False(Modbus_Poll.modbus.IsOpen());
                Assert.Equal("Open", open.Text);
            }
        }

        [Fact]
        public void Each_tab_page_opens_with_the_port_open()
        {
            // The settings text has the form connect on start and reopen tab 1.
            using (FormMain form = Ui.NewForm(device, "unitConnect=True\ntabPageIndex=1\n"))
            {
                Assert.True(Modbus_Poll.modbus.IsOpen());
                TabControl tabs = Ui.Field<TabControl>(form, "tabControlMain");
                // The tab open at exit comes back, read from the device (stubs/device.txt).
                Assert.Equal(1, tabs.SelectedIndex);
                Assert.Equal("m/s", Ui.Field<ComboBox>(form, "comboBoxOutGroup1").Text);
                Assert.Equal(15m, Ui.Field<NumericUpDown>(form, "numericUpDownSwitchUpper1").Value);
                // Display, Output, Setting, Linearization, Info and, as the device has one, Totalizer.
                Assert.Equal(6, tabs.TabPages.Count);
                // Each page is selected in turn with messages pumped after it, so a page whose
                // entry moved the selection or closed the port would fail here.
                for (int i = 0; i < tabs.TabPages.Count; i++)
                {
                    tabs.SelectedIndex = i;
                    Application.DoEvents();
                    Assert.Equal(i, tabs.SelectedIndex);
                }
                Assert.True(Modbus_Poll.modbus.IsOpen());
            }
        }
    }
}
