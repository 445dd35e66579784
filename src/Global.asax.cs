using System;
using System.Configuration;
using System.Web;

namespace ASP
{
    /// <summary>
    /// The application class: the pages read their settings from Application, filled here from
    /// the appSettings of web.config.
    /// </summary>
    public class global_asax : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            foreach (string mKey in new string[] { "MySqlConn", "TimeZone", "UserLogoutUrl", "SystemChipSpeed" })
            {
                Application[mKey] = ConfigurationManager.AppSettings[mKey];
            }
        }
    }
}
