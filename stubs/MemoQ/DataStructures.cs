// Stand-in for memoQ's SDK (the host program's assemblies): segments, inline tags and the
// constants type, with only the members this plug-in and its host use.
using System.Collections.Generic;
using System.Linq;
using MemoQ.Addins.Common.DataStructures.TagTokens;

namespace MemoQ.Addins.Common.DataStructures
{
    /// <summary>
    /// A segment: text runs and inline tags in order.
    /// </summary>
    public class Segment
    {
        internal readonly List<object> Parts;

        internal Segment(List<object> parts)
        {
            Parts = parts;
        }

        public string PlainText
        {
            get { return string.Concat(Parts.OfType<string>()); }
        }

        public InlineTag[] ITags
        {
            get { return Parts.OfType<InlineTag>().ToArray(); }
        }
    }
}

namespace MemoQ.Addins.Common.DataStructures.TagTokens
{
    public enum InlineTagTypes
    {
        Opening,
        Closing,
        Empty
    }

    public class InlineTag
    {
        public InlineTag(InlineTagTypes tagType, string name, List<KeyValuePair<string, string>> attributes)
        {
            TagType = tagType;
            Name = name;
            Attributes = attributes;
        }

        public InlineTagTypes TagType { get; }
        public string Name { get; }
        public List<KeyValuePair<string, string>> Attributes { get; }
    }
}

namespace MemoQ.Addins.Common.Constants
{
    public class Control
    {
    }
}
