using System;
using System.Linq;
using TortaliaServer;
using Xunit;

namespace DraviRio.Tests
{
    public class ServiceHelperTests : IDisposable
    {
        private readonly TortaliaService service = TestService.Start();

        public void Dispose()
        {
            service.Dispose();
        }

        [Fact]
        public void GetGroupsListsTheGroups()
        {
            var groups = TortaliaMTServiceHelper.GetGroups(TestService.Key, service.BaseAddress);
            Assert.Equal(new[] { "Marketing", "Technical" }, groups.Select(x => x.name));
        }

        [Fact]
        public void GetEnginesPairsEachEngineWithItsDeployedInstances()
        {
            var all = TortaliaMTServiceHelper.GetEngines(TestService.Key, service.BaseAddress, -1);
            Assert.Equal(new[] { "General", "Legal", "Manuals" }, all.Keys.Select(x => x.name));
            Assert.Equal(new[] { 11 }, all.Single(x => x.Key.name == "General").Value.Select(x => x.id));
            Assert.Empty(all.Single(x => x.Key.name == "Legal").Value);

            // Group id 2 holds only Manuals, with its single instance, 12.
            var technical = TortaliaMTServiceHelper.GetEngines(TestService.Key, service.BaseAddress, 2);
            Assert.Equal("Manuals", technical.Single().Key.name);
            Assert.Equal(12, technical.Single().Value.Single().id);
        }

        [Fact]
        public void RefusedKeyGivesNoGroupsAndNoEngines()
        {
            Assert.Empty(TortaliaMTServiceHelper.GetGroups("wrong-key", service.BaseAddress));
            Assert.ThrowsAny<Exception>(() => TortaliaMTServiceHelper.GetEngines("wrong-key", service.BaseAddress, -1));
        }

        [Fact]
        public void UnreachableServiceThrowsFromGetGroups()
        {
            service.Dispose();
            Assert.ThrowsAny<Exception>(() => TortaliaMTServiceHelper.GetGroups(TestService.Key, service.BaseAddress));
        }
    }
}
