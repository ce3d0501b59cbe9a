// Starts the stand-in web server from the command line: StandIn.exe PORT [WORLD-FILE].
using System;
using System.IO;
using System.Threading;

namespace StandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string world = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "world.txt");
            var server = new StandInServer(port, world);
            server.Start();
            Console.WriteLine("stand-in listening on port " + port + ", world " + world);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
