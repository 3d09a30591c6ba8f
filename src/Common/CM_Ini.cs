/*
 * Stores selected application settings in cl_env.ini in the home folder through the kernel32
 * profile functions. WritePrivateProfile turns bool, Rectangle, PointF and DateTime values into
 * text, and GetPrivateProfile<T> parses that text back into the type of its default value. Save
 * writes the Main and Orca sections from Properties.Settings.Default. Read copies them back into
 * the in-memory settings only when the file exists. The file path is built once, when the class is
 * first used, from the HomeFolderPath setting at that time.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace Rc_lsCL.Common
{
    /// <summary>
    /// iniファイル操作クラス
    /// </summary>
    internal static class CM_Ini
    {
        #region = private数 =
        /// <summary>
        ///  ファイル名
        /// </summary>
        private static readonly string _lpFileName = Properties.Settings.Default.HomeFolderPath + @"\" + "cl_env.ini";
        #endregion

        #region ==外部プログラム呼出関数==
        /// <summary>
        ///INIファイルへ書き込み用関数
        /// </summary>
        [DllImport("kernel32")]
        static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        /// <summary>
        ///INIファイルから読込用関数(int型)
        /// </summary>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);

        /// <summary>
        ///INIファイルから読込用関数(string型)
        /// </summary>
        [DllImport("kernel32")]
        static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);
        #endregion

        #region ==外部プログラム呼出関数のインターロック==
        ///<summary>INIファイルへ値書き込み用</summary>
        /// <param name="_Section">インスタンス値</param>
        /// <param name="_Key">キー値</param>
        /// <param name="_lpString">書込みStrings</param>
        /// <returns>戻り値</returns>
        public static bool WritePrivateProfile(string _Section, string _Key, object _lpString)
        {
            // NULLチェック
            _lpString = ((_lpString == null) ? "" : _lpString);
            // A null value becomes an empty string, so the key is written with an empty value
            // rather than removed. Types not listed below are written with ToString().
            if (_lpString.GetType() == typeof(bool))
            {
                // 真偽
                _lpString = ((bool)_lpString ? "TRUE" : "FALSE");
            }
            else if (_lpString.GetType() == typeof(Rectangle))
            {
                // 矩形
                Rectangle val = (Rectangle)_lpString;
                // Written as X,Y,Width,Height, for example 10,20,300,200, which is the order
                // GetPrivateProfile splits it back in.
                _lpString = string.Format("{0},{1},{2},{3}", val.X, val.Y, val.Width, val.Height);
            }
            else if (_lpString.GetType() == typeof(PointF))
            {
                // 座標
                PointF val2 = (PointF)_lpString;
                // PointF is written with its float parts, and GetPrivateProfile reads them back
                // as floats.
                _lpString = string.Format("{0},{1}", val2.X, val2.Y);
            }
            else if (_lpString.GetType() == typeof(DateTime))
            {
                // 日付
                DateTime dt = (DateTime)_lpString;
                // This format must match the exact format GetPrivateProfile parses with; any other
                // layout reads back as DateTime.MinValue.
                _lpString = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff}", dt);
            }
            // Returns the kernel32 success flag, where false means nothing was written.
            return WritePrivateProfileString(_Section, _Key, _lpString.ToString(), _lpFileName);
        }

        /// <summary>INIファイルから取得</summary>
        /// <param name="_Section">インスタンス値</param>
        /// <param name="_Key">キー値</param>
        /// <param name="_lpDefault">規定値</param>
        /// <returns>結果値を返却</returns>
        public static T GetPrivateProfile<T>(string _Section, string _Key, T _lpDefault)
        {
            try
            {
                string temp = string.Empty;

                // Object From
                if (typeof(T) == typeof(bool))
                {
                    // 真偽
                    temp = (((bool)(object)_lpDefault) ? "TRUE" : "FALSE");
                }

                // null datetime を空にする
                if (typeof(T) == typeof(DateTime))
                {
                    // 日付
                    temp = "";
                }
                else
                {
                    // The default is passed to the API as text, so for a missing key the API
                    // returns it and it is parsed like a stored value. For example,
                    // GetPrivateProfile("Main","LogWrite",true) with no key gets "True", which the
                    // bool branch accepts after ToUpper. DateTime sends an empty default instead,
                    // so a missing key yields DateTime.MinValue rather than _lpDefault.
                    temp = _lpDefault.ToString();
                }

                // The API cuts off values that do not fit the 512-character buffer.
                StringBuilder sb = new StringBuilder(512);

                // int型で取得した場合エラー
                int num = GetPrivateProfileString(_Section, _Key, temp, sb, sb.Capacity, _lpFileName);

                //Object To
                if (typeof(T) == typeof(float))
                {
                    float res_float = 0;
                    // A failed parse leaves 0, so a value that is present but not numeric reads as
                    // 0 rather than the default. For example, "abc" gives 0, while a missing key
                    // with default 5 gives 5.
                    float.TryParse(sb.ToString(), out res_float);
                    return (T)(object)res_float;
                }

                if (typeof(T) == typeof(int))
                {
                    int res_int = 0;
                    int.TryParse(sb.ToString(), out res_int);
                    return (T)(object)res_int;
                }

                if (typeof(T) == typeof(bool))
                {
                    // Any text other than TRUE, in any letter case, reads as false.
                    return (T)(object)(sb.ToString().ToUpper() == "TRUE");
                }

                if (typeof(T) == typeof(string))
                {
                    return (T)(object)sb.ToString();
                }

                if (typeof(T) == typeof(DateTime))
                {
                    DateTime res_datetime = new DateTime();
                    string fmt = "yyyy-MM-dd HH:mm:ss.fff";
                    // The parse result is not checked; on failure res_datetime stays
                    // DateTime.MinValue.
                    if (DateTime.TryParseExact(sb.ToString(), fmt, null, DateTimeStyles.AssumeLocal, out res_datetime))
                    {
                    }
                    return (T)(object)res_datetime;
                }

                if (typeof(T) == typeof(PointF))
                {
                    PointF res_PointF = new PointF();
                    string[] parts = sb.ToString().Split(',');

                    // Fewer than two parts, or a number that does not parse, returns a PointF of
                    // 0,0.
                    if (parts.Length >= 2 && float.TryParse(parts[0], out float res_x) && float.TryParse(parts[1], out float res_y))
                    {
                        res_PointF.X = res_x;
                        res_PointF.Y = res_y;
                    }
                    return (T)(object)res_PointF;
                }

                if (typeof(T) == typeof(Rectangle))
                {
                    Rectangle res_Rectangle = new Rectangle();
                    string[] parts = sb.ToString().Split(',');
                    // All four integers are needed; otherwise an empty Rectangle is returned.
                    if (parts.Length >= 4 && int.TryParse(parts[0], out int res_left) && int.TryParse(parts[1], out int res_top) && int.TryParse(parts[2], out int res_width) && int.TryParse(parts[3], out int res_height))
                    {
                        res_Rectangle.X = res_left;
                        res_Rectangle.Y = res_top;
                        res_Rectangle.Width = res_width;
                        res_Rectangle.Height = res_height;
                    }
                    return (T)(object)res_Rectangle;
                }

                // 取得できなかった場合、納められていない場合」stringとして返還
                return (T)(object)sb;
            }
            catch (Exception)
            {
                // Also reached for types not handled above, because casting the StringBuilder to
                // any T other than object or StringBuilder throws. Those types therefore get
                // _lpDefault.
                return _lpDefault;
            }
        }
        #endregion

        public static void Save()
        {
            // Section and key names here must match the ones in Read for values to round-trip.
            WritePrivateProfile("Main", "UserId", Properties.Settings.Default.UserId);
            WritePrivateProfile("Main", "WebUrl", Properties.Settings.Default.WebUrl);
            WritePrivateProfile("Main", "WebCmd", Properties.Settings.Default.WebCmd);
            WritePrivateProfile("Main", "LogWrite", Properties.Settings.Default.LogWrite);
            WritePrivateProfile("Orca", "OrcaDbSvr", Properties.Settings.Default.OrcaDbSvr);
            WritePrivateProfile("Orca", "OrcaDbUser", Properties.Settings.Default.OrcaDbUser);
            WritePrivateProfile("Orca", "OrcaDbPass", Properties.Settings.Default.OrcaDbPass);
            WritePrivateProfile("Orca", "OrcaDbName", Properties.Settings.Default.OrcaDbName);
        }

        public static void Read()
        {
            if (System.IO.File.Exists(_lpFileName))
            {
                // Each setting is overwritten from the file, and a missing key gives the default
                // shown: an empty string, or true for LogWrite. The settings are not saved here.
                Properties.Settings.Default.UserId = GetPrivateProfile("Main", "UserId", "");
                Properties.Settings.Default.WebUrl = GetPrivateProfile("Main", "WebUrl", "");
                Properties.Settings.Default.WebCmd = GetPrivateProfile("Main", "WebCmd", "");
                Properties.Settings.Default.LogWrite = GetPrivateProfile("Main", "LogWrite", true);
                Properties.Settings.Default.OrcaDbSvr = GetPrivateProfile("Orca", "OrcaDbSvr", "");
                Properties.Settings.Default.OrcaDbUser = GetPrivateProfile("Orca", "OrcaDbUser", "");
                Properties.Settings.Default.OrcaDbPass = GetPrivateProfile("Orca", "OrcaDbPass", "");
                Properties.Settings.Default.OrcaDbName = GetPrivateProfile("Orca", "OrcaDbName", "");
            }
        }
    }
}
