using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Mongo;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// Starts the database stand-in (stubs/mongo) on a free port with a fresh data folder and opens
    /// the database as the program does: Zugang.Verbinden with a settings file and the client
    /// certificate from the config folder beside the program.
    /// </summary>
    public class MongoStandIn : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
        private Process server;

        public MongoStandIn()
        {
            Directory.CreateDirectory(folder);
            Start();
        }

        private void Start()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "mongo", "server.js")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            server = Process.Start(new ProcessStartInfo("node", $"server.js {port} \"{Path.Combine(folder, "data")}\"")
            {
                WorkingDirectory = Path.Combine(root, "stubs", "mongo"),
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            Assert.StartsWith("listening", server.StandardOutput.ReadLine());

            Verbinden($"mongodb://127.0.0.1:{port}");
        }

        /// <summary>
        /// Opens the database at the given address: Zugang with a settings file in the data folder.
        /// </summary>
        protected virtual void Verbinden(string url)
        {
            string presetFile = Path.Combine(folder, "dbpreset.yml");
            File.WriteAllText(presetFile, $"TxtModus: ATLAS\nTxtUrl: {url}\n");
            new Zugang(long.MaxValue, presetFile, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config"), true).Verbinden();
            BaseSingle.SetCurrentUser(new KeyUserContext(true));
        }

        private void Stop()
        {
            server.Kill();
            server.WaitForExit();
        }

        public virtual void Dispose()
        {
            Stop();
            Directory.Delete(folder, true);
        }
    }

    internal static class TestDaten
    {
        /// <summary>
        /// A short random name, so that records of one test are told apart in the shared database.
        /// </summary>
        public static string Unique()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 12);
        }
    }

    [CollectionDefinition("Mongo")]
    public class MongoCollection : ICollectionFixture<MongoStandIn>
    {
    }
}
