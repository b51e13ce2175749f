/*
 * Models one controller alarm record and maps its two-character code to an English description.
 * Parse splits a raw string into the code and the manoeuvre count. The caller then sets
 * ElencoErrori, which Descrizione reads to pick one of two lookup tables. For the Ultra mapping,
 * ParseHexString first turns the code from hex into decimal text before matching. For every other
 * mapping, the raw code is matched as it is. Index, Cycle and Type are written as XML attributes
 * under the Alarm type name. The read-only Descrizione is not serialized.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace TELVIDEX.Ubase.Entita
{
    [Serializable]
    [XmlType("Alarm")]
    public class Allarme
    {
        /// <summary>
        /// Parse does not set Indice, so it stays 0 unless the caller assigns it.
        /// </summary>
        [XmlAttribute("Index")]
        public int Indice { get; set; }
        [XmlAttribute("Cycle")]
        public int Manovra { get; set; }
        [XmlAttribute("Type")]
        public string Errore { get; set; }

        /// <summary>
        /// Parse does not set this either, yet it decides which table Descrizione uses, so it must
        /// be assigned before the description is read.
        /// </summary>
        public TipoMappatura ElencoErrori { get; set; }


        /// <summary>
        /// Converts a hex code to its decimal text so Ultra codes can be matched against decimal
        /// case labels. Every 'x' is removed first: '0x14' becomes '014', which parses as 0x14 = 20
        /// and returns '20'. If parsing fails, TryParse leaves result at 0 and the method returns
        /// '0', which matches no case. A null argument throws on Replace.
        /// </summary>
        private static string ParseHexString(string hexNumber)
        {
            hexNumber = hexNumber.Replace("x", string.Empty);
            Int64 result = 0;
            Int64.TryParse(hexNumber, NumberStyles.HexNumber, null, out result);
            return Convert.ToString(result);
        }


        public string Descrizione
        {
            get
            {
                string descrizione = string.Empty;
                TipoMappatura mappatura = this.ElencoErrori;
				
				// In the Ultra branch the code is read as hex, so a raw 'A' or '0A' both become
				// '10' and give the EEPROM text. A code with no case leaves the empty string.
				if (mappatura == TipoMappatura.Ultra) {
					switch (ParseHexString (Errore)) {
						case "10": descrizione = "EEPROM internal error";break;
					case "14": descrizione = "Memory out of range"; break;
						case "15": descrizione = "???";break;
						case "20": descrizione = "Fuse blow out";break;
						case "21": descrizione = "STOP activated during operations";break;
						case "22": descrizione = "FRAC activated during operations";break;
						case "23": descrizione = "Encoder error occurred";break;
						case "24": descrizione = "Timeout occurred  on opening";break;
						case "25": descrizione = "Timeout occurred  on closing";break;
						case "27": descrizione = "Interruption on Ulink communication";break;
						case "28": descrizione = "Programmed maintenance cycles reached";break;
						case "29": descrizione = "Close limit switch not working";break;
						case "40": descrizione = "Interruption on inverter Communication";break;
						case "41": descrizione = "";break;
						case "92": descrizione = "Modbus unknown command";break;
					case "94": descrizione = "Modbus baud rate parameter error"; break;
					case "95": descrizione = "Modbus parity parameter error";break;
					case "97": descrizione = "Modbus protocol error";break;
					case "99": descrizione = "Communication parameter unknown";break;
					}
				
					return descrizione;
				}
				
                // Every other mapping compares the raw two-character code exactly and
                // case-sensitively. 'F1' matches, but 'f1' falls through, and an unknown code
                // returns an empty string.
                switch (Errore)
                {
                    case "01": descrizione = "Photocell test failed"; break;
                    case "02": descrizione = "Safety edge test failed"; break;
                    case "03": descrizione = "Opening photocell test failed"; break;
                    case "04": descrizione = "Closing photocell test failed"; break;

                    case "05": descrizione = "Safety edge test on slave motor failed"; break;
                    case "06": descrizione = "8k2 safety edge test failed"; break;
                    case "10": descrizione = "Error relay test run Mot1"; break;
                    case "11": descrizione = "Error checking Mot1"; break;
                    case "12": descrizione = "Current below the minimum threshold Mot1"; break;
                    case "13": descrizione = "Current above the maximum threshold Mot1"; break;
                    case "15": descrizione = "Error relay test run Mot2"; break;
                    case "16": descrizione = "Error checking Mot2"; break;
                    case "17": descrizione = "Current below the minimum threshold Mot2"; break;
                    case "18": descrizione = "Current above the maximum threshold Mot2"; break;
                    case "19": descrizione = "Intervention protection HW H bridge"; break;
                    case "1A": descrizione = "Lack of synchronism"; break;
                    case "1B": descrizione = "Current reading problems"; break;
                    case "20": descrizione = "Encoder disconnected or faulty on Mot2"; break;
                    case "21": descrizione = "Encoder wrong way round with respect to Mot2 rotation"; break;
                    case "22": descrizione = "Encoder error contrary to the direction of the Mot2"; break;
                    case "25": descrizione = "Encoder disconnected or faulty on Mot1"; break;
                    case "26": descrizione = "Encoder wrong way round with respect to Mot1 rotation"; break;
                    case "27": descrizione = "Encoder error contrary to the direction of the Mot1"; break;
                    case "30": descrizione = "Error amperostop opening of Mot2"; break;
                    case "31": descrizione = "Error amperostop closing of Mot2"; break;
                    case "32": descrizione = "Amperostop error in opening during deceleration of the Mot2"; break;
                    case "33": descrizione = "Amperostop error in closing during deceleration of the Mot2"; break;
                    case "35": descrizione = "Error amperostop opening of Mot1"; break;
                    case "36": descrizione = "Error amperostop closing of Mot1"; break;
                    case "37": descrizione = "Amperostop error in opening during deceleration of the Mot1"; break;
                    case "38": descrizione = "Amperostop error in closing during deceleration of the Mot1"; break;
                    case "40": descrizione = "Thermal error"; break;
                    case "41": descrizione = "Thermal immediate error"; break;
                    case "50": descrizione = "Communication error"; break;
                    case "51": descrizione = "Error signal from the remote device"; break;
                    case "52": descrizione = "Error in communication between automatic doors in cage mode"; break;
                    case "53": descrizione = "Error in communication with devices connected to RS485 serial line"; break;
                    case "54": descrizione = "Errore comunicazione con display remoto"; break;
                    case "60": descrizione = "Error power failure"; break;
                    case "61": descrizione = "Running off battery"; break;
                    case "62": descrizione = "Power out of range"; break;
                    case "70": descrizione = "EN60730 generic error"; break;
                    case "71": descrizione = "EEPROM error"; break;
                    case "72": descrizione = "EEPROM CRC error PARAMETERS"; break;
                    case "73": descrizione = "EEPROM CRC error path"; break;
                    case "74": descrizione = "error micro"; break;
                    case "75": descrizione = "Error OSCILLATOR"; break;
                    case "F0": descrizione = "Error Limit, both limit switches active"; break;
                    case "F1": descrizione = "Error limit not released after the start of the maneuver"; break;
                    case "F2": descrizione = "Application-specific error3"; break;
                    case "F3": descrizione = "Application-specific error4"; break;
                    case "F4": descrizione = "Application-specific error5"; break;
                    case "F5": descrizione = "Application-specific error6"; break;
                    case "F6": descrizione = "Application-specific error7"; break;
                    case "F7": descrizione = "Application-specific error8"; break;
                    case "F8": descrizione = "error output overload Electric Lock"; break;
                    case "F9": descrizione = "Application-specific error10"; break;
                }

                return descrizione;
            }
        }


        /// <summary>
        /// Builds an alarm from a raw record whose first two characters are the code and whose next
        /// six are the manoeuvre count in hex. For 'F1000010', Errore is 'F1' and Manovra is 0x10 =
        /// 16. Characters past the eighth are ignored. Six hex digits top out at 16777215, which
        /// fits in an int.
        /// </summary>
        public static Allarme Parse(string valore)
        {

            Allarme item = new Allarme();

            try
            {
                item.Errore = valore.Substring(0, 2);
                // NumberStyles.HexNumber accepts no '0x' prefix or sign, so any non-hex character
                // here throws FormatException.
                item.Manovra = Int32.Parse(valore.Substring(2, 6), NumberStyles.HexNumber);
            }
            catch
            {
                // Any failure, including a null input or a string shorter than eight characters,
                // becomes a null result instead of an exception, so callers must check for null.
                item = null;
            }


            return item;
        }
    }
}
