/*
 * Provides static file-system helpers: building paths under the configured home folder; creating,
 * copying and deleting folders; listing files whose upper-cased path contains any given string;
 * and counting files. Paths are joined with the platform separator through MakePath, which
 * MakeTempDirPath uses to name a per-machine temporary folder that IsValid creates and removes to
 * probe access. Most methods log their call through Program.Log. CreateDirectory,
 * GetParentFullName and DeleteFolder(string) catch errors and report them by result or log, while
 * the copy, search and count methods let file-system exceptions reach the caller.
 */
using Rc_lsCL.Common;
using System;
using System.Collections.Generic;
using System.IO;

namespace Rc_lsCL.DataList
{
    /// <summary>
    /// フォルダ内容一覧
    /// </summary>
    class DL_FolderList
    {
        /// <summary>
        /// フォルダ区切り
        /// </summary>
        public static string Delimiter
        {
            // Uses the separator of the running platform, a backslash on Windows.
            get { return Path.DirectorySeparatorChar.ToString(); }
        }

        /// <summary>
        /// サマリー文字列
        /// </summary>
        public static string Summary
        {
            get
            {
                return "SUMMARY";
            }
        }

        /// <summary>
        /// 一時フォルダパス作成
        /// </summary>
        /// <returns></returns>
        public static string MakeTempDirPath()
        {
            Program.Log.LG_Log("MakeTempDirPath()");

            // The folder name is TEMP_ followed by the machine name, so the temp folder differs
            // per computer under the same home path.
            return MakePath(Properties.Settings.Default.HomeFolderPath, "TEMP_" + Environment.MachineName);
        }

        /// <summary>
        /// 年月フォルダ名作成
        /// </summary>
        /// <param name="sGYM"></param>
        /// <param name="nBranchNo"></param>
        /// <returns></returns>
        public static string MakeGyymmFolderName(string sGYM, int nBranchNo)
        {
            Program.Log.LG_Log("MakeGyymmFolderName()" + sGYM + "," + nBranchNo.ToString());

            // For example 50504 with branch 2 gives 50504_2; the branch number is written without
            // padding.
            return sGYM + "_" + nBranchNo.ToString();
        }

        /// <summary>
        /// ファイル種別名変換
        /// </summary>
        /// <param name="typeFile"></param>
        /// <returns></returns>
        public static string ConvFileTypeFolderName(FileType typeFile)
        {
            Program.Log.LG_Log("ConvFileTypeFolderName()");

            string str = "";
            // Only FileType.Rezept has a folder name; any other value yields an empty string,
            // which MakePath then skips as a path part.
            if (typeFile.Equals(FileType.Rezept))
            {
                str = "REZEPT";
            }
            else
            {
                Program.Log.LG_Log("ファイル種別が特定できませんでした = " + str);
            }

            Program.Log.LG_Log("ConvFileTypeFolderName()" + str);
            return str;
        }

