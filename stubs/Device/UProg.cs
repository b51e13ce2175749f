// Stand-in of the devices (control units, receivers, U-Prog): not part of the app.
// The U-Prog programmer's action state machine (0C frames; shared/notes/device.md §2.14, §6):
// each action sets the state and queues the states that follow, each poll (FF) takes the next one.
// The remote in front of the programmer has a seed, serial and community code; programming (23/1E)
// gives it the ones the app sends, so the next read shows them.
using System;
using System.Collections.Generic;

namespace Device
{
    sealed class UProg
    {
        static readonly char[] KeyNibbles = { '2', '4', '8', '1' }; // T1..T4, as Telecomando.GetTasto reads them

        readonly Board receiver;    // the receiver plugged into the programmer
        readonly Queue<string> next = new Queue<string>();
        string state = "00";

        string seed = "A1B2C3D4";
        string serial = "12345";
        string community;           // 2 hex chars; until programmed, the attached receiver's
        int key;

        public UProg(Board receiver)
        {
            this.receiver = receiver;
        }

        /// <summary>Runs one action and returns the feedback (32 hex chars) that the reply carries.</summary>
        public string Action(byte action, byte[] data)
        {
            switch (action)
            {
                case 0x00: // back to idle
                    Set("00");
                    break;
                case 0x05: // recognition by cable
                case 0x0A: // recognition by radio
                    Set(action.ToString("X2"), "0F", "14", "19", Remote("65"));
                    break;
                case 0x3C: // fast read: a key of the remote is received
                    Set("3C", "41", Remote("6E"));
                    key = (key + 1) % KeyNibbles.Length;
                    break;
                case 0x23: // program by radio: "press 3 keys" (28) until the app confirms with 2D
                case 0x1E: // program by cable
                    Program(Convert.ToHexString(data));
                    if (action == 0x23)
                        Set("23", "28");
                    else
                        Set("1E", "2D", "32");
                    break;
                case 0x2D: // confirmed
                    Set("2D", "32");
                    break;
                case 0xFF: // poll
                    if (next.Count > 0)
                    {
                        state = next.Dequeue();
                    }
                    break;
                default: // not an action of the programmer: error code
                    Set("64");
                    break;
            }
            return state.PadRight(32, '0');
        }

        void Set(string now, params string[] then)
        {
            state = now;
            next.Clear();
            foreach (string s in then)
            {
                next.Enqueue(s);
            }
        }

        /// <summary>code + seed(8) + community[1] + serial(5) + key + community[0] + '0' + replay serial(5) + '0'…</summary>
        string Remote(string code)
        {
            string cc = community ?? receiver.Community.ToString("X2");
            return code + seed + cc[1] + serial + KeyNibbles[key] + cc[0] + "0" + "00000";
        }

        /// <summary>P = seed(8) + community[1] + serial(5) + "E" + community[0] (UProgViewModel.GetParametroComando).</summary>
        void Program(string p)
        {
            if (p.Length >= 16)
            {
                seed = p.Substring(0, 8);
                serial = p.Substring(9, 5);
                community = p.Substring(15, 1) + p.Substring(8, 1);
            }
        }
    }
}
