using NLog;
using NLog.Targets;

namespace Rennorex.Schluesselverwaltung.Logging
{
    public static partial class LogMain
    {
        /// <summary>
        /// GetTarget: the target of the loaded NLog configuration with this name, or null.
        /// </summary>
        private static T GetTarget<T>(string targetName) where T : Target
        {
            return LogManager.Configuration?.FindTargetByName<T>(targetName);
        }
    }
}
