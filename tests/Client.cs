using System;
using System.Collections.Generic;
using Process = System.Diagnostics.Process;
using ProcessStartInfo = System.Diagnostics.ProcessStartInfo;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program as the player does (the first scene holding Boot) over the engine stand-in, runs its frames,
// and finds and clicks what is on screen.
public sealed class Client : IDisposable
{
    public readonly List<string> Log = new List<string>();
    public GameServer Server;

    public Client(string script = null)
    {
        Engine.Reset();
        // a new run of the program: the network layer's statics start afresh
        NetManager.Close();
        NetManager.serverHost = string.Empty;
        NetManager.isReconnecting = false;
        LoginManager.isGetAdUrl = false;
        // These statics are private, so they are set by name; each boxed value has to match its
        // field's type (float, bool, int, the enum), or SetValue throws.
        foreach (var (field, value) in new (string, object)[] { ("lastGetHeartBeatTime", -1f), ("lastSendHeartBeatTime", -1f), ("waitReconnectLogin", false), ("reconnectCount", 0), ("connectStatus", ConnectStatus.enConnectStatus_DisConnected) })
            typeof(NetManager).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, value);
        NetManager.SetDisconnectFlag(false);
        LoginManager.isGetAdUrl = false;
        // The sink is in place before Boot is added, so the program's first lines are kept too.
        Debug.Sink = (type, text) => { lock (Log) Log.Add(text); };
        if (script != null) Server = new GameServer(script);
        var boot = new GameObject("Boot");
        for (int i = 0; i < 3; i++) boot.AddComponent<AudioSource>();
        boot.AddComponent<SoundManager>();
        boot.AddComponent<Boot>();
        Engine.Tick(1f / 30);
        // the setting points the server list at this machine: here at this test's server
        if (Server != null) GameManager.GetInstance().GetConfigData().serverListUrl = "http://127.0.0.1:" + Server.Port + "/server.dat";
        Run(0.1f);
    }

    /// <summary>Runs frames of game time; real time passes too, so that the network answers.</summary>
    public void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += 1f / 30)
        {
            Engine.Tick(1f / 30);
            // 10 ms of real time per frame gives the server's process time to answer and the
            // replies time to arrive.
            if (Server != null) Thread.Sleep(10);
        }
    }

    /// <summary>Runs frames until the condition holds (or fails after the game time given).</summary>
    public void RunUntil(Func<bool> condition, float seconds = 10f)
    {
        // The condition is checked before each frame, so one that already holds costs none; the
        // default 10 s is about 300 frames.
        for (float t = 0; t < seconds; t += 1f / 30)
        {
            if (condition()) return;
            Engine.Tick(1f / 30);
            Thread.Sleep(10);
        }
        Assert.True(condition(), "condition not reached; log:\n" + string.Join("\n", Log.TakeLast(30)));
    }

    /// <summary>
    /// Matches an object under the canvas whose path ends in "/" + path or whose name equals path;
    /// of several, the last in child order wins, and null if none.
    /// </summary>
    public static GameObject Find(string path)
    {
        return UIManager.GetCanvas().GetComponentsInChildren<Transform>().Select(t => t.gameObject)
            .LastOrDefault(g => Path(g.transform).EndsWith("/" + path) || g.name == path);
    }
    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

    public static string Text(string path) { return Find(path)?.GetComponent<Text>()?.text; }

    public static void Click(string path)
    {
        GameObject go = Find(path);
        Assert.NotNull(go);
        // Down, up and click in that order, as a real tap gives them; each goes to the nearest
        // handler from go upward.
        var data = new PointerEventData(EventSystem.current) { pointerEnter = go };
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerClickHandler);
    }

    public static void Type(string path, string text) { Find(path).GetComponent<InputField>().EnterText(text); }

    public void Dispose()
    {
        // The program's connection closes before the server is killed; Debug goes back to the
        // console for what runs after.
        NetManager.Close();
        Server?.Dispose();
        Debug.Sink = (type, text) => Console.WriteLine(text);
    }
}

// The game server stand-in (stubs/GameServer) on a free port of this machine (or the port given), answering from a script.
public sealed class GameServer : IDisposable
{
    readonly Process process;
    public readonly List<string> Lines = new List<string>();
    public readonly int Port;

    public GameServer(string script, int port = 0)
    {
        // Port 0 has the system pick a free port; the listener stops at once so the server process
        // can bind that port.
        var l = new TcpListener(IPAddress.Loopback, port);
        l.Start();
        Port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        string root = AppContext.BaseDirectory;
        while (!File.Exists(System.IO.Path.Combine(root, "Program.sln"))) root = Directory.GetParent(root).FullName;
        string file = System.IO.Path.GetTempFileName();
        File.WriteAllText(file, script);
        string dll = System.IO.Path.Combine(root, "stubs/GameServer/bin/Debug/net10.0/GameServer.dll");
        process = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + Port + " \"" + file + "\"") { RedirectStandardOutput = true, UseShellExecute = false });
        // Output lines arrive on another thread, hence the lock shared with Has.
        process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (Lines) Lines.Add(e.Data); };
        process.BeginOutputReadLine();
        // Waits up to 200 × 25 ms = 5 s for a line containing "listening", and goes on even if it
        // never comes.
        for (int i = 0; i < 200 && !Has("listening"); i++) Thread.Sleep(25);
    }

    public bool Has(string text) { lock (Lines) return Lines.Any(x => x.Contains(text)); }

    public void Stop() { if (!process.HasExited) process.Kill(); process.WaitForExit(); }

    public void Dispose() { Stop(); }
}
