/*
 * Writes timestamped lines to hourly log files in the home folder's Log folder, and manages log
 * size and age. The LG_WriteLine overloads map a LogLevel to a TraceEventType, prefix the calling
 * class and method taken from the stack, strip line breaks, and pass the line to LG_Log through
 * the shared Program.Log instance. LG_Log honours the LogWrite setting, while LG_LogStrong writes
 * regardless of it. The constructor rotates the file named by the LogNM setting once it exceeds
 * LogSizeMax megabytes, and LG_DeleteFile removes hourly files older than LogCountMax days.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Rc_lsCL.Common
{
    /// <summary>
    /// The name of the mapped TraceEventType, not this name, appears in each log line, so Debug is
    /// written as Verbose.
    /// </summary>
    public enum LogLevel
    {   // エラーレベルに関しては情報→警告→エラーと悪化していく。
        //予期しないエラー: Error
        Error,
        //警告: Warning
        Warning,
        //インフォメーションレベル: Information
        Information,
        // デバッグレベルログ:
        Debug
    }

    /// <summary>
    /// The chosen name is written as the second field of each line from LG_WriteLine; overloads
    /// without an id write None.
    /// </summary>
    public enum LogId
    {
        None,
        Event,
        Message,
        Servlet,
        Ftp,
        DataFolder
    }

    /// <summary>
    /// ログ管理クラス
    /// </summary>
    public class CM_Log
    {
        /// <summary>
        /// ログ用の日時文字列を取得
        /// </summary>
        public string LG_GetDateTime()
        {
            DateTime now = DateTime.Now;
            // Milliseconds are padded to three digits and joined with a colon, so 7 ms ends in
            // ":007".
            return now.ToString("yyyy-MM-dd HH:mm:ss") + ":" + now.Millisecond.ToString("000");
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="str"></param>
        public void LG_Log(string str)
        {
            // Turning LogWrite off silences every LG_WriteLine overload too, since they all end up
            // here.
            if (Properties.Settings.Default.LogWrite == false)
            {
                return;// ログを書かない
            }
            string dirPath = Properties.Settings.Default.HomeFolderPath + @"\" + "Log";
            // The folder check and creation sit outside the try, so a failure there reaches the
            // caller; only write failures are swallowed.
            if (!System.IO.Directory.Exists(dirPath))
            {
                System.IO.Directory.CreateDirectory(dirPath);
            }
            // One file per hour, named CL_log followed by yyyyMMddHH. LG_DeleteFile reads that
            // date back from character 6 of the name.
            string logPath = Properties.Settings.Default.HomeFolderPath + @"\" + @"Log\" + "CL_log" + System.DateTime.Now.ToString("yyyyMMddHH") + ".log";

            string sMsg;
            FileInfo fi = new FileInfo(logPath);

            try
            {
                // The new-file branch and the append branch write the same line. A line that
                // cannot be written is dropped without notice.
                if (!fi.Exists)
                {
                    using (StreamWriter sw = new StreamWriter(logPath))
                    {
                        // 書き込む
                        sMsg = string.Format("[{0}] : {1}", LG_GetDateTime(), str);
                        sw.WriteLine(sMsg);
                        sw.Close();
                    };
                }
                else
                {
                    // 追加書き込みで開く
                    using (StreamWriter sw = File.AppendText(logPath))
                    {
                        // 書き込む
                        sMsg = string.Format("[{0}] : {1}", LG_GetDateTime(), str);
                        sw.WriteLine(sMsg);
                        sw.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="str"></param>
        public void LG_LogStrong(string str)
        {
            // Same as LG_Log except that it ignores the LogWrite setting.
            string dirPath = Properties.Settings.Default.HomeFolderPath + @"\" + "Log";
            if (!System.IO.Directory.Exists(dirPath))
            {
                System.IO.Directory.CreateDirectory(dirPath);
            }
            string logPath = Properties.Settings.Default.HomeFolderPath + @"\" + @"Log\" + "CL_log" + System.DateTime.Now.ToString("yyyyMMddHH") + ".log";

            string sMsg;
            FileInfo fi = new FileInfo(logPath);

            try
            {
                if (!fi.Exists)
                {
                    using (StreamWriter sw = new StreamWriter(logPath))
                    {
                        // 書き込む
                        sMsg = string.Format("[{0}] : {1}", LG_GetDateTime(), str);
                        sw.WriteLine(sMsg);
                        sw.Close();
                    };
                }
                else
                {
                    // 追加書き込みで開く
                    using (StreamWriter sw = File.AppendText(logPath))
                    {
                        // 書き込む
                        sMsg = string.Format("[{0}] : {1}", LG_GetDateTime(), str);
                        sw.WriteLine(sMsg);
                        sw.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CM_Log()
        {
            // Rotation is checked only when an instance is created, not on each write.
            LG_RenewFile();
        }

        /// <summary>
        /// ログへ記録する
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="id"></param>
        /// <param name="sMessage"></param>
        static void LG_WriteLine(TraceEventType eventType, LogId id, string sMessage)
        {
            // Line breaks are removed so each entry takes one line; lines of a multi-line message
            // are joined with no space.
            sMessage = sMessage.Replace("\r", string.Empty);    //改行削除
            sMessage = sMessage.Replace("\n", string.Empty);    //改行削除
            // Produces a line body such as "Error ; Message ; CM_DisplayMsg.CM_Show() ; text ",
            // which LG_Log then prefixes with the timestamp.
            sMessage = string.Format("{0} ; {1} ; {2} ", eventType.ToString(), id.ToString(), sMessage);
            // This method is static, so it writes through Program.Log rather than through the
            // instance the public overload was called on.
            Program.Log.LG_Log(sMessage);
        }

        /// <summary>
        /// ログレベルをイベント種別に変換
        /// </summary>
        /// <param name="level"></param>
        TraceEventType LG_ToTraceEventType(LogLevel level)
        {
            if (level.Equals(LogLevel.Error))
            {
                return TraceEventType.Error;
            }
            else if (level.Equals(LogLevel.Warning))
            {
                return TraceEventType.Warning;
            }
            else if (level.Equals(LogLevel.Information))
            {
                return TraceEventType.Information;
            }
            else if (level.Equals(LogLevel.Debug))
            {
                // Debug is recorded as Verbose.
                return TraceEventType.Verbose;
            }
            else
            {
                // Reachable only with a value cast from an integer outside the enum; such lines
                // are logged as Information.
                Assert("メッセージレベルを特定できません");
                return TraceEventType.Information;
            }
        }

        /// <summary>
        /// ログを表示
        /// </summary>
        /// <param name="level"></param>
        /// <param name="sMessage"></param>
        public void LG_WriteLine(LogLevel level, string sMessage)
        {
            // The default index 2 of LG_PlusMethod skips LG_PlusMethod itself and this overload,
            // so the name added is that of the code that called LG_WriteLine.
            LG_WriteLine(LG_ToTraceEventType(level), LogId.None, LG_PlusMethod(sMessage));
        }

        /// <summary>
        /// ログを表示
        /// </summary>
        /// <param name="level"></param>
        /// <param name="id"></param>
        /// <param name="sMessage"></param>
        public void LG_WriteLine(LogLevel level, LogId id, string sMessage)
        {
            LG_WriteLine(LG_ToTraceEventType(level), id, LG_PlusMethod(sMessage));
        }

        /// <summary>
        /// アサーション（何も行わない）
        /// </summary>
        /// <param name="condition">表示条件</param>
        /// <param name="sMessage">メッセージ</param>
        public void Assert(bool condition, string sMessage)
        {
        }

        /// <summary>
        /// アサーション（何も行わない）
        /// </summary>
        /// <param name="sMessage">メッセージ</param>
        public void Assert(string sMessage)
        {
            // Both Assert overloads have empty bodies, so an assertion neither stops execution nor
            // logs anything.
            Assert(false, sMessage);
        }

        /// <summary>
        /// メッセージの末尾に、メソッド名（クラス.メソッド())を追加する
        /// </summary>
        /// <param name="sMessage"></param>
        /// <param name="index"></param>
        string LG_PlusMethod(string sMessage, int index = 2)
        {
            try
            {
                StackTrace st = new StackTrace();
                // Frame 0 is this method, frame 1 the calling LG_WriteLine overload, and frame 2
                // its caller. The name comes before the message, separated by " ; ", and an empty
                // message leaves just Class.Method(). Any failure, such as a missing frame,
                // returns a fixed text instead.
                string outText = string.Format("{0}.{1}()", st.GetFrame(index).GetMethod().ReflectedType.Name, st.GetFrame(index).GetMethod().Name);

                if (!sMessage.Equals(""))
                {
                    outText += " ; ";
                    outText += sMessage;
                }

                return outText;
            }
            catch
            {
                return "(メソッド名不明)";
            }
        }

        /// <summary>
        /// ファイルサイズチェックチェック・リネーム
        /// </summary>
        void LG_RenewFile()
        {
            var bResult = false;

            try
            {
                // A missing LogNM file makes FileInfo.Length throw, and the catch below then skips
                // rotation.
                bResult = LG_IsSizeOver();
                if (bResult == false)
                {
                    return;
                }

                // ファイルのリネーム
                decimal iLogNo = Properties.Settings.Default.LogNo;
                var sDestFileName = LG_MakeDestName(iLogNo);

                // Copy followed by Delete moves the file. Overwrite is true so that a slot reused
                // after wrap-around replaces the older copy.
                File.Copy(Properties.Settings.Default.LogNM, sDestFileName, true);
                File.Delete(Properties.Settings.Default.LogNM);

                // ファイルNoを更新
                iLogNo = (iLogNo < Properties.Settings.Default.LogCountMax) ? (iLogNo + 1) : 1;
                Properties.Settings.Default.LogNo = iLogNo;
                Properties.Settings.Default.Save();
            }
            catch
            {
            }
        }

        /// <summary>
        /// リネーム用のコピー先ファイル名を作成
        /// </summary>
        /// <param name="no"></param>
        string LG_MakeDestName(decimal no)
        {
            // Uses a two-digit slot suffix: LogNM "a.log" with slot 3 gives "a.log.03.log".
            // Numbers of 100 and above keep all their digits.
            return string.Format("{0}.{1:00}.log", Properties.Settings.Default.LogNM, no);
        }

        /// <summary>
        /// ファイルサイズチェック
        /// </summary>
        bool LG_IsSizeOver()
        {
            // LogSizeMax is in megabytes, so 10 gives 10,485,760 bytes. The file must be strictly
            // larger than this to rotate.
            decimal dSize = Properties.Settings.Default.LogSizeMax * 1024 * 1024;
            System.IO.FileInfo cFile = new System.IO.FileInfo(Properties.Settings.Default.LogNM);
            if (cFile.Length > dSize)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        ///  「xday」を過ぎたファイルを削除する
        /// </summary>
        public void LG_DeleteFile()
        {
            // Expects the Log folder to exist, because GetFiles throws otherwise.
            string dirPath = Properties.Settings.Default.HomeFolderPath + "\\" + "Log";
            string[] files = Directory.GetFiles(dirPath, "*.log");
            string limitday = "";

            System.DateTime dt = System.DateTime.Now;
            // LogCountMax is used here as a number of days; it is the same setting that bounds the
            // rotation slots.
            dt = dt.AddDays(-(double)Properties.Settings.Default.LogCountMax);
            limitday = dt.ToString("yyyyMMdd");

            if (files.Length != 0)
            {
                // Characters 6 to 13 of each name are the yyyyMMdd part of CL_logyyyyMMddHH.log.
                // Both strings are digit dates of equal length, so string order matches date
                // order. Files dated on the cutoff day are kept and only earlier ones are deleted.
                // A .log name shorter than 14 characters makes Substring throw, which ends the
                // loop.
                foreach (var file in files)
                {
                    // ファイル名から日付部分を取得する
                    string filename = Path.GetFileName(file).Substring(6, 8);

                    // 日付比較
                    if (limitday.CompareTo(filename) > 0)
                    {
                        // 設定した日付より古いファイルなら削除する
                        System.IO.File.Delete(file);
                    }
                }
            }
        }
    }
}
