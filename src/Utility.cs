using System.Web;

namespace FT
{
    public static class Utility
    {
        private static string UserAgent
        {
            get { return HttpContext.Current.Request.UserAgent ?? string.Empty; }
        }

        /// <summary>
        /// A phone: an iPhone, or an Android device that says Mobile.
        /// </summary>
        public static bool IsMobileDevice()
        {
            string strAgent = UserAgent;
            return strAgent.Contains("iPhone") || (strAgent.Contains("Android") && strAgent.Contains("Mobile"));
        }

        /// <summary>
        /// A tablet: an iPad, or an Android device that does not say Mobile.
        /// </summary>
        public static bool IsTabletDevice()
        {
            string strAgent = UserAgent;
            return strAgent.Contains("iPad") || (strAgent.Contains("Android") && !strAgent.Contains("Mobile"));
        }

        /// <summary>
        /// The link element for the named stylesheet in css/.
        /// </summary>
        public static string IncludeCSS(string strName)
        {
            return "<link href=\"" + VirtualPathUtility.ToAbsolute("~/css/" + strName + ".css") + "\" rel=\"stylesheet\" type=\"text/css\" />";
        }
    }
}
