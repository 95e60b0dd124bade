// Stand-in for the Tortalia text-translation service: serves tortalia-data.json on
// http://127.0.0.1:PORT/ until it is stopped.
using System;
using System.IO;
using System.Threading;

namespace TortaliaServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            TortaliaService service = new TortaliaService(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tortalia-data.json"), port);
            Console.WriteLine("Tortalia service stand-in listening on " + service.BaseAddress);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
