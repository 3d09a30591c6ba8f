/*
 * Tests Program.Start against the login servlet and CM_Ini against cl_env.ini in the test home
 * folder. Each test resets the settings, deletes the ini file and writes its own. Dialogs opened
 * during Start are closed and counted: 0 on success and 1 for each kind of failure. The Read tests
 * pin down parsing: keys come only from their own section, spaces around '=' are dropped, CRLF and
 * LF both work, and a missing key gives the setting's default.
 */
using System.Drawing;
using System.IO;
using Rc_lsCL.Common;
using Rc_lsCL.EnvSetting;
using Rc_lsCL.Network;
using Rc_lsCL.Properties;
using Xunit;

namespace Rc_lsCL.Tests
{
    /// <summary>
    /// The start: the settings in cl_env.ini and the login with the login servlet stand-in.
    /// </summary>
    public class StartTests
    {
        static readonly string Ini = Path.Combine(TestHome.Folder, "cl_env.ini");

        public StartTests()
        {
            TestHome.Reset();
            File.Delete(Ini);
        }

        [Fact]
        public void LoginFillsTheHospitalCodesFromTheServer()
        {
            File.WriteAllText(Ini, "[Main]\nUserId=user01\nWebUrl=localhost\nLogWrite=TRUE\n");
            // Blanked so that a pass shows WebUrl came from the ini.
            Settings.Default.WebUrl = "";
            // Cleared so only the login can fill them.
            ES_SetSvr.inHashHospList[ServletNode.sHospCd] = "";
            ES_SetSvr.inHashHospList[ServletNode.sCstmId] = "";

            Rc_lsCLMain main = null;
            Assert.Equal(0, TestHome.WithDialogs(() => main = Program.Start()));
            main.Show();
            Assert.True(main.LoginManager.ValidLogin);
            // The login file exists while the window is open; the FormClosed handler that Start
            // attaches deletes it.
            Assert.True(File.Exists(Path.Combine(TestHome.Folder, "LoginInfo.txt")));
            main.Close();
            Assert.False(File.Exists(Path.Combine(TestHome.Folder, "LoginInfo.txt")));
            Assert.Equal("1234567", ES_SetSvr.inHashHospList[ServletNode.sHospCd]);
            Assert.Equal("", ES_SetSvr.inHashHospList[ServletNode.sHospCd2]);
            Assert.Equal("C000123", ES_SetSvr.inHashHospList[ServletNode.sCstmId]);
            Assert.Contains("Login() sHospCd=1234567", TestHome.Log());
        }

        [Fact]
        public void AWrongPasswordLeavesTheCodesEmptyAndSaysSo()
        {
            File.WriteAllText(Ini, "[Main]\nUserId=user01\nWebUrl=localhost\nLogWrite=TRUE\n");
            ES_SetSvr.inHashHospList[ServletNode.sHospCd] = "";
            ES_SetSvr.inHashHospList[ServletNode.sCstmId] = "";
            // Set through the indexer and restored in the finally block, since Settings.Default is
            // shared with later tests.
            Settings.Default["UserPassword"] = "wrong";
            try
            {
                Rc_lsCLMain main = null;
                Assert.Equal(1, TestHome.WithDialogs(() => main = Program.Start()));
                Assert.False(main.LoginManager.ValidLogin);
                main.Show();
                main.Close();
            }
            finally
            {
                Settings.Default["UserPassword"] = "pass01";
            }
            // A rejected login leaves the codes as they were cleared.
            Assert.Equal("", ES_SetSvr.inHashHospList[ServletNode.sHospCd]);
            Assert.Equal("", ES_SetSvr.inHashHospList[ServletNode.sCstmId]);
            Assert.Contains("(W) ユーザーIDまたはパスワードに誤りがあります。", TestHome.Log());
        }

        [Fact]
        public void AServerThatCannotBeReachedSaysEMSG004()
        {
            // Port 1 refuses the connection, so the servlet request fails and Start shows EMSG004.
            File.WriteAllText(Ini, "[Main]\nUserId=user01\nWebUrl=localhost:1\nLogWrite=TRUE\n");

            Rc_lsCLMain main = null;
            Assert.Equal(1, TestHome.WithDialogs(() => main = Program.Start()));
            main.Show();
            main.Close();

            Assert.Contains("(E) ログインが接続できません。", TestHome.Log());
        }

        [Fact]
        public void ReadTakesTheSettingsFromClEnvIni()
        {
            // Uses "UserId = user02" with spaces around '=' and CRLF line endings; LogWrite=FALSE
            // must read as false.
            File.WriteAllText(Ini, "[Main]\r\nUserId = user02\r\nWebUrl=example.invalid\r\nWebCmd=browser\r\nLogWrite=FALSE\r\n"
                + "[Orca]\r\nOrcaDbSvr=dbhost\r\nOrcaDbUser=dbuser\r\nOrcaDbPass=dbpass\r\nOrcaDbName=dbname\r\n");

            CM_Ini.Read();

            Assert.Equal("user02", Settings.Default.UserId);
            Assert.Equal("example.invalid", Settings.Default.WebUrl);
            Assert.Equal("browser", Settings.Default.WebCmd);
            Assert.False(Settings.Default.LogWrite);
            Assert.Equal("dbhost", Settings.Default.OrcaDbSvr);
            Assert.Equal("dbuser", Settings.Default.OrcaDbUser);
            Assert.Equal("dbpass", Settings.Default.OrcaDbPass);
            Assert.Equal("dbname", Settings.Default.OrcaDbName);
        }

        [Fact]
        public void ReadLeavesTheSettingsWithoutTheFile()
        {
            // With no ini file, the values set by Reset stay.
            CM_Ini.Read();

            Assert.Equal("user01", Settings.Default.UserId);
            Assert.Equal("localhost", Settings.Default.WebUrl);
        }

        [Fact]
        public void ReadGivesTheDefaultForAMissingKey()
        {
            // WebUrl placed under [Orca] is not found in [Main], so Read replaces Reset's
            // "localhost" with the empty default.
            File.WriteAllText(Ini, "[Main]\nUserId=user03\n[Orca]\nWebUrl=not-in-its-section\n");

            CM_Ini.Read();

            Assert.Equal("user03", Settings.Default.UserId);
            Assert.Equal("", Settings.Default.WebUrl);
            Assert.True(Settings.Default.LogWrite);
        }

        [Fact]
        public void APointReadsBackWithItsFractions()
        {
            // 1.5 and 2.25 are exact in binary floating point, so the round trip can be compared
            // for equality.
            CM_Ini.WritePrivateProfile("Main", "Point", new PointF(1.5f, 2.25f));

            Assert.Equal(new PointF(1.5f, 2.25f), CM_Ini.GetPrivateProfile("Main", "Point", PointF.Empty));
        }
    }
}
