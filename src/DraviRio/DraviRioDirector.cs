/*
 * Registers the machine translation plugin with memoQ: it reports fixed capability flags and
 * display texts, hands out translation engines built from stored plugin settings, and opens the
 * settings dialog. Settings travel as PluginSettings; CreateEngine and EditOptions both wrap them
 * in TortaliaMTOptions, and EditOptions returns them serialized again. EditOptions uses the
 * environment kept by the Environment setter, so that setter must have run before the dialog is
 * opened.
 */
using MemoQ.Addins.Common.DataStructures;
using MemoQ.Addins.Common.Framework;
using MemoQ.MTInterfaces;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DraviRio.Properties;
using ConstControl = MemoQ.Addins.Common.Constants.Control;
using System.Web;


namespace DraviRio
{
    public class DraviRioDirector : PluginDirectorBase, IModule
    {
        /// <summary>
        /// Plugin ID for the plugin (Uniquely used for identification in MemoQ)
        /// </summary>
        public const string PluginId = "DraviRio";

        /// <summary>
        /// Set only through the Environment setter. EditOptions passes it to the options form and
        /// notifies it when the dialog is confirmed.
        /// </summary>
        private IEnvironment environment;

        public DraviRioDirector() { }

        public void Cleanup() { }

        public void Initialize(IModuleEnvironment env) { }

        public bool IsActivated
        {
            get { return true; }
        }

        public override bool InteractiveSupported
        {
            get { return true; }
        }

        public override bool BatchSupported
        {
            get { return true; }
        }

        public override bool StoringTranslationSupported
        {
            get { return false; }
        }

        public override string PluginID
        {
            get { return "Tortalia Cloud text translation"; }
        }

        public override string FriendlyName
        {
            get { return "Tortalia Cloud text translation"; }
        }

        public override string CopyrightText
        {
            get { return "(C) Tortalia GmbH http://www.tortalia.example"; }
        }

        public override Image DisplayIcon
        {
            get 
            {
                // The icon comes from the bitmap embedded in this assembly under the manifest name
                // below. A new Image is built each time the property is read.
                Assembly aModule = Assembly.GetExecutingAssembly();
                Stream aStream = aModule.GetManifestResourceStream("DraviRio.Icon.bmp");
                return Image.FromStream(aStream);
            }
        }

        public override IEnvironment Environment
        {
            set
            {
                environment = value;
                // Also stored in the LocalizationHelper singleton, whose public field then exposes
                // the same environment.
                LocalizationHelper.Instance.SetEnvironment(value);
            }
        }

        public override bool IsLanguagePairSupported(LanguagePairSupportedParams args)
        {
            // Every language pair is reported as supported; no language codes are checked here.
            return true;
        }

        /// <summary>
        /// engine - dictionary by direction
        /// </summary>
        /// <param name="args">Language and options parameters</param>
        /// <returns></returns>
        public override IEngine2 CreateEngine(CreateEngineParams args)
        {
            // Builds one engine per source and target language, parsing the plugin settings into a
            // new options object for it.
            return new TortaliaMTEngine(args.SourceLangCode, args.TargetLangCode, new TortaliaMTOptions(args.PluginSettings));
        }

        public override PluginSettings EditOptions(IWin32Window parentForm, PluginSettings settings)
        {
            using (TortaliaMTOptionsForm aOptionsForm = new TortaliaMTOptionsForm(this.environment))
            {
                aOptionsForm.Options = new TortaliaMTOptions(settings);
                // Only a confirmed dialog tells memoQ that plugin availability may have changed.
                // The form's options are serialized and returned whether or not the dialog was
                // confirmed.
                if (aOptionsForm.ShowDialog(parentForm) == DialogResult.OK)
                {
                    environment.PluginAvailabilityChanged();
                }
                return aOptionsForm.Options.GetSerializedSettings();
            }
        }
    }
}
