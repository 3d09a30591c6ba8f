/*
 * Converts billing year-months between three forms: Gregorian yyyyMM, an era-code form of one code
 * digit plus a two-digit era year and a month (such as 50504), and a letter form such as R05.04.
 * Gregorian-to-era conversion parses with CM_ParseYYYYMM and picks the era by comparing the year
 * and month against the private offset fields. The reverse direction parses with CM_ParseGYYMM and
 * adds the offset for the leading code. Each public conversion returns an empty string on bad
 * input, often logging through Program.Log, so callers must test for empty. The timestamp helpers
 * chain CM_ToGYYMM into CM_ToAYYMM.
 */
using System;

namespace Rc_lsCL.Common
{
    /// <summary> 請求年月変換クラス </summary>
    class CM_Date
    {
        /// <summary>
        /// 元号年月を数字に変換する（グレゴリオ暦）
        /// </summary>
        /// <param name="sGYM">元号年月文字列</param>
        /// <returns>数字</returns>
        public static string CM_ToYYYYMM(string sGYM)
        {
            int nYyyy, nMm;
            // The era year is added to the offset chosen by the leading code, then formatted as a
            // four-digit year and a two-digit month; for example 50504 gives 5+2018=2023 and month
            // 4, so 202304.
            bool b = CM_ParseGYYMM(sGYM, out nYyyy, out nMm);

            // Parsing fails for strings shorter than five characters, an unknown leading code or a
            // month outside 1 to 12, and the caller then receives an empty string.
            if (!b)
            {
                return "";
            }

            string sYyyyMm = string.Format("{0:0000}{1:00}", nYyyy, nMm);
            return sYyyyMm;
        }

        /// <summary>
        /// 数字を元号年月に変換する（グレゴリオ暦）
        /// </summary>
        /// <param name="sYyyyMm">数字</param>
        /// <returns>元号年月文字列</returns>
        public static string CM_ToGYYMM(string sYyyyMm)
        {
            int nYyyy, nMm;
            // Input needs at least six characters: the first four are read as the year and the
            // next two as a month from 1 to 12, and anything after the sixth character is ignored.
            bool b = CM_ParseYYYYMM(sYyyyMm, out nYyyy, out nMm);
            if (!b)
            {
                return "";
            }

            // 元号を取得
            string sG;
            int nGyyyy;
            // Each branch takes the years up to an offset plus some months of the following year,
            // and the era year is the Gregorian year minus the previous offset. For example
            // 191207: 1912 is past 1911 and its month 7 exceeds 6, so the next branch applies with
            // era year 1912-1911=1, giving 20107.
            if (nYyyy <= inG_T || (nYyyy == inG_T + 1 && nMm <= 6))
            {
                sG = GM1;
                nGyyyy = nYyyy - inG_M;
            }
            else if (nYyyy <= inG_S || (nYyyy == inG_S + 1 && nMm <= 11))
            {
                sG = GT2;
                nGyyyy = nYyyy - inG_T;
            }
            else if (nYyyy <= inG_H || (nYyyy == inG_H + 1 && nMm <= 0))
            {
                // The month is already limited to 1 to 12, so the month clause of the test leading
                // here never holds; 198901 therefore goes to the following branch and becomes
                // 40101.
                sG = GS3;
                nGyyyy = nYyyy - inG_S;
            }
            else if (nYyyy <= inG_R || (nYyyy == inG_R + 1 && nMm <= 4))
            {
                // Months up to April of the year after the last offset stay in code 4: 201904
                // gives 43104, while 201905 falls to the last branch and gives 50105.
                sG = GH4;
                nGyyyy = nYyyy - inG_H;
            }
            else
            {
                // 令和
                sG = GR5;
                nGyyyy = nYyyy - inG_R;

            }

            // The result is the code digit, the two-digit era year and the two-digit month, e.g.
            // 202304 becomes 50504.
            string sGYyMm = string.Format("{0}{1:00}{2:00}", sG, nGyyyy, nMm);
            return sGYyMm;

        }

