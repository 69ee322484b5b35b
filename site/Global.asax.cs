using System;
using System.Web;
using MELNELIN.eInfra.Admin.DAL;

/// <summary>
/// The application (Global.asax): loads the application settings from the eInfra database once, at start.
/// </summary>
public class Global : HttpApplication
{
    protected void Application_Start(object sender, EventArgs e)
    {
        Application["AppSettings"] = new ApplicationSettings().GetApplicationSettings();
    }
}

namespace ASP
{
    /// <summary>
    /// The class ASP.NET makes of Global.asax, as the page classes name it.
    /// </summary>
    public class global_asax : Global
    {
    }
}
