/*
 * Builds and parses the text frames exchanged with the boards of a plant. Each command is a hex
 * string made of an opcode, the plant's network id and usually the board id. Most commands have
 * everything after the first four characters encrypted byte by byte, starting from the index
 * stored in Impianto.PasswordIndice, and every command is wrapped as "(" + payload + checksum +
 * ")". GetRispostaValida does the reverse for replies: it finds the frame, checks its checksum and
 * runs encrypted payloads back through the same Crypt routine. The password command stores the
 * index that later frames and replies read, so it has to be sent before them. Separate static
 * helpers convert remote-control serial numbers to labels and back and derive a seed from a
 * serial.
 */
using System;
using System.Linq;
using System.Text;
using TELVIDEX.Ubase.Entita;
using System.Text.RegularExpressions;
using TELVIDEX.Ubase.Utility;
using TELVIDEX.Ubase.IConnector.Entita;

namespace TELVIDEX.Ubase.IConnector
{
    public class ProtocolloManager
    {
        #region Costanti
        /// <summary>
        /// Comprende il numero di 0 tutti i caratteri escapes (come cr lf o CR)
        /// </summary>
        public const int BYTES_DA_LEGGERE = 16;
        public const int BYTES_DA_SCRIVERE = 8;
        #endregion
        static int[] cr;
        /// <summary>
        /// Built once, on first use, from a comma-separated list of "0xNN" entries, taking the two
        /// characters after each "0x" as a hex byte. Costanti.TabellaUniser selects the other list.
        /// The static cache is never cleared, so the table chosen on first access stays for the
        /// life of the process.
        /// </summary>
        static private int[] CryptArray
        {
            get
            {
                if (cr == null)
                {
                    string SecoIII= "0x00,0x00,0x00,0x00";
                    //se tabella uniser
                    if (Costanti.TabellaUniser)
                    {
                        SecoIII = "0x00,0x00,0x00,0x00";
                    }
                    cr = SecoIII.Split(',').Select(x => int.Parse(x.Substring(2, 2), System.Globalization.NumberStyles.HexNumber)).ToArray();
                }
                return cr;
            }
        }

        #region Regex
        /// <summary>
        /// Matches a "(" followed by one character of any kind, then a run of characters other than
        /// ")", then ")". Text after the first frame is ignored.
        /// </summary>
        static Regex regex = new Regex(@"\(.[^)]*\)");
        #endregion
        #region Crypt
        /// <summary>
        /// Encode a string for SecoIII trasmission
        /// </summary>
        /// <param name="comando">a valid string of hex values</param>
        /// <returns></returns>
        static string Crypt(Scheda s, string comando)
        {
            // i primi 4 caratteri non si cifrano
            string sA = comando.Substring(0, 4);
            // A missing index is written back to the plant as "00", so this call can change
            // Impianto.PasswordIndice.
            if (string.IsNullOrEmpty(s.Impianto.PasswordIndice))
                s.Impianto.PasswordIndice = "00";
            int index = int.Parse(s.Impianto.PasswordIndice, System.Globalization.NumberStyles.HexNumber);
            // prendo tutto il resto e cifro
            return sA + Crypt(comando.Substring(4), index);
        }

        /// <summary>
        /// Works on pairs of hex digits. Each byte goes through Funzioni.RotateLeft, is XORed with
        /// the table entry at passindice modulo the table length, and is written back as two
        /// uppercase hex digits; the index advances by one per byte. An odd length or a non-hex
        /// pair ends the loop in the catch, and the digits built so far are returned.
        /// </summary>
        static string Crypt(string valore, int passindice)
        {
            string s = "";
            try
            {
                for (int i = 0; i < valore.Length; i += 2)
                {
                    //shift left 1
                    byte lRotol = Funzioni.RotateLeft(byte.Parse(valore.Substring(i, 2), System.Globalization.NumberStyles.HexNumber));
                    int ck = ProtocolloManager.CryptArray[passindice++ % ProtocolloManager.CryptArray.Length];
                    int byteA = lRotol ^ ck;
                    s += byteA.ToString("X2");
                }
            }
            catch (Exception)
            {
            }
            return s;
        }
        #endregion

