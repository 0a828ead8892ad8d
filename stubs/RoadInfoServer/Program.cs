// Console start of the road-information server stand-in (RoadServer, in RoadInfoServer.cs): serves
// road_data.json beside the program on 127.0.0.1 at a free port, prints the base address, and runs
// until stdin closes or Ctrl+C.
using System;
using System.Threading;

namespace RoadInfoServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            using var server = new RoadServer();
            var baseAddress = server.Start();
            Console.WriteLine($"Road information stand-in listening on {baseAddress}");

            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; done.Set(); };
            var stdinWatch = new Thread(() =>
            {
                while (Console.In.ReadLine() != null) { }
                done.Set();
            }) { IsBackground = true };
            stdinWatch.Start();
            done.Wait();
            return 0;
        }
    }
}
