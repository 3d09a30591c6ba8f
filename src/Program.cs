/*
 * Starts the WinForms app: Main applies visual-style settings and runs the window that Start
 * builds. Start creates that window and then reads cl_env.ini. It keeps a login file until the
 * window closes, logs in with the configured user and shows a message if login fails. The window
 * is returned and run whether or not login succeeded.
 */
using System;
using System.Windows.Forms;
using Rc_lsCL.Common;
using Rc_lsCL.Properties;

namespace Rc_lsCL
{
    static class Program
    {
        /// <summary>
        /// ログ
        /// </summary>
        public static CM_Log Log = new CM_Log();

        /// <summary>
        /// 表示メッセージ
        /// </summary>
        public static CM_DisplayMsg Message = new CM_DisplayMsg();

        /// <summary>
        /// アプリケーションのメイン エントリ ポイント
        /// </summary>
        [STAThread]
        static void Main()
        {
            // These calls come before Start, because Application.Run's argument is evaluated after
            // them. SetCompatibleTextRenderingDefault throws once any window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(Start());
        }

        /// <summary>
        /// 設定の読込、ログイン、メイン画面の作成
        /// </summary>
        internal static Rc_lsCLMain Start()
        {
            // 画面の初回起動処理（設定のUpgrade）の後に読む：Upgradeは読んだ値を戻してしまう
            Rc_lsCLMain main = new Rc_lsCLMain();
            CM_Ini.Read();

            // ログイン情報ファイルは画面を閉じるまで保持する
            CM_LoginFile loginFile = new CM_LoginFile();
            loginFile.Create();
            main.LoginManager.LoginFile = loginFile;
            main.FormClosed += (sender, e) => loginFile.Dispose();

            if (!main.LoginManager.Login(Settings.Default.UserId, Settings.Default.UserPassword))
            {
                // サーバー接続できない
                Message.CM_Show(CM_DspMsgId.EMSG004);
            }
            else if (!main.LoginManager.ValidLogin)
            {
                // ユーザーIDまたはパスワードの誤り
                Message.CM_Show(CM_DspMsgId.WMSG014);
            }
            return main;
        }
    }
}
