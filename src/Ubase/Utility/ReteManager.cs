/*
 * Offers network helpers: the MAC address of the first listed interface, the IPv4 addresses of the
 * local host name, and a reachability check. Ping with "host:port" tries a TCP connect, while a
 * plain host gets up to two ICMP echoes of 300 ms each. Failures are logged to ErrorList and
 * reported as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using TELVIDEX.Ubase.Entita;
using System.Net.Sockets;

namespace TELVIDEX.Ubase.Utility
{
    public class ReteManager
    {
        public static string GetMac()
        {
            var adapters = NetworkInterface.GetAllNetworkInterfaces();
            // Takes whichever interface is enumerated first, without filtering by type or state.
            // PhysicalAddress.ToString gives bare hex digits such as "001122AABBCC".
            var eth0 = adapters.FirstOrDefault();
            var mac = eth0.GetPhysicalAddress();
            return mac.ToString();
        }
        public static IEnumerable<string> GetIP()
        {
            return Dns.GetHostAddresses(Dns.GetHostName())
                .Where(x => x.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                .Select(x => x.ToString());
        }

        public static bool Ping(string host)
        {
            var ok = false;

            if (string.IsNullOrEmpty(host)) return ok;

            try
            {
                //se c'è specificata la porta si tenta la connessione
                if (host.Contains(":"))
                {
                    string[] arrHost = host.Split(':');
                    var client = new TcpClient();
                    // These timeouts govern later sends and receives, not Connect itself.
                    client.SendTimeout = 2000;
                    client.ReceiveTimeout = 2000;
                    client.Connect(arrHost[0], int.Parse(arrHost[1]));
                    ok = client.Connected;
                }
                else
                {
                    //Esegue il ping e restituisce il valore indietro                  
                    if (Ping(host, 2).Status == IPStatus.Success)
                    {
                        ok = true;
                    }
                }
            }
            catch (Exception ex)
            {
                //Aggiungo errore ma non faccio visualizzare
                ErrorList.Instance.AddError(new ErrorWrapper { Metodo = "Ping(string host)", Classe = nameof(ReteManager), Errore = ex.ToString() });
            }

            return ok;
        }

        /// <summary>
        /// Esegue un ping su un host
        /// </summary>
        /// <param name="cicli">Numero massimo di tentativi</param>
        static PingReply Ping(string host, int cicli)
        {
            PingReply pr = null;
            Ping ping = new Ping();
            int i = 0;
            // Stops at the first success and otherwise returns the last reply. SpinWait(150) spins
            // 150 iterations, a far shorter pause than 150 ms, and a cicli of zero returns null.
            for (i = 0; i < cicli; i++)
            {                
                pr = ping.Send(host, 300);
                if (pr.Status == IPStatus.Success)
                {
                    break;
                }
                System.Threading.Thread.SpinWait(150);
            }
            return pr;
        }
    }
}
