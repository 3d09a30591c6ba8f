/*
 * Holds the outcome of a server login: the user id, the password and success flags, filled by
 * Login through NT_Servlet and reset by Clear. A login that the server accepts also stores two
 * hospital codes and a customer id from the response in ES_SetSvr.inHashHospList, for other code
 * to read. The manager also carries a CM_LoginFile reference set by its user, and it neither
 * creates nor disposes that file.
 */
using Rc_lsCL.EnvSetting;
using Rc_lsCL.Network;
using System;

namespace Rc_lsCL.Common
{
    /// <summary>
    /// ログイン情報を管理する
    /// </summary>
    public class CM_LoginManager
    {
        #region = Private Field =
        string inUserId = ""; // ユーザーID

        string inPassword = ""; // パスワード

        bool inValidLogin = false; // ログイン成否判定

        bool inValidPassword = false; // パスワード再入力の成否判定

        CM_LoginFile inLoginFile = null; // ログイン情報ファイル

        #endregion

        #region = Public Field =
        /// <summary>
        /// ユーザーID
        /// </summary>
        public string UserId
        {
            get { return inUserId; }
        }

        /// <summary>
        /// パスワード
        /// </summary>
        public string Password
        {
            get { return inPassword; }
            set { inPassword = value; }
        }

        /// <summary>
        /// ログイン成功
        /// </summary>
        public bool ValidLogin
        {
            get { return inValidLogin; }
        }

        /// <summary>
        /// パスワード再入力成功
        /// </summary>
        public bool ValidPassword
        {
            get { return inValidPassword; }
        }

        /// <summary>
        /// ログイン情報ファイル
        /// </summary>
        public CM_LoginFile LoginFile
        {
            // Set by the caller; this class never creates or disposes the file.
            set { inLoginFile = value; }
            get { return inLoginFile; }
        }
        #endregion

        #region = Public Method =
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CM_LoginManager()
        {
            Clear();
        }

        /// <summary>
        /// 保持していたログインの成否、取得した資格の情報を消去する
        /// </summary>
        public void Clear()
        {
            inUserId = String.Empty;
            inPassword = String.Empty;
            inValidLogin = false;
            // Unlike ValidLogin, this flag is reset to true, so it is true after construction even
            // though the field starts false.
            inValidPassword = true;
        }

        /// <summary>
        /// 初回のログインを行う
        /// </summary>
        /// <param name="userid">ユーザーID</param>
        /// <param name="password">パスワード</param>
        public bool Login(string userid, string password)
        {
            // Clearing first means a failed or rejected attempt leaves no user id or password from
            // an earlier login.
            Clear();

            NT_Servlet servlet = new NT_Servlet();
            ServletResponse result = servlet.Login(userid, password);
            // False only means the server did not answer with Success. A wrong user id or password
            // still returns true with ValidLogin false, so callers must check ValidLogin as well.
            if (result.StatusCode != ServletStatusCode.Success)
            {
                // サーバー接続できない場合
                Program.Log.LG_Log("Login() NOTOK" + userid);
                return false;
            }
            // The credentials are kept once the server has answered, even when it rejects them.
            inUserId = userid;
            inPassword = password;
            if (result.GetResponse(ServletNode.sResult).Equals(ServletResult.sSuccess))
            {
                Program.Log.LG_Log("Login() OK" + userid);
                Program.Log.LG_Log("Login() sHospCd=" + result.GetResponse(ServletNode.sHospCd));
                Program.Log.LG_Log("Login() sHospCd2=" + result.GetResponse(ServletNode.sHospCd2));
                // Stored under the node names as keys, overwriting the values from any previous
                // login.
                ES_SetSvr.inHashHospList[ServletNode.sHospCd] = result.GetResponse(ServletNode.sHospCd);
                ES_SetSvr.inHashHospList[ServletNode.sHospCd2] = result.GetResponse(ServletNode.sHospCd2);
                ES_SetSvr.inHashHospList[ServletNode.sCstmId] = result.GetResponse(ServletNode.sCstmId);

                inValidLogin = true;
            }
            else
            {
                Program.Log.LG_Log("Login() NOTOK" + userid);
                inValidLogin = false;
            }

            return true;
        }
        #endregion
    }
}
