/*
 * Translates memoQ segments by sending them to the remote engine in one batch and turning the
 * replies back into segments. Each segment is converted to memoQ's XML form and its tags are
 * wrapped as escaped bpt, ept or ph elements. The list is then serialized with the chosen engine's
 * uuid, and TortaliaMTServiceSession makes the call. Replies are unwrapped back to XML and rebuilt
 * into segments against the inline tags of the source segment at the same position. Storing
 * translations is accepted but does nothing.
 */
using System;
using System.Collections.Generic;
using MemoQ.Addins.Common.DataStructures;
using MemoQ.Addins.Common.Framework;
using MemoQ.MTInterfaces;
using System.Windows.Forms;
using System.Text;
using MemoQ.Addins.Common.Utils;
using System.Text.RegularExpressions;
using MemoQ.Addins.Common.DataStructures.TagTokens;
using System.Security;
using System.Web;
using System.Linq;

namespace DraviRio
{
    public class TortaliaMTSession : ISession, ISessionForStoringTranslations
    {
        #region Private fields
        private readonly String srcLangCode;
        private readonly String trgLangCode;
        private readonly TortaliaMTOptions options;
        private readonly Boolean initSucces = true;
        #endregion

        #region Constructor

        public TortaliaMTSession(String srcLangCode, String trgLangCode, TortaliaMTOptions options)
        {
            this.srcLangCode = srcLangCode;
            this.trgLangCode = trgLangCode;
            this.options = options;
            initSucces = true;
        }

        #endregion

        #region ISession implementation

        /// <summary>
        /// Translate the segment (single segment translation is called when Requesting for a MT translation)
        /// </summary>
        /// <param name="segm">Source segment</param>
        /// <param name="tmSource">Source segment of the TM match</param>
        /// <param name="tmTarget">Target segment of the TM match</param>
        /// <returns></returns>
        public TranslationResult TranslateCorrectSegment(Segment segm, Segment tmSource, Segment tmTarget)
        {
            // Any exception is logged when logging is on and becomes a null result instead of
            // propagating to memoQ.
            try
            {
                Log.AddLog("Single segment translation started", segm.PlainText, false);
                if (initSucces)
                {
                    Segment[] segments = new Segment[] { segm };
                    TranslationResult[] result = ProcessTranslation(segments);
                    Log.AddLog("Single segment translation has been completed", segm.PlainText, false);
                    return result[0];
                }
            }
            catch (Exception ex)
            {
                if (Log.isLog)
                {
                    Log.AddLog("Main exception handler: " + ex.Message, segm.PlainText, true);
                }
            }

            return null;
        }

        /// <summary>
        /// Translate more segment (Translate Via Engine, Show/Accept/Paste Machine Translation or AutoCorrect projects (In background mode)
        /// </summary>
        /// <param name="segs">Source segments</param>
        /// <param name="tmSources">Source segments of the TM match</param>
        /// <param name="tmTargets">Target segment of the TM match</param>
        /// <returns></returns>
        public TranslationResult[] TranslateCorrectSegment(Segment[] segs, Segment[] tmSources, Segment[] tmTargets)
        {
            // The whole batch goes out in one request. An empty array makes the first log call
            // throw, and the handler turns that into a null result like any other failure.
            try
            {
                Log.AddLog("Multi-segment translation started", segs[0].PlainText, false);
                if (initSucces)
                {
                    TranslationResult[] result = ProcessTranslation(segs);
                    Log.AddLog("Multi-segment translation has been completed", segs[0].PlainText, false);
                    return result;
                }
            }
            catch (Exception ex)
            {
                if (Log.isLog)
                {
                    Log.AddLog("Main exception handler: " + ex.Message, segs.Length > 0 ? segs[0].PlainText : "", true);
                }
            }

            return null;
        }
        #endregion

