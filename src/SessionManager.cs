using System.Web;

namespace FT
{
    /// <summary>
    /// The signed-in user, kept in the session.
    /// </summary>
    public static class SessionManager
    {
        public const string LoggedinUserKey = "LoggedinUser";

        public static User GetLoggedinUser
        {
            get { return HttpContext.Current.Session[LoggedinUserKey] as User; }
        }
    }

    public class User
    {
        public UserInfo UserInfo { get; set; }
        public int UserId { get; set; }
        public int GroupId { get; set; }
        public string UserCode { get; set; }
    }

    public class UserInfo
    {
        /// <summary>
        /// Connection string of the OM database that holds the alert engines' logs.
        /// </summary>
        public string OMConString { get; set; }
    }
}
