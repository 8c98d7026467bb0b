// Stand-in game server: the console program (see README): --udp 1111 --http 8186 --data DIR --seed N --old-version --log;
// it reads commands on its standard input (Command: "lock <user name>").
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int udpPort = 1111, httpPort = 8186, seed = Environment.TickCount;
            string data = Path.Combine(AppContext.BaseDirectory, "data");
            GameServer server = new GameServer();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--udp": udpPort = int.Parse(args[++i]); break;
                    case "--http": httpPort = int.Parse(args[++i]); break;
                    case "--data": data = args[++i]; break;
                    case "--seed": seed = int.Parse(args[++i]); break;
                    case "--old-version": server.OldVersion = true; break;
                    case "--log": server.Log = true; break;
                    default:
                        Console.Error.WriteLine("usage: GameServer [--udp PORT] [--http PORT] [--data DIR] [--seed N] [--old-version] [--log]");
                        return 2;
                }
            }
            server.Start(udpPort, httpPort, data, seed);
            Console.WriteLine("game server: udp 127.0.0.1:" + server.UdpPort + ", http " + server.HttpRoot);
            for (string line; (line = Console.ReadLine()) != null; ) Console.WriteLine(server.Command(line));
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
