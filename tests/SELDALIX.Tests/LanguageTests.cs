/*
 * Checks that the language saved in the INI file sets the form's texts, its menu check mark and
 * the titles of dialogs it opens. It also checks that picking a different language from the menu
 * saves it and asks about a restart, while picking the current one does not. Asks runs a menu
 * handler and answers any QueryBox with No, then reports whether one appeared.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SELDALIX.Tests
{
    [Collection("device")]
    public class LanguageTests
    {
        readonly DeviceFixture device;

        public LanguageTests(DeviceFixture device)
        {
            this.device = device;
        }

        [Theory]
        [InlineData("en", "englishToolStripMenuItem", "Display", "Open", "Serial Interface")]
        [InlineData("zh-TW", "chineseToolStripMenuItem", "顯示", "開啟", "序列介面")]
        [InlineData("zh-CN", "simplifiedChineseToolStripMenuItem", "显示", "打开", "串行接口")]
        public void The_saved_language_gives_the_texts_and_the_check_mark(string lang, string item, string display, string open, string interfaceTitle)
        {
            // The culture is saved here so it can be put back in the finally block whatever the
            // test does.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // The language is read from the Language key of the INI file's [FILE] section.
                using (FormMain form = Ui.NewForm(device, "[FILE]\nLanguage=" + lang + "\n"))
                {
                    Assert.Equal(display, Ui.Field<TabPage>(form, "tabPageDisplay").Text);
                    // get_local_string must give the same text the menu item shows, so both come
                    // from one language table.
                    Assert.Equal(open, form.get_local_string("MB_Open"));
                    Assert.Equal(open, Ui.Field<ToolStripMenuItem>(form, "openToolStripMenuItem").Text);
                    Assert.True(Ui.Field<ToolStripMenuItem>(form, item).Checked);
                    string title = null;
                    // The interface dialog is cancelled once its title is taken, so it changes
                    // nothing.
                    Ui.Answer<FormInterface>(f => { title = f.Text; Ui.Click(f, "buttonCancel_Click"); });
                    Ui.Click(form, "configToolStripMenuItem_Click");
                    Assert.Equal(interfaceTitle, title);
                }
            }
            finally
            {
                // The constructor sets the thread's culture; later tests expect the one they had.
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void Choosing_another_language_saves_it_and_asks_to_restart()
        {
            using (FormMain form = Ui.NewForm(device))
            {
                Assert.True(Asks(form, "chineseToolStripMenuItem_Click"));
                // The choice is written to the INI file at once, before any restart, and the No
                // answer does not undo it.
                Assert.Contains("Language=zh-TW", File.ReadAllText(Ctrl_Profile.ctrl.FileNameIni));
                Assert.True(Ui.Field<ToolStripMenuItem>(form, "chineseToolStripMenuItem").Checked);
                Assert.False(Ui.Field<ToolStripMenuItem>(form, "englishToolStripMenuItem").Checked);
            }
        }

        [Fact]
        public void Choosing_the_saved_language_asks_nothing()
        {
            using (FormMain form = Ui.NewForm(device))
            {
                Assert.False(Asks(form, "englishToolStripMenuItem_Click"));
            }
        }

        /// <summary>
        /// Runs the handler, answering No should a QueryBox open; true if one did.
        /// </summary>
        static bool Asks(FormMain form, string handler)
        {
            bool done = false, asked = false;
            // The predicate accepts a QueryBox at any time, and any form once done is set. That
            // lets the wait below end even when the handler opened no QueryBox.
            Func<bool> ran = Ui.Answer(f => f is QueryBox || done, f =>
            {
                asked = f is QueryBox;
                if (asked)
                    Ui.Click(f, "buttonNO_Click");
            });
            Ui.Click(form, handler);
            // done is set only after the handler returns, so a QueryBox the handler opens is still
            // answered with No.
            done = true;
            while (!ran())
                Application.DoEvents();
            return asked;
        }
    }
}
