/*
 * Drives the send button end to end against the Python TCP server from stubs/ and the S3 endpoint
 * at localhost:5000. Each test checks the receipt file, the import the server records, the
 * uploaded object, or the messages and log left by a failure. The private GetUkeFile and CreateUke
 * are called by reflection so that file creation can be tested without sending. Every test starts
 * from Reset with November 2024 selected, so file names begin with 202411.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Rc_lsCL.Common;
using Rc_lsCL.EnvSetting;
using Rc_lsCL.Network;
using Rc_lsCL.Properties;
using Xunit;

namespace Rc_lsCL.Tests
{
    /// <summary>
    /// 送信: the receipt file from the ORCA stand-in, the TCP server stand-in and S3 (moto).
    /// </summary>
    public class SendTests : IDisposable
    {
        readonly Rc_lsCLMain form;
        /// <summary>
        /// The TCP server writes one line here per import: a code, the registration id and the file
        /// name, separated by spaces.
        /// </summary>
        static readonly string Imports = Path.Combine(TestHome.TcpRoot, "imports.log");

        public SendTests()
        {
            TestHome.Reset();
            // Restarts the server if an earlier test stopped it.
            TestHome.StartTcpServer();
            // Deleted so each test reads only its own imports.
            File.Delete(Imports);
            form = new Rc_lsCLMain();
            form.Show();
            TestHome.Find<ComboBox>(form, "comboBoxYear").SelectedItem = "2024";
            TestHome.Find<ComboBox>(form, "comboBoxMonth").SelectedItem = "11";
        }

        public void Dispose()
        {
            form.Dispose();
        }

        string History()
        {
            // Joined with newlines so Contains can match any entry.
            return string.Join("\n", TestHome.Find<ListBox>(form, "listBoxHistory").Items.Cast<object>());
        }

        /// <summary>
        /// CreateUke with the file and folder that 送信 gives it.
        /// </summary>
        bool CreateUke()
        {
            // Both methods are private instance members, so they are called by reflection. Invoke
            // wraps anything they throw in TargetInvocationException.
            string file = (string)typeof(Rc_lsCLMain).GetMethod("GetUkeFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            string path = CM_Folder.MakeFolderUKE("Data") + @"\";
            bool ok = false;
            // Zero means CreateUke opened no dialog; its failures go to the history list instead,
            // as the WMSG013 test reads.
            Assert.Equal(0, TestHome.WithDialogs(() =>
                ok = (bool)typeof(Rc_lsCLMain).GetMethod("CreateUke", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { file, path })));
            return ok;
        }

        [Fact]
        public void CreateUkeWritesTheMonthsReceiptsForThePayer()
        {
            TestHome.Find<RadioButton>(form, "radioButtonSabo").Checked = true;

            Assert.True(CreateUke());

            // Code page 932 is Shift_JIS. Splitting only on CRLF keeps bare LFs inside an entry,
            // so the HO and SY records after an RE record sit in that same entry. Four entries
            // with no empty last one mean the file does not end with CRLF.
            string[] lines = File.ReadAllText(TestHome.DataFile("202411S.UKE"), Encoding.GetEncoding(932)).Split(new[] { "\r\n" }, StringSplitOptions.None);
            Assert.Equal("IR,1,13,1,1234567,,医療法人　見本会　見本クリニック,202412,00,", lines[0]);
            Assert.StartsWith("RE,1,1112,202411,山田　太郎,", lines[1]);
            Assert.Contains("\nHO,06130014,12,345,1,1234,,\nSY,4019004,", lines[1]);
            Assert.StartsWith("RE,2,1112,202411,鈴木　花子,", lines[2]);
            Assert.Equal("GO,2,1794,99", lines[3]);
            Assert.Equal(4, lines.Length);
        }

        [Fact]
        public void APayerWithNoReceiptsFailsWithWMSG012AndTheFileIsRemoved()
        {
            // Nothing matches this payer for the month, so the send opens one dialog and leaves no
            // 202411R.UKE behind.
            TestHome.Find<RadioButton>(form, "radioButtonHugi").Checked = true;

            Assert.Equal(1, TestHome.Click(form, "btnUpload"));

            Assert.Contains("設定条件のデータがありません。", History());
            Assert.Contains("(W) 設定条件のデータがありません。", TestHome.Log());
            Assert.False(File.Exists(TestHome.DataFile("202411R.UKE")));
        }

        [Fact]
        public void AnotherHospitalsDataGivesWMSG013()
        {
            // A logged-in code that differs from the file's 1234567 makes CreateUke return false,
            // and the message shows both codes. Reset puts the code back for the next test.
            ES_SetSvr.inHashHospList[ServletNode.sHospCd] = "7654321";
            TestHome.Find<RadioButton>(form, "radioButtonSabo").Checked = true;

            Assert.False(CreateUke());

            Assert.Contains("登録された病院データがありません。(OR:1234567-LS:7654321,)", History());
        }

        [Fact]
        public void SendImportsTheFileAndUploadsItToS3()
        {
            TestHome.Find<RadioButton>(form, "radioButtonSabo").Checked = true;

            Assert.Equal(1, TestHome.Click(form, "btnUpload"));

            Assert.Contains("(I) 送信が完了しました。", TestHome.Log());
            // The first field is 14 here and 15 with auto check. The second field, used as the S3
            // prefix, starts with the customer id C000123 from Reset.
            string[] import = File.ReadAllText(Imports).Trim().Split(' ');
            Assert.Equal("14", import[0]);
            Assert.StartsWith("C000123", import[1]);
            Assert.Equal("202411S.UKE", import[2]);
            using (WebClient client = new WebClient())
            {
                // Lists the bucket path-style with a prefix and expects the regUid/file key that
                // UploadFileAsyncMain builds.
                string listing = client.DownloadString("http://localhost:5000/rc-lscl?prefix=" + import[1]);
                Assert.Contains("<Key>" + import[1] + "/202411S.UKE</Key>", listing);
            }
        }

        [Fact]
        public void SendWithAutoCheckAsksForImportAndCheck()
        {
            TestHome.Find<RadioButton>(form, "radioButtonKubo").Checked = true;
            TestHome.Find<CheckBox>(form, "checkBoxAutoCheck").Checked = true;

            Assert.Equal(1, TestHome.Click(form, "btnUpload"));

            Assert.Contains("(I) 送信が完了しました。\u30ec\u30bc\u30d7\u30c8取込と点検中です。", TestHome.Log());
            Assert.StartsWith("15 C000123", File.ReadAllText(Imports));
        }

        [Fact]
        public void SendFailsWhenTheServerCannotBeReached()
        {
            // With the server killed, login fails. The next test's constructor starts the server
            // again.
            TestHome.StopTcpServer();
            TestHome.Find<RadioButton>(form, "radioButtonSabo").Checked = true;

            Assert.Equal(1, TestHome.Click(form, "btnUpload"));

            Assert.Contains("ログインが接続できません。", History());
            Assert.Contains("(E) 送信が失敗しました。", TestHome.Log());
        }

        [Fact]
        public void SendFailsWhenTheUploadToS3Fails()
        {
            // Port 1 refuses the connection. The finally block restores the URL because
            // Settings.Default is shared with later tests.
            Settings.Default["S3ServiceUrl"] = "http://localhost:1";
            TestHome.Find<RadioButton>(form, "radioButtonSabo").Checked = true;
            try
            {
                Assert.Equal(1, TestHome.Click(form, "btnUpload"));
            }
            finally
            {
                Settings.Default["S3ServiceUrl"] = "http://localhost:5000";
            }

            string log = TestHome.Log();
            Assert.Contains("Error ; DataFolder ; NT_AwsS3.UploadFileAsyncMain()", log);
            Assert.Contains("(E) 送信が失敗しました。", log);
        }

        [Fact]
        public void AnUnknownUserFailsAtTheAuthentication()
        {
            // The server does not know this user, so two dialogs open (a warning and an error) and
            // no import is recorded.
            Settings.Default.UserId = "nobody";
            TestHome.Find<RadioButton>(form, "radioButtonSabo").Checked = true;

            Assert.Equal(2, TestHome.Click(form, "btnUpload"));

            string log = TestHome.Log();
            Assert.Contains("(W) ユーザーIDまたはパスワードに誤りがあります。", log);
            Assert.Contains("(E) 送信が失敗しました。", log);
            Assert.False(File.Exists(Imports));
        }

        /// <summary>
        /// A reply packet: the 65-character header that SetPacketStruct reads, then the body.
        /// </summary>
        static string Reply(string result, string body)
        {
            // The fixed parts come to 59 characters, so a 65-character header needs OC_RECVFNAME
            // and the result together to take 6.
            return "0000" + new string(' ', 42) + TcpInfo.OC_RECVFNAME + "00000000" + result + "0" + "0000" + body;
        }

        /// <summary>
        /// An NT_TcpIp connected as SendData connects it, to a server on port 15123 in place of the
        /// stand-in that sends each part apart and then closes.
        /// </summary>
        static NT_TcpIp Connect(params string[] parts)
        {
            // Frees port 15123 for the listener below.
            TestHome.StopTcpServer();
            TcpListener listener = new TcpListener(IPAddress.Loopback, 15123);
            // ReuseAddress lets the port be bound again while a socket from the killed server or
            // an earlier listener lingers.
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    // Only one client is served; stopping the listener frees the port for the next
                    // Connect.
                    listener.Stop();
                    foreach (string part in parts)
                    {
                        // The pause lets each part reach the reader apart; disposing the client
                        // then closes the stream.
                        Thread.Sleep(300);
                        byte[] bytes = Encoding.UTF8.GetBytes(part);
                        client.GetStream().Write(bytes, 0, bytes.Length);
                    }
                }
            });
            NT_TcpIp tcpIp = new NT_TcpIp();
            tcpIp.NT_NlbURL();
            Assert.True(tcpIp.TcpConnect());
            return tcpIp;
        }

        [Fact]
        public void AReplyWithMultiByteTextIsReadWhole()
        {
            // The body's 10 characters are 30 bytes in UTF-8, so the reply compares equal only
            // when it is read by bytes and decoded whole.
            string reply = Reply(TcpInfoRlt.RT_OK, "取込を受け付けました");

            Assert.Equal(reply, Connect(reply).RecvPacket(TcpInfo.OC_IMPORT));
        }

        [Fact]
        public void AVersionFileIsSavedUnderItsNameAndFailsWhenCutShort()
        {
            string folder = Path.Combine(TestHome.Folder, "Install");
            Settings.Default["InstallPath"] = folder;
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }

            // The second part gives a 10-digit length (5) followed by 5 bytes. The file is saved
            // under the part of the body after its first 8 characters.
            Assert.True(Connect(Reply(TcpInfoRlt.RT_READY, "12345678Rc_lsCL.zip"), "0000000005hello").RecvVersionFile());
            Assert.Equal("hello", File.ReadAllText(Path.Combine(folder, "Rc_lsCL.zip")));

            // Announces 10 bytes but sends 5 before closing, so the download must fail.
            NT_TcpIp cut = Connect(Reply(TcpInfoRlt.RT_READY, "12345678Rc_lsCL.zip"), "0000000010hello");
            Task<bool> download = Task.Run(() => cut.RecvVersionFile());
            // Running the read on a task with a 10 s limit makes a read that never ends fail the
            // test instead of hanging it.
            Assert.True(download.Wait(10000));
            Assert.False(download.Result);
        }
    }
}
