/*
 * Builds folder paths under the configured home folder by joining names with the platform
 * separator, and creates a data folder there on request.
 */
using System.IO;

namespace Rc_lsCL.Common
{
    /// <summary>
    /// 　フォルダをつくります
    /// </summary>
    internal class CM_Folder
    {
        // 区切り文字取得
        public static string Delimiter { get => Path.DirectorySeparatorChar.ToString(); }

        /// <summary>
        /// データフォルダを作る　例：C:\Rc_lsCL\00000
        /// </summary>
        /// <param name="sDataPath">データフォルダの識別ID</param>
        public static string MakeFolderUKE(string sDataPath)
        {
            Program.Log.LG_Log("MakeDataFolder()" + sDataPath);

            string sPath = MakePath(Properties.Settings.Default.HomeFolderPath, sDataPath);
            // CreateDirectory also creates missing parent folders and does nothing when the folder
            // already exists, so repeated calls with the same id return the same path.
            Directory.CreateDirectory(sPath);

            DirectoryInfo di = new DirectoryInfo(sPath);
            // A folder that still does not exist is reported in a dialog and signalled with null,
            // so callers must check for null before using the path.
            if (!di.Exists)
            {
                System.Windows.Forms.MessageBox.Show("Create foler fail. path = " + sPath);
                return null;
            }
            return sPath;
        }

        /// <summary>
        /// パス追加
        /// </summary>
        /// <param name="sPath">ホームパス</param>
        /// <param name="args">フォルダ名達</param>
        public static string MakePath(string sPath, params string[] args)
        {
            // Each non-empty name is appended after a separator and empty names are skipped. For
            // example, MakePath("C:\Rc_lsCL", "00000", "", "a") gives C:\Rc_lsCL\00000\a. A null
            // name throws here, because Equals is called on it.
            for (int i = 0; i < args.Length; i++)
            {
                if (!args[i].Equals(string.Empty))
                {
                    sPath += Delimiter;
                    sPath += args[i];
                }
            }
            return sPath;
        }
    }
}
