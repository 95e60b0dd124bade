/*
 * Supplies user interface texts from a fixed built-in table keyed by resource name, through a
 * single eagerly created instance. The director's Environment setter stores the memoQ environment
 * here via SetEnvironment, while GetResourceString only reads the table.
 */
using System.Collections.Generic;
using MemoQ.MTInterfaces;

namespace DraviRio
{
    class LocalizationHelper
    {
        /// <summary>
        /// Created once when the type is first used. The private constructor keeps every caller on
        /// this one instance.
        /// </summary>
        private static LocalizationHelper instance = new LocalizationHelper();
        public  IEnvironment environment;
        /// <summary>
        /// English texts for labels, captions and messages. Entries containing {0} are format
        /// strings that expect one argument.
        /// </summary>
        private Dictionary<string, string> defaultTexts = new Dictionary<string, string>()
        {
            { "BaseURLLabelText", "Base URL" },
            { "APIKeyLabelText", "API key" },
            { "GroupLabelText", "Group" },
            { "EngineLabelText", "Engine" },

            { "OptionsFormCaption", "Tortalia Cloud text translation settings" },
            { "UserNameLabelText", "Username" },
            { "PasswordLabelText", "API key" },
            { "RetrieveLanguagesLinkText", "Check login" },

            { "OkButtonText", "OK" },
            { "CancelButtonText", "Cancel" },

            { "CommunicationErrorCaption", "Login error" },
            { "CommunicationErrorText", "Could not communicate with the service. {0}" },
            
            { "InvalidUserNameCaption", "Login error" },
            { "InvalidUserNameText", "Invalid user name or password. Try again." },

            { "SuccessfulLoginCaption", "Login successful" },
            { "SuccessfulLoginText", "Credentials successfully verified." },

            { "NetworkError", "A network error occured ({0})" },

            { "chLogEnabledText", "Log events to file" },

            { "EngineIDLabelText", "Engine" }
        };

        private LocalizationHelper() {}

        public static LocalizationHelper Instance { get { return instance; } }
        
        public void SetEnvironment(IEnvironment environment)
        {
            this.environment = environment;
        }    

        /// <summary>
        /// Looks the key up in the table. A key missing from it makes the dictionary indexer throw
        /// KeyNotFoundException instead of returning a fallback text.
        /// </summary>
        public string GetResourceString(string key)
        {                   
            return defaultTexts[key];
        }
    }
}
