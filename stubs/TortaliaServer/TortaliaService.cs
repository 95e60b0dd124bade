// Stand-in for the Tortalia text-translation service. It serves, on 127.0.0.1, only what the
// plug-in's TortaliaMTServiceHelper calls, from the data file, and translates word by word
// through each engine's glossary.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;
using EvraDor;

namespace TortaliaServer
{
    public class TortaliaService : IDisposable
    {
        private class ServiceData
        {
            public string apiKey;
            public List<EngineGroup> groups;
            public List<Engine> engines;
            public List<EngineInstance> instances;
            public Dictionary<string, Dictionary<string, string>> glossaries;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly ServiceData data;
        private readonly JavaScriptSerializer js = new JavaScriptSerializer();

        public string BaseAddress { get; }

        public TortaliaService(string dataFile, int port)
        {
            data = js.Deserialize<ServiceData>(File.ReadAllText(dataFile));
            BaseAddress = "http://127.0.0.1:" + port + "/";
            // Translations are sent to the instances' dispatcher, which is this server.
            data.instances.ForEach(x => x.dispatcher_url = BaseAddress);
            listener.Prefixes.Add(BaseAddress);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                using (HttpListenerResponse response = context.Response)
                {
                    int status = 200;
                    object body;
                    try
                    {
                        body = Answer(context.Request, ref status);
                    }
                    catch (Exception ex)
                    {
                        status = 500;
                        body = new { error = ex.Message };
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(js.Serialize(body));
                    // Each connection closes after its reply: under Mono a kept-alive connection
                    // was at times dropped just as the client sent its next request on it.
                    response.KeepAlive = false;
                    response.StatusCode = status;
                    response.ContentType = "application/json";
                    response.ContentLength64 = bytes.Length;
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        private object Answer(HttpListenerRequest request, ref int status)
        {
            if (request.Headers["Authorization"] != "Bearer " + data.apiKey)
            {
                status = 403;
                return new { error = "Forbidden" };
            }
            string groupIds = request.QueryString["group_ids"];
            Func<Engine, bool> inGroup = x => groupIds == null || x.group_id.ToString() == groupIds;
            switch (request.HttpMethod + " " + request.Url.AbsolutePath)
            {
                case "GET /api/v3/groups":
                    return List(data.groups, data.groups.OrderBy(x => x.name));
                case "GET /api/v3/engines":
                    return List(data.engines, data.engines.Where(inGroup).OrderBy(x => x.name));
                case "GET /api/v3/engine-instances":
                    return List(data.instances, data.instances.Where(x => data.engines.Any(y => y.id == x.engine_id && inGroup(y))));
                case "POST /api/v1/translations":
                    TortaliaTranslationRequest translationRequest;
                    using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    {
                        translationRequest = js.Deserialize<TortaliaTranslationRequest>(reader.ReadToEnd());
                    }
                    Engine engine = data.engines.FirstOrDefault(x => x.uuid == translationRequest.engine_id);
                    if (engine == null || !data.instances.Any(x => x.engine_id == engine.id && x.status == "on"))
                    {
                        status = 404;
                        return new { error = "No deployed engine " + translationRequest.engine_id };
                    }
                    Dictionary<string, string> glossary = data.glossaries[engine.uuid];
                    return new TortaliaTranslationResponse { sentences = translationRequest.sentences.Select(x => Translate(x, glossary)).ToList() };
                default:
                    status = 404;
                    return new { error = "Not found" };
            }
        }

        private static object List<T>(List<T> all, IEnumerable<T> chosen)
        {
            List<T> list = chosen.ToList();
            return new { data = list, meta = new Meta { counts = new Counts { total = all.Count, filtered = list.Count } } };
        }

        /// <summary>
        /// Each word found in the glossary is replaced; the bpt, ept and ph elements and the
        /// character references pass unchanged.
        /// </summary>
        private static string Translate(string sentence, Dictionary<string, string> glossary)
        {
            return Regex.Replace(sentence, @"<(bpt|ept|ph)\b[^>]*>.*?</\1>|&#?\w+;|\p{L}+", m =>
            {
                string word;
                return glossary.TryGetValue(m.Value, out word) ? word : m.Value;
            });
        }
    }
}
