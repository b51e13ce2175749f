// Stand-in of the devices (control units, receivers, U-Prog): not part of the app.
// One connection: the AES layer of TcpBaseClient (greeting, requests of TX chars, replies of RX
// bytes) or plain frames (the U-Prog's Bluetooth route), the frame layer of ProtocolloManager
// (checksum, crypt) and the dispatch by command code (shared/notes/device.md §1, §2, §6).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace Device
{
    /// <summary>What one port answers as: an installation (boards behind an access point) or a U-Prog.</summary>
    sealed class Installation
    {
        public string Name;
        public string Passphrase;
        public string Password;          // plant password, null: none asked
        public bool ExactReads;          // 04 answers NN bytes instead of NN+1
        public bool NoLimits;            // 0A gets no reply, as from a board that keeps failing the limits request
        public readonly SortedDictionary<int, Board> Boards = new SortedDictionary<int, Board>();
        public UProg UProg;              // set on the U-Prog port: 0C actions, ID 0101010101, every board id goes to board 0
        public int PasswordIndex;        // chosen at login step 1; kept across connections, as the app keeps it
        public readonly object Lock = new object();

        public string ConnectorText
        {
            get { return (UProg != null ? "U-Prog" : "U-Link") + " v" + Boards[0].Init[3] + ".0"; }
        }

        public Board Board(int id)
        {
            if (UProg != null)
            {
                id = 0;
            }
            Board b;
            return Boards.TryGetValue(id, out b) ? b : null;
        }
    }

    sealed class Session
    {
        // The XOR table of ProtocolloManager.CryptArray, from the same SecoIII placeholder constant.
        const string SecoIII = "0x00,0x00,0x00,0x00";
        static readonly byte[] K = SecoIII.Split(',').Select(x => Convert.ToByte(x.Substring(2, 2), 16)).ToArray();

        const int GreetingLength = 192;

        readonly Socket socket;
        readonly Installation inst;
        readonly bool plain;
        readonly string tag;
        readonly Aes aes;
        readonly int tx, rx;            // request chars and reply bytes: 48/192 BebaWIFI, 160/544 BebaTCP
        bool logged;

        readonly byte[] inBuf = new byte[4096];
        int inPos, inLen;

        public Session(Socket socket, Installation inst, bool plain, int port)
        {
            this.socket = socket;
            this.inst = inst;
            this.plain = plain;
            tag = "[" + port + "] ";
            if (!plain)
            {
                // key = ISO-8859-1 of (pws + pws)[0..16] with the last byte 0 (TcpBaseClient)
                byte[] key = Encoding.Latin1.GetBytes((inst.Passphrase + inst.Passphrase).Substring(0, 16));
                key[15] = 0;
                aes = Aes.Create();
                aes.Key = key;
                bool tcp = inst.Name.Contains("BebaTCP");
                tx = tcp ? 160 : 48;
                rx = tcp ? 544 : 192;
            }
        }

        public void Close()
        {
            try
            {
                socket.Close();
            }
            catch
            {
            }
        }

        public void Run()
        {
            Console.WriteLine(tag + "connected " + socket.RemoteEndPoint);
            try
            {
                if (!plain)
                {
                    SendGreeting();
                }
                while (true)
                {
                    string frame = plain ? ReadPlainFrame() : ReadAesFrame();
                    if (frame == null)
                    {
                        break;
                    }
                    bool close;
                    string reply;
                    lock (inst.Lock)
                    {
                        reply = Handle(frame, out close);
                    }
                    if (reply != null)
                    {
                        Console.WriteLine(tag + "-> " + reply);
                        Send(reply);
                    }
                    if (close)
                    {
                        break;
                    }
                }
            }
            catch (Exception e) when (e is SocketException || e is IOException || e is ObjectDisposedException)
            {
            }
            Close();
            Console.WriteLine(tag + "closed");
        }

        #region Transport

        int ReadByte()
        {
            if (inPos == inLen)
            {
                inLen = socket.Receive(inBuf);
                inPos = 0;
                if (inLen <= 0)
                {
                    return -1;
                }
            }
            return inBuf[inPos++];
        }

        bool Fill(byte[] b, int offset, int count)
        {
            for (int i = offset; i < offset + count; i++)
            {
                int c = ReadByte();
                if (c < 0)
                {
                    return false;
                }
                b[i] = (byte)c;
            }
            return true;
        }

        static bool StartsWithBom(byte[] c)
        {
            // StreamReader(stream, ISO-8859-1) on the app's side would take these as a byte order mark
            return c[0] == 0xFF && c[1] == 0xFE || c[0] == 0xFE && c[1] == 0xFF
                || c[0] == 0xEF && c[1] == 0xBB && c[2] == 0xBF || c[0] == 0 && c[1] == 0 && c[2] == 0xFE && c[3] == 0xFF;
        }

        /// <summary>192 bytes: AES of [length]["name,passphrase"][0…], read by GetNome/DecodeAES(nrdati).</summary>
        void SendGreeting()
        {
            for (int pad = 0; ; pad++)
            {
                // a NUL after the name (the app removes it) changes the block when the first one looks like a BOM
                string text = inst.Name + new string('\0', pad) + "," + inst.Passphrase;
                byte[] p = new byte[GreetingLength];
                p[0] = (byte)text.Length;
                byte[] t = Encoding.UTF8.GetBytes(text);
                Array.Copy(t, 0, p, 1, t.Length);
                byte[] c = aes.EncryptEcb(p, PaddingMode.None);
                if (!StartsWithBom(c))
                {
                    socket.Send(c);
                    return;
                }
            }
        }

        /// <summary>
        /// One request: 16-byte blocks decrypted as they come; the plaintext is TX chars written as
        /// UTF-8 (a char ≥ 0x80 takes 2 bytes) and zero-padded to the block; char 0 = frame length.
        /// </summary>
        string ReadAesFrame()
        {
            byte[] block = new byte[16];
            while (true)
            {
                if (!Fill(block, 0, 5))
                {
                    return null;
                }
                if (Encoding.ASCII.GetString(block, 0, 5) == "Error")
                {
                    Console.WriteLine(tag + "<- Error (sent in clear by the app's EncodeAES)");
                    continue;
                }
                if (!Fill(block, 5, 11))
                {
                    return null;
                }
                List<byte> bytes = new List<byte>();
                List<char> chars = new List<char>();
                int scan = 0;
                while (true)
                {
                    bytes.AddRange(aes.DecryptEcb(block, PaddingMode.None));
                    while (chars.Count < tx && scan < bytes.Count)
                    {
                        byte b = bytes[scan];
                        if (b < 0x80)
                        {
                            chars.Add((char)b);
                            scan++;
                        }
                        else if (scan + 1 < bytes.Count)
                        {
                            chars.Add((char)(((b & 0x1F) << 6) | (bytes[scan + 1] & 0x3F)));
                            scan += 2;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (chars.Count >= tx || bytes.Count >= 2 * tx + 16)
                    {
                        break;
                    }
                    if (!Fill(block, 0, 16))
                    {
                        return null;
                    }
                }
                int length = chars.Count > 0 ? chars[0] : 0;
                if (chars.Count < tx || length < 1 || length > tx - 1)
                {
                    Console.WriteLine(tag + "<- undecodable message (" + bytes.Count + " bytes)");
                    continue;
                }
                return new string(chars.ToArray(), 1, length);
            }
        }

        /// <summary>Plain route: a frame is everything from '(' to ')'; other bytes are skipped.</summary>
        string ReadPlainFrame()
        {
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                int b = ReadByte();
                if (b < 0)
                {
                    return null;
                }
                if (b == '(')
                {
                    sb.Clear();
                }
                else if (sb.Length == 0)
                {
                    continue;
                }
                sb.Append((char)b);
                if (b == ')')
                {
                    return sb.ToString();
                }
                if (sb.Length > 512)
                {
                    sb.Clear();
                }
            }
        }

        /// <summary>
        /// Reply: RX bytes, AES of [P0]["(…)"][0…] read by leggiStream/DecodeAES, which keeps chars
        /// 1 .. first ')'. P0 &lt; 0x80 and not ')'; changed when the ciphertext would start like a BOM.
        /// </summary>
        void Send(string frame)
        {
            byte[] f = Encoding.ASCII.GetBytes(frame);
            if (plain)
            {
                socket.Send(f);
                return;
            }
            for (int k = 0; ; k++)
            {
                byte p0 = (byte)((frame.Length + k) & 0x7F);
                if (p0 == (byte)')')
                {
                    continue;
                }
                byte[] p = new byte[rx];
                p[0] = p0;
                Array.Copy(f, 0, p, 1, Math.Min(f.Length, rx - 1));
                byte[] c = aes.EncryptEcb(p, PaddingMode.None);
                if (!StartsWithBom(c))
                {
                    socket.Send(c);
                    return;
                }
            }
        }

        #endregion

        #region Frames

        /// <summary>Funzioni.CheckSum: sum of the hex pairs mod 256, 2 upper-case hex digits.</summary>
        static string CheckSum(string hex)
        {
            int sum = 0;
            for (int i = 0; i + 1 < hex.Length; i += 2)
            {
                sum += Convert.ToInt32(hex.Substring(i, 2), 16);
            }
            return (sum % 256).ToString("X2");
        }

        static byte RotateRight(byte b)
        {
            return (byte)((b >> 1) | (b << 7));
        }

        /// <summary>Inverse of ProtocolloManager.Crypt: in = RotR(out XOR K[(idx + n) % 4]).</summary>
        byte[] Uncrypt(byte[] data)
        {
            byte[] r = new byte[data.Length];
            for (int n = 0; n < data.Length; n++)
            {
                r[n] = RotateRight((byte)(data[n] ^ K[(inst.PasswordIndex + n) % K.Length]));
            }
            return r;
        }

        /// <summary>
        /// GetRispostaValida applies Crypt (RotL, then XOR) to the Valore of 44 45 48 4A 4C replies,
        /// so those carry b = RotR(p XOR K[(idx + n) % 4]), which Crypt turns back into p.
        /// </summary>
        byte[] CryptReply(byte[] data)
        {
            return Uncrypt(data);
        }

        static string Frame(string payload)
        {
            return "(" + payload + CheckSum(payload) + ")";
        }

        string Reply(string resp, string rr, byte[] value, bool crypted)
        {
            return Frame(resp + rr + Board.Hex(crypted ? CryptReply(value) : value));
        }

        /// <summary>The error answer that ProtocolloManager.IsErrore knows: (44005599).</summary>
        static string Error(string resp, string rr)
        {
            return Frame(resp + rr + "55");
        }

        static bool IsHex(string s)
        {
            return s.All(Uri.IsHexDigit);
        }

        /// <summary>Computes the reply frame to one request frame; null: no reply.</summary>
        string Handle(string frame, out bool close)
        {
            close = false;
            string body = frame.Length >= 8 ? frame.Substring(1, frame.Length - 2) : "";
            if (body.Length == 0 || frame[0] != '(' || frame[frame.Length - 1] != ')' || body.Length % 2 != 0 || !IsHex(body))
            {
                Console.WriteLine(tag + "<- " + frame + " not a frame");
                return null;
            }
            body = body.ToUpperInvariant();
            string payload = body.Substring(0, body.Length - 2);
            string cmd = payload.Substring(0, 2);
            string rr = payload.Substring(2, 2);
            byte[] args = Convert.FromHexString(payload.Substring(4));
            bool password = cmd == "02" && args.Length > 0 && args[0] == 0x01;
            Console.WriteLine(tag + "<- " + (password ? "(02" + rr + "01…)" : frame));
            if (CheckSum(payload) != body.Substring(body.Length - 2))
            {
                Console.WriteLine(tag + "   checksum mismatch, no reply");
                return null;
            }

            string resp = (Convert.ToByte(cmd, 16) | 0x40).ToString("X2");
            byte[] a;
            Board b;
            switch (cmd)
            {
                case "00":
                    return LoginStep1(rr);
                case "02":
                    if (password)
                    {
                        return Password(rr, args.Skip(1).ToArray());
                    }
                    if (args.Length > 0 && args[0] == 0xFF)
                    {
                        close = true;
                        return null;
                    }
                    return LoginStep1(rr);
                case "03":
                    return Reply(resp, rr, Encoding.ASCII.GetBytes(inst.ConnectorText), false);
                case "04":
                    a = Uncrypt(args); // SS LLLLLL NN
                    b = a.Length >= 5 ? inst.Board(a[0]) : null;
                    if (b == null)
                    {
                        return Error(resp, rr);
                    }
                    int count = a[4] + (inst.ExactReads ? 0 : 1);
                    return Reply(resp, rr, b.Read((a[1] << 16) | (a[2] << 8) | a[3], count), true);
                case "05":
                    a = Uncrypt(args); // SS 08 LLLLLL D×8
                    b = a.Length >= 6 ? inst.Board(a[0]) : null;
                    if (b == null)
                    {
                        return Error(resp, rr);
                    }
                    byte[] data = a.Skip(5).Take(a[1]).ToArray();
                    b.Write((a[2] << 16) | (a[3] << 8) | a[4], data);
                    return Reply(resp, rr, data, true);
                case "06":
                    int start = args.Length > 0 ? args[0] : 0;
                    int bits = 0;
                    for (int k = 0; k < 8; k++)
                    {
                        if (inst.Boards.ContainsKey(start + k))
                        {
                            bits |= 0x80 >> k;
                        }
                    }
                    return Reply(resp, rr, new[] { (byte)bits }, false);
                case "07":
                    return Frame(resp + rr + (inst.UProg != null ? "0101010101FFFFFF" : inst.Boards[0].PlantId()));
                case "08":
                    b = args.Length >= 1 ? inst.Board(args[0]) : null;
                    return b == null ? Error(resp, rr) : Reply(resp, rr, b.Diagnostics(), true);
                case "09":
                    a = Uncrypt(args); // SS 000000 XX 00… or SS 00×11 AA55C00C (reset)
                    b = a.Length >= 1 ? inst.Board(a[0]) : null;
                    if (b == null)
                    {
                        return Error(resp, rr);
                    }
                    if (a.Length >= 16 && a[12] == 0xAA && a[13] == 0x55 && a[14] == 0xC0 && a[15] == 0x0C)
                    {
                        b.Reset();
                    }
                    else if (a.Length >= 5)
                    {
                        b.Command(a[4]);
                    }
                    return Reply(resp, rr, new byte[] { 0 }, false);
                case "0A":
                    if (inst.NoLimits)
                    {
                        return null;
                    }
                    a = Uncrypt(args); // SS P1 P2 P3 P4
                    b = a.Length >= 1 ? inst.Board(a[0]) : null;
                    if (b == null)
                    {
                        return Error(resp, rr);
                    }
                    List<byte> limits = new List<byte>();
                    for (int k = 1; k <= 4; k++)
                    {
                        limits.AddRange(b.Limits(k < a.Length ? a[k] : (byte)0));
                    }
                    return Reply(resp, rr, limits.ToArray(), true);
                case "0C":
                    if (inst.UProg == null || args.Length == 0)
                    {
                        break;
                    }
                    a = Uncrypt(args); // action, data
                    return Reply(resp, rr, Convert.FromHexString(inst.UProg.Action(a[0], a.Skip(1).ToArray())), true);
                case "0D":
                    b = args.Length >= 1 ? inst.Board(args[0]) : null;
                    return Frame(resp + rr + (b != null ? b.Init : "0610001100"));
                case "14":
                    foreach (Board x in inst.Boards.Values)
                    {
                        x.Reset();
                    }
                    break;
            }
            // anything else (09 handled above, 0C without a U-Prog, 14, unknown codes): CMD|0x40 RR 00
            return Reply(resp, rr, new byte[] { 0 }, resp == "4C");
        }

        /// <summary>
        /// Login step 1 (00, 02 04, 02 00): 42 RR, status (00 no password needed or logged in,
        /// 01 password needed), 8 random bytes. The app takes the password index from the raw
        /// frame at (CS % 8) * 2 + 7, so the device knows it and keeps it.
        /// </summary>
        string LoginStep1(string rr)
        {
            string raw = Status(rr, inst.Password == null || logged);
            int i = (Convert.ToInt32(raw.Substring(raw.Length - 3, 2), 16) % 8) * 2 + 7;
            inst.PasswordIndex = Convert.ToInt32(raw.Substring(i, 2), 16);
            return raw;
        }

        /// <summary>Step 2 (02 RR 01 + crypted hex of UPPER(pwd) + "AZ"): 00 when it matches, else 01.</summary>
        string Password(string rr, byte[] crypted)
        {
            string typed = Encoding.Latin1.GetString(Uncrypt(crypted));
            logged = inst.Password == null || typed == inst.Password.ToUpperInvariant() + "AZ";
            return Status(rr, logged);
        }

        static string Status(string rr, bool ok)
        {
            byte[] v = new byte[9];
            RandomNumberGenerator.Fill(v.AsSpan(1));
            v[0] = (byte)(ok ? 0x00 : 0x01);
            return Frame("42" + rr + Board.Hex(v));
        }

        #endregion
    }
}
