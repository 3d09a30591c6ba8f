/*
 * Writes LoginInfo.txt in the home folder in code page 932, holding the computer name, the user id
 * and the start time, and keeps it open for writing while the object lives. Create writes the file
 * and stores its writer. Dispose closes the writer and deletes the file. LF_GetInfomation reads
 * the content back while the writer is still open. The file therefore exists only between a
 * successful Create and Dispose.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Rc_lsCL.Common
{
    /// <summary>
    /// ログイン情報ファイルを作る
    /// usage:
    ///       using (var inf = new CM_LoginFile())
    ///       {
    ///           inf.Create();
    ///       }
    /// </summary>
    public class CM_LoginFile : IDisposable
    {
        /// <summary>
        /// ファイル出力ストリーム
        /// </summary>
        StreamWriter inWriter = null;
        /// <summary>
        /// 出力先パス
        /// </summary>
        string inPath = string.Empty;
        /// <summary>
        /// 生成途上のファイルパス
        /// </summary>
        string inLogPathTry = string.Empty;

        /// <summary>
        /// ファイルを作る
        /// </summary>
        public bool Create()
        {
            try
            {
                // ファイル出力の準備
                inLogPathTry = System.IO.Path.Combine(Rc_lsCL.Properties.Settings.Default.HomeFolderPath, "LoginInfo.txt");
                // Create truncates a file left from an earlier run.
                FileStream fs = new FileStream(inLogPathTry, FileMode.Create, FileAccess.Write, FileShare.Read);
                // Code page 932 must match the encoding LF_GetInfomation reads with.
                StreamWriter writer = new StreamWriter(fs, Encoding.GetEncoding(932));

                // 出力
                writer.WriteLine(string.Format("コンピューター名: {0}", Dns.GetHostName()));
                writer.WriteLine(string.Format("ユーザーID: {0}", Rc_lsCL.Properties.Settings.Default.UserId));
                writer.WriteLine(string.Format("使用開始日時: {0}", CM_Date.CM_NowDateTime));
                // Flush puts the lines on disk while the writer stays open, so a reader sees them
                // before Dispose.
                writer.Flush();

                // 直前にクリアしておく
                Dispose();

                // ファイル出力の準備達成
                inPath = inLogPathTry;
                // Dispose ran before these assignments, so it released only a writer and file from
                // an earlier Create, not the ones just made.
                inWriter = writer;

                return true;
            }
            catch (Exception ex)
            {
                // A failure is logged and reported as false. inLogPathTry is already set, so
                // LF_GetInfomation still looks at that path.
                Program.Log.LG_WriteLine(LogLevel.Information, LogId.DataFolder, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 明示的に破棄する
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (inWriter != null)
                {
                    inWriter.Close();
                    inWriter.Dispose();
                    inWriter = null;
                }

                // Deleting here means the file exists only while the object is live. A second
                // Dispose finds no writer and an empty path, and does nothing.
                if (System.IO.File.Exists(inPath))
                {
                    System.IO.File.Delete(inPath);
                }

                inPath = string.Empty;
            }
            catch (Exception e)
            {
                Program.Log.LG_WriteLine(LogLevel.Warning, LogId.DataFolder, e.Message);
            }
        }

        #region = Public Method =
        /// <summary>
        /// 作ってあるファイルを読む
        /// </summary>
        public string LF_GetInfomation()
        {
            try
            {
                if (!System.IO.File.Exists(inLogPathTry))
                {
                    // Empty when Create was never called or when Dispose has already deleted the
                    // file.
                    return string.Empty;
                }

                // FileShare.ReadWrite is required because this object's own writer still holds the
                // file open for writing.
                FileStream fs = new FileStream(inLogPathTry, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                using (StreamReader sr = new StreamReader(fs, Encoding.GetEncoding(932)))
                {
                    // Disposing the StreamReader also closes fs.
                    return sr.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                Program.Log.LG_WriteLine(LogLevel.Warning, LogId.DataFolder, e.Message);
                return string.Empty;
            }
        }
        #endregion
    }
}
