/*
 * Turns each CM_DspMsgId into fixed Japanese message text and shows it in a modal MessageBox whose
 * caption, icon and buttons follow the id's level. CM_GetDspMsg looks the text up in a
 * per-instance table and fills it with string.Format. CM_Show derives the level from the id name,
 * logs the text through Program.Log and only then opens the dialog. The sound overload starts a
 * wav file before the same dialog and stops it once the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Windows.Forms;

namespace Rc_lsCL.Common
{
    /// <summary>
    /// 表示メッセージID
    /// </summary>
    public enum CM_DspMsgId
    {
        WMSG001,
        WMSG002,
        WMSG003,
        WMSG004,
        WMSG005,
        WMSG011,
        WMSG012,
        WMSG013,
        WMSG014,
        WMSG015,
        WMSG016,
        WMSG017,
        EMSG001,
        EMSG002,
        EMSG003,
        EMSG004,
        EMSG005,
        EMSG006,
        EMSG007,
        EMSG008,
        EMSG009,
        EMSG010,
        EMSG999,
        IMSG000,
        IMSG001,
        IMSG002,
        IMSG003,
        IMSG004,
        IMSG005,
        IMSG006,
        IMSG007,
        IMSG011,
        IMSG012,
        IMSG014,
        IMSG015,
        IMSG016,
        IMSG017,
        QMSG001,
        QMSG002,
        QMSG003
    }

    /// <summary>
    /// 表示メッセージを管理する
    /// </summary>
    public class CM_DisplayMsg
    {
        #region = Private Method =
        /// <summary>
        /// 表示メッセージ取得テーブル
        /// </summary>
        Dictionary<CM_DspMsgId, string> CM_GetDspMsgTable()
        {
            // A new dictionary is built on every call, and the constructor calls it once, so each
            // CM_DisplayMsg instance holds its own copy. Every CM_DspMsgId value has an entry
            // here, and none of these texts contains a {n} placeholder, so arguments passed to
            // CM_GetDspMsg currently change nothing.
            return new Dictionary<CM_DspMsgId, string>
            {
                { CM_DspMsgId.WMSG001, "(W) ユーザーIDが未入力です。" },
                { CM_DspMsgId.WMSG002, "(W) パスワードが未入力です。" },
                { CM_DspMsgId.WMSG003, "(W) ORCA接続情報が未入力です。\n確認してください。" },
                { CM_DspMsgId.WMSG004, "(W) ユーザーIDまたはパスワード情報が未入力です。\n確認してください。" },
                { CM_DspMsgId.WMSG005, "(W) ユーザーの病院コードがありません。\n確認してください。" },
                { CM_DspMsgId.WMSG011, "(W) レセ電データがありません。\n条件を確認してください。" },
                { CM_DspMsgId.WMSG012, "(W) 設定条件のデータがありません。" },
                { CM_DspMsgId.WMSG013, "(W) 登録された病院データがありません。" },
                { CM_DspMsgId.WMSG014, "(W) ユーザーIDまたはパスワードに誤りがあります。\n再度確認してください。" },
                { CM_DspMsgId.WMSG015, "(W) 設定情報が未入力です。確認してください。" },
                { CM_DspMsgId.WMSG016, "(W) 旧バージョンです。\nダウンロードボタンを押して\n最新バージョンに再インストールしてください。" },
                { CM_DspMsgId.WMSG017, "(W) インストールするファイルがありません。\nまずダウンロードボタンを押してください。" },

                { CM_DspMsgId.EMSG001, "(E) サーバーにデータ送信できませんでした。\nサポートセンターに連絡してください。" },
                { CM_DspMsgId.EMSG002, "(E) サーバーに接続できません。\n3分後に再度お試しください。\n同じエラーが発生した場合にはサポートセンターに連絡してください。" },
                { CM_DspMsgId.EMSG003, "(E) ORCAサーバーに接続できません。\n環境設定を確認してください。" },
                { CM_DspMsgId.EMSG004, "(E) ログインが接続できません。\n環境設定を確認してください。" },
                { CM_DspMsgId.EMSG005, "(E) 送信が失敗しました。\n3分後に再度お試しください。\n同じエラーが発生した場合にはサポートセンターに連絡してください。" },
                { CM_DspMsgId.EMSG006, "(E) ダウンロードに失敗しました。 \nHDD SPACEをご確認ください。" },
                { CM_DspMsgId.EMSG007, "(E) サーバーに接続できません。\n3分後に再度お試しください。\n同じエラーが発生した場合にはサポートセンターに連絡してください。" },
                { CM_DspMsgId.EMSG008, "(E) インストールに失敗しました。 \nサポートセンターに連絡してください。" },
                { CM_DspMsgId.EMSG009, "(E) ファイル圧縮に失敗しました。 \nサポートセンターに連絡してください。" },
                { CM_DspMsgId.EMSG010, "(E) サーバーに接続できません。 \nC:\\Rc_lsCL\\cl_env.iniファイルを開いてWebUrlを確認してください。" },
                { CM_DspMsgId.EMSG999, "(E) エラーが発生しました。 \nサポートセンターに連絡してください。" },
                { CM_DspMsgId.IMSG000, "------------------------ start ----------------------------" },
                { CM_DspMsgId.IMSG001, "(I) 設定が変更されました。\nプログラムを再実行してください。" },
                { CM_DspMsgId.IMSG002, "(I) 認証が完了しました。" },
                { CM_DspMsgId.IMSG003, "(I) ORCA接続が完了しました。" },
                { CM_DspMsgId.IMSG004, "(I) TCP接続が完了しました。" },
                { CM_DspMsgId.IMSG005, "(I) 送信が完了しました。\nレゼプト取込中です。\n2分〜7分後にサーバーで点検進行ください。" },
                { CM_DspMsgId.IMSG006, "(I) 条件を確認してください。" },
                { CM_DspMsgId.IMSG007, "(I) 環境情報を保存しました。" },
                { CM_DspMsgId.IMSG011, "(I) レセ電データを作成します。" },
                { CM_DspMsgId.IMSG012, "(I) レセ電データ作成に成功しました。" },
                { CM_DspMsgId.IMSG014, "(I) サーバーにレセ電データを送信します。" },
                { CM_DspMsgId.IMSG015, "(I) ダウンロードが成功しました。 \n'プログラムRe-Install'ボタンを押して再インストールしてください。" },
                { CM_DspMsgId.IMSG016, "(I) インストールが完了しました。 \nプログラムを実行してください。" },
                { CM_DspMsgId.IMSG017, "(I) 送信が完了しました。\nレゼプト取込と点検中です。\n2分〜7分後にサーバーで確認してください。" },
                { CM_DspMsgId.QMSG001, "(Q) 設定が変更されました。設定保存しますか？" },
                { CM_DspMsgId.QMSG002, "(Q) 新しいプログラムをダウンロードしますか？" },
                { CM_DspMsgId.QMSG003, "(Q) 既存のプログラムを削除し、新しいプログラムをインストールします。\nインストールしますか？" }
            };
        }

        #endregion

        #region = Private Field =
        /// <summary>
        ///  表示メッセージ取得テーブル
        /// </summary>
        readonly Dictionary<CM_DspMsgId, string> inDspMsgTbl = new Dictionary<CM_DspMsgId, string>();
        #endregion

        #region = Public Method =
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CM_DisplayMsg()
        {
            // Replaces the empty dictionary from the field initializer. The field is readonly, so
            // it can only be assigned here or in that initializer.
            inDspMsgTbl = CM_GetDspMsgTable();
        }

        /// <summary>
        /// メッセージ取得
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="args">引数付きのメッセージを取得する場合は引数を適宜設定</param>
        public string CM_GetDspMsg(CM_DspMsgId id, params string[] args)
        {
            // Stays empty when the id has no entry. With this table, that happens only for a value
            // cast from an integer outside the enum.
            string temp = "";
            if (inDspMsgTbl.ContainsKey(id))
            {
                try
                {
                    string format = inDspMsgTbl[id];
                    // string.Format fills {0}, {1} and so on from args. With no placeholders the
                    // text comes back unchanged and extra args are ignored. For example, a text
                    // "x{0}" with args {"5"} gives "x5".
                    temp = string.Format(format, args);
                }
                catch (Exception e)
                {
                    // A FormatException, such as a {1} placeholder given only one argument, lands
                    // here, and the raw text is returned instead, so a known id still yields
                    // readable text.
                    Program.Log.Assert(e.Message);
                    // 引数と書式があっていない場合など
                    temp = inDspMsgTbl[id];
                }
            }
            else
            {
                Program.Log.Assert("メッセージを取得できません");
            }
            return temp;
        }


        /// <summary>
        /// メッセージボックスを表示
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="args">引数付きのメッセージを表示する場合は引数を適宜設定</param>
        public DialogResult CM_Show(CM_DspMsgId id, params string[] args)
        {
            // The text is resolved once, so the same string is both logged and displayed.
            string msg = CM_GetDspMsg(id, args);
            string caption = "";
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Asterisk;
            MessageBoxDefaultButton dbutton = MessageBoxDefaultButton.Button1;

            // The level is the first character of the enum name, so EMSG003 gives "E". A value
            // outside the enum prints as its number, matches no branch, and is shown with an empty
            // caption and the OK/Asterisk defaults.
            string lv = id.ToString().Substring(0, 1);
            if (lv.Equals("E"))
            {
                caption = "< エラー >";
                buttons = MessageBoxButtons.OK;
                icon = MessageBoxIcon.Error;
                // Each branch logs before MessageBox.Show, because the dialog is modal and blocks
                // until the user closes it.
                Program.Log.LG_WriteLine(LogLevel.Error, LogId.Message, msg);
            }
            else if (lv.Equals("W"))
            {
                caption = "< 警告 >";
                buttons = MessageBoxButtons.OK;
                icon = MessageBoxIcon.Warning;
                Program.Log.LG_WriteLine(LogLevel.Warning, LogId.Message, msg);
            }
            else if (lv.Equals("Q"))
            {
                caption = "< 確認 >";
                buttons = MessageBoxButtons.YesNo;
                icon = MessageBoxIcon.Question;
                // Questions default to the second button, No, so pressing Enter declines. The
                // caller reads Yes or No from the returned DialogResult.
                dbutton = MessageBoxDefaultButton.Button2;
                Program.Log.LG_WriteLine(LogLevel.Information, LogId.Message, msg);
            }
            else if (lv.Equals("I"))
            {
                caption = "< 情報 >";
                buttons = MessageBoxButtons.OK;
                icon = MessageBoxIcon.Asterisk;
                Program.Log.LG_WriteLine(LogLevel.Information, LogId.Message, msg);
            }
            else
            {
                Program.Log.Assert("メッセージレベルを特定できません");
            }
            // Returns OK for the single-button levels and Yes or No for questions.
            return MessageBox.Show(msg, caption, buttons, icon, dbutton);
        }

        /// <summary>
        /// メッセージボックスを表示
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="soundplay">音を出力する</param>
        /// <param name="args">引数付きのメッセージを表示する場合は引数を適宜設定</param>
        public DialogResult CM_Show(CM_DspMsgId id, bool soundplay, params string[] args)
        {
            // Without sound, this overload behaves exactly like the one above.
            if (!soundplay)
            {
                return CM_Show(id, args);
            }
            using (SoundPlayer player = new SoundPlayer())
            {
                // A missing sound file is not treated as an error; the dialog is simply shown
                // without sound.
                if (!System.IO.File.Exists(Properties.Settings.Default.CompleteWavPath))
                {
                    return CM_Show(id, args);
                }

                try
                {
                    player.SoundLocation = Properties.Settings.Default.CompleteWavPath;
                    // SoundPlayer.Play plays asynchronously, so the sound runs while the modal
                    // dialog below is open. A load or play failure is only logged as a warning,
                    // and the dialog still appears.
                    player.Play();
                }
                catch (Exception ex)
                {
                    Program.Log.LG_WriteLine(LogLevel.Warning, ex.Message);
                }

                DialogResult result = CM_Show(id, args);
                // Stop cuts the sound off once the user closes the dialog. The using block then
                // disposes the player.
                player.Stop();
                return result;
            }
        }
    }
    #endregion
}
