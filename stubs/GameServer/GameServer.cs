// Stand-in game server: start, stop, and the hook through which each area file adds its handlers.
using System;
using System.Collections.Generic;
using System.Reflection;
using socketplugin;

namespace GameServer
{
    /// <summary>
    /// The stand-in for the game's server. Each area lives in its own partial file and fills the
    /// handler tables (Udp by command, Http by endpoint name) from a parameterless method whose name
    /// starts with "Register"; Start calls every such method (in name order), so adding an area touches
    /// no other file. A command or endpoint taken by two areas is reported on standard error.
    /// </summary>
    public partial class GameServer
    {
        /// <summary>Binds UDP and HTTP on 127.0.0.1 (udpPort 0 = any free port, see UdpPort).</summary>
        public void Start(int udpPort, int httpPort, string dataDir, int seed)
        {
            this.dataDir = dataDir;
            random = new Random(seed);
            MethodInfo[] methods = typeof(GameServer).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Array.Sort(methods, (x, y) => string.CompareOrdinal(x.Name, y.Name));
            foreach (MethodInfo mi in methods)
            {
                if (!mi.Name.StartsWith("Register") || mi.GetParameters().Length != 0) continue;
                Dictionary<byte, Action<Client, Message>> udpBefore = new Dictionary<byte, Action<Client, Message>>(Udp);
                Dictionary<string, Func<HttpArgs, string>> httpBefore = new Dictionary<string, Func<HttpArgs, string>>(Http);
                mi.Invoke(this, null);
                foreach (KeyValuePair<byte, Action<Client, Message>> kv in udpBefore)
                    if (Udp[kv.Key] != kv.Value) Console.Error.WriteLine("game server: " + mi.Name + " replaces the handler of udp " + kv.Key);
                foreach (KeyValuePair<string, Func<HttpArgs, string>> kv in httpBefore)
                    if (Http[kv.Key] != kv.Value) Console.Error.WriteLine("game server: " + mi.Name + " replaces the handler of http " + kv.Key);
            }
            running = true;
            StartHttp(httpPort);
            StartUdp(udpPort);
        }

        public void Stop()
        {
            running = false;
            if (udp != null) udp.Close();
            if (http != null) http.Close();
        }
    }
}
