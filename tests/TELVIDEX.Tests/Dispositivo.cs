using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AndroidHost;
using TELVIDEX.Android.Managers;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Manager;

namespace TELVIDEX.Tests
{
    /// <summary>
    /// The device stand-in (stubs/Device, built with the tests) started as a process on a free port
    /// of 21210-21299, its boards' images in a folder of its own; the app reaches it through the
    /// TCP settings' IP list.
    /// </summary>
    public sealed class Dispositivo : IDisposable
    {
        public const string Passphrase = "simpass12";
        public const string Password = "1234";

        readonly Process processo;
        readonly object righe = new object();
        readonly List<string> uscita = new List<string>();

        public Dispositivo(params string[] opzioni)
        {
            Cartella = Path.Combine(Path.GetTempPath(), "telvidex-device-" + Guid.NewGuid());
            Porta = PortaLibera();
            var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            foreach (var a in new[] { Dll(), "--port", Porta.ToString(), "--passphrase", Passphrase, "--password", Password, "--data", Cartella })
            {
                info.ArgumentList.Add(a);
            }
            foreach (var a in opzioni.Length > 0 ? opzioni : new[] { "--board", "0:0610000C0A", "--board", "1:0610000F00" })
            {
                info.ArgumentList.Add(a);
            }
            processo = Process.Start(info);
            processo.OutputDataReceived += (o, e) => { lock (righe) { if (e.Data != null) uscita.Add(e.Data); } };
            processo.ErrorDataReceived += (o, e) => { lock (righe) { if (e.Data != null) uscita.Add(e.Data); } };
            processo.BeginOutputReadLine();
            processo.BeginErrorReadLine();
            for (int i = 0; i < 200 && !Log.Contains("on 127.0.0.1:" + Porta); i++)
            {
                if (processo.HasExited)
                {
                    throw new InvalidOperationException("device stand-in ended: " + Log);
                }
                Thread.Sleep(50);
            }
        }

        public int Porta { get; private set; }

        public string Cartella { get; private set; }

        /// <summary>What the stand-in printed: frames received and sent.</summary>
        public string Log
        {
            get { lock (righe) { return string.Join("\n", uscita); } }
        }

        /// <summary>The EEPROM image the stand-in keeps for a board.</summary>
        public byte[] Eeprom(int scheda)
        {
            var file = Directory.GetFiles(Cartella, "board-" + scheda.ToString("D2") + "-*.bin")[0];
            for (int i = 0; ; i++)
            {
                try
                {
                    return File.ReadAllBytes(file);
                }
                catch (IOException) when (i < 20)
                {
                    Thread.Sleep(50);
                }
            }
        }

        /// <summary>The app's TCP settings as the settings page leaves them: this address and passphrase in the IP list, TCP on, Bluetooth off.</summary>
        public void Imposta(string passphrase = Passphrase)
        {
            ImpostazioniManager.Impostazioni.AttivaTCP = true;
            ImpostazioniManager.Impostazioni.AttivaBT = false;
            ImpostazioniManager.Impostazioni.SoloRiceventi = false;
            ConnectorManager.TCP.Impostazioni.RangeItems = new List<IpItem> { new IpItem { Ip = "127.0.0.1:" + Porta, pp = passphrase } };
        }

        /// <summary>
        /// As a user does after the start: a new site on SitiPage, opened, Discovery with this
        /// address in the settings, and the installation found opened; the screen of
        /// ImpiantoCorrentePage.
        /// </summary>
        public string ApriImpianto(Host host)
        {
            Imposta();
            StorageManager.Refresh();
            // no connector left from an earlier test at this address
            ConnectorManager.Unload(new Impianto { Uri = "127.0.0.1", TipoConnettore = TipoConnettore.TCP });
            host.Start();
            Attendi(host, "activity: HomePage");
            host.Run("start SitiPage");
            host.Run("tap NuovoButton");
            Attendi(host, "SitiListView ListView (1 rows)");
            host.Run("item SitiListView 0");
            host.Run("tap discoveryButton");
            var schermo = Attendi(host, "Devices: 1");
            if (!schermo.Contains("discoveryButton Button \"Discovery\"\n"))
            {
                schermo = Attendi(host, "discoveryButton Button \"Discovery\"\n");
            }
            return host.Run("item ImpiantiListView 0");
        }

        /// <summary>ApriImpianto, then a board's button (e.g. "centrale_btn", "ricevente_btn 1") and the plant password on LoginPage.</summary>
        public void ApriScheda(Host host, string pulsante)
        {
            ApriImpianto(host);
            host.Run("tap " + pulsante);
            host.Run("type editPass " + Password);
            host.Run("tap loginButton");
        }

        /// <summary>Runs "wait 1" until the screen shows the text, for at most the seconds given.</summary>
        public static string Attendi(Host host, string testo, int secondi = 60)
        {
            var schermo = host.Run("screen");
            for (int i = 0; i < secondi && !schermo.Contains(testo); i++)
            {
                schermo = host.Run("wait 1");
            }
            return schermo;
        }

        public void Dispose()
        {
            try
            {
                processo.Kill();
                processo.WaitForExit(5000);
            }
            catch (InvalidOperationException)
            {
            }
            processo.Dispose();
            try
            {
                Directory.Delete(Cartella, true);
            }
            catch (IOException)
            {
            }
        }

        static int prossimaPorta = 21210;

        /// <summary>A port not used before in this run, so that what an earlier test left running in the app does not reach this stand-in.</summary>
        static int PortaLibera()
        {
            for (int porta = Interlocked.Increment(ref prossimaPorta) - 1; porta < 21300; porta = Interlocked.Increment(ref prossimaPorta) - 1)
            {
                try
                {
                    var prova = new TcpListener(IPAddress.Loopback, porta);
                    prova.Start();
                    prova.Stop();
                    return porta;
                }
                catch (SocketException)
                {
                }
            }
            throw new InvalidOperationException("no free port in 21210-21299");
        }

        /// <summary>stubs/Device/bin/&lt;configuration&gt;/&lt;framework&gt;/Device.dll beside this test build.</summary>
        static string Dll()
        {
            var uscitaTest = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            var radice = uscitaTest;
            while (!File.Exists(Path.Combine(radice.FullName, "TELVIDEX.sln")))
            {
                radice = radice.Parent;
            }
            return Path.Combine(radice.FullName, "stubs", "Device", "bin", uscitaTest.Parent.Name, uscitaTest.Name, "Device.dll");
        }
    }
}
