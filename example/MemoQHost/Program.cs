// Does memoQ's part for the plug-in: creates the director, opens its settings dialog, and
// translates segments through an engine and a lookup session.
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DraviRio;
using MemoQ.Addins.Common.DataStructures;
using MemoQ.Addins.Common.Framework;
using MemoQ.Addins.Common.Utils;
using MemoQ.MTInterfaces;

namespace MemoQHost
{
    /// <summary>
    /// Serves as both environments the director takes: Main passes it to Initialize as the module
    /// environment and then assigns it as the plug-in environment, and its two callbacks only print
    /// to the console.
    /// </summary>
    class Host : IEnvironment2, IModuleEnvironment
    {
        public void PluginAvailabilityChanged()
        {
            Console.WriteLine("Host: the plug-in's availability changed.");
        }

        public void ShowHelp(string topic)
        {
            Console.WriteLine("Host: help asked for " + topic);
        }
    }

    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            Host host = new Host();
            DraviRioDirector director = new DraviRioDirector();
            // Initialize runs before the activation check, and an inactive plug-in makes Main
            // return 1 before the environment is set or any command runs.
            director.Initialize(host);
            if (!director.IsActivated)
            {
                Console.WriteLine("The plug-in is not activated.");
                return 1;
            }
            director.Environment = host;
            Console.WriteLine(director.FriendlyName + ", " + director.CopyrightText);
            Console.WriteLine("Icon " + director.DisplayIcon.Size + "; interactive: " + director.InteractiveSupported + ", batch: " + director.BatchSupported + ", storing: " + director.StoringTranslationSupported);

            // The options command needs exactly two arguments. EditOptions receives the file's
            // settings, or null when the file does not exist, and whatever it returns overwrites
            // that file.
            if (args.Length == 2 && args[0] == "options")
            {
                Save(args[1], director.EditOptions(null, Load(args[1])));
            }
            else if (args.Length > 4 && args[0] == "translate")
            {
                // The arguments are the settings file, the source code, the target code and then
                // one segment XML each, so at least five are needed; "translate s.xml eng ger
                // Hello" gives one segment.
                Translate(director, Load(args[1]), args[2], args[3], args.Skip(4).ToArray());
            }
            else
            {
                Console.WriteLine("usage: MemoQHost.exe options SETTINGS_FILE | translate SETTINGS_FILE SRC TGT SEGMENT...");
            }
            // Cleanup also runs after the usage message, and Main returns 0 in every case that
            // gets this far.
            director.Cleanup();
            return 0;
        }

        static void Translate(DraviRioDirector director, PluginSettings settings, string src, string tgt, string[] xmls)
        {
            // The pair is checked first, so no engine is created for a pair the plug-in refuses.
            if (!director.IsLanguagePairSupported(new LanguagePairSupportedParams { SourceLangCode = src, TargetLangCode = tgt }))
            {
                Console.WriteLine("The plug-in does not take " + src + ">" + tgt + ".");
                return;
            }
            // The nested using blocks dispose the session before the engine that created it.
            using (IEngine2 engine = director.CreateEngine(new CreateEngineParams { SourceLangCode = src, TargetLangCode = tgt, PluginSettings = settings }))
            using (ISession session = engine.CreateLookupSession())
            {
                // Each argument becomes one segment, and null as the source tags leaves the tags
                // as the XML writes them.
                Segment[] segments = xmls.Select(x => SegmentXMLConverter.ConvertXML2Segment(x, null)).ToArray();
                // One segment goes through the single overload, and two or more go through the
                // array overload. A null array from it is replaced by one of the same length
                // holding nulls, so three segments then print three "(no result)" lines.
                TranslationResult[] results = segments.Length == 1
                    ? new[] { session.TranslateCorrectSegment(segments[0], null, null) }
                    : session.TranslateCorrectSegment(segments, null, null) ?? new TranslationResult[segments.Length];
                foreach (TranslationResult result in results)
                {
                    // Results print in segment order as a missing result, an error message, or the
                    // translation converted back to XML.
                    Console.WriteLine(result == null ? "(no result)"
                        : result.Exception != null ? "Error: " + result.Exception.Message
                        : SegmentXMLConverter.ConvertSegment2Xml(result.Translation, true, true));
                }
            }
        }

        static PluginSettings Load(string file)
        {
            // A missing file gives null settings rather than an error.
            if (!File.Exists(file))
            {
                return null;
            }
            using (StreamReader reader = new StreamReader(file))
            {
                return (PluginSettings)new XmlSerializer(typeof(PluginSettings)).Deserialize(reader);
            }
        }

        static void Save(string file, PluginSettings settings)
        {
            // StreamWriter replaces any content the file already had.
            using (StreamWriter writer = new StreamWriter(file))
            {
                new XmlSerializer(typeof(PluginSettings)).Serialize(writer, settings);
            }
        }
    }
}
