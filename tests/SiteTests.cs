/*
 * Starts the site by running run-site.sh under bash with two free loopback ports passed in
 * environment variables, then checks the number it serves for each session. It polls the root URL
 * until the server answers, then expects "1" for a first cookie container, "1" again when that
 * container is reused, and "2" for a fresh container. The bash process is killed by id whatever
 * the outcome.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

public class SiteTests
{
    /// <summary>
    /// Cookies the server sets are stored in the given container and sent again on later calls that
    /// share it, so one container acts as one session.
    /// </summary>
    static string Get(string url, CookieContainer cookies)
    {
        var request = (HttpWebRequest)WebRequest.Create(url);
        request.CookieContainer = cookies;
        using (var response = request.GetResponse())
        using (var reader = new StreamReader(response.GetResponseStream()))
            return reader.ReadToEnd().Trim();
    }

    [Fact]
    public void OnlineCountGrowsByOneForEachNewSession()
    {
        string port = TFuncTests.FreePort().ToString(), url = "http://127.0.0.1:" + port + "/";
        // The script path is taken four levels above the test output directory; UseShellExecute
        // must be false for EnvironmentVariables to apply.
        var start = new ProcessStartInfo("bash", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../run-site.sh")) { UseShellExecute = false };
        start.EnvironmentVariables["PORT"] = port;
        start.EnvironmentVariables["FASTCGI_PORT"] = TFuncTests.FreePort().ToString();
        var site = Process.Start(start);
        try
        {
            var first = new CookieContainer();
            string count = null;
            // Each refused attempt throws WebException and sleeps one second, so the wait lasts at
            // most about 120 seconds before the assertion sees null.
            for (int i = 0; count == null && i < 120; i++)
            {
                try { count = Get(url, first); } catch (WebException) { Thread.Sleep(1000); }
            }
            Assert.Equal("1", count);
            Assert.Equal("1", Get(url, first));
            Assert.Equal("2", Get(url, new CookieContainer()));
        }
        finally
        {
            // Only the bash process id is signalled; the second wait makes sure it has ended.
            Process.Start("kill", site.Id.ToString()).WaitForExit();
            site.WaitForExit();
        }
    }
}
