using System.Collections.Generic;
using MemoQ.MTInterfaces;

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
}
