/*
 * Loads one user's alert log rows from a PostgreSQL database through Npgsql into a DataTable. Each
 * public method chooses its engine's log table by name and hands it to GetLog. GetLog fills the
 * shared query template with that table and binds the user's id, group and code as parameters.
 * Rows come back newest SetTime first, with ties going to the higher AlertNumber. They carry
 * text-formatted date columns and two columns that start as empty strings.
 */
using System.Data;
using Npgsql;

namespace FT.TradingBL
{
    /// <summary>
    /// Reads the alert engines' logs from the OM database.
    /// </summary>
    public static class Reports
    {
        /// <summary>
        /// The columns that the Alerts Log page looks for by name, and no other. {0} is the
        /// engine's log table.
        /// </summary>
        private const string strAlertsLogQuery =
            "SELECT \"MarketSegmentID\", \"StrategyType\", \"DealerCode\", \"ProCli\", \"Client\", " +
            "\"BaseToken\", \"Remarks\", \"pFiller2\", \"pFiller3\", \"pFiller4\", \"lFiller1\", " +
            "\"lFiller2\", \"lFiller3\", \"lFiller4\", \"nFiller1\", \"nFiller2\", \"nFiller3\", " +
            "\"nFiller4\", \"Records\", \"Param1\", \"Operator\", \"Param2\", \"Val1\", " +
            "\"MessageBox\", \"GTC\", \"Triggered\", \"SetTime\", \"LastModifiedTime\", " +
            "\"TriggeredTime\", \"NoOfTimeTriggered\", \"Token\", \"AlertNumber\", " +
            "\"DaysUntilExpiration\", \"Decimals\", \"PriceFactor\", \"CallPut\", \"InstrumentName\", " +
            "\"Symbol\", \"Series\", " +
            "to_char(\"ExpDate\", 'DD Mon YYYY') AS \"ExpDate\", " +
            "\"StrikePrice\", \"OptionType\", \"CALevel\", \"PrevOpen\", \"PrevHigh\", \"PrevLow\", " +
            "\"PrevClose\", \"PrevVolume\", \"PrevVal\", \"FiftyTwoWkHigh\", \"FiftyTwoWkLow\", " +
            "\"PrevOpenInterest\", " +
            "to_char(\"SetTime\", 'DD Mon YYYY HH24:MI:SS') AS \"Set Time\", " +
            "to_char(\"TriggeredTime\", 'DD Mon YYYY HH24:MI:SS') AS \"Triggered Time\", " +
            "'' AS \"Scrip Description\", '' AS \"Alert Condition\", \"PredefinedId\", \"Condition\" " +
            "FROM {0} WHERE \"UserId\" = @UserId AND \"GroupId\" = @GroupId AND \"UserCode\" = @UserCode " +
            "ORDER BY \"SetTime\" DESC, \"AlertNumber\" DESC";

        /// <summary>
        /// The user's alerts from the TSM_BL_Stack engine's log.
        /// </summary>
        public static DataTable GetAlertsLog(string strOMConString, int intUserId, int intGroupId, string strUserCode)
        {
            // The table name is fixed here and is never taken from the caller.
            return GetLog("tsm_alerts_log", strOMConString, intUserId, intGroupId, strUserCode);
        }

        /// <summary>
        /// The user's alerts from the Nesper engine's log.
        /// </summary>
        public static DataTable GetNesperAlertsLog(string strOMConString, int intUserId, int intGroupId, string strUserCode)
        {
            return GetLog("nesper_alerts_log", strOMConString, intUserId, intGroupId, strUserCode);
        }

        /// <summary>
        /// The table name goes into the SQL through string.Format because an identifier cannot be
        /// bound as a parameter. Within this class, only the two fixed names above reach it.
        /// </summary>
        private static DataTable GetLog(string strTable, string strOMConString, int intUserId, int intGroupId, string strUserCode)
        {
            DataTable dtLog = new DataTable();
            using (NpgsqlConnection objCon = new NpgsqlConnection(strOMConString))
            using (NpgsqlCommand objCmd = new NpgsqlCommand(string.Format(strAlertsLogQuery, strTable), objCon))
            {
                // The names match @UserId, @GroupId and @UserCode in the query, and each
                // parameter's type follows the value given: two ints and a string.
                objCmd.Parameters.AddWithValue("UserId", intUserId);
                objCmd.Parameters.AddWithValue("GroupId", intGroupId);
                objCmd.Parameters.AddWithValue("UserCode", strUserCode);
                // The connection opens only after the command is fully built. The using blocks
                // close the reader, command and connection even if Load throws.
                objCon.Open();
                using (NpgsqlDataReader objReader = objCmd.ExecuteReader())
                {
                    // Load takes the column names from the reader, aliases such as "Set Time"
                    // included. When no rows match, the table is empty but its columns are still
                    // defined.
                    dtLog.Load(objReader);
                }
            }
            return dtLog;
        }
    }
}