        #region GetComando
        private static string GetIdImpianto(Scheda s)
        {
            return GetIdImpianto(s.Impianto);
        }
        private static string GetIdImpianto(Impianto i)
        {
            // Gives two uppercase hex digits for ids up to 255; a null plant yields "00".
            if (i != null)
                return i.IdRete.ToString("X2");
            return "00";
        }
        /// <summary>
        /// Aggiunge alla stringa '(' ')' e il check SUM
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        private static string GetFrame(string comando)
        {
            return "(" + comando + Utility.Funzioni.CheckSum(comando) + ")";
        }

        private static string GetComandoPassword(Scheda s, string password, string indiceCrypt)
        {
            // Opcode "02" with subcode "01" and the network id stay in clear; only the password
            // bytes are encrypted.
            string lRes = "02" + GetIdImpianto(s) + "01";

            // Stored first so that every later encrypted frame and reply for this plant starts
            // from this same index.
            s.Impianto.PasswordIndice = indiceCrypt;

            // Example: "ab" becomes "ABAZ", and the loop below turns that into the character codes
            // "4142415A" before encryption starting at indiceCrypt.
            password = password.ToUpper() + "AZ";
            int index = int.Parse(indiceCrypt, System.Globalization.NumberStyles.HexNumber);
            // paddiamola in quanto la stringra è testo non esadecimale          
            string pwd = "";
            foreach (char c in password)
            {
                pwd += ((int)c).ToString("X2");
            }
            lRes += Crypt(pwd, index);
            return lRes;
        }

        private static string GetComandoLeggiEXT(Scheda s, int locazione, int len)
        {
            string l1 = locazione.ToString("X2");
            string l2 = len.ToString("X2");
            // Example: locazione 300 and len 8 give "04" + id + board + "00012C" + "08". Crypt
            // leaves "04" and the id readable.
            string Value = "04" + GetIdImpianto(s) + s.ID.ToString("X2") + l1.PadLeft(6, '0') + l2;
            return Crypt(s, Value);
        }

        private static string GetComandoScriviEXT(Scheda s, int locazione, string valoreHex)
        {
            string l1 = locazione.ToString("X2");
            // mettiamo sempre 8 perchè l'uniser non consente la scrittura di <8 elementi
            string Value = "05" + GetIdImpianto(s) + s.ID.ToString("X2") + "08" + l1.PadLeft(6, '0') + valoreHex;
            return Crypt(s, Value);
        }
        private static string GetComandoDiscoveryRete(Scheda s, int range)
        {
            string in_hex = range.ToString("X2");
            // Sent unencrypted; range becomes at least two hex digits.
            return "06" + GetIdImpianto(s) + in_hex;
        }

        public static string GetStringaDaInviare(Scheda s, Comando comando)
        {
            return GetStringaDaInviare(s, comando, string.Empty);
        }

        public static string GetStringaDaInviare(Scheda s, Comando comando, string parametro)
        {
            return GetStringaDaInviare(s, comando, parametro, null);
        }

