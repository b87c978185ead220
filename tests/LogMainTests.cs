/*
 * Checks that LogMain writes an info line into the file that GetLogFileName reports, and that
 * GetTargetFileName gives null for an unconfigured target name while the default target's file
 * ends in .log.
 */
using System;
using System.IO;
using NLog;
using Rennorex.Schluesselverwaltung.Logging;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    public class LogMainTests
    {
        [Fact]
        public void LogInfo_WritesTheLineIntoTheFileThatGetLogFileNameNames()
        {
            var text = Guid.NewGuid().ToString("N");

            LogMain.LogInfo(nameof(LogMainTests), text);
            // Flushing first makes sure the line has reached the file before it is read.
            LogManager.Flush();

            var fileName = LogMain.GetLogFileName();
            // The logger may still hold the file open, so the read share allows writing and
            // deleting.
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream))
            {
                Assert.Contains(": LogMainTests : " + text, reader.ReadToEnd());
            }
        }

        [Fact]
        public void GetTargetFileName_GivesNullForATargetThatIsNotConfigured()
        {
            Assert.Null(LogMain.GetTargetFileName("keinziel"));
            Assert.EndsWith(".log", LogMain.GetTargetFileName());
        }
    }
}
