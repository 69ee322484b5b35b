// Stand-in for the portal's sign-in page (~/User/LoginForm.aspx): the portal that signs users in can't be had here.
// GET shows a form for a user and a company; POST (or GET with user and company) fills the session keys the pages
// read, as the portal does, and sends the user to the board. It checks no password: every name is taken as given.
using System;
using System.Web;
using System.Web.SessionState;

namespace eScheduler.SignIn
{
    public class SignInHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            string user = context.Request["user"];
            string company = context.Request["company"];
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(company))
            {
                context.Response.ContentType = "text/html";
                context.Response.Write("<html><body><h1>eScheduler sign-in</h1><form method=\"post\">"
                    + "<label>User <input name=\"user\" value=\"demo\"></label> <label>Company <input name=\"company\" value=\"100\"></label> "
                    + "<label>UTC offset (hours) <input name=\"offset\" value=\"0\"></label> <button type=\"submit\">Sign in</button></form></body></html>");
                return;
            }
            HttpSessionState session = context.Session;
            session["SESSION_IS_ALIVE"] = "TRUE";
            session["ACTIVE_APP_NAME"] = "eScheduler";
            session["CURRENT_USER"] = user;
            session["LOGGEDIN_USER"] = user;
            session["EXTEND_LOGIN_ID"] = user;
            session["CURRENT_EmployeeID"] = user;
            session["CURRENT_COMPANY_ID"] = company;
            session["CURR_USER_ERPDATALANG"] = context.Request["language"] ?? "en_US";
            session["USER_TIMEZONE_OFFSET"] = context.Request["offset"] ?? "0";
            context.Response.Redirect(VirtualPathUtility.ToAbsolute("~/eScheduler/NewResourceAllocationCalendar_byOrder.aspx"), false);
        }
    }
}
