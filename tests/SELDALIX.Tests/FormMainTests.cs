using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SELDALIX.Tests
{
    [Collection("device")]
    public class FormMainTests
    {
        readonly DeviceFixture device;

        public FormMainTests(DeviceFixture device)
        {
            this.device = device;
            Modbus_Poll.modbus.Close();
        }

        /// <summary>
        /// A FormMain made as Program.cs makes it, with settings that name the stand-in's port.
        /// </summary>
        internal static FormMain NewForm(DeviceFixture device, string settings = "")
        {
            // One FormMain a process: each starts from a new profile.
            Ctrl_Profile.ctrl = new Ctrl_Profile();
            Ctrl_Profile.ctrl.FileNameIni = Path.Combine(device.Dir, "SELDALIX.ini");
            File.WriteAllText(Ctrl_Profile.ctrl.FileNameIni, "[MB]\nportName=" + device.HostPort + "\n" + settings);
            FormMain form = new FormMain();
            form.Show();
            Application.DoEvents();
            return form;
        }

        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        [Fact]
        public void Interface_Open_connects_and_the_title_shows_the_station()
        {
            using (FormMain form = NewForm(device))
            {
                Assert.DoesNotContain("Station", form.Text);
                ToolStripMenuItem open = Field<ToolStripMenuItem>(form, "openToolStripMenuItem");
                open.PerformClick();
                Application.DoEvents();
                Assert.True(Modbus_Poll.modbus.IsOpen());
                Assert.Contains("Station 1", form.Text);
                Assert.Equal("Close", open.Text);
                open.PerformClick();
                Assert.False(Modbus_Poll.modbus.IsOpen());
                Assert.Equal("Open", open.Text);
            }
        }

        [Fact]
        public void Each_tab_page_opens_with_the_port_open()
        {
            using (FormMain form = NewForm(device, "unitConnect=True\n"))
            {
                Assert.True(Modbus_Poll.modbus.IsOpen());
                TabControl tabs = Field<TabControl>(form, "tabControlMain");
                // Display, Output, Setting, Linearization, Info and, as the device has one, Totalizer.
                Assert.Equal(6, tabs.TabPages.Count);
                for (int i = 1; i < tabs.TabPages.Count; i++)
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
