using System;
using System.Configuration;

namespace FT.TradingBL
{
    /// <summary>
    /// The alert engines whose logs the Alerts Log page reads.
    /// </summary>
    public enum eAlertEngine
    {
        TSM_BL_Stack = 1,
        Nesper = 2
    }

    public static class ConfigManager
    {
        /// <summary>
        /// The configured alert engine (Web.config ALERT_ENGINE), an eAlertEngine value.
        /// </summary>
        public static int ALERT_ENGINE
        {
            get { return Convert.ToInt32(ConfigurationManager.AppSettings["ALERT_ENGINE"]); }
        }
    }
}
