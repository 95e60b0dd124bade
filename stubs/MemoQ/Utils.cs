// Stand-in for memoQ's SDK (the host program's assemblies): the settings object that serializes
// a plug-in's settings, and the converter between segments and their XML form.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using MemoQ.Addins.Common.DataStructures;
using MemoQ.Addins.Common.DataStructures.TagTokens;
using MemoQ.MTInterfaces;

namespace MemoQ.Addins.Common.Utils
{
    /// <summary>
    /// Holds a plug-in's general and secure settings objects and turns them into the two strings
    /// of PluginSettings and back.
    /// </summary>
    public class PluginSettingsObject<TGeneral, TSecure> where TGeneral : new() where TSecure : new()
    {
        public PluginSettingsObject(PluginSettings serializedSettings)
        {
            GeneralSettings = Deserialize<TGeneral>(serializedSettings?.GeneralSettings);
            SecureSettings = Deserialize<TSecure>(serializedSettings?.SecureSettings);
        }

        public PluginSettingsObject(TGeneral generalSettings, TSecure secureSettings)
        {
            GeneralSettings = generalSettings;
            SecureSettings = secureSettings;
        }

        public TGeneral GeneralSettings { get; set; }
        public TSecure SecureSettings { get; set; }

        public PluginSettings GetSerializedSettings()
        {
            return new PluginSettings { GeneralSettings = Serialize(GeneralSettings), SecureSettings = Serialize(SecureSettings) };
        }

        private static string Serialize<T>(T value)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        private static T Deserialize<T>(string xml) where T : new()
        {
            if (string.IsNullOrEmpty(xml))
            {
                return new T();
            }
            using (StringReader reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }

    /// <summary>
    /// Converts a segment to XML (escaped text, each inline tag as an XML tag, no root element)
    /// and such a fragment back to a segment.
    /// </summary>
    public static class SegmentXMLConverter
    {
        public static string ConvertSegment2Xml(Segment segment, bool includeTags, bool escapeText)
        {
            StringBuilder xml = new StringBuilder();
            foreach (object part in segment.Parts)
            {
                InlineTag tag = part as InlineTag;
                if (tag == null)
                {
                    xml.Append(System.Security.SecurityElement.Escape((string)part));
                    continue;
                }
                xml.Append(tag.TagType == InlineTagTypes.Closing ? "</" : "<").Append(tag.Name);
                foreach (KeyValuePair<string, string> attribute in tag.Attributes)
                {
                    xml.Append(' ').Append(attribute.Key).Append("=\"").Append(System.Security.SecurityElement.Escape(attribute.Value)).Append('"');
                }
                xml.Append(tag.TagType == InlineTagTypes.Empty ? "/>" : ">");
            }
            return xml.ToString();
        }

        /// <summary>
        /// With sourceTags given, each tag in the XML must match a source tag of the same name and
        /// kind and becomes that tag; with null, the tags are taken as written.
        /// </summary>
        public static Segment ConvertXML2Segment(string xml, InlineTag[] sourceTags)
        {
            List<object> parts = new List<object>();
            XmlReaderSettings settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment };
            using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
            {
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            InlineTagTypes type = reader.IsEmptyElement ? InlineTagTypes.Empty : InlineTagTypes.Opening;
                            string name = reader.Name;
                            List<KeyValuePair<string, string>> attributes = new List<KeyValuePair<string, string>>();
                            while (reader.MoveToNextAttribute())
                            {
                                attributes.Add(new KeyValuePair<string, string>(reader.Name, reader.Value));
                            }
                            parts.Add(FindTag(type, name, attributes, sourceTags));
                            break;
                        case XmlNodeType.EndElement:
                            parts.Add(FindTag(InlineTagTypes.Closing, reader.Name, new List<KeyValuePair<string, string>>(), sourceTags));
                            break;
                        case XmlNodeType.Text:
                        case XmlNodeType.Whitespace:
                            parts.Add(reader.Value);
                            break;
                    }
                }
            }
            return new Segment(parts);
        }

        private static InlineTag FindTag(InlineTagTypes type, string name, List<KeyValuePair<string, string>> attributes, InlineTag[] sourceTags)
        {
            if (sourceTags == null)
            {
                return new InlineTag(type, name, attributes);
            }
            InlineTag tag = sourceTags.FirstOrDefault(x => x.TagType == type && x.Name == name);
            if (tag == null)
            {
                throw new FormatException("The tag <" + name + "> matches no tag of the source segment.");
            }
            return tag;
        }
    }
}
