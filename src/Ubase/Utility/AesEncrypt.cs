using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using TELVIDEX.Ubase.Entita;
using TELVIDEX.Ubase.Utility;

namespace TELVIDEX.Ubase.Utility
{
    /// <summary>
    /// Rijndael with 128-bit blocks in ECB mode. ECB does not use the IV, yet both methods reject
    /// an empty IV.
    /// </summary>
    public class AesEncrypt
    {
        ///Riferimento a  https://msdn.microsoft.com/en-us/library/system.security.cryptography.symmetricalgorithm.blocksize%28v=vs.110%29.aspx
        public static byte[] EncryptStringToBytes_Aes(string plainText, Byte[] Key, Byte[] IV, TipoImpianto tipo)
        {
            // Check arguments.  
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");
            byte[] encrypted;
            // Create an Rijndael object  
            // with the specified key and IV.  
            using (Rijndael rijAlg = Rijndael.Create())
            {
                rijAlg.Key = Key;
                rijAlg.IV = IV;
                rijAlg.BlockSize = 128;
                rijAlg.Mode = CipherMode.ECB;
                // Zero padding rounds the UTF-8 text up to whole 16-byte blocks: 20 bytes give 32,
                // and 32 stay 32.
                rijAlg.Padding = PaddingMode.Zeros;

                // Create an encryptor to perform the stream transform.  
                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for encryption.  
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {

                            //Write all data to the stream.  
                            swEncrypt.Write(plainText);
                        }
                        // Read only after the StreamWriter is disposed. Disposing closes the
                        // CryptoStream, which writes the final block; reading earlier would miss
                        // it.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }

            var ret = encrypted;

            if (tipo == TipoImpianto.iMask)
            {
                // iMask output gets one leading byte holding the total length including itself,
                // e.g. 32 cipher bytes give a prefix of 33. Convert.ToByte throws once the total
                // exceeds 255.
                byte[] enc = new byte[encrypted.Length + 1];
                enc[0] = Convert.ToByte(enc.Length);
                Array.Copy(encrypted, 0, enc, 1, encrypted.Length);
                ret = enc;
            }

            // Return the encrypted bytes from the memory stream.  
            return ret;
        }

        ///Riferimento a  https://msdn.microsoft.com/en-us/library/system.security.cryptography.symmetricalgorithm.blocksize%28v=vs.110%29.aspx
        public static string DecryptStringFromBytes_Aes(byte[] cipherText, Byte[] Key, Byte[] IV, TipoImpianto tipo)
        {
            // Check arguments.  
            if (cipherText == null || cipherText.Length == 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");

            // Declare the string used to hold  
            // the decrypted text.  
            string plaintext = null;

            // Create an Rijndael object  
            // with the specified key and IV.  
            using (Rijndael rijAlg = Rijndael.Create())
            {
                rijAlg.Key = Key;
                rijAlg.IV = IV;
                rijAlg.Mode = CipherMode.ECB;
                rijAlg.BlockSize = 128;
                // Padding is not removed, so the zero bytes added during encryption come back as
                // '\0' characters. Input must be whole 16-byte blocks, so a length prefix has to
                // be stripped by the caller first.
                rijAlg.Padding = PaddingMode.None;

                // Create a decrytor to perform the stream transform.  
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for decryption.  
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            // Read the decrypted bytes from the decrypting stream  
                            // and place them in a string.  
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }

            }

            return plaintext;
        }
    }
}
