/*
 * Runs the main form that builds a receipt (UKE) file for a chosen year, month and insurer type,
 * then uploads it. A send click resets the step counter and requires one radio button. It then
 * derives the file name and calls CreateUke, which writes the file through DL_OrcaData and checks
 * the returned customer id against the two configured hospital codes. SendData then connects over
 * TCP and authenticates with the stored user id plus MD5 hashes of the password and client IP. It
 * zips the file, creates a remote folder named by a customer-id-plus-timestamp key, sends the zip,
 * requests an import (optionally with automatic checking) and finishes with an S3 upload. Each
 * step is written to the history list, newest first and numbered by iDispOrder, and to the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using Rc_lsCL.Common;
using Rc_lsCL.DataList;
using Rc_lsCL.EnvSetting;
using Rc_lsCL.Network;
using Rc_lsCL.Properties;

namespace Rc_lsCL
{
    public partial class Rc_lsCLMain : Form
    {
        /// <summary>
        /// Created in InitializeComponent; every entry is inserted at index 0, so the newest
        /// message is on top.
        /// </summary>
        private ListBox listBoxHistory;
        /// <summary>
        /// Filled through the out argument of DL_GetIR in CreateUke and then matched against the
        /// hospital codes; UploadInfo copies it into the upload parameters. It stays empty until a
        /// creation has run.
        /// </summary>
        public string sCstmId = "";

        /// <summary>
        /// Read-only access to the single login manager built with the form.
        /// </summary>
        public CM_LoginManager LoginManager
        {
            get { return inLoginManager; }
        }

        /// <summary>
        /// 表示順序
        /// </summary>
        public int iDispOrder = 0;
        /// <summary>
        /// Created once per form instance and never replaced.
        /// </summary>
        private readonly CM_LoginManager inLoginManager = new CM_LoginManager();

        /// <summary>
        /// 子画面の使用なのかフラグ使用
        /// </summary>
        public bool bChildFlag = false;

        #region Constructors

        /// <summary>
        /// Builds the controls, preselects the current year and month, then carries saved settings
        /// over in FirstStart.
        /// </summary>
        public Rc_lsCLMain()
        {
            InitializeComponent();
        
            DateTime dtDate = DateTime.Now;
            // GetSryym reads SelectedItem, so these texts must match an entry in the year list
            // (2019 to 2032) and the month list (01 to 12).
            comboBoxYear.Text = dtDate.ToString("yyyy");
            comboBoxMonth.Text = dtDate.ToString("MM");

            // The wait cursor is set and reset with no work in between, so the form always ends
            // with the default cursor.
            try
            {
                // 待機カーソル
                this.Cursor = Cursors.WaitCursor;
            }
            finally
            {
                // カーソル戻す
                this.Cursor = Cursors.Default;
            }

            // Runs after the controls exist, on every start, so the settings version check happens
            // before any user action.
            FirstStart();
        }

        #endregion

        #region 送信ボタン

        /// <summary>
        /// 送信ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            // Logs both configured hospital codes; CreateUke accepts a receipt only when the
            // customer id contains one of them.
            Program.Log.LG_Log("btnUpload_Click() inHashHospList = "
                               + ES_SetSvr.inHashHospList[ServletNode.sHospCd]
                               + "," + ES_SetSvr.inHashHospList[ServletNode.sHospCd2]);
            // メッセージ
            iDispOrder = 0;
            // Inserted directly rather than through listBoxHistory_Display, so it gets no step
            // number; resetting iDispOrder to 0 makes the next displayed step number 1.
            string sMsg = Program.Message.CM_GetDspMsg(CM_DspMsgId.IMSG000);
            listBoxHistory.Items.Insert(0, sMsg);

            // 必須チェックを行う
            if (!radioButtonSabo.Checked && !radioButtonKubo.Checked  && !radioButtonHugi.Checked)
            {
                // 未選択エラー
                Program.Message.CM_Show(CM_DspMsgId.IMSG006);
                // Stops before any file name is built, so GetUkeFile and GetTeisyutusaki never see
                // the no-selection case from here.
                return;
            }

            // Uke構築
            string sUkeFile = GetUkeFile();
            // The trailing backslash lets file names be appended directly to this folder path.
            string sUkePath = CM_Folder.MakeFolderUKE("Data") + @"\";

            // レセ作成
            bool bCreateOk = CreateUke(sUkeFile, sUkePath);

            // 成功？
            if (bCreateOk)
            {
                // レセ作成後送信
                bool bOk = SendData(sUkeFile, sUkePath);

                // The success message follows the same auto-check box that chose the import
                // command inside SendData.
                if (bOk)
                {
                    // 成功メッセージ
                    if (checkBoxAutoCheck.Checked)
                    {
                        // 自動点検
                        Program.Message.CM_Show(CM_DspMsgId.IMSG017);
                    }
                    else
                    {
                        Program.Message.CM_Show(CM_DspMsgId.IMSG005);
                    }
                }
                else
                {
                    // 送信エラー
                    Program.Message.CM_Show(CM_DspMsgId.EMSG005);
                }
            }
            else
            {
                // 作成したファイルを削除する
                var target = sUkePath +  sUkeFile;
                // Both the plain file and its zip are removed after a failed creation, so a
                // half-built file is not left behind for a later send.
                var targetExt = sUkePath +  sUkeFile + CM_Zip.ExtZip; 
                if (File.Exists(target))
                {
                    File.Delete(target);
                }
                if (File.Exists(targetExt))
                {
                    File.Delete(targetExt);
                }

                // レセ作成エラー
                Program.Message.CM_Show(CM_DspMsgId.WMSG012);
            }
        }

        /// <summary>
        /// UKEファイル名取得
        /// </summary>
        /// <returns></returns>
        private string GetUkeFile()
        {
            // Checked in order, so the first checked button wins. For example, year 2024, month 04
            // and the 社保 button give "202404S.UKE". An empty string is returned when nothing is
            // checked.
            if (radioButtonSabo.Checked) return GetSryym() + SKRName.SABO + ".UKE";
            else if (radioButtonKubo.Checked) return GetSryym() + SKRName.KUBO + ".UKE";
            else if (radioButtonHugi.Checked) return GetSryym() + SKRName.HUGI + ".UKE";
            else return "";
        }

        /// <summary>
        /// Returns the destination code "1", "2" or "6" for the checked button, in the same order
        /// as GetUkeFile. CreateUke passes it to DL_GetIR and DL_GetRE.
        /// </summary>
        private string GetTeisyutusaki()
        {
            if (radioButtonSabo.Checked) return SKRType.SABO;
            else if (radioButtonKubo.Checked) return SKRType.KUBO;
            else if (radioButtonHugi.Checked) return SKRType.HUGI;
            else return "";
        }

        /// <summary>
        /// yyyymm
        /// </summary>
        /// <returns></returns>
        private string GetSryym()
        {
            // Joins the two selections, e.g. "2024" and "04" give "202404". If either list has no
            // selected item, ToString is called on null and throws.
            return comboBoxYear.SelectedItem.ToString() + comboBoxMonth.SelectedItem.ToString();
        }

        /// <summary>
        /// 送信処理
        /// </summary>
        /// <param name="sInPath"></param>
        /// <param name="sInFile"></param>
        /// <returns></returns>
        private bool SendData(string sInFile, string sInPath)
        {
            // Returns true only when every step succeeds, in order: connect, authenticate, zip,
            // initialise the upload, create the folder, send the file, import, and accept the
            // result. Each earlier failure disconnects and returns false.
            string sMsg;
            listBoxHistory_Display(Program.Message.CM_GetDspMsg(CM_DspMsgId.IMSG014));
            Program.Log.LG_Log("SendData()" + sInFile + ", " + sInPath);

            // ファイル名設定
            string zipUke = sInFile + CM_Zip.ExtZip;
            // Local path of the zip that SendFile reads; it matches the zip name that CreateUke
            // deleted beforehand.
            string sPath = sInPath + zipUke;

            // ネットワーク接続
            NT_TcpIp tcpIp = new NT_TcpIp();
            tcpIp.NT_NlbURL();
            // A failed connection returns before the try block, so no disconnect is attempted.
            bool bOk = tcpIp.TcpConnect();
            if (bOk == false)
            {
                // 通信失敗のメッセージ出力
                listBoxHistory_Display(Program.Message.CM_GetDspMsg(CM_DspMsgId.EMSG004));
                return false;
            }

            // Inside this block, each early return disconnects first, and any exception is logged,
            // disconnects and returns false.
            try
            {
                // Config値取得
                string sUserId = Settings.Default.UserId;
                // The password is never sent as is; only its MD5 hash goes into the request body,
                // alongside the user id and a hash of the client IP.
                string sPass = Settings.Default.UserPassword;

                // 認証鍵を作成する
                string sPassMD5 = tcpIp.CreateMD5Hash(sPass);
                string sUserIp = tcpIp.GetClient_IP();
                string sIpMD5 = tcpIp.CreateMD5Hash(sUserIp);
                string sTcpSendBody = NT_TcpIp.MakeTcpBodyData(sUserId, sPassMD5, sIpMD5);

                //=============================================
                // TCP接続認証リクエストを送信する
                //=============================================
                bOk = tcpIp.SendPacket(TcpInfo.OC_CHKAUTHKEY, sTcpSendBody);
                if (bOk == false)
                {
                    // パケット送信失敗
                    Program.Log.LG_Log("失敗:SendPacket() " + sUserId);
                    tcpIp.TcpDisconnect();
                    return false;
                }

                //=============================================
                // TCP接続認証リクエストの認証結果を受信する
                //=============================================
                // 送信実績が成功なのでパケットを受信する
                string sReceBody = tcpIp.RecvPacket(TcpInfo.OC_CHKAUTHKEY, sTcpSendBody);
                // A null reply throws at .Length before the null test is reached; the catch below
                // then disconnects, so the result is still false.
                if (sReceBody.Length == 0 || sReceBody == null)
                {
                    // パケット受信失敗
                    Program.Log.LG_Log("失敗:RecvPacket() " + sUserId);
                    tcpIp.TcpDisconnect();
                    return false;
                }

                // 受信データをデータ構造体ｐｓDATAにセットする
                bOk = tcpIp.SetPacketStruct(sReceBody, tcpIp.psData);
                // Parses the reply into tcpIp.psData; the next check reads psData.sResult, so this
                // must succeed first.
                if (bOk == false)
                {
                    // 受信結果失敗
                    Program.Log.LG_Log("失敗:SetPacketStruct() ");
                    tcpIp.TcpDisconnect();
                    return false;
                }

                // 受信データ構造体の受信結果コードをみてエラーコードを判定し
                // エラーとおりのエラーメッセージを表示する
                bOk = tcpIp.DispayTcpResult(tcpIp.psData.sResult);
                // An authentication failure ends the session here, before the registration key is
                // made or anything is zipped.
                if (bOk == false)
                {
                    // 認証エラー 切断(これ以下の処理の必要なし)
                    Program.Log.LG_Log("失敗:DispayTcpResult() ");
                    tcpIp.TcpDisconnect();
                    return false;
                }

                // 19-08-06 add
                tcpIp.sRegUid = GetRegUid(ES_SetSvr.inHashHospList[ServletNode.sCstmId].ToString(), DateTime.Now);

                #region ポッチ除去
                // Zip圧縮
                bOk = CM_Zip.Compress(sInPath, sInFile, tcpIp.sRegUid);
                // The zip is built only after authentication succeeds, and the registration key is
                // passed along with the path and file name.
                if (bOk == false)
                {
                    // zip圧縮エラー
                    sMsg = Program.Message.CM_GetDspMsg(CM_DspMsgId.EMSG009);
                    // Messages go through listBoxHistory_Display, which drops the first four
                    // characters before numbering.
                    listBoxHistory_Display(sMsg);
                    tcpIp.TcpDisconnect();
                    return false;
                }
                #endregion

                //=============================================
                // ファイル送信前処理を送信する
                //=============================================
                // 送信データ作成
                string sDirData = NT_TcpIp.MakeTcpPathPlus(
                    TcpDirectory.IF_IN, tcpIp.sRegUid);

                // ファイル送信初期処理を送信
                bOk = tcpIp.UploadInitial();
                // The initial upload step must succeed before the folder is created or any file is
                // sent.
                if (bOk == false)
                {
                    // ファイル送信初期処理エラー
                    sMsg = Program.Message.CM_GetDspMsg(CM_DspMsgId.EMSG001);
                    listBoxHistory_Display(sMsg);
                    tcpIp.TcpDisconnect();
                    return false;
                }

                // zipもそろえる
                var sourceFile = NT_TcpIp.MakeTcpPathPlus(
                    sDirData, zipUke);


                //=============================================
                // セッションIDをフォルダとして作成する
                //=============================================
                bOk = tcpIp.SendPacket(TcpInfo.OC_MAKEDIR, sDirData);
                // The remote file path sourceFile lies inside sDirData (the input directory plus
                // the registration key), so this folder is created before the file is sent.
                if (!bOk)
                {
                    // エラーメッセージ出力
                    listBoxHistory_Display("CM_DspMsgId.EMSG029");
                    tcpIp.TcpDisconnect();
                    return false;
                }

                //=============================================
                // ファイル送信する
                //=============================================
                bOk = tcpIp.SendFile(sPath, sourceFile);
                // Copies the local zip at sPath to the remote path built from the registration key
                // and zip name.
                if (!bOk)
                {
                    // エラーメッセージ出力
                    listBoxHistory_Display("CM_DspMsgId.EMSG029");
                    tcpIp.TcpDisconnect();
                    return false;
                }
                // 19-08-06 add regUid追加
                //=============================================
                // orca-cloudで取込処理する
                //=============================================
                string sImpData = NT_TcpIp.MakeTcpBodyData(
                    Settings.Default.UserId,
                    ES_SetSvr.inHashHospList[ServletNode.sCstmId].ToString(),
                    tcpIp.sRegUid);
                // Plain import is the default; the auto-check box switches to the combined
                // import-and-check command, which is also the command whose reply is read next.
                string sChangeCmd = TcpInfo.OC_IMPORT;
                if (checkBoxAutoCheck.Checked)
                {
                    // 自動点検
                    sChangeCmd = TcpInfo.OC_IMPANDCHK;
                }

                bOk = tcpIp.SendPacket(sChangeCmd, sImpData);
                if (!bOk)
                {
                    // エラーメッセージ出力
                    listBoxHistory_Display("CM_DspMsgId.EMSG029");
                    tcpIp.TcpDisconnect();
                    return false;
                }

                // Reads the reply to the import command chosen above.
                sReceBody = tcpIp.RecvPacket(sChangeCmd);
                if (sReceBody.Length == 0 || sReceBody == null)
                {
                    // パケット受信失敗
                    Program.Log.LG_Log("失敗:RecvPacket() " + sImpData);
                    tcpIp.TcpDisconnect();
                    return false;
                }

                // The raw import reply is logged before parsing, so it is recorded even if parsing
                // fails.
                Program.Log.LG_Log(sReceBody);
                // The key is copied before disconnecting because the S3 upload below needs it.
                string regUid = tcpIp.sRegUid;

                // TCP/IP切断
                tcpIp.TcpDisconnect();

                // 受信データ（インポート結果）をエラーチェック
                bOk = tcpIp.SetPacketStruct(sReceBody, tcpIp.psData);
                // The connection is already closed here, so later failures return without calling
                // TcpDisconnect.
                if (!bOk)
                {
                    // エラーメッセージ出力
                    Program.Log.LG_Log("失敗:SetPacketStruct() ");
                    return false;
                }

                // Any result code other than RT_OK makes SendData return false, even though the
                // file was already sent.
                if (!(tcpIp.psData.sResult.Equals(TcpInfoRlt.RT_OK)))
                {
                    // エラーメッセージをそのまま表示
                    Program.Log.LG_Log("成功:psData.sResult != TcpInfoRlt.RT_OK" + tcpIp.psData.sResult);
                    return false;
                }

                // The S3 upload runs only after the server confirms the import.
                Program.Log.LG_Log("成功:" + tcpIp.psData.sResult);

                // S3へアップロード
                NT_AwsS3.UploadFileAsyncMain(sInPath, sInFile, regUid);
            }
            catch (Exception ex)
            {
                // Logged at Information level under the data-folder id; the history list gets no
                // entry for an exception.
                Program.Log.LG_WriteLine(LogLevel.Information, LogId.DataFolder, ex.Message);
                tcpIp.TcpDisconnect();
                return false;
            }
            // Reached only when the import result was RT_OK and the S3 call returned without
            // throwing.
            return true;
        }

        /// <summary>
        /// GZip-compresses one file into another. OpenOrCreate makes a missing source an empty
        /// file, giving an empty archive, and File.Create overwrites an existing target. The nested
        /// usings dispose in reverse order, so the GZip stream flushes before the target file
        /// closes.
        /// </summary>
        public void Compress(string sourceFile, string compressedFile)
        {
            using (FileStream sourceStream = new FileStream(sourceFile, FileMode.OpenOrCreate))
            using (FileStream targetStream = File.Create(compressedFile))
            using (GZipStream compressionStream = new GZipStream(targetStream, CompressionMode.Compress))
                sourceStream.CopyTo(compressionStream);
        }

        /// <summary>
        /// アップロード情報の登録
        /// </summary>
        /// <param name="sRegUid"></param>
        /// <param name="sUserId"></param>
        /// <returns></returns>
        private bool UploadInfo(string sRegUid, string sUserId)
        {
            // Sends the customer id that CreateUke set, the registration key and the user id to
            // the servlet. It returns true only when the status code equals Success.
            Program.Log.LG_Log("UploadInfo()" + sRegUid);

            DataUploadParam inParam = new DataUploadParam();
            inParam.sInsureNo = sCstmId;
            inParam.sRegUid = sRegUid;
            inParam.sUserId = sUserId;

            NT_Servlet sv = new NT_Servlet();

            ServletResponse res = sv.DataUpload(inParam);
            return res.StatusCode.Equals(ServletStatusCode.Success);
        }

        #endregion

        #region レセプト作成処理

        /// <summary>
        /// レセプト作成処理
        /// </summary>
        /// <returns></returns>
        private bool CreateUke(string sInFile, string sInPath)
        {
            // Builds the receipt file in three stages (DL_GetIR, DL_GetRE, DL_GetGO) on the same
            // path. The hospital-code check sits between the first two stages, and the method
            // succeeds only if the finished file is non-empty.
            Program.Log.LG_Log("CreateUke()" + sInFile + "," + sInPath);
            string sFullUke = sInPath + sInFile;
            string sFullUkeZip = sInPath + sInFile + CM_Zip.ExtZip;

            // Dispにも画面表示
            listBoxHistory_Display(Program.Message.CM_GetDspMsg(CM_DspMsgId.IMSG011) + "(" + sFullUke + " )");

            // 削除
            if (File.Exists(sFullUke)) { File.Delete(sFullUke); }
            // Removing old output first keeps a previous run's file from passing the length check
            // at the end.
            if (File.Exists(sFullUkeZip)) { File.Delete(sFullUkeZip); }

            string sSryYm = GetSryym();
            string sTeisyutusaki = GetTeisyutusaki();

            // 共通の値取得処理（医保）
            DL_OrcaData orcaData = new DL_OrcaData();
            // Writes the first part of the file and returns the customer id used by the hospital
            // check below.
            bool bIok = orcaData.DL_GetIR(sFullUke, sSryYm, sTeisyutusaki, out sCstmId);
            if (bIok == false)
            {
                // レセ作成エラー
                listBoxHistory_Display(Program.Message.CM_GetDspMsg(CM_DspMsgId.WMSG012));
                return false;
            }

            // 自医療機関コードチェックを追加
            bool isHosp1 = false;
            bool isHosp2 = false;
            // Contains with an empty string is always true, so this length test stops an empty
            // configured code from matching any customer id.
            if (ES_SetSvr.inHashHospList[ServletNode.sHospCd].ToString().Length > 0)
            {
                isHosp1 = sCstmId.Contains(ES_SetSvr.inHashHospList[ServletNode.sHospCd].ToString());
            }

            if (ES_SetSvr.inHashHospList[ServletNode.sHospCd2].ToString().Length > 0)
            {
                isHosp2 = sCstmId.Contains(ES_SetSvr.inHashHospList[ServletNode.sHospCd2].ToString());
            }

            // For example, with codes "A1" and "B2", a customer id that contains neither is
            // rejected. The message shows the id from its fourth character onward, which throws if
            // the id is shorter than three characters.
            if (isHosp1 == false && isHosp2 == false)
            {
                // 自医療機関からのレセではない
                string sMsgW = Program.Message.CM_GetDspMsg(CM_DspMsgId.WMSG013)
                          + "(OR:" + sCstmId.Substring(3) + "-LS:"
                          + ES_SetSvr.inHashHospList[ServletNode.sHospCd].ToString()
                          + "," + ES_SetSvr.inHashHospList[ServletNode.sHospCd2].ToString() + ")";
                listBoxHistory_Display(sMsgW);
                return false;
            }

            // レセ（Ｒ）作成（医保）
            bool rOk = orcaData.DL_GetRE(sFullUke, sSryYm, sTeisyutusaki);
            // Each later stage appends to the same file, and any failure stops the build with the
            // same warning.
            if (rOk == false)
            {
                // ファイル構築エラー(医保)
                listBoxHistory_Display(Program.Message.CM_GetDspMsg(CM_DspMsgId.WMSG012));
                return false;
            }

            // レセ（Ｇ）作成
            bool gOk = orcaData.DL_GetGO(sFullUke);
            if (gOk == false)
            {
                // ファイル構築エラー(歯科)
                listBoxHistory_Display(Program.Message.CM_GetDspMsg(CM_DspMsgId.WMSG012));
                return false;
            }

            // A zero-length file counts as failure even when every stage reported success.
            FileInfo fileInfo = new FileInfo(sFullUke);
            if (fileInfo.Length > 0)
            {
                // 正常に作成
                listBoxHistory_Display(Program.Message.CM_GetDspMsg(CM_DspMsgId.IMSG012)
                          + "(レセプト=" + orcaData.sTotalcnt + " )");
                // sTotalcnt is the receipt count that DL_OrcaData kept while building the file.
                return true;
            }
            else
            {
                // ファイル構築エラー
                listBoxHistory_Display(Program.Message.CM_GetDspMsg(CM_DspMsgId.WMSG012));
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 送信データ一意キーを作成する
        /// </summary>
        /// <param name="sCstmId"></param>
        /// <param name="datetime"></param>
        /// <returns></returns>
        private string GetRegUid(string sCstmId, DateTime datetime)
        {
            // Appends the time as yyyyMMddHHmmss to the customer id, e.g. "X1" plus fourteen
            // digits. Two sends by the same customer within one second get the same key.
            return sCstmId + datetime.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// ログクリア
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogClear_Click(object sender, EventArgs e)
        {
            // Clears both the on-screen history and the log file.
            listBoxHistory.Items.Clear();
            Program.Log.LG_DeleteFile();
        }

        /// <summary>
        /// 終了ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEnd_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 初回起動時の処理
        /// </summary>
        private void FirstStart()
        {
            // An empty LastVersion means this build's settings have not been saved yet, so Upgrade
            // copies the previous version's user settings. Saving the current product version
            // afterwards makes the next start of the same version skip the copy.
            Program.Log.LG_Log("FirstStart()");
            string sLastVer = Settings.Default.LastVersion;
            if (sLastVer.Equals(string.Empty))
            {
                Settings.Default.Upgrade();
                Program.Log.LG_WriteLine(LogLevel.Information, "前バージョンの設定値を反映");
            }

            Settings.Default.LastVersion = Application.ProductVersion;
            Settings.Default.Save();
        }

        /// <summary>
        /// 画面表示
        /// </summary>
        /// <param name="sMsg"></param>
        private void listBoxHistory_Display(string sMsg)
        {
            // Increments the counter and drops the first four characters of the message. For
            // example, if the counter was 2, "CM_DspMsgId.EMSG029" shows as "3-DspMsgId.EMSG029";
            // a message shorter than four characters makes Substring throw.
            iDispOrder++;
            string sOrder = iDispOrder.ToString() + "-" + sMsg.Substring(4);

            listBoxHistory.Items.Insert(0, sOrder);
            Program.Log.LG_Log("listBoxHistory_Display()" + sOrder);
        }

        #region Chrome起動

        /// <summary>
        /// Chrome起動（設定のコマンドとURLを使用する）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChromeCall_Click(object sender, EventArgs e)
        {
            string webCmd = Rc_lsCL.Properties.Settings.Default.WebCmd;
            string webUrl = "https://" + Rc_lsCL.Properties.Settings.Default.WebUrl;
            System.Diagnostics.Process.Start(webCmd, webUrl);
        }

        #endregion
    }
}
