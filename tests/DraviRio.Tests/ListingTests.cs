using DraviRio;
using MemoQ.MTInterfaces;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DraviRio.Tests
{
    public class ListingTests
    {
        [Fact]
        public void HostListsThePlugin()
        {
            DraviRioDirector director = new DraviRioDirector();
            // Initialize with a null environment still leaves the plug-in activated.
            director.Initialize(null);
            Assert.True(director.IsActivated);
            director.Environment = new TestHost();

            Assert.Equal("Tortalia Cloud text translation", director.FriendlyName);
            Assert.Contains("Tortalia GmbH", director.CopyrightText);
            using (var icon = director.DisplayIcon)
            {
                Assert.Equal(16, icon.Width);
            }
            Assert.True(director.InteractiveSupported);
            Assert.True(director.BatchSupported);
            Assert.False(director.StoringTranslationSupported);
            // Three-letter language codes are accepted for this pair.
            Assert.True(director.IsLanguagePairSupported(new LanguagePairSupportedParams { SourceLangCode = "eng", TargetLangCode = "ger" }));
            director.Cleanup();
        }
    }
}
