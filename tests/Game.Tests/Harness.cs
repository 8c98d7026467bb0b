// The shared fixture of the job tests: the program as the player starts it, against a stand-in
// game server in this process.
//
//   using (Harness h = new Harness())          // server on free loopback ports, fresh data dir and
//   {                                          // device id, scene table registered, "Login" loaded, one frame run
//       h.Do("call UserAuth.ButtonPlayNow");   // a player command (player/Commands.cs); throws on "error: ..."
//       Assert.True(h.RunUntil(() => h.Scene == "MenuGame"), h.Show());   // frames until true (or timeout)
//       Assert.Contains("Player", h.Show("MenuGame"));                    // visible labels, as the player's "show"
//   }
//
//   h.Server        the stand-in server (accounts, OldVersion, LatencyMs… can be set any time)
//   h.Scene         the active scene's name
//   h.Run(s)        frames for s seconds of real time
//   h.Find<T>()     the first live component of type T
//   h.Restart()     starts the program again on the same data dir, device and server
//   Dispose         stops the server, resets the engine and gives ShareNetWork a fresh, unconnected session
//
// Tests run one at a time (the engine and ShareNetWork are static).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using socketplugin;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Harness : IDisposable
{
    public readonly GameServer.GameServer Server;
    public readonly string DataPath;
    public readonly string DeviceId;

    public Harness()
    {
        Server = new GameServer.GameServer();
        Server.Start(0, FreeTcpPort(), Path.Combine(AppContext.BaseDirectory, "data"), 1);
        DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        DeviceId = "device-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Start();
    }

    public string Scene { get { return SceneManager.GetActiveScene().name; } }

    public void Run(float seconds) { EngineHost.Run(seconds); }

    public bool RunUntil(Func<bool> condition, float timeoutSeconds = 10f) { return EngineHost.RunUntil(condition, timeoutSeconds); }

    /// <summary>Runs a player command (call/set/mouse/key/wait/show/scene); its output, or an exception for "error: …".</summary>
    public string Do(string playerCommand)
    {
        string output = Commands.Execute(playerCommand);
        if (output.StartsWith("error:")) throw new InvalidOperationException(playerCommand + " -> " + output);
        return output;
    }

    /// <summary>The scene's name and its visible labels ("path: text" lines), under the component if named.</summary>
    public string Show(string component = null) { return Commands.Show(component); }

    public T Find<T>() where T : class { return EngineHost.FindAll<T>().First(); }

    public void Restart()
    {
        Stop();
        Start();
    }

    public void Dispose()
    {
        Stop();
        Server.Stop();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }

    private void Start()
    {
        Program.Setup("127.0.0.1:" + Server.UdpPort, Server.HttpRoot + "WSMobile/webresources/", DataPath, DeviceId, false);
        EngineHost.Frame();   // the scene's Start has run, as when the player reads its first command
    }

    /// <summary>Ends the program: engine objects and static login state go, the link is closed and replaced.</summary>
    private void Stop()
    {
        EngineHost.Reset();
        Commands.QuitRequested = false;
        UserAuth.isRelogin = false;
        UserAuth.loginType = UserAuth.LoginType.Guest;
        NavgatorScreen.ClearScreen();
        ShareNetWork.session.disconnectUDP();
        ShareNetWork.session = new Session("127.0.0.1", 0);
        ShareNetWork.player = new socketplugin.Player();
        ShareNetWork.isLogin = false;
    }

    private static int FreeTcpPort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
