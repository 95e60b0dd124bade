/*
 * Connects memoQ's machine-translation plugin interfaces to the Tortalia backend. TortaliaMTEngine
 * is built from a language pair and options, sets up logging, and hands out TortaliaMTSession
 * objects for lookups and for storing translations. TortaliaMTServiceSession sends a JSON payload
 * through TortaliaMTServiceHelper.TranslateNewAPI and logs the outcome. TortaliaMTOptions wraps
 * the general and secure settings. Logging goes through the static Log class, whose flag and
 * session identifier are shared by every engine and session.
 */
using MemoQ.MTInterfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using MemoQ.Addins.Common.Utils;

namespace DraviRio
{
    class TortaliaMTServiceSession
    {
        private readonly TortaliaMTOptions options;

        public TortaliaMTServiceSession(TortaliaMTOptions options)
        {
            this.options = options;
        }

        /// <summary>
        /// Any exception is logged with the error flag set and then swallowed, so the caller
        /// receives an empty list instead of an exception.
        /// </summary>
        public List<string> Translate(string jsonToTranslate, string logMessageTracker)
        {
            List<string> translationFromProvider = new List<string>();

            try
            {
                translationFromProvider = TortaliaMTServiceHelper.TranslateNewAPI(jsonToTranslate, options, logMessageTracker);

                Log.AddLog("Translation in Tortalia is complete", logMessageTracker, false);
            }
            catch (Exception ex)
            {
                Log.AddLog("Error while translating in Tortalia: " + ex.Message, logMessageTracker, true);
            }

            return translationFromProvider;
        }
    }

    public class TortaliaMTEngine : EngineBase
    {
        private readonly string srcLangCode;
        private readonly string trgLangCode;
        private readonly TortaliaMTOptions options;

        public TortaliaMTEngine(string srcLangCode, string trgLangCode, TortaliaMTOptions options)
        {
            this.srcLangCode = srcLangCode;
            this.trgLangCode = trgLangCode;
            this.options = options;

            // Logging is initialised from these options each time an engine is constructed.
            Log.InitializeLog(options);

        }

        public override Image SmallIcon
        {
            get
            {
                // Each read opens the bitmap embedded in this assembly under this resource name
                // and builds a new Image from it.
                Stream iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("DraviRio.Icon.bmp");
                return Image.FromStream(iconStream);
            }
        }

        public override bool SupportsFuzzyCorrection => false;

        public override ISessionForStoringTranslations CreateStoreTranslationSession()
        {
            return new TortaliaMTSession(srcLangCode, trgLangCode, options);
        }

        public override void Dispose()
        {
        }

        public override ISession CreateLookupSession()
        {
            // Each lookup session gets a new identifier: "T" followed by the first eight hex
            // characters of a fresh GUID, for example "T1a2b3c4d". Log.sessionID is static, so
            // this value replaces the identifier of any earlier session.
            Log.sessionID = "T" + Guid.NewGuid().ToString().Substring(0, 8);
            return new TortaliaMTSession(srcLangCode, trgLangCode, options);
        }

        public override void SetProperty(string name, string value)
        {
        }
    }

    public class TortaliaMTOptions : PluginSettingsObject<TortaliaMTGeneralSettings, TortaliaMTSecureSetting>
    {
        public TortaliaMTOptions(MemoQ.MTInterfaces.PluginSettings serializedSettings) : base(serializedSettings)
        {
            // Only the constructor that deserializes settings copies the log flag into the static
            // Log.isLog. The other constructor leaves that flag unchanged.
            Log.isLog = this.GeneralSettings.logEnabled;
        }

        public TortaliaMTOptions(TortaliaMTGeneralSettings generalSettings, TortaliaMTSecureSetting secureSettings) : base(generalSettings, secureSettings)
        {
        }
    }

    public class TortaliaMTGeneralSettings
    {
        public string BaseURL = "";

        public EvraDor.EngineGroup group;

        public EvraDor.Engine engine;

        public EvraDor.EngineInstance engineInstance;

        public bool logEnabled = true;

        /// <summary>
        /// The default log folder is the current user's temp path, read when a settings object is
        /// created.
        /// </summary>
        public string logPath = Path.GetTempPath();

    }

    public class TortaliaMTSecureSetting
    {
        public string APIKey = "";
    }
}