        public static string GetStringaDaInviare(Scheda s, Comando comando, string parametro, string parametro2)
        {
            string Value = string.Empty;
            int l = 0;
            // Aliases share their target's value, so for example Comando.Lettura takes the
            // LeggiEEprom branch. A command with no case here, such as AzioneCustom, leaves Value
            // empty, and only the brackets and the checksum of an empty string are returned.
            switch (comando)
            {
                case Comando.Start:
                    Value = GetComandoEsecuzione(s, "02");
                    break;
                case Comando.Stop:
                    Value = GetComandoEsecuzione(s, "01");
                    break;
                case Comando.Pedonale:
                    Value = GetComandoEsecuzione(s, "04");
                    break;
                case Comando.Open:
                    Value = GetComandoEsecuzione(s, "05");
                    break;
                case Comando.Close:
                    Value = GetComandoEsecuzione(s, "06");
                    break;
                case Comando.ChRadio:
                    Value = GetComandoEsecuzione(s, "07");
                    break;
                case Comando.LeggiSenzaScrivere:
                    Value = "00" + GetIdImpianto(s);
                    break;
                case Comando.Diagnostica:
                    Value = "08" + GetIdImpianto(s) + s.ID.ToString("X2");
                    break;
                case Comando.ImpiantoID:
                    Value = "07" + GetIdImpianto(s);
                    break;
                case Comando.StatoConnessione:
                    Value = "02" + GetIdImpianto(s) + "00";
                    break;
                case Comando.InviaPassword:
                    // parametro is the plain-text password and parametro2 the crypt index as hex
                    // digits.
                    Value = GetComandoPassword(s, parametro, parametro2);
                    break;
                case Comando.ReqIndiceCrypt:
                    Value = "02" + GetIdImpianto(s) + "04";
                    break;
                case Comando.Chiudi:
                    // Closing frame: unencrypted, padded with ten zeros.
                    Value = "02" + GetIdImpianto(s) + "FF" + (new string('0', 10));
                    break;
                case Comando.LeggiEEprom:
                    // Both parameters are decimal strings: location and byte count. A null or
                    // non-numeric value makes int.Parse throw, and nothing here catches it.
                    l = int.Parse(parametro);
                    Value = GetComandoLeggiEXT(s, l, int.Parse(parametro2));
                    break;
                case Comando.ComandoDiretto:
                    // Sent exactly as given, with no encryption, so the caller supplies the whole
                    // payload without brackets or checksum.
                    Value = parametro;
                    break;
                case Comando.ScriviEEprom:
                    l = int.Parse(parametro);
                    Value = GetComandoScriviEXT(s, l, parametro2);
                    break;
                case Comando.InfoScheda:
                    Value = "0D" + GetIdImpianto(s) + s.ID.ToString("X2");
                    break;
                case Comando.DiscoveryRete:
                    Value = GetComandoDiscoveryRete(s, int.Parse(parametro));
                    break;
                case Comando.InfoConnettore:
                    Value = "03" + GetIdImpianto(s);
                    break;
                case Comando.LimitiParametriLogiche:
                    Value = GetComandoLimiti(s, parametro);
                    break;
                case Comando.Reset:
                    // The board id is followed by 22 zeros and the fixed tail, and the whole frame
                    // is encrypted after its first four characters.
                    Value = "09" + GetIdImpianto(s) + s.ID.ToString("X2") + (new string('0', 22)) + "AA55C00C";
                    Value = Crypt(s, Value);
                    break;
                case Comando.AzioneUprog:
                    //instradiamo al meccanismo delle azioni custom
                    Value = "0C00" + parametro + parametro2 + new string('0', 30);
                    Value = Value.Substring(0, 34);
                    Value = Crypt(s, Value);
                    break;
            }
            return GetFrame(Value);
        }

        private static string GetComandoLimiti(Scheda s, string parametro)
        {
            int i = 0;
            if (!string.IsNullOrEmpty(parametro))
            {
                i = int.Parse(parametro);
            }
            string Value = "0A" + GetIdImpianto(s) + s.ID.ToString("X2");
            // Copies at most four logic-parameter positions, starting at the index passed in
            // parametro (0 when empty) and stopping early at the end of the list.
            for (int j = 0; j < 4 && i < s.Centrale.ParametriLogiche.Count; j++, i++)
            {
                Value += s.Centrale.ParametriLogiche[i].Posizione.ToString("X2");
            }
            // Header (6 characters) plus four positions (8 characters) is 14. With fewer positions
            // left, the rest is filled with zeros.
            Value = Value.PadRight(14, '0');
            return Crypt(s, Value);
        }

