using System;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.SessionState;

namespace ASP
{
public class global_asax : System.Web.HttpApplication
{
    void Application_Start(object sender, EventArgs e)
    {
        Application["vip"] = true;
        // The counter restarts at zero on each application start, so sessions that were open
        // before a restart are no longer counted.
        Application["UserOnLine"] = 0;
        
    }

    void Application_End(object sender, EventArgs e)
    {
        //  Code that runs on application shutdown

    }

    void Application_Error(object sender, EventArgs e)
    {
        // Code that runs when an unhandled error occurs

    }

    /// <summary>
    /// Convert.ToInt32 turns a missing entry into 0, so the first session stores 1 even if the
    /// counter was never set.
    /// </summary>
    void Session_Start(object sender, EventArgs e)
    {
        // Code that runs when a new session is started
        Application.Lock();
        Application["UserOnLine"] = Convert.ToInt32(Application["UserOnLine"]) + 1;
        Application.UnLock();



    }

    void Session_End(object sender, EventArgs e)
    {
        // Code that runs when a session ends. 
        // Note: The Session_End event is raised only when the sessionstate mode
        // is set to InProc in the Web.config file. If session mode is set to StateServer 
        // or SQLServer, the event is not raised.
        Application.Lock();
        Application["UserOnLine"] = Convert.ToInt32(Application["UserOnLine"]) - 1;
        Application.UnLock();

    }

    void Application_BeginRequest(object sender, EventArgs e)
    {

    }
    void Application_EndRequest(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// This casts the current request's profile to DefaultProfile, and the cast throws if the
    /// profile is of another type.
    /// </summary>
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
}
}
