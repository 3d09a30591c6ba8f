/*
 * Reads billing data from a PostgreSQL database through Npgsql and appends it as comma-separated
 * Shift_JIS text to one output file. DL_GetIR writes an IR header line, DL_GetRE the RE and
 * related lines, and DL_GetGO a closing GO line. The calls must follow that order on the same
 * instance: DL_GetRE writes the line break that ends the IR line and stores the record count and
 * point total in sTotalcnt and sTotalten, which DL_GetGO then writes. Each query method opens its
 * own connection from the application settings and shows failures in a message box;
 * OrcaConnectTest checks given credentials, and DL_GetAllIR only logs the IR rows.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Npgsql;
using NpgsqlTypes;

namespace Rc_lsCL.DataList
{
    /// <summary>
    /// ORCA DBからの情報取得
    /// </summary>
    class DL_OrcaData
    {
        // GOレコード出力用の総件数・総点数
        public string sTotalcnt = "";
        /// <summary>
        /// Both hold strings rather than numbers and stay empty until DL_GetRE finishes its loop,
        /// so a GO line written before then has empty count and point fields.
        /// </summary>
        public string sTotalten = "";

        /// <summary>
        /// ORCA DB Connection接続チェック
        /// </summary>
        /// <param name="OrcaDbSvr"></param>
        /// <param name="OrcaDbUser"></param>
        /// <param name="OrcaDbPass"></param>
        /// <param name="OrcaDbName"></param>
        /// <returns></returns>
        public bool OrcaConnectTest(string OrcaDbSvr, string OrcaDbUser, string OrcaDbPass, string OrcaDbName)
        {
            // Logs the server, user and database name, but not the password.
            Program.Log.LG_Log("OrcaConnectTest()" + OrcaDbSvr + "," + OrcaDbUser + "," + OrcaDbName);

            // アドレス設定
            if (OrcaDbSvr.Equals(string.Empty) || OrcaDbUser.Equals(string.Empty) || OrcaDbPass.Equals(string.Empty) || OrcaDbName.Equals(string.Empty))
            {
                // Any empty argument fails at once without a connection attempt; a null argument
                // throws from Equals, because this check is outside the try.
                return false;
            }

            bool ret = false;

            // ORCA DB Connection接続チェック
            using (NpgsqlConnection cn = new NpgsqlConnection("host=" + OrcaDbSvr + ";username=" + OrcaDbUser + ";password=" + OrcaDbPass + ";database=" + OrcaDbName))
            {
                try
                {
                    // A failed Open throws and is logged as false, and the using block disposes
                    // the connection on every path.
                    cn.Open();

                    if (cn.State == System.Data.ConnectionState.Open)
                    {
                        ret = true;
                    }

                    cn.Close();

                }
                catch (Exception ex)
                {
                    Program.Log.LG_Log("OrcaConnectTest()" + ex.ToString());
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// ORCA DB Connectionから情報を取得してIRをファイルへ書き込む
        /// </summary>
        /// <param name="sFilePath"></param>
        public bool DL_GetIR(string sFilePath, string sSryym, string sTeisyutusaki, out string sCstmId)
        {

            Program.Log.LG_Log("DL_GetIR()" + sFilePath + "," + sSryym + "," + sTeisyutusaki);


            string sWkUserRecord = "";
            bool ret = false;

            // sCstmId is set to empty first, so the out parameter has a value when the query fails
            // or returns no row.
            sCstmId = "";

            // ORCA DB Connection接続チェック
            using (NpgsqlConnection cn = new NpgsqlConnection("host=" + Properties.Settings.Default.OrcaDbSvr + ";username=" + Properties.Settings.Default.OrcaDbUser 
                                                                                + ";password=" + Properties.Settings.Default.OrcaDbPass + ";database=" + Properties.Settings.Default.OrcaDbName))
            {
                try
                {
                    cn.Open();

                    using (NpgsqlCommand cm = new NpgsqlCommand())
                    {
                        cm.Connection = cn;
                        // 有効期間中のIRを取ってくる
                        cm.CommandText = " SELECT A.kanricd, A.kanritbl, A.kbncd " +
                                                        " FROM TBL_SYSKANRI A " +
                                                        " WHERE A.kanricd >='1001' " +
                                                         " AND A.kanricd <='1002' " +
                                                         " AND @sryym BETWEEN SUBSTRING(A.styukymd,1,6) AND SUBSTRING(A.edyukymd,1,6) " +
                                                        " ORDER BY A.kanricd ";
                        // Rows qualify when kanricd lies between 1001 and 1002 as strings and
                        // their validity range contains sSryym, the range being the first six
                        // characters of the start and end dates; for 202304 a row valid from
                        // 20230101 to 99991231 qualifies.
                        cm.Parameters.AddWithValue("@sryym", sSryym);

                        Program.Log.LG_Log("DL_GetIR()" + cm.CommandText);

                        // DBデータを読み込む
                        using (NpgsqlDataReader dr = cm.ExecuteReader())
                        {
                            int count = 0;
                            // The IR line has ten fields; any field left null is written as empty
                            // by string concatenation.
                            int columncnt = 10;
                            string[] ir = new string[columncnt];

                            while (dr.Read())
                            {
                                count++;

                                // The 1001 row supplies the header, and kanritbl is read by fixed
                                // positions: two characters at 0, one at 2, seven at 3 and sixty
                                // at 35, trimmed at the end; a shorter value throws and ends in
                                // the message box.
                                if (dr["kanricd"].ToString().Equals("1001"))
                                {
                                    ir[0] = "IR";
                                    ir[1] = sTeisyutusaki;
                                    ir[2] = dr["kanritbl"].ToString().Substring(0, 2);
                                    ir[3] = dr["kanritbl"].ToString().Substring(2, 1);
                                    ir[4] = dr["kanritbl"].ToString().Substring(3, 7);
                                    ir[5] = "";
                                    ir[6] = dr["kanritbl"].ToString().Substring(35, 60).TrimEnd();
                                    // The date field is the month after sSryym: 202304 gives
                                    // 202305 and 202312 gives 202401; sSryym must be exactly
                                    // yyyyMM or ParseExact throws.
                                    ir[7] = DateTime.ParseExact(sSryym, "yyyyMM", null).AddMonths(1).ToString("yyyyMM");
                                    ir[8] = "00";
                                }
                                if (dr["kanricd"].ToString().Equals("1002"))
                                {
                                    // The 1002 row only sets the last field to empty; without that
                                    // row the field stays null and is still written as empty.
                                    ir[9] = "";
                                }

                            }

                            // データ有りの場合
                            if (count > 0)
                            {
                                // The id is the first ten characters of the 1001 row's kanritbl;
                                // if only a 1002 row was found, it is empty.
                                sCstmId = ir[2] + ir[3]+ir[4];

                                for (int i = 0; i < columncnt; i++)
                                {
                                    if (i > 0) sWkUserRecord += ",";

                                    sWkUserRecord += ir[i];
                                }

                                // ANSICで作成されたテキスト ファイルに文字列を追加します。ファイルが存在しない場合は作成されます。
                                File.AppendAllText(sFilePath, sWkUserRecord, System.Text.Encoding.GetEncoding("Shift_JIS"));

                                // The IR line is written without a line break, which DL_GetRE adds
                                // before its first row; ret becomes true only after the write.
                                ret = true;
                            }
                        }
                    }

                    cn.Close();

                }
                catch (Exception ex)
                {
                    // Errors show a dialog and leave ret false.
                    MessageBox.Show(ex.ToString());
                }
            }

            return ret;
        }

        /// <summary>
        /// ORCA DB Connectionから情報を取得する（すべて）
        /// </summary>
        public void DL_GetAllIR()
        {

            Program.Log.LG_Log("DL_GetAllIR()");

            // ORCA DB Connection接続チェック
            using (NpgsqlConnection cn = new NpgsqlConnection("host=" + Properties.Settings.Default.OrcaDbSvr + ";username=" + Properties.Settings.Default.OrcaDbUser
                                                                                + ";password=" + Properties.Settings.Default.OrcaDbPass + ";database=" + Properties.Settings.Default.OrcaDbName))
            {
                try
                {
                    cn.Open();

                    using (NpgsqlCommand cm = new NpgsqlCommand())
                    {
                        cm.Connection = cn;
                        // IRを全件取ってくる
                        cm.CommandText = string.Format(" SELECT A.kanricd, A.kanritbl, A.kbncd, A.styukymd, A.edyukymd " +
                                                        " FROM TBL_SYSKANRI A " +
                                                        " WHERE A.kanricd >='1001' " +
                                                         " AND A.kanricd <='1002' ");

                        // This query has no date filter and writes nothing to a file; each row's
                        // five columns are only logged.
                        Program.Log.LG_Log("DL_GetAllIR()" + cm.CommandText);

                        // DBデータを読み込む
                        using (NpgsqlDataReader dr = cm.ExecuteReader())
                        {
                            int count = 0;

                            while (dr.Read())
                            {
                                count++;

                                string str = "";
                                str += dr["kanricd"].ToString() + ",";
                                str += dr["kanritbl"].ToString() + ",";
                                str += dr["kbncd"].ToString() + ",";
                                str += dr["styukymd"].ToString() + ",";
                                str += dr["edyukymd"].ToString();

                                Program.Log.LG_Log("DL_GetAllIR() : " + str);

                            }

                        }
                    }

                    cn.Close();

                }
                catch (Exception ex)
                {
                    // Errors are shown in a dialog and are not reported to the caller.
                    MessageBox.Show(ex.ToString());
                }
            }

        }

        /// <summary>
        /// ORCA DB Connectionから情報を取得して、REをファイルへ書き込む
        /// </summary>
        /// <param name="sFilePath"></param>
        public bool DL_GetRE(string sFilePath, string sSryym, string sTeisyutusaki)
        {

            Program.Log.LG_Log("DL_GetRE()" + sFilePath + "," + sSryym + "," + sTeisyutusaki);

            string sData = "";
            bool ret = false;

            // ORCA DB Connection接続チェック
            using (NpgsqlConnection cn = new NpgsqlConnection("host=" + Properties.Settings.Default.OrcaDbSvr + ";username=" + Properties.Settings.Default.OrcaDbUser
                                                                                + ";password=" + Properties.Settings.Default.OrcaDbPass + ";database=" + Properties.Settings.Default.OrcaDbName))
            {
                try
                {
                    cn.Open();

                    using (NpgsqlCommand cm = new NpgsqlCommand())
                    {
                        cm.Connection = cn;
                        // Joins the patient, receipt and patient-number tables on ptid and filters
                        // by the given month and destination; ORDER BY fixes the output sequence:
                        // nyugaikbn descending first, then patient number, receipt type, insurer,
                        // key and rennum.
                        cm.CommandText = " SELECT C.ptnum, " +
                                                        "        A.birthday, " +
                                                        "        A.name, " +
                                                        "        A.kananame, " +
                                                        "        B.sryym,  " +
                                                        "        B.nyugaikbn, " +
                                                        "        B.ptid, " +
                                                        "        B.receka, " +
                                                        "        B.teisyutusaki, " +
                                                        "        B.recesyubetu, " +
                                                        "        B.hknjanum, " +
                                                        "        B.hojokbn_key, " +
                                                        "        B.tekstymd, " +
                                                        "        B.reckbn, " +
                                                        "        B.rennum, " +
                                                        "        B.creymd, " +
                                                        "        B.totalten, " +
                                                        "        B.creymd, " +
                                                        "        B.recedata, " + 
                                                        "        B.sjkbn " +
                                                        " FROM TBL_PTINF A, " +
                                                        "      TBL_RECEDEN B, " +
                                                        "      TBL_PTNUM C " +
                                                        " WHERE A.ptid  = B.ptid" +
                                                        "  AND A.ptid  = C.ptid" +
                                                        "  AND B.sryym = @sryym" +
                                                        "  AND B.teisyutusaki = @teisyutusaki" +
                                                        " ORDER BY B.nyugaikbn desc,C.ptnum,B.recesyubetu,B.hknjanum,B.hojokbn_key,B.rennum ";
                        // NpgsqlDbType.Unknown sends the values as text and lets the server infer
                        // their types from the compared columns.
                        cm.Parameters.Add(new NpgsqlParameter("@sryym", NpgsqlDbType.Unknown) { Value = sSryym });
                        cm.Parameters.Add(new NpgsqlParameter("@teisyutusaki", NpgsqlDbType.Unknown) { Value = sTeisyutusaki });

                        Program.Log.LG_Log("DL_GetRE()" + cm.CommandText);

                        // DBデータを読み込む
                        using (NpgsqlDataReader dr = cm.ExecuteReader())
                        {
                            int count = 0;
                            int rezeptCnt = 0;
                            int rezeptTotalTen = 0;

                            while (dr.Read())
                            {
                                count++;

                                // 一行目
                                if (count == 1)
                                {
                                    // Before the first row, a line break is written to end the IR
                                    // line left open by DL_GetIR; it is written even if that first
                                    // row is later skipped.
                                    File.AppendAllText(sFilePath, "\r\n", System.Text.Encoding.GetEncoding("Shift_JIS"));
                                }

                                // レセプトデータをカンマで分割
                                 sData = dr["recedata"].ToString();
                                // Carriage returns are stripped from recedata before splitting, so
                                // each written record carries only the line break added below.
                                string sWkString = sData.Replace("\r", string.Empty);
                                string[] sSplitString = sWkString.Split(',');

                                // レコード情報がない場合
                                if (sSplitString.Length<2 || sSplitString[0].Length != 2)
                                {
                                    // Rows with fewer than two fields, or whose first field is not
                                    // two characters long, are logged and skipped; they raise
                                    // count but add nothing to the output or the totals.
                                    Program.Log.LG_Log("DL_GetRE() : SKIP Data record = " + sSplitString.Length.ToString() + "," + sWkString);
                                    continue;
                                }

                                // レセプト開始行
                                if (sSplitString[0].Substring(0, 2).Equals("RE"))
                                {

                                    // Each RE line raises the running number, and that row's
                                    // totalten is added to the point total; int.Parse throws on an
                                    // empty or non-numeric value, ending the method through the
                                    // catch.
                                    rezeptCnt++;
                                    rezeptTotalTen += int.Parse(dr["totalten"].ToString());

                                    // Fields are written one call at a time, and field 1 is
                                    // replaced by the running number, so the third RE line is
                                    // written as RE,3,... with its other fields unchanged.
                                    for (int i = 0; i < sSplitString.Length; i++)
                                    {
                                        if (i > 0) File.AppendAllText(sFilePath, ",", System.Text.Encoding.GetEncoding("Shift_JIS"));
                                        if (i == 1) File.AppendAllText(sFilePath, rezeptCnt.ToString(), System.Text.Encoding.GetEncoding("Shift_JIS"));
                                        else File.AppendAllText(sFilePath, sSplitString[i], System.Text.Encoding.GetEncoding("Shift_JIS"));
                                    }
                                }
                                else
                                {
                                    // ANSICで作成されたテキスト ファイルに文字列を追加します。ファイルが存在しない場合は作成されます。
                                    File.AppendAllText(sFilePath, sWkString, System.Text.Encoding.GetEncoding("Shift_JIS"));
                                }

                                // Every written record, RE or not, ends with CRLF.
                                File.AppendAllText(sFilePath, "\r\n", System.Text.Encoding.GetEncoding("Shift_JIS"));

                                // ret turns true once at least one record has been written; a run
                                // where every row was skipped returns false.
                                ret = true;
                            }

                            // 総件数の記録
                            sTotalcnt = rezeptCnt.ToString();
                            // Totals are stored after the loop, even when no RE line was found; if
                            // an exception interrupts the loop, they keep their previous values.
                            sTotalten = rezeptTotalTen.ToString();
                        }
                    }

                    cn.Close();

                }
                catch (Exception ex)
                {
                    // Any error shows a dialog and returns false, even if some lines were already
                    // appended.
                    MessageBox.Show(ex.ToString());
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// GOファイル作成
        /// </summary>
        /// <param name="sFilePath"></param>
        /// <returns></returns>
        public bool DL_GetGO(string sFilePath)
        {
            Program.Log.LG_Log("DL_GetGO()" + sFilePath);

            string sWkUserRecord = "";
            // The GO line has four fields: GO, the count and point total from the last DL_GetRE,
            // and 99.
            int columncnt = 4;
            string[] sGO = new string[columncnt];

            sGO[0] = "GO";
            sGO[1] = sTotalcnt;
            sGO[2] = sTotalten;
            sGO[3] = "99";

            // Fields are joined with commas, e.g. count 12 and total 3456 give GO,12,3456,99.
            for (int i = 0; i < columncnt; i++)
            {
                if (i > 0) sWkUserRecord += ",";

                sWkUserRecord += sGO[i];
            }

            // ANSICで作成されたテキスト ファイルに文字列を追加します。ファイルが存在しない場合は作成されます。
            File.AppendAllText(sFilePath, sWkUserRecord, System.Text.Encoding.GetEncoding("Shift_JIS"));

            // The GO line has no trailing line break; a write failure throws to the caller because
            // nothing is caught, so true is the only value returned.
            return true;
        }
    }
}
