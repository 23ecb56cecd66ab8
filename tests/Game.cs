using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh for a test and plays it as a player would.
static class Game
{
    /// <summary>
    /// These values are restored at every Start so each test begins like a new run.
    /// </summary>
    static (FieldInfo, object)[] statics;            // the game's statics as a new run has them

    // a new run of the game: fresh world and statics; the internet check reaches page (a second late when slow), or nothing
    public static void Start(bool keepPrefs = false, string page = null, bool slow = false)
    {
        Host.Reset();
        // The snapshot is taken on the first call only. Const and readonly fields are left out
        // because they cannot be set.
        statics ??= typeof(FirstLevelController).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();
        foreach (var (field, value) in statics)
        {
            field.SetValue(null, value);
        }
        PlayerPrefs.path = Path.Combine(AppContext.BaseDirectory, "TestPrefs.txt");
        if (!keepPrefs)
        {
            // Deleting the file resets every preference. keepPrefs carries settings over to a
            // second start.
            File.Delete(PlayerPrefs.path);
        }
        // Port 0 picks a free port. The proxy routes the game's web requests here, and a stopped
        // listener refuses them, so the check fails.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        if (page == null)
        {
            server.Stop();
        }
        else
        {
            Task.Run(() =>
            {
                using var client = server.AcceptTcpClient();
                var stream = client.GetStream();
                // One read of up to 4096 bytes, with the request itself ignored. Only one
                // connection is ever accepted.
                stream.Read(new byte[4096]);
                Thread.Sleep(slow ? 1000 : 0);
                // Content-Length counts characters, which matches the byte count only for an ASCII
                // page.
                stream.Write(Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Length: {page.Length}\r\nConnection: close\r\n\r\n{page}"));
                server.Stop();
            });
        }
        Scenes.Open();
    }

    // from the start screen to the level, with the tutorial turned off
    public static void Level()
    {
        Scenes.Click("Options");
        // The tutorial starts on, so this click turns it off before Play.
        Scenes.Click("Tutorial");
        Scenes.Click("Play");
        // The extra frame lets the level scene start.
        Host.Frame();
    }

    public static GameObject Find(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<GameObject>().FirstOrDefault(g => g.name == name);
    }

    public static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    public static int Logged(string text)
    {
        // This counts matching lines, not occurrences within a line.
        return Debug.log.Count(l => l.Contains(text));
    }

    // waits for a fruit of that tag and touches the screen where it is
    public static void Touch(string tag)
    {
        // It gives up after 1000 frames. A fruit that never appears then fails on the null below.
        for (int i = 0; i < 1000 && GameObject.FindGameObjectWithTag(tag) == null; i++)
        {
            Host.Frame();
        }
        var fruit = GameObject.FindGameObjectWithTag(tag);
        // 120 pixels a unit around (540, 960); a fruit at (3, -2) is touched at (900, 720).
        Input.Touch(540 + fruit.transform.position.x * 120, 960 + fruit.transform.position.y * 120);
        Host.Run(0.1f);
    }
}
