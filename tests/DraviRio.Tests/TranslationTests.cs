/*
 * Runs the plugin end to end against a test Tortalia service, from settings built as the dialog
 * saves them through the director's engine to a lookup session. xUnit makes a new instance per
 * test, so each test gets its own service and log folder, and Dispose removes both afterwards. The
 * tests cover single and batch lookup, a reply that will not parse, a refused request and an empty
 * batch.
 */
using System;
using System.IO;
using System.Linq;
using EvraDor;
using MemoQ.Addins.Common.DataStructures;
using MemoQ.Addins.Common.Utils;
using MemoQ.MTInterfaces;
using TortaliaServer;
using Xunit;

namespace DraviRio.Tests
{
    public class TranslationTests : IDisposable
    {
        private readonly TortaliaService service = TestService.Start();
        /// <summary>
        /// The GUID name keeps each test's log folder separate, so the recursive delete in Dispose
        /// only touches that test's files.
        /// </summary>
        private readonly string logFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public void Dispose()
        {
            service.Dispose();
            Directory.Delete(logFolder, true);
        }

        /// <summary>
        /// A lookup session as the host opens one, with settings as the dialog saves them.
        /// </summary>
        private ISession OpenSession(string engineUuid)
        {
            // The base URL and the dispatcher URL both point at the test service, so every request
            // stays local.
            TortaliaMTGeneralSettings general = new TortaliaMTGeneralSettings
            {
                BaseURL = service.BaseAddress,
                engine = new Engine { id = 1, uuid = engineUuid },
                engineInstance = new EngineInstance { id = 11, engine_id = 1, dispatcher_url = service.BaseAddress, status = "on" },
                logPath = logFolder
            };
            // Going through TortaliaMTOptions and GetSerializedSettings builds the settings the
            // same way the host would store them.
            PluginSettings settings = new TortaliaMTOptions(general, new TortaliaMTSecureSetting { APIKey = TestService.Key }).GetSerializedSettings();
            DraviRioDirector director = new DraviRioDirector();
            director.Environment = new TestHost();
            // The engine UUID picks the reply the tests expect: one engine translates correctly,
            // another drops a tag, and an unknown UUID is refused.
            return director.CreateEngine(new CreateEngineParams { SourceLangCode = "eng", TargetLangCode = "ger", PluginSettings = settings }).CreateLookupSession();
        }

        private static Segment Segment(string xml)
        {
            // Parses inline segment XML, so test inputs can carry tags and entities such as &amp;.
            return SegmentXMLConverter.ConvertXML2Segment(xml, null);
        }

        [Fact]
        public void OneSegmentComesBackTranslatedWithItsTags()
        {
            Segment source = Segment("Hello <b>world</b> &amp; <br/>");
            TranslationResult result = OpenSession("5b0f7c2e-1d43-4c8e-9a61-0e2d3f4a5b61").TranslateCorrectSegment(source, null, null);

            Assert.Equal("Hallo <b>Welt</b> &amp; <br/>", SegmentXMLConverter.ConvertSegment2Xml(result.Translation, true, true));
            // Comparing ITags checks that the original inline tags are carried through to the
            // translation.
            Assert.Equal(source.ITags, result.Translation.ITags);
        }

        [Fact]
        public void BatchComesBackInOrder()
        {
            TranslationResult[] results = OpenSession("5b0f7c2e-1d43-4c8e-9a61-0e2d3f4a5b61").TranslateCorrectSegment(new[] { Segment("Good morning"), Segment("the <i>cat</i>") }, null, null);

            Assert.Equal(new[] { "Guten Morgen", "die <i>Katze</i>" }, results.Select(x => SegmentXMLConverter.ConvertSegment2Xml(x.Translation, true, true)));
        }

        [Fact]
        public void MalformedReplyGivesAnErrorTextForItsSegmentOnly()
        {
            // This engine drops the closing tag of "<b>", so the first reply is not well-formed.
            TranslationResult[] results = OpenSession("9c2e4a1b-7f30-4d55-8b12-6a7e8f9d0c72").TranslateCorrectSegment(new[] { Segment("Hello <b>world</b>"), Segment("the manual") }, null, null);

            // Only the first segment fails: its text becomes an error message holding the escaped
            // raw reply, and the second segment still translates.
            Assert.Equal(new[] { "Parsing of segment returned from Tortalia failed: Bonjour &lt;b&gt;monde", "le manuel" }, results.Select(x => SegmentXMLConverter.ConvertSegment2Xml(x.Translation, true, true)));
        }

        [Fact]
        public void RefusedRequestGivesAnMTExceptionOnEveryResult()
        {
            TranslationResult[] results = OpenSession("unknown-engine").TranslateCorrectSegment(new[] { Segment("Hello"), Segment("world") }, null, null);

            // A refused request still gives one result per input segment, each with an MTException
            // and no translation.
            Assert.Equal(2, results.Length);
            Assert.All(results, x => Assert.IsType<MTException>(x.Exception));
            Assert.All(results, x => Assert.Null(x.Translation));
        }

        [Fact]
        public void EmptyBatchGivesNull()
        {
            // An empty batch returns null rather than an empty array.
            Assert.Null(OpenSession("5b0f7c2e-1d43-4c8e-9a61-0e2d3f4a5b61").TranslateCorrectSegment(new Segment[0], null, null));
        }
    }
}
