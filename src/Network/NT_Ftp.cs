/*
 * Wraps FtpWebRequest calls so that a session logs in once, makes a per-UID folder under IF_IN on
 * the server and uploads local files into it. A NetworkCredential is kept only after a PWD request
 * made with it succeeds, and each later request attaches it. Logout sends a last PWD without
 * keep-alive, then clears the credential and the registered UID. URIs come from MakeUri, a fixed
 * server root plus non-empty segments, so RegUid has to be set before UploadInitial or
 * GetSendCurrentUri. FtpDataList and FtpData only hold lists of URI and local path pairs.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using Rc_lsCL.Properties;

namespace Rc_lsCL.Network
{
    /// <summary>
    /// FTP通信クラス
    /// </summary>
    class NT_Ftp
    {
        // 認証情報
        private NetworkCredential myCredentials;

        // ディレクトリの区切り文字
        public static string Delimiter { get { return "/"; } }

        // 登録対象のUID
        private string myRegUid = "";
        /// <summary>
        /// Names the folder that UploadInitial creates under IF_IN and that GetSendCurrentUri
        /// points at. DisconnectFtp resets it to empty, so it must be set again after each logout.
        /// </summary>
        public string RegUid
        {
            get { return myRegUid; }
            set { myRegUid = value; }
        }

        /// <summary>
        /// ログイン
        /// </summary>
        /// <returns>成否</returns>
        public bool Login()
        {
            // Takes the user and password from the application settings.
            return Login(Settings.Default.FtpUser, Settings.Default.FtpPassword);
        }

        /// <summary>
        /// ログイン
        /// </summary>
        /// <param name="userid">ユーザーID</param>
        /// <param name="password">パスワード</param>
        /// <returns>成否</returns>
        public bool Login(string userid, string password)
        {
            Program.Log.LG_Log("FTP Login()" + userid);
            Program.Log.Assert(!userid.Equals(string.Empty), "ユーザーIDが未設定です");
            Program.Log.Assert(!password.Equals(string.Empty), "パスワードが未設定です");
            return ConnectFtp(userid, password);
        }

        /// <summary>
        /// 接続してディレクトリ作成の準備
        /// </summary>
        /// <param name="userid">ユーザーID</param>
        /// <param name="password">パスワード</param>
        /// <returns>成否</returns>
        private bool ConnectFtp(string userid, string password)
        {
            // A stored credential counts as an open session, so a second Login returns true
            // without checking the new user or password.
            if(myCredentials != null) { return true; } // 現在接続中
            myCredentials = new NetworkCredential(userid, password);
            if(myCredentials == null)
            {
                return false;
            }
            // PWD with keepAlive true checks the credentials and leaves the control connection
            // open for later requests; credentials that fail it are not kept.
            if(PrintWorkingDirectory(MakeUri(), true)) { return true; }
            myCredentials = null;
            return false;
        }

        /// <summary>
        /// ログアウト
        /// </summary>
        /// <returns>成否</returns>
        public bool Logout()
        {
            Program.Log.LG_Log("Logout()");
            return DisconnectFtp();
        }

        /// <summary>
        /// 切断
        /// </summary>
        /// <returns>成否</returns>
        private bool DisconnectFtp()
        {
            // Without a stored credential there is no session, so nothing is sent and the UID is
            // left as it is.
            if(myCredentials == null) { return true; } // 未接続
            // With keepAlive false, FtpWebRequest closes its control connection once this PWD
            // ends. Its result is ignored, so logout succeeds even when the server cannot be
            // reached.
            PrintWorkingDirectory(MakeUri(), false);
            myCredentials = null;
            myRegUid = string.Empty;
            return true;
        }

        /// <summary>
        /// UIDのディレクトリ作成
        /// </summary>
        /// <returns>成否</returns>
        public bool UploadInitial()
        {
            try
            {
                // If RegUid is empty, MakeUri drops that segment, and the directory checked or
                // created is IF_IN itself.
                if(!MakeDirectory(MakeUri(FtpDirectory.IF_IN, myRegUid))) { return false; }
            }
            catch
            {
                // Any exception that escapes ends the session, so the caller has to log in again.
                DisconnectFtp();
                return false;
            }
            return true;
        }

        /// <summary>
        /// アップロード
        /// </summary>
        /// <param name="uri">アップロードURI</param>
        /// <param name="fullpath">ファイルの絶対パス</param>
        /// <returns>成否</returns>
        public bool Upload(string uri, string fullpath)
        {
            try
            {
                return UploadFile(uri, fullpath);
            }
            catch
            {
                // UploadFile catches its own exceptions, so this path runs only for an exception
                // it lets through. It also ends the session.
                DisconnectFtp();
                return false;
            }
        }

        #region FTP基本操作
        /// <summary>
        /// URI作成
        /// </summary>
        /// <param name="args">ディレクトリ文字列可変長配列</param>
        /// <returns>URI</returns>
        public static string MakeUri(params string[] args)
        {
            // The encoded slash after the host makes FtpWebRequest read the path from the server
            // root, not from the login directory.
            return MakeUriPlus("ftp://" + Settings.Default.WebServerName + "/%2f/home/owl/dat", args);
        }

        /// <summary>
        /// URI作成(プラス)
        /// </summary>
        /// <param name="uri">元になるURI</param>
        /// <param name="args">ディレクトリ文字列可変長配列</param>
        /// <returns>URI</returns>
        public static string MakeUriPlus(string uri, params string[] args)
        {
            for(int a = 0; a < args.Length; a++)
            {
                if(!args[a].Equals(string.Empty))
                {
                    uri += Delimiter;
                    uri += args[a];
                }
            }
            return uri;
        }

        /// <summary>
        /// Gives the upload folder for the current UID, the same URI UploadInitial creates.
        /// </summary>
        public string GetSendCurrentUri()
        {
            return MakeUri(FtpDirectory.IF_IN, myRegUid);
        }

        /// <summary>
        /// ディレクトリ削除
        /// </summary>
        /// <param name="uri">URI</param>
        /// <returns>成否</returns>
        public bool RemoveDirectory(string uri)
        {
            // The public overload always deletes recursively.
            return RemoveDirectory(uri, true);
        }

        /// <summary>
        /// FTPリクエスト
        /// </summary>
        /// <param name="uri">URI</param>
        /// <param name="method">FTPメソッド</param>
        /// <param name="keepAlive">プロトコル状態を維持するか</param>
        /// <returns>成否</returns>
        private bool FtpRequest(string uri, string method, bool keepAlive = true)
        {
            // Credentials are attached only while logged in. Success means GetResponse returned:
            // FtpWebRequest throws on an error reply, and the catch turns that into false.
            Program.Log.LG_Log("FtpRequest() " + uri + ", " + method);
            try
            {
                FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(uri);
                if(myCredentials != null)
                {
                    ftp.Credentials = myCredentials;
                }
                ftp.Method = method;
                ftp.KeepAlive = keepAlive;

                // The response is disposed at once because only its status matters.
                using(var response = (FtpWebResponse)ftp.GetResponse()) { }
            }
            catch(Exception e)
            {
                string str = uri + " ; " + method + " ; " + e.Message;
                Program.Log.LG_Log("FtpRequest() " + str);
                return false;
            }
            return true;
        }

        /// <summary>
        /// ワーキングディレクトリ
        /// </summary>
        /// <param name="uri">URI</param>
        /// <param name="keepAlive">プロトコル状態を維持するか</param>
        /// <returns>成否</returns>
        private bool PrintWorkingDirectory(string uri, bool keepAlive)
        {
            return FtpRequest(uri, WebRequestMethods.Ftp.PrintWorkingDirectory, keepAlive);
        }

        /// <summary>
        /// ディレクトリ作成
        /// </summary>
        /// <param name="uri">URI</param>
        /// <returns>成否</returns>
        private bool MakeDirectory(string uri)
        {
            // 存在確認
            string parent = uri.Substring(0, uri.LastIndexOf(Delimiter));
            if(ListDirectory(parent).Contains(uri))
            {
                return true; // 存在するので作る必要なし
            }

            // 作成
            return FtpRequest(uri, WebRequestMethods.Ftp.MakeDirectory, true);
        }

        /// <summary>
        /// ファイル削除
        /// </summary>
        /// <param name="uri">URI</param>
        /// <returns>成否</returns>
        private bool DeleteFile(string uri)
        {
            return FtpRequest(uri, WebRequestMethods.Ftp.DeleteFile, true);
        }

        /// <summary>
        /// ディレクトリ削除
        /// </summary>
        /// <param name="uri">URI</param>
        /// <param name="subdirectory">サブディレクトリを含むか</param>
        /// <returns>成否</returns>
        private bool RemoveDirectory(string uri, bool subdirectory)
        {
            // ネストを考慮する場合は配下を削除する
            if(subdirectory)
            {
                // Each entry is removed before its parent. The results of the inner deletes are
                // ignored, and only the final RMD decides what is returned.
                List<string> listFiles = ListDirectory(uri);
                foreach(string item in listFiles)
                {
                    // The kind of an entry is guessed from its name, because the NLST listing
                    // gives names only.
                    if(IsFile(item))
                    {
                        DeleteFile(item);
                    }
                    else
                    {
                        RemoveDirectory(item, subdirectory);
                    }
                }
            }

            // 削除
            return FtpRequest(uri, WebRequestMethods.Ftp.RemoveDirectory, true);
        }

        /// <summary>
        /// URIがファイルか
        /// </summary>
        /// <param name="uri">URI</param>
        /// <returns>成否</returns>
        private bool IsFile(string uri)
        {
            // 見つからない場合は.を含むものをファイルとする
            int lastpos = uri.LastIndexOf(Delimiter);
            // Because lastpos is -1 here, this condition holds only for an empty string, and that
            // counts as a file.
            if(lastpos < 0 && uri.Length <= (lastpos + 1))
            {
                return true;
            }

            string tmp = uri.Substring(lastpos + 1);
            return !(-1 == tmp.IndexOf('.'));
        }

        /// <summary>
        /// ディレクトリリスト
        /// </summary>
        /// <param name="uri">URI</param>
        /// <returns>リスト</returns>
        private List<string> ListDirectory(string uri)
        {
            Program.Log.LG_Log("ListDirectory() " + uri);
            try
            {
                FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(uri);
                if(myCredentials != null)
                {
                    ftp.Credentials = myCredentials;
                }
                ftp.Method = WebRequestMethods.Ftp.ListDirectory;
                ftp.KeepAlive = true;

                using(var response = (FtpWebResponse)ftp.GetResponse())
                using(var read = new StreamReader(response.GetResponseStream()))
                {
                    // CR characters are removed and the text is split on LF, so CRLF and LF
                    // replies give the same lines.
                    var listAll = read.ReadToEnd().Replace("\r", "").Split(new char[] { '\n' });
                    var listContent = new List<string>();

                    foreach(string item in listAll)
                    {
                        int lastpos = item.LastIndexOf(Delimiter);
                        // Lines without a slash are dropped, including the empty string left after
                        // a trailing newline. Only the last path segment of each remaining line is
                        // kept, slash included, and it is appended to the listed URI.
                        if(0 <= lastpos)
                        {
                            listContent.Add(uri + item.Substring(lastpos));
                        }
                    }
                    return listContent;
                }
            }
            catch(Exception e)
            {
                string str = uri + " ; " + "NLST" + " ; " + e.Message;
                Program.Log.LG_Log("ListDirectory() " + str);
                // Errors give an empty list, so callers cannot tell an empty folder from a failed
                // listing.
                return (new List<string>());
            }
        }

        /// <summary>
        /// ファイルをアップロードする
        /// </summary>
        /// <param name="uri">アップロードURI</param>
        /// <param name="path">ファイルの絶対パス</param>
        /// <returns>成否</returns>
        private bool UploadFile(string uri, string path)
        {
            Program.Log.LG_Log("UploadFile() " + uri + ", " + path);
            try
            {
                FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(uri);
                if(myCredentials != null)
                {
                    ftp.Credentials = myCredentials;
                }
                ftp.Method = WebRequestMethods.Ftp.UploadFile;
                // Binary mode keeps the file bytes unchanged in transit.
                ftp.KeepAlive = true;
                // バイナリ
                ftp.UseBinary = true;

                // The request stream is opened before the local file, so a missing file fails
                // after the transfer has started. The catch below reports that as false.
                using(var stream = ftp.GetRequestStream())
                using(var read = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    // Copies in 1024-byte blocks until Read returns 0 at end of file, writing only
                    // the count actually read.
                    byte[] buffer = new byte[1024];
                    while(true)
                    {
                        int count = read.Read(buffer, 0, buffer.Length);
                        if(count == 0) { break; }
                        stream.Write(buffer, 0, count);
                    }
                }

                // The upload is finished only after the request stream is closed, so the response
                // is read after the using block ends.
                using(var response = (FtpWebResponse)ftp.GetResponse()) { }
            }
            catch(Exception e)
            {
                string str = uri + " ; " + WebRequestMethods.Ftp.UploadFile + " ; " + e.Message;
                Program.Log.LG_Log("UploadFile() " + str);
                return false;
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    /// フォルダ情報
    /// </summary>
    public class FtpDirectory
    {
        // 機械側が送信する
        public static readonly string IF_IN    = "IF_IN";
    }


    /// <summary>
    /// FTPデータ情報(リスト)
    /// </summary>
    public class FtpDataList
    {
        /// <summary>
        /// The Datas setter replaces this list itself rather than copying its items.
        /// </summary>
        private List<FtpData> myListFtpData = new List<FtpData>();
        public List<FtpData> Datas
        {
            set => myListFtpData = value;
            get => myListFtpData;
        }

        /// <summary>
        /// FTPデータ情報を加える
        /// </summary>
        /// <param name="data">FTPデータ情報</param>
        public void AddFtpData(FtpData data)
        {
            myListFtpData.Add(data);
        }

        /// <summary>
        /// FTPデータ情報を加える
        /// </summary>
        /// <param name="list">FTPデータ情報リスト</param>
        public void AddFtpData(FtpDataList list)
        {
            // Appends the other list's items in their order. The items themselves are shared, not
            // copied.
            myListFtpData.AddRange(list.Datas);
        }
    }

    /// <summary>
    /// FTPデータ情報
    /// </summary>
    public class FtpData
    {
        /// <summary>
        /// Both fields start empty rather than null.
        /// </summary>
        private string myUri = "";
        private string myFilePath = "";

        public string Uri
        {
            set => myUri = value;
            get => myUri;
        }

        public string FilePath
        {
            set => myFilePath = value;
            get => myFilePath;
        }
    }
}
