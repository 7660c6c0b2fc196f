using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Web.Hosting;

namespace FT.GenericBL
{
    public static class GenericConfigManager
    {
        /// <summary>
        /// Whether error log entries carry the exception's stack trace (Web.config, true or false).
        /// </summary>
        public static bool EXCEPTION_STACKTRACE_STATUS
        {
            get { return string.Equals(ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"], "true", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// The error log file that Web.config names, as a physical path.
        /// </summary>
        public static string ERROR_LOG_FILE
        {
            get { return HostingEnvironment.MapPath(ConfigurationManager.AppSettings["ERROR_LOG_FILE"]); }
        }
    }

    public static class ErrorLog
    {
        private static readonly object objLock = new object();

        /// <summary>
        /// Appends a dated entry naming the source and the method, with the message, and the stack
        /// trace when blnStackTrace is on.
        /// </summary>
        public static void WriteLog(string strSource, string strMethod, bool blnStackTrace, Exception ex)
        {
            string strEntry = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + strSource + " | " + strMethod + " | "
                + ex.GetType().FullName + ": " + ex.Message + Environment.NewLine;
            if (blnStackTrace)
            {
                strEntry += ex.StackTrace + Environment.NewLine;
            }
            string strFile = GenericConfigManager.ERROR_LOG_FILE;
            lock (objLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(strFile));
                File.AppendAllText(strFile, strEntry);
            }
        }
    }

    public static class ResourceManager
    {
        private static readonly System.Resources.ResourceManager objNames =
            new System.Resources.ResourceManager("FT.GenericBL.CultureNames", typeof(ResourceManager).Assembly);

        /// <summary>
        /// The display name that the CultureNames resource gives the text under the current UI
        /// culture, else the text itself.
        /// </summary>
        public static string GetCultureSpecificNames(string strText)
        {
            return objNames.GetString(strText, CultureInfo.CurrentUICulture) ?? strText;
        }
    }
}
