using System.Collections;
using Rc_lsCL.Network;

namespace Rc_lsCL.EnvSetting
{
    /// <summary>
    /// サーバーから取得した設定
    /// </summary>
    public static class ES_SetSvr
    {
        /// <summary>
        /// ログインで取得した病院コードと顧客ID（ログインまでは空文字）
        /// </summary>
        public static Hashtable inHashHospList = new Hashtable
        {
            { ServletNode.sHospCd, "" },
            { ServletNode.sHospCd2, "" },
            { ServletNode.sCstmId, "" }
        };
    }
}
