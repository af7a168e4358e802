using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace EvviTia.Tests
{
    /// <summary>
    /// Starts the hub stand-in on a free loopback port with its data file, and keeps the settings in
    /// a temporary folder that points at it.
    /// </summary>
    public sealed class HubFixture : IDisposable
    {
        private readonly Process hub;
        private readonly string configHome;

        public HubFixture()
        {
            configHome = Path.Combine(Path.GetTempPath(), "evvitia-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(configHome);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);

            var root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "EvviTia.sln")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            Root = root;

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            hub = Process.Start(new ProcessStartInfo("node", $"stubs/hub/server.js --port {Port} --data stubs/hub/data.json")
            {
                WorkingDirectory = root,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // The stand-in prints one line once it listens.
            hub.StandardOutput.ReadLine();
        }

        public string Root { get; }

        public int Port { get; }

        /// <summary>
        /// Fresh settings for the given key, pointing at the stand-in.
        /// </summary>
        public UserSettings ResetSettings(string apiKey = "demo-key")
        {
            var settings = new UserSettings { ApiKey = apiKey, HubApiBaseUrl = $"http://127.0.0.1:{Port}/" };
            settings.Save();
            return settings;
        }

        public void Dispose()
        {
            hub.Kill();
            Directory.Delete(configHome, true);
        }
    }

    [CollectionDefinition("hub")]
    public class HubCollection : ICollectionFixture<HubFixture>
    {
    }

    /// <summary>
    /// Stands in for the progress window, which needs WPF.
    /// </summary>
    internal class NoProgress : IProgress
    {
        public void UpdateStatus(string text, double value, double maximum)
        {
        }
    }
}
