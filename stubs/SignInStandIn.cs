// Stand-in for the trading system's sign-in service, which is a separate service and is not
// rebuilt here. One request to SignIn.axd?UserId=..&GroupId=..&UserCode=.. puts that user in the
// session, with the OM connection string from Web.config, and goes on to the Alerts Log page.
// It checks no password.
using System;
using System.Configuration;
using System.Web;
using System.Web.SessionState;

namespace FT
{
    public class SignInStandIn : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            User objUser = new User();
            objUser.UserId = Convert.ToInt32(context.Request["UserId"]);
            objUser.GroupId = Convert.ToInt32(context.Request["GroupId"]);
            objUser.UserCode = context.Request["UserCode"];
            objUser.UserInfo = new UserInfo();
            objUser.UserInfo.OMConString = ConfigurationManager.ConnectionStrings["OMConString"].ConnectionString;
            context.Session[SessionManager.LoggedinUserKey] = objUser;
            context.Response.Redirect("~/Reports/AlertsLog.aspx");
        }
    }
}
