/*
 * Tests the string, path, URL and HTML helpers of TFunc through a shared instance. FreePort asks
 * the operating system for an unused loopback port and is also called from SiteTests. The URL test
 * serves three fixed pages from an HttpListener on a thread-pool worker, and stopping the listener
 * in finally makes GetContext throw, which ends that worker's loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NameFunction;
using Xunit;

public class TFuncTests
{
    readonly TFunc func = new TFunc();

    /// <summary>
    /// Binding port 0 lets the system choose a port, which is read and released, so another process
    /// could take it before the caller binds it.
    /// </summary>
    internal static int FreePort()
    {
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        int port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        return port;
    }

    [Fact]
    public void FilterTextKeepsOnlyWordCharacters()
    {
        // Spaces, punctuation and angle brackets are dropped, while letters, digits, the
        // underscore and CJK characters are kept.
        Assert.Equal("ab_1中文", func.FilterText("a b!_1,中文<>"));
        Assert.Equal("", func.FilterText(""));
    }

    [Fact]
    public void FilterText1EncodesSpaceQuoteAndBrackets()
    {
        // Each character maps to one entity: space to &nbsp;, quote to &#39;, and > and < to &gt;
        // and &lt;.
        Assert.Equal("a&nbsp;&#39;&gt;&lt;", func.FilterText1("a '><"));
        Assert.Equal("", func.FilterText1(""));
    }

    [Fact]
    public void TestUrlChecksSizeScriptAndDeadLinks()
    {
        // The big page is 10001 characters, one above 10000, and the script page body is
        // "<object>".
        var pages = new Dictionary<string, string> { { "/short", "hello" }, { "/big", new string('a', 10001) }, { "/script", "<object>" } };
        int port = FreePort();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        ThreadPool.QueueUserWorkItem(_ =>
        {
            try
            {
                while (true)
                {
                    var context = listener.GetContext();
                    var body = Encoding.ASCII.GetBytes(pages[context.Request.Url.AbsolutePath]);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception) { } // the listener is stopped
        });
        string url = "http://127.0.0.1:" + port, dead = "该网页可能是一个死链接";
        try
        {
            Assert.Equal("", func.TestUrl(url + "/short"));
            Assert.Equal("该网页的内容已经大于10Ｋ", func.TestUrl(url + "/big"));
            Assert.Equal("该网页可能函有脚本内容", func.TestUrl(url + "/script"));
            // A relative URL, an ftp URL and a port with no listener all give the same dead-link
            // message.
            Assert.Equal(dead, func.TestUrl("/short"));
            Assert.Equal(dead, func.TestUrl("ftp://127.0.0.1/short"));
            Assert.Equal(dead, func.TestUrl("http://127.0.0.1:" + FreePort() + "/"));
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void GetStatementDescribesKnownNamesCaseSensitively()
    {
        Assert.Equal("替换所有的特殊字符!", func.GetStatement("FilterText"));
        Assert.Equal("替换空格,单引号,大于号,小于号!", func.GetStatement("FilterText1"));
        // Lookup is exact, so a lowercase name falls through to the not-found text.
        Assert.Equal("没有找到相关的函数说明!请注意大小写!", func.GetStatement("filtertext"));
    }

    [Fact]
    public void FileNameHelpersSplitPaths()
    {
        Assert.Equal("report.txt", func.GetFileName(@"C:\docs\report.txt"));
        Assert.Equal("report.txt", func.GetFileName("/home/docs/report.txt"));
        Assert.Equal(@"C:\docs", func.GetFolder(@"C:\docs\report.txt"));
        Assert.Equal("/home/docs", func.GetFolder("/home/docs/report.txt"));
        // With no separator the folder is empty.
        Assert.Equal("", func.GetFolder("report.txt"));
        Assert.Equal("txt", func.GetFileExt(@"C:\docs\report.txt"));
        Assert.Equal(@"C:\docs\report.doc", func.ChangeExt(@"C:\docs\report.txt", "doc"));
        // The last extension is replaced whatever its length.
        Assert.Equal("report.doc", func.ChangeExt("report.cs", "doc"));
        Assert.Equal("report.htm", func.ChangeExt("report.html", "htm"));
    }

    [Fact]
    public void DispInfoBuildsAlertOrColouredText()
    {
        Assert.Equal(@"<script language='javascript'>alert('it\u0027s \u003cb\u003e')</script>", func.DispInfo("it's <b>", 1, ""));
        Assert.Equal("<font color='r&#39;ed'>&lt;b&gt;hi</font>", func.DispInfo("<b>hi", 2, "r'ed"));
        Assert.Equal("", func.DispInfo("hi", 3, "red"));
    }

    [Fact]
    public void GetLeftStringCutsToLength()
    {
        Assert.Equal("hel", func.GetLeftString("hello", 3));
        // A length beyond the string returns it whole.
        Assert.Equal("hello", func.GetLeftString("hello", 9));
    }
}