        /// <summary>
        /// 元号コード年月から英字元号年月に変換する
        /// </summary>
        /// <param name="sGYM"></param>
        /// <returns>英字元号年.月文字列</returns>
        public static string CM_ToAYYMM(string sGYM)
        {
            // Expects the era-code form and needs at least five characters; anything shorter is
            // logged as a warning and yields an empty string.
            if (sGYM.Length < 5)
            {
                Program.Log.LG_WriteLine(LogLevel.Warning, string.Format("インプットが不正です({0})", sGYM));
                return "";
            }

            string ayyyy;
            // Only the first character of each code string is compared, so the codes must stay
            // single, distinct characters.
            if (sGYM[0].Equals(GM1[0]))
            {
                ayyyy = "M";
            }
            else if (sGYM[0].Equals(GT2[0]))
            {
                ayyyy = "T";
            }
            else if (sGYM[0].Equals(GS3[0]))
            {
                ayyyy = "S";
            }
            else if (sGYM[0].Equals(GH4[0]))
            {
                ayyyy = "H";
            }
            else if (sGYM[0].Equals(GR5[0]))
            {
                ayyyy = "R";
            }
            else
            {
                Program.Log.LG_WriteLine(LogLevel.Error, string.Format("元号が変換ができませんでした({0})", sGYM));
                return "";
            }

            // Characters 1-2 and 3-4 are copied through unchanged, so 50504 becomes R05.04; the 00
            // format items have no effect because the arguments are strings.
            return string.Format("{0}{1:00}.{2:00}", ayyyy, sGYM.Substring(1, 2), sGYM.Substring(3, 2));
        }

        /// <summary>
        /// 英字元号年月から元号コード年月に変換する
        /// </summary>
        /// <param name="sYyMm"></param>
        /// <returns>元号コード年月文字列</returns>
        public static string CM_ToGYYMM2(string sYyMm)
        {
            // Expects a letter, two year digits, one separator character and two month digits; the
            // separator at index 3 is skipped, so R05.04 becomes 50504, and characters past the
            // sixth are ignored.
            if (sYyMm.Length < 6)
            {
                Program.Log.LG_WriteLine(LogLevel.Warning, string.Format("インプットが不正です({0})", sYyMm));
                return "";
            }

            string ayyyy;
            // The letter test is case-sensitive, so a lowercase letter falls through to the error
            // branch.
            if (sYyMm[0].Equals('M'))
            {
                ayyyy = GM1;
            }
            else if (sYyMm[0].Equals('T'))
            {
                ayyyy = GT2;
            }
            else if (sYyMm[0].Equals('S'))
            {
                ayyyy = GS3;
            }
            else if (sYyMm[0].Equals('H'))
            {
                ayyyy = GH4;
            }
            else if (sYyMm[0].Equals('R'))
            {
                ayyyy = GR5;
            }
            else
            {
                Program.Log.LG_WriteLine(LogLevel.Error, string.Format("元号が変換ができませんでした({0})", sYyMm));
                return "";
            }

            return string.Format("{0}{1:00}{2:00}", ayyyy, sYyMm.Substring(1, 2), sYyMm.Substring(4, 2));
        }

        /// <summary>
        /// 数字を年、月型に変換する
        /// </summary>
        /// <param name="sYyyyMm"></param>
        /// <param name="nYyyy"></param>
        /// <param name="nMm"></param>
        /// <returns></returns>
        private static bool CM_ParseYYYYMM(string sYyyyMm, out int nYyyy, out int nMm)
        {
            // Outputs are zeroed first so they hold a value on every failing return.
            nYyyy = 0; nMm = 0;

            if (sYyyyMm.Length < 6)
            {
                return false;
            }

            // When parsing fails, int.TryParse sets the year to 0; only a negative year is
            // rejected here.
            int.TryParse(sYyyyMm.Substring(0, 4), out nYyyy);
            if (nYyyy < 0)
            {
                Program.Log.LG_WriteLine(LogLevel.Error, string.Format("年文字列に変換ができませんでした({0})", sYyyyMm));
                return false;
            }

            int.TryParse(sYyyyMm.Substring(4, 2), out nMm);
            // The month must fall in 1 to 12; a value that fails to parse becomes 0 and is
            // rejected here.
            if (nMm < 1 || 12 < nMm)
            {
                Program.Log.LG_WriteLine(LogLevel.Error, string.Format("月文字列に変換ができませんでした({0})", sYyyyMm));
                return false;
            }

            return true;
        }

