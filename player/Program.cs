// The host program: `Player [--server 127.0.0.1:1111] [--api http://127.0.0.1:8186/WSMobile/webresources/]
// [--data DIR] [--device ID] [--log]`. Points the client at this machine, registers the scene table,
// loads "Login", runs frames at about 60 fps and executes the commands read from standard input
// between frames.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Threading;
using socketplugin;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        string server = "127.0.0.1:1111";
        string api = "http://127.0.0.1:8186/WSMobile/webresources/";
        string data = "playerdata";
        string device = "device-1";
        bool log = false;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--server": server = args[++i]; break;
                case "--api": api = args[++i]; break;
                case "--data": data = args[++i]; break;
                case "--device": device = args[++i]; break;
                case "--log": log = true; break;
                default:
                    Console.Error.WriteLine("usage: Player [--server HOST:PORT] [--api URL] [--data DIR] [--device ID] [--log]");
                    return 2;
            }
        }
        Setup(server, api, data, device, log);

        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) lines.Add(line);
            lines.Add("quit");
        });
        reader.IsBackground = true;
        reader.Start();

        bool echo = Console.IsInputRedirected;
        while (!Commands.QuitRequested && !EngineHost.QuitRequested)
        {
            EngineHost.Frame();
            while (!Commands.QuitRequested && lines.TryTake(out string line))
            {
                if (echo && line.Trim().Length > 0) Console.WriteLine("> " + line);
                Console.Write(Commands.Execute(line));
            }
            Thread.Sleep(16);
        }
        Console.Out.Flush();
        Environment.Exit(0);
        return 0;
    }

    /// <summary>
    /// Points the client at this machine (UDP server "host:port", HTTP API root, data directory,
    /// device id, logging), registers the scene table and loads "Login". Main and the tests use it.
    /// </summary>
    public static void Setup(string server, string api, string data, string device, bool log)
    {
        // The client parses the server's float strings in the current culture.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        Directory.CreateDirectory(data);
        EngineHost.PersistentDataPath = Path.GetFullPath(data);
        EngineHost.DeviceId = device;
        EngineHost.Log = log;

        int colon = server.LastIndexOf(':');
        ShareNetWork.session.hostname = server.Substring(0, colon);
        ShareNetWork.session.port = int.Parse(server.Substring(colon + 1));
        GameConfig.pathAPI = api;

        Scenes.Register();
        SceneManager.LoadScene("Login");
    }
}
