/*
 * Holds plain data classes shaped like the Tortalia backend's JSON, with snake_case property
 * names. A translation request carries an engine id, a format and a list of sentences, and the
 * response returns a list of sentences. The group, engine and engine-instance lists each wrap a
 * data array together with a Meta that holds total and filtered counts. An Engine points to its
 * group through group_id and to its instances through instance_ids, and each EngineInstance points
 * back through engine_id.
 */
using System.Collections.Generic;

namespace EvraDor
{
    public class TortaliaTranslationRequest
    {
        public string engine_id { get; set; }
        public string format { get; set; }

        public List<string> sentences { get; set; }

        /// <summary>
        /// The sentences list starts empty so that callers can add to it directly. The format
        /// defaults to XLIFF 1.2 unless it is overwritten.
        /// </summary>
        public TortaliaTranslationRequest()
        {
            this.sentences = new List<string>();
            this.format = "xliff:1.2";
        }
    }

    public class TortaliaTranslationResponse
    {
        public List<string> sentences { get; set; }

        /// <summary>
        /// An empty list is created up front, so a response built with this constructor never has a
        /// null sentences field.
        /// </summary>
        public TortaliaTranslationResponse()
        {
            this.sentences = new List<string>();
        }
    }


    public class TortaliaGroupList
    {
        public List<EngineGroup> data { get; set; }
        public Meta meta { get; set; }
    }

    public class EngineGroup
    {
        public int id { get; set; }
        public string name { get; set; }
        public Actions actions { get; set; }
        public Timestamps timestamps { get; set; }
    }


    public class Actions
    {
        public bool delete { get; set; }
        public bool update { get; set; }
    }


    public class TortaliaEngineList
    {
        public List<Engine> data { get; set; }
        public Meta meta { get; set; }
    }


    public class Engine
    {
        public int id { get; set; }
        public int group_id { get; set; }
        /// <summary>
        /// This holds the ids of EngineInstance records, which are matched through
        /// EngineInstance.id.
        /// </summary>
        public List<int> instance_ids { get; set; }
        public string name { get; set; }
        public string source_language { get; set; }
        public string target_language { get; set; }
        public string uuid { get; set; }
    }


    public class Meta
    {
        public Counts counts { get; set; }
    }

    public class Counts
    {
        public int total { get; set; }
        /// <summary>
        /// The total count and the filtered count are kept separately.
        /// </summary>
        public int filtered { get; set; }
    }

    public class Timestamps
    {
        /// <summary>
        /// Timestamps are kept as raw strings and are not parsed into dates.
        /// </summary>
        public string created_at { get; set; }
        public string updated_at { get; set; }
    }

    public class EngineInstance
    {
        public int id { get; set; }
        public int engine_id { get; set; }
        public string dispatcher_region { get; set; }
        public string dispatcher_url { get; set; }
        public string status { get; set; }
        public int version { get; set; }
        public Timestamps timestamps { get; set; }
    }


    public class TortaliaEngineInstanceList
    {
        public List<EngineInstance> data { get; set; }
        public Meta meta { get; set; }
    }


}