        private static string GetComandoEsecuzione(Scheda s, string val)
        {
            // Example with Stop: "09" + id + board + "000000" + "01" and 22 zeros, so the action
            // code always fills a 24-character field.
            string Value = "09" + GetIdImpianto(s) + s.ID.ToString("X2") + "000000" + val.PadRight(24, '0');
            return Crypt(s, Value);
        }

        #endregion GetComando

        #region Parser Risposta
        public static bool IsPasswordRichiesta(RispostaDispositivo risposta)
        {
            return IsPasswordRichiesta(risposta.ValoreGrezzo);
        }
        public static bool IsPasswordRichiesta(string ricevuto)
        {
            // Only the prefix is checked; null or empty means no password was asked for.
            return !string.IsNullOrEmpty(ricevuto) && ricevuto.StartsWith("(420005");
        }
        /// <summary>
        /// Ritorna true se la password che ha generato 'risposta' è quella del pannello di controllo del dispositivo
        /// </summary>
        /// <param name="risposta"></param>
        /// <param name="i"></param>
        /// <returns></returns>
        public static TipoRispostaLogin IsPasswordOk(RispostaDispositivo risposta, Impianto i)
        {
            if (string.IsNullOrEmpty(risposta.ValoreGrezzo))
                return TipoRispostaLogin.PasswordKo;
            string sId = GetIdImpianto(i);
            //le uniche cose che mi fa capire che la password è corretta sono questi risultati
            if (risposta.ValoreGrezzo.Contains("(44" + sId + "AA")//risposta del discovery imp <= 63
                || risposta.ValoreGrezzo.Contains("(42" + sId + "0200")//risposta del discovery imp >= 63
                || risposta.ValoreGrezzo.Contains("(42" + sId + "00")//stato != ancora secoIII come sopra controlla anche l'impianto id
                )
                return TipoRispostaLogin.PasswordOk;
            else if (risposta.ValoreGrezzo.Contains("(4200FF"))//bc ff
                return TipoRispostaLogin.NonConnesso;
            return TipoRispostaLogin.PasswordKo;
        }
        public static bool IsErrore(string ricevuto)
        {
            // Needs this exact prefix, closing bracket included.
            return !string.IsNullOrEmpty(ricevuto) && ricevuto.StartsWith("(44005599)");
        }

        /// <summary>
        /// Verifica se la risposta al comando è corretta
        /// </summary>
        /// <returns></returns>
        public static bool IsRispostaCorretta(Comando comando, RispostaDispositivo risp)
        {
            // comando is not consulted; the result is only the Ok flag set by GetRispostaValida,
            // and false when there is no reply.
            bool lRes = false;
            if (risp == null)
                return lRes;
            lRes = risp.Ok;
            return lRes;
        }

