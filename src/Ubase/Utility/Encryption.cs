/*
 * Encrypts and decrypts strings with DES in ECB mode, using the UTF-8 bytes of the first eight
 * characters of a key string as the key, with ciphertext carried as base64. The one-argument
 * overloads use chiaveDefault. Both directions swallow every exception and return an empty string,
 * so callers cannot tell a failure from empty output.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace TELVIDEX.Ubase.Utility
{
    public class Encryption
    {
        const string chiaveDefault = "CHANGEME";

        public static string Encrypt(string text)
        {
            return Encrypt(text, chiaveDefault);
        }

        public static string Encrypt(string text, string stringKey)
        {
            try
            {
                // The key string needs at least eight characters, each one byte in UTF-8, to give
                // the 8-byte key DES requires; otherwise the exception ends in an empty result.
                // ECB does not use the IV.
                byte[] keyArray = UTF8Encoding.UTF8.GetBytes(stringKey.Substring(0, 8));
                byte[] ivArray = UTF8Encoding.UTF8.GetBytes(stringKey.Substring(0, 8));
                var des = new DESCryptoServiceProvider() { Mode = CipherMode.ECB };
                byte[] textArray = UTF8Encoding.UTF8.GetBytes(text);
                MemoryStream outputStream = new MemoryStream();
                CryptoStream crypt = new CryptoStream(outputStream, des.CreateEncryptor(keyArray, ivArray), CryptoStreamMode.Write);
                crypt.Write(textArray, 0, textArray.Length);
                // Writes the final padded block; without it the last partial block would be
                // missing from the output.
                crypt.FlushFinalBlock();
                return Convert.ToBase64String(outputStream.ToArray());
            }
            catch
            {
                return string.Empty;
            }
        }

        public static string Decrypt(string text)
        {
            return Decrypt(text, chiaveDefault);
        }


        public static string Decrypt(string text, string stringKey)
        {
            try
            {
                byte[] keyArray = UTF8Encoding.UTF8.GetBytes(stringKey.Substring(0, 8));
                byte[] ivArray = UTF8Encoding.UTF8.GetBytes(stringKey.Substring(0, 8));
                var des = new DESCryptoServiceProvider() { Mode = CipherMode.ECB };
                // Text that is not valid base64 throws here and the method returns empty.
                byte[] textArray = Convert.FromBase64String(text);
                MemoryStream outputStream = new MemoryStream();
                CryptoStream crypt = new CryptoStream(outputStream, des.CreateDecryptor(keyArray, ivArray), CryptoStreamMode.Write);
                crypt.Write(textArray, 0, textArray.Length);
                crypt.FlushFinalBlock();
                Byte[] outputBytes = outputStream.ToArray();
                String returnValue = UTF8Encoding.UTF8.GetString(outputBytes, 0, outputBytes.Length);
                return returnValue;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
