// Stand-in for the game's server, the music store search, the image proxy and the analytics
// collector: starts StandInServer on 127.0.0.1 and runs until stopped (Ctrl+C or SIGTERM).
using System;
using System.Threading;

namespace PrinoZa.Server
{
    public static class Program
    {
        public const string PortVariable = "PRINOZA_SERVER_PORT";
        public const int DefaultPort = 8642;

        /// <summary>Port: the first argument, else PRINOZA_SERVER_PORT, else 8642.</summary>
        public static int Main(string[] args)
        {
            int port;
            string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable(PortVariable);
            if (string.IsNullOrEmpty(setting) || !int.TryParse(setting, out port))
                port = DefaultPort;

            using (var server = new StandInServer(port))
            using (var stopped = new ManualResetEventSlim())
            {
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => stopped.Set();
                server.Start();
                Console.WriteLine("PrinoZa stand-in server listening on " + server.BaseUrl);
                stopped.Wait();
            }
            return 0;
        }
    }
}
