// Stand-in of Mono.Android's Android.Bluetooth namespace, for a Bluetooth client: the paired
// devices come from $ANDROID_BLUETOOTH ("name|MAC|host:port;..."), and an RFCOMM socket is a TCP
// connection to that device's host:port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace Android.Bluetooth
{
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        BluetoothAdapter()
        {
        }

        public static BluetoothAdapter DefaultAdapter
        {
            // A new adapter on every call, and never null, whereas Android's getDefaultAdapter
            // gives null on a device without Bluetooth.
            get { return new BluetoothAdapter(); }
        }

        public bool IsEnabled
        {
            // Always true here, while on Android it is false whenever Bluetooth is turned off.
            get { return true; }
        }

        /// <summary>What Android gives apps since version 6 instead of the real address.</summary>
        public string Address
        {
            get { return "02:00:00:00:00:00"; }
        }

        public ICollection<BluetoothDevice> BondedDevices
        {
            get
            {
                var dispositivi = new List<BluetoothDevice>();
                var elenco = System.Environment.GetEnvironmentVariable("ANDROID_BLUETOOTH") ?? "";
                foreach (var voce in elenco.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var campi = voce.Split('|');
                    if (campi.Length == 3)
                    {
                        dispositivi.Add(new BluetoothDevice(campi[0].Trim(), campi[1].Trim(), campi[2].Trim()));
                    }
                }
                return dispositivi;
            }
        }
    }

    public sealed class BluetoothDevice : Java.Lang.Object
    {
        internal BluetoothDevice(string name, string address, string destinazione)
        {
            Name = name;
            Address = address;
            Destinazione = destinazione;
        }

        public string Name { get; private set; }

        public string Address { get; private set; }

        internal string Destinazione { get; private set; }

        public BluetoothSocket CreateRfcommSocketToServiceRecord(Java.Util.UUID uuid)
        {
            // The uuid is ignored here, while Android uses it to look up the service's RFCOMM
            // channel on the device.
            return new BluetoothSocket(this);
        }
    }

    public sealed class BluetoothSocket : Java.Lang.Object
    {
        readonly BluetoothDevice dispositivo;
        TcpClient client;

        internal BluetoothSocket(BluetoothDevice dispositivo)
        {
            this.dispositivo = dispositivo;
        }

        /// <summary>Connects to the device's host:port; an IOException when nothing answers there.</summary>
        public void Connect()
        {
            var destinazione = dispositivo.Destinazione;
            var duepunti = destinazione.LastIndexOf(':');
            var nuovo = new TcpClient();
            try
            {
                nuovo.Connect(destinazione.Substring(0, duepunti), int.Parse(destinazione.Substring(duepunti + 1)));
            }
            catch (SocketException e)
            {
                nuovo.Close();
                throw new IOException("read failed, socket might closed or timeout", e);
            }
            client = nuovo;
        }

        public Stream InputStream
        {
            get { return client.GetStream(); }
        }

        public Stream OutputStream
        {
            get { return client.GetStream(); }
        }

        public bool IsConnected
        {
            get { return client != null && client.Connected; }
        }

        public void Close()
        {
            if (client != null)
            {
                client.Close();
            }
        }
    }
}
