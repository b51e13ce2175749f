// Stand-in of the devices (control units, receivers, U-Prog): not part of the app.
// A TCP server on 127.0.0.1 written from what the app's TCP connector sends and expects
// (shared/notes/device.md). One session at a time per port: a new connection replaces the previous
// one, as the app opens a new connection for each group of operations.
//
//   --port <n>             installation port (default 1111, the discovery port)
//   --name <text>          installation name sent in the greeting (default BebaWiFi-Demo; "BebaTCP" in it: larger buffers)
//   --passphrase <text>    AES passphrase, at least 8 chars (required)
//   --password <text>      plant password (optional; without it no password is asked)
//   --board <id>:<init>    a board and its 8-10-char Init string, repeatable; board 0 (the access point) is required
//   --data <folder>        where each board's EEPROM image is kept (default device-data)
//   --uprog-port <n>       a second port answering as a U-Prog, plain frames without AES
//   --exact-reads          EEPROM reads answer NN bytes instead of NN+1
//   --no-limits            parameter limits requests (0A) get no reply
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Device
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 1111;
            int uprogPort = 0;
            string data = "device-data";
            Installation inst = new Installation { Name = "BebaWiFi-Demo" };
            List<string> boards = new List<string>();
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string option = args[i];
                    Func<string> value = () =>
                    {
                        if (i + 1 >= args.Length)
                        {
                            throw new ArgumentException(option + " needs a value");
                        }
                        return args[++i];
                    };
                    switch (option)
                    {
                        case "--port": port = int.Parse(value()); break;
                        case "--name": inst.Name = value(); break;
                        case "--passphrase": inst.Passphrase = value(); break;
                        case "--password": inst.Password = value(); break;
                        case "--board": boards.Add(value()); break;
                        case "--data": data = value(); break;
                        case "--uprog-port": uprogPort = int.Parse(value()); break;
                        case "--exact-reads": inst.ExactReads = true; break;
                        case "--no-limits": inst.NoLimits = true; break;
                        default: throw new ArgumentException("unknown option " + option);
                    }
                }
                if (inst.Passphrase == null || inst.Passphrase.Length < 8)
                {
                    throw new ArgumentException("--passphrase of at least 8 chars is required");
                }
                if (inst.Name.Contains(',') || inst.Passphrase.Contains(',') || inst.Name.Length + inst.Passphrase.Length > 120)
                {
                    throw new ArgumentException("name and passphrase: no comma, 120 chars together at most");
                }
                if (inst.Name.Contains("BebaWiFi") && inst.Passphrase.Length > 16)
                {
                    Console.WriteLine("warning: with a BebaWiFi name the app cuts the passphrase to 16 chars and refuses the session");
                }

                Directory.CreateDirectory(data);
                foreach (string spec in boards)
                {
                    string[] p = spec.Split(':');
                    int id;
                    if (p.Length != 2 || !int.TryParse(p[0], out id) || id < 0 || id > 255
                        || p[1].Length < 8 || p[1].Length > 10 || p[1].Length % 2 != 0 || !p[1].All(Uri.IsHexDigit))
                    {
                        throw new ArgumentException("--board " + spec + ": expected <id>:<8 or 10 hex chars>");
                    }
                    string init = p[1].ToUpperInvariant();
                    inst.Boards[id] = new Board(id, init, Path.Combine(data, "board-" + id.ToString("D2") + "-" + init + ".bin"));
                }
                if (!inst.Boards.ContainsKey(0))
                {
                    throw new ArgumentException("--board 0:<init> (the access point) is required");
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidDataException || e is IOException)
            {
                Console.Error.WriteLine(e.Message);
                return 2;
            }

            foreach (Board b in inst.Boards.Values)
            {
                Console.WriteLine("board " + b.Id + " Init " + b.Init + ", " + b.Capacity + " bytes"
                    + (b.HasReceiver ? ", receiver" : "") + (b.Control != null ? ", control unit" : ""));
            }

            if (uprogPort > 0)
            {
                // the receiver plugged into the programmer: same Init as the first receiver-only board
                // (else the first board with a receiver)
                Board first = inst.Boards.Values.OrderBy(x => x.Control != null).FirstOrDefault(x => x.HasReceiver);
                string init = first != null ? first.Init : "0610000F00";
                Installation uprog = new Installation { Name = "U-Prog", ExactReads = inst.ExactReads };
                uprog.Boards[0] = new Board(0, init, Path.Combine(data, "uprog-receiver-" + init + ".bin"));
                uprog.UProg = new UProg(uprog.Boards[0]);
                Thread t = new Thread(() => Listen(uprogPort, uprog, true));
                t.IsBackground = true;
                t.Start();
            }

            Listen(port, inst, false);
            return 0;
        }

        static void Listen(int port, Installation inst, bool plain)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("[" + port + "] " + (plain ? "U-Prog, plain frames" : "installation " + inst.Name + ", AES") + " on 127.0.0.1:" + port);
            Session current = null;
            while (true)
            {
                Socket socket = listener.AcceptSocket();
                if (current != null)
                {
                    current.Close();
                }
                current = new Session(socket, inst, plain, port);
                Thread t = new Thread(current.Run);
                t.IsBackground = true;
                t.Start();
            }
        }
    }
}