        /// <summary>
        /// 元号年月から年、月に変換する
        /// </summary>
        /// <param name="sGYM"></param>
        /// <param name="nYyyy"></param>
        /// <param name="nMm"></param>
        /// <returns></returns>
        private static bool CM_ParseGYYMM(string sGYM, out int nYyyy, out int nMm)
        {
            nYyyy = 0; nMm = 0;

            if (sGYM.Length < 5)
            {
                return false;
            }

            // Characters 1-2 hold the era year and characters 3-4 the month; the leading code is
            // checked only after the year has been read.
            int.TryParse(sGYM.Substring(1, 2), out nYyyy);
            if (nYyyy < 0)
            {
                Program.Log.LG_WriteLine(LogLevel.Error, string.Format("年文字列に変換ができませんでした({0})", sGYM));
                return false;
            }

            // Adds the offset for the leading code to turn the era year into a Gregorian year,
            // e.g. code 4 with year 31 gives 1988+31=2019.
            if (sGYM[0].Equals(GM1[0]))
            {
                nYyyy = nYyyy + inG_M;
            }
            else if (sGYM[0].Equals(GT2[0]))
            {
                nYyyy = nYyyy + inG_T;
            }
            else if (sGYM[0].Equals(GS3[0]))
            {
                nYyyy = nYyyy + inG_S;
            }
            else if (sGYM[0].Equals(GH4[0]))
            {
                nYyyy = nYyyy + inG_H;
            }
            else if (sGYM[0].Equals(GR5[0]))
            {
                nYyyy = nYyyy + inG_R;
            }
            else
            {
                Program.Log.LG_WriteLine(LogLevel.Error, string.Format("元号が変換ができませんでした({0})", sGYM));
                return false;
            }

            // A failed month parse gives 0, which the range check below rejects with a logged
            // error.
            int.TryParse(sGYM.Substring(3, 2), out nMm);
            if (nMm < 1 || 12 < nMm)
            {
                Program.Log.LG_WriteLine(LogLevel.Error, string.Format("月文字列に変換ができませんでした({0})", sGYM));
                return false;
            }

            return true;
        }

        /// <summary>
        /// 現在のＭＭを含む日時（元号）を返す
        /// </summary>
        public static string CM_NowDateTime
        {
            // Reads the clock on each access, so two reads can differ.
            get { return CM_ToDateTimeString(DateTime.Now);}
        }

        /// <summary>
        /// ＭＭを含む日時（元号）を返す
        /// </summary>
        public static string CM_ToDateTimeString(DateTime datetime)
        {
            string BaseDtYYYYMM = datetime.ToString("yyyyMM");


            // Chains the conversions: 202304 becomes 50504 and then R05.04; if either step fails,
            // Gym is empty and the result starts with a dot.
            string Gym = CM_ToAYYMM(CM_ToGYYMM(BaseDtYYYYMM));

            // Appends the day and time of the same DateTime: 15 April 2023 09:30 yields R05.04.15
            // 09:30.
            return string.Format("{0}.{1:dd HH:mm}", Gym, datetime);
        }

        /// <summary>
        /// 現在から指定月数後の年月（元号）を返す
        /// </summary>
        public static string CM_ToGYYMMByMonth(DateTime datetime, int iMm)
        {
            // The offset is counted from DateTime.Now, e.g. iMm=1 in December 2023 gives 202401
            // and then 50601.
            DateTime dtNow = DateTime.Now;

            DateTime dtNext = dtNow.AddMonths(iMm);


            string BaseDtYYYYMM = dtNext.ToString("yyyyMM");


            string Gym = CM_ToGYYMM(BaseDtYYYYMM);

            return string.Format("{0}", Gym);
        }

        /// <summary>
        /// 和暦年月（YYMM）に元号コードを付加する
        /// </summary>
        /// <param name="sYyMm">和暦の年月</param>
        /// <returns></returns>
        public static string CM_StrongAddG(string sYyMm)
        {
            string rec = "";

            // 0105～2000は令和、それ以外は平成
            if (String.Compare(sYyMm,"0104") > 0 && String.Compare(sYyMm, "2001" )< 0)
            {
                // Compared as strings: 0504 falls in the range and becomes 50504, while 3104 is
                // outside it and becomes 43104; any value outside the range, whatever its length,
                // gets code 4.
                rec = GR5 + sYyMm;
            }
            else
            {
                rec = GH4 + sYyMm;
            }

            return rec;
        }

        // 元号の定義
        private readonly static int inG_M = 1867;
        /// <summary>
        /// For each code, Gregorian year = era year + offset, and the next offset also marks where
        /// the previous code's range ends in CM_ToGYYMM.
        /// </summary>
        private readonly static int inG_T = 1911;
        private readonly static int inG_S = 1925;
        private readonly static int inG_H = 1988;
        private readonly static int inG_R = 2018;

        /// <summary>
        /// These strings form the first character of the era-code form and are compared by that
        /// first character only; they are public fields.
        /// </summary>
        public readonly static string GM1 = "1";
        public readonly static string GT2 = "2";
        public readonly static string GS3 = "3";
        public readonly static string GH4 = "4";
        public readonly static string GR5 = "5";
    }
}
