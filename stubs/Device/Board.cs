// Stand-in of the devices (control units, receivers, U-Prog): not part of the app.
// One board on the bus: its Init string, its EEPROM image (kept in a file, saved after every write)
// and its run-time state (motor positions, inputs, outputs) that commands change and diagnostics show.
// Layouts and offsets follow the app's EEpromParser (shared/notes/device.md §3).
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Device
{
    /// <summary>Where a control unit keeps its fields (byte addresses).</summary>
    sealed class ControlLayout
    {
        public int Descrizione, Id, Nome, NomeLength, Data, ManovreUltimaManutenzione, NumeroSerie, Manovre, Allarmi, Parametri, TipoMappa;

        // Telvidex1024SetDefaultOpzioni (01/0C), and Ricevente8kbTXIXI (C8/8C) at +0x8000
        public static ControlLayout Standard(int b)
        {
            return new ControlLayout
            {
                Descrizione = b + 800, Id = b + 832, Nome = b + 840, NomeLength = 16, Data = b + 856,
                ManovreUltimaManutenzione = b + 860, NumeroSerie = b + 864, Manovre = b + 870,
                Allarmi = b + 903, Parametri = b + 0x700, TipoMappa = b + 0x7F7
            };
        }

        // BentProntoBfble (0D/D0); its parameters (0x300..0x3E0) overlap the other fields, so the
        // plain image leaves them blank
        public static ControlLayout Bent()
        {
            return new ControlLayout
            {
                Nome = 816, NomeLength = 16, Id = 832, Descrizione = 840, Data = 873,
                ManovreUltimaManutenzione = 877, NumeroSerie = 881, Manovre = 886,
                Allarmi = 903, Parametri = -1, TipoMappa = 1000
            };
        }
    }

    sealed class Board
    {
        public readonly int Id;
        public readonly string Init;        // 8-10 hex chars, answered to 0D
        public readonly string Mapping;     // Init chars 6-7
        public readonly int Capacity;
        public readonly bool HasReceiver;
        public readonly ControlLayout Control; // null: no control unit

        readonly byte[] image;
        readonly string path;

        // receiver layout: address of the type byte and of the four output bytes (-1: none)
        int tipo = -1;
        int[] uscite;

        public Board(int id, string init, string path)
        {
            Id = id;
            Init = init;
            Mapping = init.Substring(6, 2);
            this.path = path;
            Capacity = CapacityOf(init.Substring(0, 2));

            switch (Mapping)
            {
                case "01":
                case "0C":
                    HasReceiver = true; tipo = 0x7F8;
                    Control = ControlLayout.Standard(0);
                    break;
                case "0F":
                case "F0":
                    HasReceiver = true; tipo = 0x7F9; uscite = new[] { 0x7FE, 0x7FF, 0x7FA, 0x7FB };
                    break;
                case "0A":
                case "A0":
                case "06":
                case "60":
                    HasReceiver = true; tipo = 0x1FF9; uscite = new[] { 0x1FFE, 0x1FFF, 0x1FFA, 0x1FFB };
                    break;
                case "08":
                case "80":
                case "05":
                case "50":
                    HasReceiver = true; tipo = 0x7FF9; uscite = new[] { 0x7FFE, 0x7FFF, 0x7FFA, 0x7FFB };
                    break;
                case "C8":
                case "8C":
                    Capacity = 0x8000 + 2048; // the app forces this capacity for the combined board
                    HasReceiver = true; tipo = 0x7FF9; uscite = new[] { 0x7FFE, 0x7FFF, 0x7FFA, 0x7FFB };
                    Control = ControlLayout.Standard(0x8000);
                    break;
                case "0D":
                case "D0":
                    Capacity = 0x840; // forced by the app as well
                    Control = ControlLayout.Bent();
                    break;
                case "11":
                case "FF":
                    break; // no board part: the app discards it
                default:
                    HasReceiver = true; tipo = 0x7F9; // Telvidex1024NuovoFlorida, 63 remotes
                    break;
            }

            if (File.Exists(path))
            {
                image = File.ReadAllBytes(path);
                if (image.Length != Capacity)
                {
                    throw new InvalidDataException(path + " holds " + image.Length + " bytes, the Init " + init + " needs " + Capacity);
                }
            }
            else
            {
                image = new byte[Capacity];
                Array.Fill(image, (byte)0xFF);
                PlainImage();
                Save();
            }
        }

        /// <summary>Capacity code (Init chars 0-1) as the app's GetCapacita reads it; 00 is taken as 2048.</summary>
        static int CapacityOf(string code)
        {
            switch (code)
            {
                case "03": return 256;
                case "04": return 512;
                case "05": return 1024;
                case "07": return 4096;
                case "08": return 8192;
                case "09": return 16384;
                case "0A": return 32768;
                case "0B": return 65536;
                default: return 2048;
            }
        }

        #region EEPROM

        /// <summary>Bytes from addr, clamped at the end of the memory, never empty; addresses wrap as on a chip.</summary>
        public byte[] Read(int addr, int count)
        {
            addr %= Capacity;
            count = Math.Max(1, Math.Min(count, Capacity - addr));
            byte[] d = new byte[count];
            Array.Copy(image, addr, d, 0, count);
            return d;
        }

        public void Write(int addr, byte[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                image[(addr + i) % Capacity] = data[i];
            }
            Save();
        }

        void Save()
        {
            File.WriteAllBytes(path, image);
        }

        void Put(int addr, params byte[] data)
        {
            for (int i = 0; i < data.Length && addr + i < Capacity; i++)
            {
                image[addr + i] = data[i];
            }
        }

        void PutText(int addr, string text)
        {
            Put(addr, Encoding.ASCII.GetBytes(text));
        }

        /// <summary>
        /// A plain image consistent with the Init code (device.md §3.6): a programmed receiver with
        /// one remote, its type byte and outputs; a control unit with name, description, date,
        /// counters, serial, two alarms and parameters; the plant ID on board 0.
        /// </summary>
        void PlainImage()
        {
            if (HasReceiver)
            {
                Put(0, 0x80, 0x11, 0x22, 0x33, (byte)(0x44 + Id), 0x05);
                Put(10, 0x24, 0x81);
                // remote #1: serial 12345, seed A1B2C3D4, keys 2-4-8-1; 06/05 keep the index in bytes 4-5
                bool indexed = Mapping == "06" || Mapping == "60" || Mapping == "05" || Mapping == "50";
                Put(12, 0x01, 0x45, 0x23, 0xFF, (byte)(indexed ? 0x00 : 0xFF), (byte)(indexed ? 0x01 : 0xFF), 0xD4, 0xC3, 0xB2, 0xA1, 0x24, 0x81);
                byte code = Convert.ToByte(Mapping, 16);
                if (Mapping == "C8" || Mapping == "8C")
                {
                    Put(tipo, 0x08);           // read as an 8 KB receiver first,
                    Put(tipo + 2048, code);    // then the combined board in the extra block
                }
                else if (Mapping == "01" || Mapping == "0C")
                {
                    Put(0x7F7, 0x01, code, 0x07); // TipoMappa, receiver type, marker 07
                }
                else
                {
                    Put(tipo, code);
                }
                if (uscite != null)
                {
                    foreach (int u in uscite)
                    {
                        Put(u, 0xFC); // pulse outputs
                    }
                }
            }

            if (Control != null)
            {
                ControlLayout c = Control;
                PutText(c.Descrizione, "cancello " + Id + "^");
                if (Id == 0)
                {
                    Put(c.Id, 0x12, 0x34, 0x56, 0x78, 0x90); // plant ID 1234567890, 3 spare bytes stay FF
                }
                PutText(c.Nome, "POWER v2.1^");
                Put(c.Nome + 11, new byte[c.NomeLength - 11]);
                Put(c.Data, 15, 6, 24);                     // 15/06/2024
                Put(c.ManovreUltimaManutenzione, 0x00, 0x00, 0x10);
                Put(c.NumeroSerie, 0x07);
                Put(c.Manovre, 0x00, 0x01, 0x23);
                Put(c.Allarmi, 0x01, 0x12, 0x00, 0x01, 0x00, 0x40, 0x00, 0x00, 0x50); // ring position, 2 records
                if (c.Parametri >= 0)
                {
                    Put(c.Parametri, new byte[0xA8]);        // positions 0..167 visible, value 0
                    for (int p = 0; p < 8; p += 2)
                    {
                        Put(c.Parametri + p, 0x02, 0x58);   // working times 60.0 s, stored x10
                    }
                }
                if (Mapping == "0D" || Mapping == "D0")
                {
                    Put(c.TipoMappa, 0x0D);
                }
                else
                {
                    Put(c.TipoMappa, 0x01);
                }
            }
        }

        /// <summary>
        /// What 07 answers: the 8 bytes of the plant ID area. A receiver-only board has none; its
        /// ID is the receiver code and community (bytes 1-5) as a 10-digit decimal number.
        /// </summary>
        public string PlantId()
        {
            if (Control != null)
            {
                return Hex(Read(Control.Id, 8));
            }
            long v = 0;
            for (int i = 1; i <= 5; i++)
            {
                v = (v << 8) | image[i];
            }
            return (v % 10000000000L).ToString("D10") + "FFFFFF";
        }

        public byte Community
        {
            get { return image[5]; }
        }

        #endregion

        #region Run-time state: motors, inputs, outputs

        const double Speed = 20;      // travel speed, percent of the full stroke per second
        readonly double[] position = new double[2];
        readonly double[] target = new double[2];
        int lastDirection = -1;     // +1 opening, -1 closing
        long lastTick = Stopwatch.GetTimestamp();

        bool Moving
        {
            get { return position[0] != target[0] || position[1] != target[1]; }
        }

        void Advance()
        {
            long now = Stopwatch.GetTimestamp();
            double step = Speed * (now - lastTick) / Stopwatch.Frequency;
            lastTick = now;
            for (int m = 0; m < 2; m++)
            {
                double d = target[m] - position[m];
                position[m] = Math.Abs(d) <= step ? target[m] : position[m] + Math.Sign(d) * step;
            }
        }

        void MoveTo(double m1, double m2)
        {
            lastDirection = (m1 > position[0] || m2 > position[1]) ? 1 : -1;
            target[0] = m1;
            target[1] = m2;
        }

        void Halt()
        {
            target[0] = position[0];
            target[1] = position[1];
        }

        /// <summary>09 command code: 01 Stop, 02 Start (step by step), 04 Pedestrian, 05 Open, 06 Close; others change nothing.</summary>
        public void Command(byte code)
        {
            if (Control == null)
            {
                return;
            }
            Advance();
            switch (code)
            {
                case 0x01:
                    Halt();
                    break;
                case 0x02:
                    if (Moving)
                        Halt();
                    else if (position[0] >= 100 && position[1] >= 100)
                        MoveTo(0, 0);
                    else if (position[0] <= 0 && position[1] <= 0)
                        MoveTo(100, 100);
                    else if (lastDirection > 0)
                        MoveTo(0, 0);
                    else
                        MoveTo(100, 100);
                    break;
                case 0x04:
                    MoveTo(30, position[1]);
                    break;
                case 0x05:
                    MoveTo(100, 100);
                    break;
                case 0x06:
                    MoveTo(0, 0);
                    break;
            }
        }

        /// <summary>Reset (09 … AA55C00C) and 0x14: the board restarts, the motors stop where they are.</summary>
        public void Reset()
        {
            Advance();
            Halt();
        }

        /// <summary>
        /// The 16 diagnostics bytes: motor 1 and 2 (position %, speed, current, threshold), inputs
        /// (byte 10: limit switches SwC1, SwC2, SwO1, SwO2; byte 11 = 0 selects the first input
        /// table), outputs (byte 12: Aux0 flashing light while moving, VSafe, Lock while opening).
        /// </summary>
        public byte[] Diagnostics()
        {
            byte[] d = new byte[16];
            if (Control == null)
            {
                return d;
            }
            Advance();
            bool moving = Moving;
            for (int m = 0; m < 2; m++)
            {
                bool motorMoving = position[m] != target[m];
                d[m * 4] = (byte)Math.Round(position[m]);
                d[m * 4 + 1] = (byte)(motorMoving ? Speed : 0);
                d[m * 4 + 2] = (byte)(motorMoving ? 35 : 0);
                d[m * 4 + 3] = 60;
            }
            d[10] = (byte)((position[0] <= 0 ? 1 : 0) | (position[1] <= 0 ? 2 : 0) | (position[0] >= 100 ? 4 : 0) | (position[1] >= 100 ? 8 : 0));
            d[12] = (byte)((moving ? 1 : 0) | 2 | (moving && lastDirection > 0 ? 8 : 0));
            return d;
        }

        /// <summary>
        /// Limits of one parameter position (0A), MIN and MAX as 2 bytes each: the 2-byte
        /// parameters of the 2010 table (stored x10) 0..2550, the others 0..255; a board without a
        /// control unit has none (FFFF FFFF).
        /// </summary>
        public byte[] Limits(byte position)
        {
            if (Control == null)
            {
                return new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
            }
            bool twoBytes = position % 2 == 0 && (position <= 6 || position >= 20 && position <= 28);
            int max = twoBytes ? 2550 : 255;
            return new byte[] { 0, 0, (byte)(max >> 8), (byte)max };
        }

        #endregion

        public static string Hex(byte[] b)
        {
            return Convert.ToHexString(b);
        }
    }
}
