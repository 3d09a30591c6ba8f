/*
 * Checks the main window's defaults and buttons. Each test resets the settings and home folder,
 * opens a fresh window and disposes it afterwards. Buttons are clicked through TestHome, which
 * closes the dialogs each click opens and counts them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Rc_lsCL.Properties;
using Xunit;

namespace Rc_lsCL.Tests
{
    public class MainWindowTests : IDisposable
    {
        readonly Rc_lsCLMain form;

        public MainWindowTests()
        {
            TestHome.Reset();
            form = new Rc_lsCLMain();
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        [Fact]
        public void OpensWithTheCurrentYearAndMonthSelected()
        {
            Assert.Equal("レセ電作成と送信", form.Text);
            Assert.Equal(DateTime.Now.ToString("yyyy"), TestHome.Find<ComboBox>(form, "comboBoxYear").SelectedItem);
            Assert.Equal(DateTime.Now.ToString("MM"), TestHome.Find<ComboBox>(form, "comboBoxMonth").SelectedItem);
        }

        [Fact]
        public void SendWithNoPayerShowsIMSG006AndCreatesNoFile()
        {
            // With no payer chosen, the click opens one message and stops before any Data folder
            // is made.
            Assert.Equal(1, TestHome.Click(form, "btnUpload"));

            Assert.Contains("(I) 条件を確認してください。", TestHome.Log());
            Assert.False(Directory.Exists(Path.Combine(TestHome.Folder, "Data")));
        }

        [Fact]
        public void ClearEmptiesTheHistoryAndDeletesOldLogs()
        {
            // Reset deleted the Log folder, so this click writes today's log for the lookup below.
            TestHome.Click(form, "btnUpload");
            // The file is dated LogCountMax + 1 days back (for example, 31 days for a maximum of
            // 30), so clearing must delete it.
            string old = Path.Combine(TestHome.Folder, "Log",
                "CL_log" + DateTime.Now.AddDays(-(double)Settings.Default.LogCountMax - 1).ToString("yyyyMMdd") + "09.log");
            File.WriteAllText(old, "old");
            string today = Directory.GetFiles(Path.Combine(TestHome.Folder, "Log"), "CL_log" + DateTime.Now.ToString("yyyyMMdd") + "*.log")[0];

            TestHome.Click(form, "btnLogClear");

            Assert.Empty(TestHome.Find<ListBox>(form, "listBoxHistory").Items);
            Assert.False(File.Exists(old));
            Assert.True(File.Exists(today));
        }

        [Fact]
        public void CheckCallStartsWebCmdWithTheWebUrl()
        {
            string script = Path.Combine(TestHome.Folder, "webcmd.sh");
            string output = Path.Combine(TestHome.Folder, "webcmd.out");
            File.Delete(output);
            // The script writes its first argument to the output file. It needs /bin/sh and chmod,
            // so the test needs a Unix-like host.
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" > \"" + output + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            Settings.Default.WebCmd = script;

            TestHome.Click(form, "btnChromeCall");

            // The command starts asynchronously, so wait up to 50 × 100 ms = 5 s for its output.
            for (int i = 0; i < 50 && !File.Exists(output); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.Equal("https://localhost", File.ReadAllText(output).Trim());
        }

        [Fact]
        public void EndClosesTheWindow()
        {
            TestHome.Click(form, "btnEnd");

            // Closing a shown modeless form disposes it.
            Assert.True(form.IsDisposed);
        }
    }
}