        /// <summary>
        /// A new service session is made for each call. The first segment's plain text serves as
        /// the tracker that labels the log lines.
        /// </summary>
        private TranslationResult[] ProcessTranslation(Segment[] segs)
        {
            TortaliaMTServiceSession service = new TortaliaMTServiceSession(options);
            string requestJson = CreateTranslationRequest(segs);
            List<string> translation = service.Translate(requestJson, segs[0].PlainText);
            return ParseTranslation(translation, segs);
        }

        private string CreateTranslationRequest(Segment[] segs)
        {
            // Sentences keep the order of segs, which ParseTranslation relies on to pair each
            // reply with its source segment.
            List<string> translatableStrings = segs.Select(x => GetTranslatableString(x)).ToList();

            EvraDor.TortaliaTranslationRequest request = new EvraDor.TortaliaTranslationRequest
            {
                engine_id = options.GeneralSettings.engine.uuid.ToString(),
                sentences = translatableStrings
            };
            System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
            return js.Serialize(request);
        }

        private string GetTranslatableString(Segment segment)
        {
            // Converts the segment to memoQ XML, then wraps every tag in that XML as an escaped
            // placeholder element.
            return ConvertXmlToXliff(SegmentXMLConverter.ConvertSegment2Xml(segment, true, true));
        }

        /// <summary>
        /// Parse the translations into translation results.
        /// </summary>
        /// <param name="translations"></param>
        /// <param name="segs"></param>
        /// <returns></returns>
        private TranslationResult[] ParseTranslation(List<string> translations, Segment[] segs)
        {
            List<TranslationResult> result = new List<TranslationResult>();

            // Replies are paired with segments by index, so a count mismatch cannot be aligned. In
            // that case every segment gets the same MTException result instead of a translation.
            if (translations.Count == segs.Length)
            {
                // All replies are unwrapped back to plain XML before any of them is parsed into a
                // segment.
                List<string> convertedTranslations = translations.Select(x => ConvertXliffToXML(x)).ToList();

                for (int i = 0; i < segs.Length; i++)
                {
                    Segment tgtSegment;
                    string tempTranslation = convertedTranslations[i];

                    // First the reply is tried as returned. Then "\" />" is tightened to "\"/>".
                    // Last, an error text is built around the escaped raw reply.
                    try
                    {
                        // Each reply is rebuilt with the inline tags of the source segment at the
                        // same index.
                        tgtSegment = SegmentXMLConverter.ConvertXML2Segment(tempTranslation, segs[i].ITags);
                    }
                    catch
                    {
                        try
                        {
                            tempTranslation = tempTranslation.Replace("\" />", "\"/>");
                            tgtSegment = SegmentXMLConverter.ConvertXML2Segment(tempTranslation, segs[i].ITags);
                        }
                        catch (Exception)
                        {
                            // The raw reply is escaped with SecurityElement.Escape so its markup
                            // becomes plain text, which lets the error message itself parse as a
                            // segment.
                            tempTranslation = "Parsing of segment returned from Tortalia failed: " + SecurityElement.Escape(convertedTranslations[i]);
                            tgtSegment = SegmentXMLConverter.ConvertXML2Segment(tempTranslation, segs[i].ITags);
                        }
                    }

                    TranslationResult transResult = new TranslationResult
                    {
                        Translation = tgtSegment
                    };
                    result.Add(transResult);
                }

                return result.ToArray();
            }
            else
            {
                for (int i = 0; i < segs.Length; i++)
                {
                    TranslationResult transResult = new TranslationResult
                    {
                        Exception = new MTException("Invalid number of segments returned from Tortalia", "Invalid number of segments returned from Tortalia", null)
                    };
                    result.Add(transResult);
                }
                Log.AddLog("Invalid number of segments returned from Tortalia", segs[0].PlainText, true);
                return result.ToArray();
            }
        }

