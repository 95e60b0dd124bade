using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using MemoQ.MTInterfaces;
using TortaliaServer;

namespace DraviRio.Tests
{
    /// <summary>
    /// The host's environment as the tests see it: records what the plug-in told it.
    /// </summary>
    class TestHost : IEnvironment2
    {
        public int AvailabilityChanges;
        public List<string> HelpTopics = new List<string>();

        public void PluginAvailabilityChanged()
        {
            AvailabilityChanges++;
        }

        public void ShowHelp(string topic)
        {
            HelpTopics.Add(topic);
        }
    }

    /// <summary>
    /// Starts the service stand-in in-process on a free loopback port.
    /// </summary>
    static class TestService
    {
        public const string Key = "local-test-key";

        public static TortaliaService Start()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return new TortaliaService(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tortalia-data.json"), port);
        }
    }
}
