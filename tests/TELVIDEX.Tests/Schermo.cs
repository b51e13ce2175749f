using System;
using System.IO;
using AndroidHost;
using TELVIDEX.Android.Ubase.UI;
using Xunit;

namespace TELVIDEX.Tests
{
    /// <summary>
    /// Pages run through the Android stand-in as the host runs them, one host at a time: the stand-in's state is static.
    /// </summary>
    [CollectionDefinition("Schermo", DisableParallelization = true)]
    public class SchermoCollection
    {
    }

    /// <summary>
    /// A host on a storage folder of its own.
    /// </summary>
    public sealed class Schermo : IDisposable
    {
        public Schermo()
        {
            Cartella = Path.Combine(Path.GetTempPath(), "telvidex-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("ANDROID_STORAGE", Cartella);
            TELVIDEX.Ubase.Manager.StorageManager.FullPath = null;
            Host = new Host(typeof(StartupPage).Assembly);
        }

        public string Cartella { get; private set; }

        public Host Host { get; private set; }

        /// <summary>
        /// The screen once it shows the text, or after the given seconds: background work takes its time.
        /// </summary>
        public string Attendi(string testo, int secondi)
        {
            var schermata = Host.Screen();
            for (int i = 0; i < secondi * 4 && !schermata.Contains(testo); i++)
                schermata = Host.Run("wait 0.25");
            return schermata;
        }

        public void Dispose()
        {
            Host.Dispose();
        }
    }
}
