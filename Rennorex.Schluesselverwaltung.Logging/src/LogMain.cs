/*
 * Reads the path a configured NLog file target writes to, and writes debug, error and info
 * messages through one logger named "Class". Path lookups render the target's FileName layout
 * against a new log event, so layout parts that depend on the event resolve at call time.
 */
using System;
using System.Globalization;
using NLog;
using NLog.Layouts;
using NLog.Targets;

namespace Rennorex.Schluesselverwaltung.Logging
{
    /// <summary>
    /// LogMain
    /// </summary>
    public static partial class LogMain
    {
        // The target named "file".
        private const string DefaultTargetName = "file";

        /// <summary>
        /// GetLogFileName
        /// </summary>
        public static string GetLogFileName()
        {
            var fileTarget = (FileTarget)LogManager.Configuration.FindTargetByName(DefaultTargetName);
            // Setting TimeStamp to now makes date parts of the layout render for the current
            // moment.
            var logEvent = new LogEventInfo { TimeStamp = DateTime.Now };

            return fileTarget.FileName.Render(logEvent);
        }

        /// <summary>
        /// GetTargetFileName
        /// </summary>
        // Then get the path name (with some modifications).
        public static string GetTargetFileName(string targetName)
        {
            var fileTarget = GetTarget<FileTarget>(targetName);

            if (fileTarget == null)
            {
                return null;
            }

            // Only a SimpleLayout file name is rendered; any other layout kind gives null.
            var simpleLayout = fileTarget.FileName as SimpleLayout;
            if (simpleLayout == null)
            {
                return null;
            }

            // Forward slashes become backslashes, so "logs/app.log" returns "logs\app.log".
            return simpleLayout.Render(new LogEventInfo()).Replace("/", "\\");
        }

        public static string GetTargetFileName()
        {
            return GetTargetFileName(DefaultTargetName);
        }

        public static void LogDebug(string classname, string text)
        {

            var log = NLog.LogManager.GetLogger("Class");

            // A call with "Reader" and "opened" logs ": Reader : opened".
            log.Debug(string.Format(CultureInfo.CurrentCulture, ": {0} : {1}", classname, text));
        }

        public static void LogError(string classname, string text)
        {

            var log = NLog.LogManager.GetLogger("Class");

            log.Error(string.Format(CultureInfo.CurrentCulture, ": {0} : {1}", classname, text));
        }

        public static void LogInfo(string classname, string text)
        {

            var log = NLog.LogManager.GetLogger("Class");

            log.Info(string.Format(CultureInfo.CurrentCulture, ": {0} : {1}", classname, text));
        }
    }
}