        public static RispostaDispositivo GetRispostaValida(Scheda s, Comando cmd, string risp)
        {
            RispostaDispositivo lRes = new RispostaDispositivo();
            // These early exits return Ok false and ValoreGrezzo null, and they skip the "INVALID
            // answer" log below.
            if (string.IsNullOrEmpty(risp))
                return lRes;
            if (risp.Substring(0, 1) != "(")
                return lRes;
            try
            {
                lRes.ValoreGrezzo = risp;
                if (regex.IsMatch(risp))
                {
                    string r = regex.Match(risp).Value;
                    int len = r.Length;
                    // Example: r = "(4201ABCDxx)" has length 12. Substring(9, 2) gives "xx",
                    // compared with the checksum of Substring(1, 8) = "4201ABCD", and Valore =
                    // Substring(5, 4) = "ABCD". The opening bracket, the four header characters,
                    // the checksum and the closing bracket are all dropped.
                    string val = r.Substring(len - 3, 2);
                    lRes.Ok = val == Funzioni.CheckSum(r.Substring(1, len - 4));
                    lRes.Valore = r.Substring(5, len - 8);
                    // se inizia con 4 è un messaggio cifrato
                    if ((cmd == Comando.LeggiEEprom || cmd == Comando.ScriviEEprom || cmd == Comando.Diagnostica
                        || cmd == Comando.ComandoDiretto || cmd == Comando.LimitiParametriLogiche || cmd == Comando.AzioneUprog)
                        && (r[1] == '4'))
                        lRes.Valore = Crypt(lRes.Valore, int.Parse(s.Impianto.PasswordIndice, System.Globalization.NumberStyles.HexNumber));
                }
            }
            catch (Exception ex)
            {
                // Parse failures are logged and leave Ok false; the caller still gets the object
                // with ValoreGrezzo set.
                TELVIDEX.Ubase.Utility.LogManager.Write("Protocollo Manager ||" + System.Reflection.MethodBase.GetCurrentMethod().Name + "()" + ex.Message);
            }
            if (!lRes.Ok)
                TELVIDEX.Ubase.Utility.LogManager.Write("INVALID answer " + lRes.ValoreGrezzo);
            return lRes;
        }
        #endregion

        /// <summary>
        /// ritorna l'etichetta del tc passato.xxxx.y.zz
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static string GetEtichetta(Telecomando t)
        {
            // Example: serial "0B6D" is 2925. lRim = 2925 % 7 = 6, lDiv = (2919 % 700) / 7 + 1 =
            // 18, lNr = (2919 - 119) / 700 = 4, giving "0004.6.18". lDiv ranges from 1 to 100.
            int lSerialNumber = int.Parse(t.SerialNumber, System.Globalization.NumberStyles.HexNumber);
            int lNr, lRim;
            int lDiv;
            lRim = lSerialNumber % 7;
            lDiv = ((lSerialNumber - lRim) % 700) / 7 + 1;
            lNr = (lSerialNumber - lRim - (lDiv - 1) * 7) / 700;
            return lNr.ToString().PadLeft(4, '0') + "." + lRim + "." + lDiv.ToString().PadLeft(2, '0');
        }