        private string ConvertXmlToXliff(string segmentText)
        {
            // Matches tags whose name starts with a letter, whether opening, closing or
            // self-closing. A < that is not followed by a letter or by / and a letter stays as
            // plain text.
            MatchCollection matches = Regex.Matches(segmentText, @"</?\p{L}[^>]*>");
            StringBuilder result = new StringBuilder("");
            int index = 0;
            // Ids run from 1 in document order, and opening and closing tags get separate ids.
            // "<b>x</b>" becomes <bpt id="1">&lt;b&gt;</bpt>x<ept id="2">&lt;/b&gt;</ept>.
            int tagcount = 1;

            // Convert XML tags into pseudo-XLIFF tags for safe transfer to and from Tortalia engine.
            foreach (Match match in matches)
            {
                string originalTag = match.Value;
                string xliffTag = "";
                // Lookbehinds separate the cases: no / before the final > means an opening tag, /
                // before it means a self-closing tag, and a leading </ means a closing tag. The
                // wrapper holds the original tag escaped, so <br/> becomes <ph
                // id="n">&lt;br/&gt;</ph>.
                if (Regex.IsMatch(originalTag, @"^<\p{L}[^>]*(?<!/)>$"))
                {
                    xliffTag = "<bpt id=\"" + tagcount + "\">" + SecurityElement.Escape(originalTag) + "</bpt>";
                }
                else if (Regex.IsMatch(originalTag, @"^</\p{L}[^>]*>$"))
                {
                    xliffTag = "<ept id=\"" + tagcount + "\">" + SecurityElement.Escape(originalTag) + "</ept>";
                }
                else if (Regex.IsMatch(originalTag, @"^<\p{L}[^>]*(?<=/)>$"))
                {
                    xliffTag = "<ph id=\"" + tagcount + "\">" + SecurityElement.Escape(originalTag) + "</ph>";
                }
                else
                {
                    throw new Exception("Unexpected tag format.");
                }

                // Text between the previous tag and this one is copied unchanged before the
                // wrapper.
                if (index < match.Index)
                {
                    try 
                    { 
                        result.Append(segmentText.Substring(index, match.Index - index)); 
                    }
                    catch (Exception ex)
                    { 
                        Log.AddLog("Tag length overflow: " + ex.Message, segmentText); 
                    }
                }

                result.Append(xliffTag);
                index = match.Index + match.Length;
                tagcount++;
            }
            // Text after the last tag is appended. A segment with no tags is returned as it was.
            if (index < segmentText.Length)
            {
                result.Append(segmentText.Substring(index, segmentText.Length - index));
            }

            return result.ToString();
        }

        private string ConvertXliffToXML(string xliff)
        {
            // Matches one wrapper whose content holds no < and whose closing name repeats the
            // opening one through the tag backreference. HtmlDecode turns the escaped content back
            // into the original tag, so <ph id="3">&lt;br/&gt;</ph> becomes <br/>.
            string pattern = @"<(?<tag>ph|ept|bpt)[^>]*>(?<htmlTag>[^<]*)</\k<tag>>";
            MatchCollection matches = Regex.Matches(xliff, pattern);
            foreach (Match m in matches)
            {
                string escapedTag = m.Value;
                string originalTag = System.Web.HttpUtility.HtmlDecode(m.Groups["htmlTag"].Value);
                // Replace swaps every occurrence of the matched wrapper text. Wrappers the engine
                // altered so that they no longer match the pattern are left in the text as they
                // are.
                xliff = xliff.Replace(escapedTag, originalTag);
            }

            return xliff;
        }

        /// <summary>
        /// Store the translation.
        /// </summary>
        /// <param name="transunit">Segment to store</param>
        public void StoreTranslation(TranslationUnit transunit)
        {
        }


        /// <summary>
        /// Store the translations.
        /// </summary>
        /// <param name="transunits">Collection of Segments to store</param>
        /// <returns>Status code to indicate if storing succeeded.</returns>
        public int[] StoreTranslation(TranslationUnit[] transunits)
        {
            // Nothing is stored; a single-element array holding 1 is returned.
            return new int[] { 1 };
        }

        #region IDisposable implementation

        public void Dispose()
        {
        }

        #endregion

    }
}
