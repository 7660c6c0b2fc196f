using System.Web;

namespace ASP
{
    /// <summary>
    /// The application class. Global.asax inherits it under another class name, so the running
    /// application is a global_asax and the pages' ApplicationInstance cast holds.
    /// </summary>
    public class global_asax : HttpApplication
    {
    }
}