        public static string GetSerial(Telecomando t)
        {
            string[] split = t.Etichetta.Split('.');
            int Progressivo = int.Parse(split[0]);
            int NrFisico = int.Parse(split[1]);
            int GroupNr = int.Parse(split[2]);
            // A group of 0 is read as 100, the highest group GetEtichetta can produce.
            if (GroupNr == 0) GroupNr = 100;
            int sNumber = 700 * Progressivo + 7 * (GroupNr - 1) + NrFisico;
            // Continuing the example: 2800 + 119 + 6 = 2925. S1 = "0", S2 = "0B", and "B6D" is
            // trimmed to "6D", so the result is "00B6D". S1 takes only the value above 65535.
            string S1 = (sNumber / 65536).ToString("X1");
            string S2 = (sNumber / 256).ToString("X2");
            S2 = S2.Substring(S2.Length - 2, 2);
            string S3 = sNumber.ToString("X2");
            S3 = S3.Substring(S3.Length - 2, 2);
            return (S1 + S2 + S3);
        }
        public static string GetSeed(Telecomando t)
        {
            // Runs a 32-bit shift register C and a 64-bit register bSeed side by side. The
            // feedback bit comes from a character bit of SeedTab and from top bits of C and bSeed.
            int Serial = int.Parse(t.SerialNumber, System.Globalization.NumberStyles.HexNumber);
            string SeedTab = "SEED";
            string SeedHw = "HWSEED00";
            byte[] bSeed = Encoding.Default.GetBytes(SeedHw);
            int[] C = new int[4];
            // C[3], C[2] and C[1] are the low, middle and high bytes of the serial. C[0] is their
            // sum modulo 256.
            C[3] = (Serial) & 0x00FF;
            C[2] = (Serial / 256) & 0x00FF;
            C[1] = (Serial / 65536) & 0x00FF;
            C[0] = (C[3] + C[2] + C[1]) & 0x00FF;
            int DATA = 0;
            int COUNTER = 0;
            // The low 10 bits of DATA count rounds from 1 to 528. The increment expression masks
            // off the higher bits that carry a bit from one step to the next.
            for (DATA = 1; DATA < 529; DATA = DATA & 0x3ff, DATA++)
            {
                COUNTER++;
                // Puts five bits taken from C into bits 10–14 of DATA. Bits 13–14 then pick one of
                // the four SeedTab characters, and bits 10–12 pick which bit of that character to
                // use.
                DATA = DATA | ((C[0] & 1) | ((C[1] & 1) << 1) | ((C[2] & 8) >> 1) | ((C[3] & 2) << 2) | ((C[3] & 64) >> 2)) * 1024;
                // That character bit is XORed with the top bits of C[1], C[3] and bSeed[1], and
                // the result is kept at bit 10 as the feedback bit.
                DATA = (DATA & 0x3ff) | (((int)Math.Floor(SeedTab[(DATA & 0x7c00) >> 13] / Math.Pow(2, ((DATA & 0x1c00) >> 10))) ^ (C[1] >> 7) ^ (C[3] >> 7) ^ (bSeed[1] >> 7)) & 1) * 1024;
                // Shifts C left by one across its bytes, C[0] being the low end: each byte takes
                // the top bit of the byte below, and the feedback bit enters C[0].
                C[3] = ((C[3] & ~0x80) << 1) | ((C[2] & 0x80) >> 7);
                C[2] = ((C[2] & ~0x80) << 1) | ((C[1] & 0x80) >> 7);
                C[1] = ((C[1] & ~0x80) << 1) | ((C[0] & 0x80) >> 7);
                C[0] = ((C[0] & ~0x80) << 1) | ((DATA & 0x400) >> 10);
                // The top bit of bSeed[7] is moved to bit 10, and the shift below feeds it into
                // bSeed[0], so bSeed rotates as one 64-bit value.
                DATA = ((DATA & 0x3ff) | ((bSeed[7] & 0x80) << 3));
                bSeed[7] = Convert.ToByte(((bSeed[7] & 0x7f) << 1) | ((bSeed[6] & 0x80) >> 7));
                bSeed[6] = Convert.ToByte(((bSeed[6] & 0x7f) << 1) | ((bSeed[5] & 0x80) >> 7));
                bSeed[5] = Convert.ToByte(((bSeed[5] & 0x7f) << 1) | ((bSeed[4] & 0x80) >> 7));
                bSeed[4] = Convert.ToByte(((bSeed[4] & 0x7f) << 1) | ((bSeed[3] & 0x80) >> 7));
                bSeed[3] = Convert.ToByte(((bSeed[3] & 0x7f) << 1) | ((bSeed[2] & 0x80) >> 7));
                bSeed[2] = Convert.ToByte(((bSeed[2] & 0x7f) << 1) | ((bSeed[1] & 0x80) >> 7));
                bSeed[1] = Convert.ToByte(((bSeed[1] & 0x7f) << 1) | ((bSeed[0] & 0x80) >> 7));
                bSeed[0] = Convert.ToByte(((bSeed[0] & 0x7f) << 1) | ((DATA & 0x400) >> 10));
            }
            // The four register bytes, high to low, as eight hex digits.
            return C[3].ToString("X2") + C[2].ToString("X2") + C[1].ToString("X2") + C[0].ToString("X2");
        }
        #region Comandi Locali
        /// <summary>
        /// Da invocare unicamente se non si dispone di riferimenti di ProtocolloManager
        /// </summary>
        public ProtocolloManager()
        {
        }
        #endregion
    }
}
