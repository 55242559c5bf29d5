// Stand-in for the game's web servers: command-line start (`-- <port> [dataFolder]`) of GameServerStandIn.
using System;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            using (GameServerStandIn server = new GameServerStandIn(port, args.Length > 1 ? args[1] : null))
            {
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                server.Start();
                Console.WriteLine("GameServer listening on http://127.0.0.1:" + server.Port + "/ (Ctrl+C stops)");
                stop.WaitOne();
            }
        }
    }
}
