using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SELDALIX.Tests
{
    /// <summary>
    /// Drives the program's forms as a user would: FormMain made as Program.cs makes it, its
    /// handlers called by name, and modal dialogs answered while their message loop runs.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        static FormMain last;

        /// <summary>
        /// A FormMain made as Program.cs makes it, with a new profile (one FormMain a process),
        /// the device stand-in back at its starting memory, and settings that name the
        /// stand-in's port; with "unitConnect=True" among the settings it opens connected.
        /// </summary>
        public static FormMain NewForm(DeviceFixture device, string settings = "")
        {
            // The last test's form shuts down as a closing form does (tests dispose it, which
            // skips FormClosing), so its link-check thread stops polling the shared port.
            FormMain previous = last;
            last = null;
            if (previous != null)
                Call(previous, "FormMain_FormClosing", previous, new FormClosingEventArgs(CloseReason.UserClosing, false));
            Modbus_Poll.modbus.Close();
            device.Restart();
            Ctrl_Profile.ctrl = new Ctrl_Profile();
            Ctrl_Profile.ctrl.FileNameIni = Path.Combine(device.Dir, "SELDALIX.ini");
            File.WriteAllText(Ctrl_Profile.ctrl.FileNameIni, "[MB]\nportName=" + device.HostPort + "\n" + settings);
            FormMain form = last = new FormMain();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// A field of the form (its controls are private fields of the designer).
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Any).GetValue(owner);
        }

        /// <summary>
        /// Calls a method of the form by name, e.g. a click handler with (sender, EventArgs).
        /// </summary>
        public static object Call(object owner, string name, params object[] args)
        {
            MethodInfo method = owner.GetType().GetMethods(Any).Single(m => m.Name == name && m.GetParameters().Length == args.Length);
            try
            {
                object result = method.Invoke(owner, args);
                Application.DoEvents();
                return result;
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Calls the handler name(sender, EventArgs.Empty) with the named control as sender.
        /// </summary>
        public static void Click(object owner, string handler, string sender = null)
        {
            Call(owner, handler, sender == null ? owner : Field<object>(owner, sender), EventArgs.Empty);
        }

        /// <summary>
        /// Once a form that matches opens (a modal dialog pumps the messages that run this
        /// check), runs answer on it; answer must close it. Returns a flag set when it ran.
        /// </summary>
        public static Func<bool> Answer(Func<Form, bool> match, Action<Form> answer)
        {
            bool answered = false;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null)
                    return;
                timer.Stop();
                timer.Dispose();
                answered = true;
                answer(form);
            };
            timer.Start();
            return () => answered;
        }

        public static Func<bool> Answer<T>(Action<T> answer) where T : Form
        {
            return Answer(f => f is T, f => answer((T)f));
        }

        /// <summary>
        /// Answers the next MessageBox with result and hands its caption and text to check.
        /// </summary>
        public static Func<bool> AnswerMessageBox(Action<string> check = null, DialogResult result = DialogResult.OK)
        {
            return Answer(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                check?.Invoke(f.Text + "\n" + (string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
                f.DialogResult = result;
            });
        }

        /// <summary>
        /// Answers the next QueryBox with YES or NO.
        /// </summary>
        public static Func<bool> AnswerQuery(bool yes)
        {
            return Answer<QueryBox>(q => Click(q, yes ? "buttonYES_Click" : "buttonNO_Click"));
        }

        /// <summary>Selects the tab page at index of the main tab control, as a click on its tab does.</summary>
        public static void SelectTab(FormMain form, int index)
        {
            Field<TabControl>(form, "tabControlMain").SelectedIndex = index;
            Application.DoEvents();
        }

        /// <summary>Selects the named tab page of the main tab control, as a click on its tab does.</summary>
        public static void SelectTab(FormMain form, string page)
        {
            Field<TabControl>(form, "tabControlMain").SelectedTab = Field<TabPage>(form, page);
            Application.DoEvents();
        }

        /// <summary>The text of the named control.</summary>
        public static string Text(object owner, string name) => Field<Control>(owner, name).Text;

        /// <summary>A click on a FormMain.SwitchButton: it toggles, then its Click handler runs.</summary>
        public static void Switch(FormMain form, string button) => Call(Field<Control>(form, button), "OnClick", EventArgs.Empty);

        /// <summary>A press of a FormMain.PressButtonEx, held through one state step when hold is set.</summary>
        public static void Press(FormMain form, string name, bool hold = false)
        {
            FormMain.PressButtonEx button = Field<FormMain.PressButtonEx>(form, name);
            button.StateTimeIntervalMs = 100;
            MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            Call(button, "OnMouseDown", press);
            for (int i = 0; hold && i < 15; i++)
            {
                System.Threading.Thread.Sleep(10);
                Application.DoEvents();
            }
            Call(button, "OnMouseUp", press);
        }

        /// <summary>Types value into the next Calib.FormInput and presses OK (or Cancel).</summary>
        public static Func<bool> AnswerInput(string value, bool ok = true)
        {
            return Answer<Calib.FormInput>(f =>
            {
                Field<TextBox>(f, "textBoxValue1").Text = value;
                Click(f, ok ? "buttonOK_Click" : "buttonCancel_Click");
            });
        }

        /// <summary>Answers the next file dialog with path, as a user types a name and presses Open/Save.</summary>
        public static Func<bool> AnswerFile(string path)
        {
            return Answer(f => f.GetType().Name == "DialogForm", f =>
            {
                f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((Button)f.AcceptButton).PerformClick();
            });
        }

        /// <summary>count words of the device from address, of station 1 unless given; the read must succeed.</summary>
        public static ushort[] Words(ushort address, int count, byte station = 1)
        {
            ushort[] data = new ushort[count];
            Assert.True(Modbus_Poll.modbus.ReadUInt16(station, address, (ushort)count, ref data), Modbus_Poll.modbus.modbusStatus);
            return data;
        }

        /// <summary>The device's word at address (station 1); the read must succeed.</summary>
        public static ushort Word(ushort address) => Words(address, 1)[0];

        /// <summary>count floats of the device from address (station 1); the read must succeed.</summary>
        public static float[] Floats(ushort address, int count)
        {
            float[] data = new float[count];
            Assert.True(Modbus_Poll.modbus.ReadFloat(1, address, (ushort)count, ref data), Modbus_Poll.modbus.modbusStatus);
            return data;
        }

        /// <summary>The device's float at address (station 1); the read must succeed.</summary>
        public static float Float(ushort address) => Floats(address, 1)[0];
    }
}
