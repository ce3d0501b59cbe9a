using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using StandIn;

namespace Tests
{
    /// <summary>
    /// One stand-in server for the whole test run, on a free port, with its own copy of the sample
    /// world file. Every WebClient of the run goes through it as its proxy.
    /// </summary>
    public static class StandInHost
    {
        static readonly object Gate = new object();
        static StandInServer Server;

        public static int Port { get; private set; }
        public static string WorldPath { get; private set; }

        public static void EnsureStarted()
        {
            lock (Gate)
            {
                if (Server != null) return;
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                WorldPath = Path.Combine(Path.GetTempPath(), "standin-world-" + Port + ".txt");
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "world.txt"), WorldPath, true);
                Server = new StandInServer(Port, WorldPath);
                Server.Start();
                WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", Port);
            }
        }
    }
}
