// Stand-in for memoQ's SDK (the host program's assemblies): the machine translation plug-in
// interfaces, with only the members this plug-in uses.
using System;
using System.Drawing;
using System.Windows.Forms;
using MemoQ.Addins.Common.DataStructures;

namespace MemoQ.MTInterfaces
{
    public abstract class PluginDirectorBase
    {
        public abstract bool InteractiveSupported { get; }
        public abstract bool BatchSupported { get; }
        public abstract bool StoringTranslationSupported { get; }
        public abstract string PluginID { get; }
        public abstract string FriendlyName { get; }
        public abstract string CopyrightText { get; }
        public abstract Image DisplayIcon { get; }
        public abstract IEnvironment Environment { set; }
        public abstract bool IsLanguagePairSupported(LanguagePairSupportedParams args);
        public abstract IEngine2 CreateEngine(CreateEngineParams args);
        public abstract PluginSettings EditOptions(IWin32Window parentForm, PluginSettings settings);
    }

    public interface IEnvironment
    {
        void PluginAvailabilityChanged();
    }

    public interface IEnvironment2 : IEnvironment
    {
        void ShowHelp(string topic);
    }

    public class LanguagePairSupportedParams
    {
        public string SourceLangCode { get; set; }
        public string TargetLangCode { get; set; }
    }

    public class CreateEngineParams : LanguagePairSupportedParams
    {
        public PluginSettings PluginSettings { get; set; }
    }

    /// <summary>
    /// The plug-in's settings as the host stores them: the general part and the secure part.
    /// </summary>
    public class PluginSettings
    {
        public string GeneralSettings { get; set; }
        public string SecureSettings { get; set; }
    }

    public interface IEngine2 : IDisposable
    {
        Image SmallIcon { get; }
        bool SupportsFuzzyCorrection { get; }
        ISession CreateLookupSession();
        ISessionForStoringTranslations CreateStoreTranslationSession();
        void SetProperty(string name, string value);
    }

    public abstract class EngineBase : IEngine2
    {
        public abstract Image SmallIcon { get; }
        public abstract bool SupportsFuzzyCorrection { get; }
        public abstract ISession CreateLookupSession();
        public abstract ISessionForStoringTranslations CreateStoreTranslationSession();
        public abstract void SetProperty(string name, string value);
        public abstract void Dispose();
    }

    public interface ISession : IDisposable
    {
        TranslationResult TranslateCorrectSegment(Segment segm, Segment tmSource, Segment tmTarget);
        TranslationResult[] TranslateCorrectSegment(Segment[] segs, Segment[] tmSources, Segment[] tmTargets);
    }

    public interface ISessionForStoringTranslations : IDisposable
    {
        void StoreTranslation(TranslationUnit transunit);
        int[] StoreTranslation(TranslationUnit[] transunits);
    }

    public class TranslationResult
    {
        public Segment Translation { get; set; }
        public MTException Exception { get; set; }
    }

    public class TranslationUnit
    {
    }

    public class MTException : Exception
    {
        public MTException(string message, string englishMessage, Exception innerException) : base(message, innerException)
        {
        }
    }
}