        /// <summary>
        /// パス作成
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static string MakePath(string sPath, params string[] args)
        {
            // Each non-empty part is preceded by one separator, so MakePath(home, A, empty, B)
            // gives home\A\B on Windows; separators are neither trimmed nor deduplicated, and a
            // null part throws NullReferenceException from Equals.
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

        /// <summary>
        /// フォルダ作成
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public static bool CreateDirectory(string sPath)
        {
            try
            {
                // An existing folder counts as success without any call, and
                // Directory.CreateDirectory also creates any missing parents.
                if (!Directory.Exists(sPath))
                {
                    Program.Log.LG_Log("CreateDirectory()" + sPath);

                    Directory.CreateDirectory(sPath);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as false, not rethrown.
                Program.Log.LG_WriteLine(LogLevel.Error, LogId.DataFolder, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 親フォルダパス取得
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public static string GetParentFullName(string sPath)
        {
            Program.Log.LG_Log("GetParentFullName()" + sPath);

            try
            {
                // Empty input returns an empty string; null input throws on Equals inside the try,
                // is caught, and also gives an empty string.
                if (!sPath.Equals(string.Empty))
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(sPath);
                    // For a root such as C:\ Parent is null, so FullName throws and the catch
                    // returns an empty string after logging.
                    return dirInfo.Parent.FullName;

                }
            }
            catch(Exception ex)
            {
                Program.Log.LG_WriteLine(LogLevel.Error, LogId.DataFolder, ex.Message);
                return "";
            }

            return "";
        }

        /// <summary>
        /// フォルダ接続チェック
        /// </summary>
        /// <returns></returns>
        public static bool IsValid()
        {
            Program.Log.LG_Log("IsValid()");
            try
            {
                // Creating the temp folder is the whole test; if it cannot be created the check
                // returns false.
                Directory.CreateDirectory(MakeTempDirPath());
            }
            catch
            {
                return false;
            }

            try
            {
                // Cleanup errors are ignored, so a temp folder that could not be removed does not
                // change the result.
                Directory.Delete(MakeTempDirPath(), true);
            }
            catch
            {

            }

            return true;
        }

        /// <summary>
        /// フォルダ削除
        /// </summary>
        /// <param name="sPath"></param>
        public static void DeleteFolder(string sPath)
        {
            // フォルダパス無し
            if (sPath == null)
                return;

            try
            {
                // ファイル属性クリア
                DirectoryInfo info = new DirectoryInfo(sPath);
                // Attributes are cleared first because a recursive Directory.Delete fails on
                // read-only files; only files are reset, not subfolders.
                FileInfo[] files = info.GetFiles("*.*", SearchOption.AllDirectories);
                foreach (FileInfo file in files)
                    file.Attributes = FileAttributes.Normal;
                Directory.Delete(sPath, true);
            }
            catch (Exception ex)
            {
                // Errors, including a missing folder, are logged and swallowed, so callers cannot
                // tell whether the deletion happened.
                Program.Log.LG_WriteLine(LogLevel.Error, ex.Message);
            }
        }

        /// <summary>
        /// 一致文字に寄る該当ファイル一覧
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="matchList"></param>
        /// <returns></returns>
        public static List<string> GetAllMarkFile(string sPath, List<string> matchList)
        {
            Program.Log.LG_Log("GetAllMarkFile()" + sPath);

            List<string> filePathList = new List<string>();
            // GetDir fills and returns the same list, collecting matches from all nested folders
            // depth-first: a folder's own files come before those of its subfolders.
            filePathList = GetDir(filePathList, sPath, matchList);

            return filePathList;
        }

        /// <summary>
        /// 一致文字に寄る該当ファイル一覧取得処理
        /// </summary>
        /// <param name="filePathList"></param>
        /// <param name="sPath"></param>
        /// <param name="matchList"></param>
        /// <returns></returns>
        private static List<string> GetDir(List<string> filePathList, string sPath, List<string> matchList)
        {
            Program.Log.LG_Log("GetDir()" + sPath);

            string[] directories;
            // Exceptions such as a missing or unreadable folder propagate out of GetAllMarkFile.
            directories = Directory.GetDirectories(sPath);

            DirectoryInfo info = new DirectoryInfo(sPath);
            FileInfo[] files = info.GetFiles();

            // A folder with neither files nor subfolders ends the recursion at once.
            if (files.Length != 0 || directories.Length != 0)
            {
                foreach (FileInfo file2 in files)
                {
                    // Paths already in the list are skipped, and the Contains check scans the
                    // whole list for every file.
                    if (filePathList.Contains(file2.FullName))
                    {
                        continue;
                    }

                    // 文字一致ファイルのみ
                    if (CheckMatchString(matchList, file2.FullName.ToUpper()))
                    {
                        // Matching uses the upper-cased full path, so match strings must be upper
                        // case to hit, and they can match folder names in the path as well as file
                        // names.
                        filePathList.Add(file2.FullName);
                    }
                }

                //フォルダ内のすべてのディレクトリに対して再帰を行う
                foreach (string directory in directories)
                {
                    // The recursive call adds to the same list object, so its return value need
                    // not be assigned.
                    GetDir(filePathList, directory, matchList);
                }
            }

            return filePathList;
        }

        /// <summary>
        /// 文字一致判定
        /// </summary>
        /// <param name="matchList"></param>
        /// <param name="sFullName"></param>
        /// <returns></returns>
        private static bool CheckMatchString(List<string> matchList, string sFullName)
        {
            Program.Log.LG_Log("CheckMatchString()" + sFullName);

            // ファイル指定がない場合
            if (matchList == null)
                return true;

            // A null list matches everything and an empty list matches nothing; an empty string in
            // the list matches every path because IndexOf returns 0 for it.
            foreach (string s in matchList)
            {
                if (sFullName.IndexOf(s) >= 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// フォルダコピー
        /// </summary>
        /// <param name="sourceFolder"></param>
        /// <param name="destFolder"></param>
        /// <returns></returns>
        public static bool CopyFolder(string sourceFolder, string destFolder)
        {
            // The destination tree is created as needed; each source file is copied with overwrite
            // when the target already exists, and each subfolder is copied recursively under the
            // same name.
            if (!Directory.Exists(destFolder))
                Directory.CreateDirectory(destFolder);

            string[] sFiles = Directory.GetFiles(sourceFolder);
            string[] sDirectories = Directory.GetDirectories(sourceFolder);

            foreach (string s in sFiles)
            {
                string fileName = Path.GetFileName(s);
                string destFile = Path.Combine(destFolder, fileName);

                if (File.Exists(destFile))
                {
                    File.Copy(s, destFile, true);
                }
                else 
                { 
                     File.Copy(s, destFile);
                }
            }

            foreach (string s in sDirectories)
            {
                string folderName = Path.GetFileName(s);
                string destFile = Path.Combine(destFolder, folderName);

                DL_FolderList.CopyFolder(s, destFile);
            }

            // Always returns true; any IO failure surfaces as an exception rather than false.
            return true;
        }

        /// <summary>
        /// フォルダコピー
        /// </summary>
        /// <param name="sourceFolder"></param>
        /// <param name="destFolder"></param>
        /// <returns></returns>
        public static bool DeleteFolder(string sourceFolder, string destFolder)
        {

            // Creates destFolder and copies every file and subfolder of sourceFolder into it,
            // exactly as CopyFolder does; nothing is deleted.
            if (!Directory.Exists(destFolder))
                Directory.CreateDirectory(destFolder);

            string[] sFiles = Directory.GetFiles(sourceFolder);
            string[] sDirectories = Directory.GetDirectories(sourceFolder);

            foreach (string s in sFiles)
            {
                string fileName = Path.GetFileName(s);
                string destFile = Path.Combine(destFolder, fileName);

                if (File.Exists(destFile))
                {
                    File.Copy(s, destFile, true);
                }
                else
                {
                    File.Copy(s, destFile);
                }
            }

            foreach (string s in sDirectories)
            {
                string folderName = Path.GetFileName(s);
                string destFile = Path.Combine(destFolder, folderName);

                // Subfolders are handled by CopyFolder, not by this method.
                DL_FolderList.CopyFolder(s, destFile);
            }

            return true;
        }


        /// <summary>
        /// 拡張ファイル種別数をカウント
        /// </summary>
        /// <param name="sFolder"></param>
        /// <param name="sExt"></param>
        public static int GetExtFileCount(string sFolder, string sExt)
        {
            int iCount = 0;

            // Only files directly in sFolder are counted; EndsWith is case-sensitive, so .TXT does
            // not match .txt.
            string[] sFiles = Directory.GetFiles(sFolder);
            foreach (string s in sFiles)
            {
                if (s.EndsWith(sExt))
                {
                    iCount++;
                }
            }

            return iCount;
        }

        /// <summary>
        /// ファイル数をカウント
        /// </summary>
        /// <param name="sFolder"></param>
        public static int GetFileCount(string sFolder)
        {
            int iCount = 0;

            // Counts only the top level, giving the same number as sFiles.Length.
            string[] sFiles = Directory.GetFiles(sFolder);
            foreach (string s in sFiles)
            {
                iCount++;
            }

            return iCount;
        }
    }
}
