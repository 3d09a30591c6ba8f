/*
 * Wraps the DotNetZip library to pack one file into a password-protected zip and to unpack a zip
 * into the folder it sits in. Each method first makes that folder the process's current directory
 * and works with names relative to it. Success is then judged by whether the expected zip, folder
 * or file exists afterwards. Both unpack methods skip entries whose target path would leave the
 * folder, as judged by IsWithinFolder.
 */
using Ionic.Zip;

namespace Rc_lsCL.Common
{
    /// <summary>
    /// zipファイル操作クラス
    /// https://www.nuget.org/packages/DotNetZip
    /// </summary>
    internal class CM_Zip
    {
        public static string ExtZip
        {
            get => ".zip";
        }

        public static string Password
        {
            // This fixed password is used by UnCompressByPasswd; Compress takes its password from
            // its caller instead.
            get => "ZIP_PASSWORD_PLACEHOLDER";
        }

        /// <summary>
        /// 指定ファイルをパスワード付きzipに圧縮する
        /// </summary>
        /// <param name="sInPath">フォルダ</param>
        /// <param name="sInFile">圧縮するファイル名</param>
        /// <param name="sRegUid">パスワード</param>
        public static bool Compress(string sInPath, string sInFile, string sRegUid)
        {
            string sZipFile = sInFile + ExtZip;

            // Changes the current directory for the whole process, so sInFile and the saved zip
            // are resolved relative to sInPath.
            System.IO.Directory.SetCurrentDirectory(sInPath);

            using (ZipFile zip = new ZipFile())
            {
                // The password is set before AddFile so that the added entry is encrypted with it.
                zip.Password = sRegUid;
                zip.AddFile(sInFile);
                zip.Save(sZipFile);
            }

            // The path is joined without a separator, so sInPath must end with one for this check
            // to find the zip.
            var sFilePath = sInPath + sZipFile;
            if (System.IO.File.Exists(sFilePath) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 指定ファイルを展開している
        /// </summary>
        public static bool UnCompress(string sInPathFile)
        {
            var sInPath = System.IO.Path.GetDirectoryName(sInPathFile);
            var sInFile = System.IO.Path.GetFileName(sInPathFile);
            // Success is judged by a folder named after the zip without its extension:
            // C:\X\data.zip expects C:\X\data.
            var sOutFile = System.IO.Path.GetFileNameWithoutExtension(sInPathFile);

            System.IO.Directory.SetCurrentDirectory(sInPath);

            using (ZipFile zip = ZipFile.Read(sInFile))
            {
                foreach (ZipEntry e in zip)
                {
                    if (!IsWithinFolder(sInPath, e.FileName))
                    {
                        Program.Log.LG_WriteLine(LogLevel.Warning, "skip entry: " + e.FileName);
                        continue;
                    }
                    // Existing files are overwritten without prompting.
                    e.Extract(sInPath, ExtractExistingFileAction.OverwriteSilently);
                }
            }

            var sPath = CM_Folder.MakePath(sInPath, sOutFile);

            if (System.IO.Directory.Exists(sPath) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 新しいプログラムインストール用にフォルダにファイルを展開する
        /// </summary>
        public static bool UnCompressByPasswd(string sInPathFile)
        {
            var sInPath = System.IO.Path.GetDirectoryName(sInPathFile);
            var sInFile = System.IO.Path.GetFileName(sInPathFile);

            System.IO.Directory.SetCurrentDirectory(sInPath);

            using (ZipFile zip = ZipFile.Read(sInFile))
            {
                foreach (ZipEntry e in zip)
                {
                    if (!IsWithinFolder(sInPath, e.FileName))
                    {
                        Program.Log.LG_WriteLine(LogLevel.Warning, "skip entry: " + e.FileName);
                        continue;
                    }
                    // Every entry is decrypted with the fixed Password, whatever password was
                    // passed to Compress.
                    e.ExtractWithPassword(sInPath, ExtractExistingFileAction.OverwriteSilently, Password);
                }
            }

            // Success means the file named by the InstallFile setting now exists in the zip's
            // folder.
            var path = CM_Folder.MakePath(sInPath, Properties.Settings.Default.InstallFile);

            if (System.IO.File.Exists(path) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 展開先がフォルダ内に収まるか判定する
        /// </summary>
        private static bool IsWithinFolder(string sBasePath, string sEntryName)
        {
            string sep = System.IO.Path.DirectorySeparatorChar.ToString();
            string sBase = System.IO.Path.GetFullPath(sBasePath);
            if (!sBase.EndsWith(sep))
            {
                // The trailing separator stops a sibling such as C:\X2 from counting as inside
                // C:\X.
                sBase += sep;
            }
            // GetFullPath resolves "..", and Combine returns a rooted entry name unchanged. So,
            // from C:\X\, the entry ../a.txt becomes C:\a.txt and is rejected. The comparison
            // ignores case, as Windows paths do.
            string sTarget = System.IO.Path.GetFullPath(System.IO.Path.Combine(sBase, sEntryName));
            return sTarget.StartsWith(sBase, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
