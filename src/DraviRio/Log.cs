/*
 * Appends timestamped lines to a plain-text log file, with all state held in static fields shared
 * by the whole process. InitializeLog must run first: it picks the folder from the options,
 * switches logging on or off and rotates an oversized file. Until it runs nothing is written,
 * because isLog starts false. Each line starts with a session tag made once per process, so lines
 * from separate runs can be told apart in one file.
 */
using System;
using System.Linq;
using System.IO;

namespace DraviRio
{
    class Log
    {
        // Name and path of log file
        public static string logFileName = "Tortalia_CloudTextTranslation_Plugin_Log.txt";
        /// <summary>
        /// Defaults to the temp folder; InitializeLog replaces it only when the configured folder
        /// exists.
        /// </summary>
        public static string logFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), logFileName);
        /// <summary>
        /// "G" plus the first 8 characters of a new GUID's string form, so a GUID beginning
        /// 3f2a9c1b gives G3f2a9c1b.
        /// </summary>
        public static string sessionID = "G" + Guid.NewGuid().ToString().Substring(0,8);
        public static bool isLog = false;

        public static void InitializeLog(TortaliaMTOptions options)
        {
            if (Directory.Exists(options.GeneralSettings.logPath))
            {
                logFilePath = System.IO.Path.Combine(options.GeneralSettings.logPath, logFileName);
            }

            isLog = options.GeneralSettings.logEnabled;
            //if the log file is too large, move it and create new
            if (File.Exists(logFilePath) && new FileInfo(logFilePath).Length > 100000)
            {
                string logFileBackupPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(logFilePath), System.IO.Path.GetFileNameWithoutExtension(logFilePath) + DateTime.Now.ToString("yyyyMMdd") + "_" + DateTime.Now.ToString("HHmmss") + ".txt");
                File.Move(logFilePath, logFileBackupPath);
            }
        }

        /// <summary>
        /// Write errors are swallowed so logging cannot interrupt translation. Passing isError = true
        /// prefixes "!!!" to mark error lines.
        /// </summary>
        public static void AddLog(string logMessage, bool isError = false)
        {            
            if (isLog)
            {
                logMessage = sessionID + " - " + DateTime.Now.ToString() + " - " + logMessage;
                try
                {
                    using (StreamWriter sw = File.AppendText(logFilePath))
                    {
                        sw.WriteLine((isError ? "!!!" : "") + logMessage);
                    }                                        
                }
                // Ignore any exceptions
                catch { }
            }
        }

        public static void AddLog(string logMessage, string logMessageTracker, bool isError = false)
        {
            if (isLog)
            {
                // Only the first 10 characters of the tracker are kept, so a segment text "Hello
                // world again" appends "Hello worl". Shorter trackers are used whole.
                logMessage = sessionID + " - " + DateTime.Now.ToString() + " - " + logMessage + " - " + logMessageTracker.Substring(0,Math.Min(logMessageTracker.Length,10));
                try
                {
                    using (StreamWriter sw = File.AppendText(logFilePath))
                    {
                        sw.WriteLine((isError ? "!!!" : "") + logMessage);
                    }
                }
                // Ignore any exceptions
                catch { }
            }
        }
    }
}
