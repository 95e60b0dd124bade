/*
 * Talks to the translation service's REST API over HttpWebRequest with bearer-token
 * authentication. It lists engine groups, lists engines together with their running instances, and
 * sends sentence batches for translation. Every call builds its request through
 * GetRequestByOptions, reads the whole JSON body as text and deserializes it with
 * JavaScriptSerializer into the EvraDor response types. Listing uses the base URL passed in, while
 * translation posts to the dispatcher URL of the engine instance held in the options.
 */
using EvraDor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;

namespace DraviRio
{
    class TortaliaMTServiceHelper
    {
        /// <summary>
        /// Groups are requested sorted by name. A failure whose message contains "(403)", the
        /// status text WebException gives for a forbidden reply, yields an empty list instead of an
        /// exception. Any other failure is rethrown with the original as its inner exception.
        /// </summary>
        internal static List<EngineGroup> GetGroups(string apiKey, string baseURL)
        {
            List<EngineGroup> groups = new List<EngineGroup>();
            string json = "";
            var httpWebRequest = GetRequestByOptions("GET", apiKey, baseURL, "/api/v3/groups?sort=name:asc");

            try
            {
                using (WebResponse response = httpWebRequest.GetResponse())
                {
                    var statusCode = ((HttpWebResponse)response).StatusCode;
                    // GetResponse already throws WebException for error statuses. This check
                    // rejects the remaining non-error codes other than 200 and 201, such as 204.
                    if (statusCode != HttpStatusCode.OK && statusCode != HttpStatusCode.Created)
                    {
                        throw new Exception("Tortalia returned error code: " + statusCode.ToString());
                    }
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        json = streamReader.ReadToEnd();
                    }
                }

                TortaliaGroupList data = new TortaliaGroupList();
                if (!string.IsNullOrEmpty(json))
                {
                    var js = new JavaScriptSerializer();
                    data = js.Deserialize<TortaliaGroupList>(json);
                }
                groups = data.data;
            }
            catch (Exception ex)
            {
                if (!ex.Message.Contains("(403)"))
                {
                    throw new Exception(ex.Message, ex);
                }
            }

            return groups;
        }

        /// <summary>
        /// Makes two requests, engines first and then engine instances, both filtered by group
        /// unless groupID is -1. Each engine becomes a key whose value lists only the instances
        /// that point to it by engine_id and have status "on"; an engine with none maps to an empty
        /// list. Unlike GetGroups, failures here are not caught.
        /// </summary>
        internal static Dictionary<Engine, List<EngineInstance>> GetEngines(string apiKey, string baseURL, int groupID)
        {
            List<Engine> engines = new List<Engine>();
            List<EngineInstance> instances = new List<EngineInstance>();

            string json = "";
            // The engines path already has a query string, so the group filter is joined with &,
            // while the instances path starts its query with ?. For example, groupID 7 gives
            // /api/v3/engines?sort=name:asc&group_ids=7 and /api/v3/engine-instances?group_ids=7.
            var httpWebRequest = GetRequestByOptions("GET", apiKey, baseURL, "/api/v3/engines?sort=name:asc" + (groupID == -1 ? "" : "&group_ids=" + groupID));

            using (WebResponse response = httpWebRequest.GetResponse())
            {
                var statusCode = ((HttpWebResponse)response).StatusCode;
                if (statusCode != HttpStatusCode.OK && statusCode != HttpStatusCode.Created)
                {
                    throw new Exception("Tortalia returned error code: " + statusCode.ToString());
                }
                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    json = streamReader.ReadToEnd();
                }
            }

            TortaliaEngineList engineData = new TortaliaEngineList();
            if (!string.IsNullOrEmpty(json))
            {
                var js = new JavaScriptSerializer();
                engineData = js.Deserialize<TortaliaEngineList>(json);
            }
            engines = engineData.data;

            var httpWebRequestInstance = GetRequestByOptions("GET", apiKey, baseURL, "/api/v3/engine-instances" + ((groupID == -1) ? "" : "?group_ids=" + groupID));

            using (WebResponse response = httpWebRequestInstance.GetResponse())
            {
                var statusCode = ((HttpWebResponse)response).StatusCode;
                if (statusCode != HttpStatusCode.OK && statusCode != HttpStatusCode.Created)
                {
                    throw new Exception("Tortalia returned error code: " + statusCode.ToString());
                }
                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    json = streamReader.ReadToEnd();
                }
            }

            TortaliaEngineInstanceList instanceData = new TortaliaEngineInstanceList();
            if (!string.IsNullOrEmpty(json))
            {
                var js = new JavaScriptSerializer();
                instanceData = js.Deserialize<TortaliaEngineInstanceList>(json);
            }
            instances = instanceData.data;

            return engines.ToDictionary(x => x, x => instances.Where(y => y.engine_id == x.id && y.status == "on").ToList());
        }

        /// <summary>
        /// Posts the already serialized request JSON to the translation endpoint and returns the
        /// sentences list from the reply. ParseTranslation pairs that list with the sent sentences
        /// by index. The tracker only labels the timing log line.
        /// </summary>
        public static List<string> TranslateNewAPI(string jsonToTranslate, TortaliaMTOptions options, string logMessageTracker)
        {
            string json = "";
            var httpWebRequest = GetRequestByOptions("POST", options.SecureSettings.APIKey, options.GeneralSettings.engineInstance.dispatcher_url, "/api/v1/translations");
            // ContentLength must be the UTF-8 byte count rather than the character count, and it
            // must be set before the request stream is opened. Non-ASCII text makes the two counts
            // differ.
            var data = Encoding.UTF8.GetBytes(jsonToTranslate);
            httpWebRequest.ContentLength = data.Length;

            using (var stream = httpWebRequest.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            // The timer starts after the body is written, so the logged duration covers waiting
            // for the response, not the upload.
            DateTime start = DateTime.Now;
                        
            using (WebResponse response = httpWebRequest.GetResponse())
            {
                TimeSpan timeDiff = DateTime.Now - start;
                Log.AddLog("Tortalia request duration: " + timeDiff.TotalMilliseconds + " ms", logMessageTracker);

                var statusCode = ((HttpWebResponse)response).StatusCode;
                if (statusCode != HttpStatusCode.OK && statusCode != HttpStatusCode.Created)
                {
                    throw new Exception("Tortalia returned error code: " + statusCode.ToString());
                }
                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    json = streamReader.ReadToEnd();
                }
            }

            TortaliaTranslationResponse translationResponse = new TortaliaTranslationResponse();
            if (!string.IsNullOrEmpty(json))
            {
                var js = new JavaScriptSerializer();
                translationResponse = js.Deserialize<TortaliaTranslationResponse>(json);
            }

            return translationResponse.sentences;
        }

        /// <summary>
        /// Only the scheme and authority (host and port) of callURL are kept. Any path or query in
        /// it is dropped and replaced by callEndpoint, so a base URL ending in /service/ still
        /// calls /api/... at the host root. An invalid or relative callURL makes the Uri
        /// constructor throw.
        /// </summary>
        private static HttpWebRequest GetRequestByOptions(string restMethod, string apiKey, string callURL, string callEndpoint)
        {
            Uri uri = new Uri(callURL);
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(uri.Scheme + "://" + uri.Authority + callEndpoint);

            httpWebRequest.Method = restMethod;
            httpWebRequest.Headers.Add("Authorization", "Bearer " + apiKey);
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Accept = "application/json";

            return httpWebRequest;
        }
    }
}
