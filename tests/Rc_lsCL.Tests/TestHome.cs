/*
 * Shared setup for every test class. It finds the repository by walking up to the folder that
 * holds stubs/, points the program's home and log at .run/test-home, and applies fixed settings
 * once in the static constructor. Reset restores the per-test settings, hospital codes and
 * folders. StartTcpServer and StopTcpServer run stubs/tcp_server.py on port 15123, and Click and
 * WithDialogs close and count modal dialogs. Parallel runs are disabled for the assembly because
 * all tests share Settings.Default, ES_SetSvr, that port and these folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rc_lsCL.EnvSetting;
using Rc_lsCL.Network;
using Rc_lsCL.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rc_lsCL.Tests
{
    /// <summary>
    /// The tests' home folder and this machine's settings, the stand-ins of stubs/, and the window.
    /// </summary>
    static class TestHome
    {
        /// <summary>
        /// Static initializers run in textual order, so Repo is set before Folder and TcpRoot use
        /// it.
        /// </summary>
        public static readonly string Repo = FindRepo();
        public static readonly string Folder = Path.Combine(Repo, ".run", "test-home");
        public static readonly string TcpRoot = Path.Combine(Repo, ".run", "test-tcp");
        static Process tcpServer;

        static TestHome()
        {
            Directory.CreateDirectory(Folder);
            Settings.Default["HomeFolderPath"] = Folder;
            Settings.Default["LogNM"] = Path.Combine(Folder, "Log", "CL_log.log");
            Settings.Default["UserPassword"] = "pass01";
            Settings.Default["S3ServiceUrl"] = "http://localhost:5000";
            // the first start's settings upgrade has run: it would reload what a test sets
            Settings.Default.LastVersion = "1.0.0.0";
            // Stops the server when the test process ends.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => StopTcpServer();
        }

        static string FindRepo()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                // BaseDirectory ends in a separator, so trimming it first makes GetDirectoryName
                // move up one level: "/r/tests/bin/" becomes "/r/tests". If no ancestor holds
                // stubs, the root's parent is null and Path.Combine throws.
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }

        /// <summary>
        /// This machine's settings as the program reads them, an empty log and no receipt files.
        /// </summary>
        public static void Reset()
        {
            Settings.Default.UserId = "user01";
            Settings.Default.WebUrl = "localhost";
            Settings.Default.LogWrite = true;
            Settings.Default.OrcaDbSvr = "localhost";
            Settings.Default.OrcaDbUser = "orca";
            Settings.Default.OrcaDbPass = "orca";
            Settings.Default.OrcaDbName = "orca";
            ES_SetSvr.inHashHospList[ServletNode.sHospCd] = "1234567";
            ES_SetSvr.inHashHospList[ServletNode.sHospCd2] = "";
            ES_SetSvr.inHashHospList[ServletNode.sCstmId] = "C000123";
            // Log and Data are removed so the log and file checks see only this test's output.
            foreach (string sub in new[] { "Log", "Data" })
            {
                if (Directory.Exists(Path.Combine(Folder, sub)))
                {
                    Directory.Delete(Path.Combine(Folder, sub), true);
                }
            }
        }

        public static string Log()
        {
            string dir = Path.Combine(Folder, "Log");
            // Dated file names sort in date order, so the text reads oldest first. A missing Log
            // folder gives an empty string.
            return Directory.Exists(dir)
                ? string.Concat(Directory.GetFiles(dir, "CL_log*.log").OrderBy(f => f).Select(File.ReadAllText))
                : "";
        }

        public static string DataFile(string name)
        {
            return Path.Combine(Folder, "Data", name);
        }

        /// <summary>
        /// The TCP server stand-in on port 15123, started once; StopTcpServer ends it.
        /// </summary>
        public static void StartTcpServer()
        {
            // Reuses a running server and restarts one that a test stopped.
            if (tcpServer != null && !tcpServer.HasExited)
            {
                return;
            }
            tcpServer = Process.Start(new ProcessStartInfo("python3",
                string.Format("\"{0}\" \"{1}\" \"{2}\"", Path.Combine(Repo, "stubs", "tcp_server.py"),
                    Path.Combine(Repo, "stubs", "users.tsv"), TcpRoot))
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // Waits up to 50 × 100 ms = 5 s for the port to accept, then returns without error
            // either way.
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    using (new System.Net.Sockets.TcpClient("127.0.0.1", 15123)) { return; }
                }
                catch (System.Net.Sockets.SocketException)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        public static void StopTcpServer()
        {
            if (tcpServer != null && !tcpServer.HasExited)
            {
                tcpServer.Kill();
                // Lets the process end before a caller binds the port again.
                tcpServer.WaitForExit();
            }
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too. Single throws when the name matches no control or
            // several.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Clicks a button of the shown window, closing each dialog that the click opens.
        /// </summary>
        public static int Click(Form form, string button)
        {
            // The closer starts before the click: PerformClick blocks while a modal dialog runs
            // its own message loop, and that loop still delivers the timer's ticks.
            using (DialogCloser closer = new DialogCloser())
            {
                Find<Button>(form, button).PerformClick();
                return closer.Closed;
            }
        }

        /// <summary>
        /// Runs an action, closing each dialog that it opens.
        /// </summary>
        public static int WithDialogs(Action action)
        {
            using (DialogCloser closer = new DialogCloser())
            {
                action();
                return closer.Closed;
            }
        }

        sealed class DialogCloser : IDisposable
        {
            /// <summary>
            /// A WinForms timer ticks on the UI thread, including inside a modal loop.
            /// </summary>
            readonly Timer timer = new Timer { Interval = 100 };
            public int Closed;

            public DialogCloser()
            {
                timer.Tick += (sender, e) =>
                {
                    // ToList copies the list first because closing a form changes OpenForms. Only
                    // modal forms are closed, so the window under test stays open.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        f.Close();
                        Closed++;
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Dispose();
            }
        }
    }
}
