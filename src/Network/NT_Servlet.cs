/*
 * Posts form fields over HTTPS to servlets under the WebUrl setting and turns the reply's
 * "name=value" lines into a ServletResponse. Login and DataUpload only choose the servlet name and
 * field names. Request builds the URL, sends the fields, parses the reply and turns any exception
 * into ConnectError. ServletNode names the reply items that callers look up, and ES_SetSvr keys
 * its hospital list with the same names.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using Rc_lsCL.Common;
using Rc_lsCL.Properties;

namespace Rc_lsCL.Network
{
    /// <summary>
    /// サーブレットの応答項目名
    /// </summary>
    public class ServletNode
    {
        /// <summary>
        /// Item names as they appear left of '=' in a reply line.
        /// </summary>
        public static readonly string sResult = "result";
        public static readonly string sHospCd = "hospcd";
        public static readonly string sHospCd2 = "hospcd2";
        public static readonly string sCstmId = "cstmid";
    }

    /// <summary>
    /// サーブレットの処理結果
    /// </summary>
    public class ServletResult
    {
        public static readonly string sSuccess = "OK";
    }

    /// <summary>
    /// アップロード情報の登録パラメータ
    /// </summary>
    public class DataUploadParam
    {
        /// <summary>
        /// The empty defaults post an empty value for any field left unset.
        /// </summary>
        public string sInsureNo = "";
        public string sRegUid = "";
        public string sUserId = "";
    }

    /// <summary>
    /// サーブレットの応答
    /// </summary>
    public class ServletResponse
    {
        /// <summary>
        /// Filled by Request. A later line with the same item name overwrites an earlier one.
        /// </summary>
        readonly Dictionary<string, string> inNodes = new Dictionary<string, string>();

        /// <summary>
        /// 接続結果
        /// </summary>
        public ServletStatusCode StatusCode { get; set; }

        /// <summary>
        /// 応答項目の値（なければ空文字）
        /// </summary>
        public string GetResponse(string sNode)
        {
            // An absent item and an item sent with an empty value read the same.
            return inNodes.ContainsKey(sNode) ? inNodes[sNode] : string.Empty;
        }

        /// <summary>
        /// 応答項目を設定
        /// </summary>
        public void SetResponse(string sNode, string sValue)
        {
            inNodes[sNode] = sValue;
        }
    }

    /// <summary>
    /// WebUrlのサーバーへのHTTPS要求
    /// </summary>
    public class NT_Servlet
    {
        /// <summary>
        /// ログイン
        /// </summary>
        public ServletResponse Login(string userid, string password)
        {
            return Request("Login", new NameValueCollection { { "userid", userid }, { "password", password } });
        }

        /// <summary>
        /// アップロード情報の登録
        /// </summary>
        public ServletResponse DataUpload(DataUploadParam inParam)
        {
            return Request("DataUpload", new NameValueCollection
            {
                { "insureno", inParam.sInsureNo }, { "reguid", inParam.sRegUid }, { "userid", inParam.sUserId }
            });
        }

        /// <summary>
        /// 引数を項目としてPOSTし、「項目名=値」の行で応答を受け取る
        /// </summary>
        private ServletResponse Request(string sServlet, NameValueCollection fields)
        {
            ServletResponse res = new ServletResponse();
            string sUrl = "https://" + Settings.Default.WebUrl.TrimEnd('/') + "/" + sServlet;
            Program.Log.LG_Log("NT_Servlet.Request()" + sUrl);
            try
            {
                using (WebClient client = new WebClient())
                {
                    // UploadValues POSTs the fields form-encoded, and the reply bytes are decoded
                    // as UTF-8.
                    string sReply = Encoding.UTF8.GetString(client.UploadValues(sUrl, fields));
                    foreach (string sLine in sReply.Split('\n'))
                    {
                        int iEq = sLine.IndexOf('=');
                        // Lines with no '=', or with '=' first, are skipped. Only the first '='
                        // splits, so "a=b=c" sets a to "b=c". The CR left by CRLF line endings is
                        // trimmed.
                        if (iEq > 0)
                        {
                            res.SetResponse(sLine.Substring(0, iEq), sLine.Substring(iEq + 1).TrimEnd('\r'));
                        }
                    }
                }
                // Set whenever the exchange completes, even if the reply held no items.
                res.StatusCode = ServletStatusCode.Success;
            }
            catch (Exception ex)
            {
                Program.Log.LG_WriteLine(LogLevel.Error, LogId.Servlet, ex.Message);
                // Any failure gives ConnectError with only the message logged, including an HTTP
                // error status, which WebClient raises as WebException.
                res.StatusCode = ServletStatusCode.ConnectError;
            }
            return res;
        }
    }
}
