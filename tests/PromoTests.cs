/*
 * Checks the menu's promo list by serving an app list and icon from a local HttpListener, starting
 * the program with PROMO_URL pointing at it, and inspecting the entries built under "content". A
 * second start against a port with no listener checks the failure path. The environment variable
 * is set only for the duration of each start.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu's promo list against a server on this machine that the test starts.</summary>
public class PromoTests
{
    /// <summary>
    /// Binding to port 0 lets the OS choose a free loopback port, which is read back and released.
    /// The port is only likely to still be free when the test binds it again.
    /// </summary>
    static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>
    /// Sets PROMO_URL only around the start and one simulated second, then clears it in finally,
    /// even if Start throws, so later starts in the same process see no URL. Returns the transform
    /// that holds the list entries.
    /// </summary>
    static Transform MenuWithList(string url)
    {
        Environment.SetEnvironmentVariable("PROMO_URL", url);
        try
        {
            Program.Start();
            Program.Command("wait 1");
        }
        finally
        {
            Environment.SetEnvironmentVariable("PROMO_URL", null);
        }
        return GameObject.Find("content").transform;
    }

    [Fact]
    public void EachAppWithAnIconGetsAnEntryThatOpensItsLinkAndAFailedRequestAddsNone()
    {
        int port = FreePort();
        string site = $"http://127.0.0.1:{port}/";
        var icon = Directory.GetFiles(AppContext.BaseDirectory + "../../../../stubs/promo", "*.png")[0];
        using var server = new HttpListener();
        server.Prefixes.Add(site);
        server.Start();
        // Answers requests in the background until the listener stops. Any path other than the
        // list and the icon gets a 404 with an empty body.
        Task.Run(() =>
        {
            while (server.IsListening)
            {
                var call = server.GetContext();
                // Tokens alternate between link and icon: three pairs, but the middle icon
                // lost.png returns 404, so only the two entries with working icons are expected.
                var body = call.Request.Url.AbsolutePath switch
                {
                    "/apps.txt" => Encoding.UTF8.GetBytes($"mFirst|{site}icon.png|mLost|{site}lost.png|mSecond|{site}icon.png|"),
                    "/icon.png" => File.ReadAllBytes(icon),
                    _ => null,
                };
                call.Response.StatusCode = body == null ? 404 : 200;
                call.Response.OutputStream.Write(body ?? new byte[0]);
                call.Response.Close();
            }
        });

        var content = MenuWithList(site + "apps.txt");
        Assert.Equal(2, content.childCount);
        Assert.All(Enumerable.Range(0, 2).Select(content.GetChild), entry =>
        {
            Assert.Equal(64, entry.GetComponentInChildren<Image>().sprite.texture.width);
            Assert.Equal(Vector3.one, entry.localScale);
        });
        var links = Enumerable.Range(0, 2).Select(i => content.GetChild(i).GetComponent<ItemClick>().appUrl).ToList();
        // Clicks the second clone and expects the last log line to be opening that entry's link.
        // Child order is not assumed to follow list order, which is why the links are sorted
        // before comparing.
        Program.Command("click appEntry(Clone) 2");
        Assert.EndsWith(" open " + links[1], Host.log.Last());
        Assert.Equal(new[] { "mFirst", "mSecond" }, links.OrderBy(l => l));

        // A freshly chosen port with nothing listening makes the request fail. A "request error: "
        // log line is expected, and no entries.
        content = MenuWithList($"http://127.0.0.1:{FreePort()}/apps.txt");
        Assert.Contains(Host.log, line => line.Contains("request error: "));
        Assert.Equal(0, content.childCount);
    }
}
