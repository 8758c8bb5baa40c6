/*
 * Encrypts strings with DES into Base64 text and decrypts them back. The key is the first 8
 * characters of the key string, taken as ASCII, and the shared Keys array is the IV. The A pair
 * converts text through ASCII and the W pair through UTF-16, so text must be decrypted by the
 * method that matches its encryptor.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace JalleTec
{
    public static class StringCryph
    {
        /// <summary>
        /// All four methods use this as the IV, so an encryptor and a decryptor agree only while it
        /// stays unchanged.
        /// </summary>
        static byte[] Keys = {  0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public static string EncryptA(string orgString, string Key)
        {
            // Characters outside ASCII become '?' here, so they do not survive a round trip.
            byte []byteArray = Encoding.ASCII.GetBytes(orgString);
            // Key must have at least 8 characters or Substring throws, and later characters are
            // ignored; ASCII gives one byte per character, so DES always gets 8 bytes.
            byte[] keys = Encoding.ASCII.GetBytes(Key.Substring(0, 8));

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            ICryptoTransform encryptor = des.CreateEncryptor(keys, Keys);

            MemoryStream stream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(stream, encryptor, CryptoStreamMode.Write);
            cryptoStream.Write(byteArray, 0, byteArray.Length);
            // Writes the padded last block: with the default PKCS7 padding, "abc" (3 bytes)
            // becomes 8 bytes (12 Base64 characters) and an 8-byte input grows to 16.
            cryptoStream.FlushFinalBlock();
            byte[] ret = stream.ToArray();
            return System.Convert.ToBase64String(ret);
        }
        public static string DecryptA(string orgString, string Key)
        {
            try
            {
                byte[] byteArray = System.Convert.FromBase64String(orgString);
                byte[] keys = Encoding.ASCII.GetBytes(Key.Substring(0, 8));

                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                ICryptoTransform decryptor = des.CreateDecryptor(keys, Keys);

                MemoryStream stream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(stream, decryptor, CryptoStreamMode.Write);
                cryptoStream.Write(byteArray, 0, byteArray.Length);
                cryptoStream.FlushFinalBlock();
                byte[] ret = stream.ToArray();
                return Encoding.ASCII.GetString(ret);
            }
            catch
            {
                // Any failure returns this literal instead of throwing, including a short key, bad
                // Base64 or a padding error.
                return "Error string";
            }
        }
        public static string EncryptW(string orgString, string Key)
        {
            // UTF-16 uses two bytes per character, so "abc" is 6 bytes, padded to one 8-byte
            // block.
            byte[] byteArray = Encoding.Unicode.GetBytes(orgString);
            byte[] keys = Encoding.ASCII.GetBytes(Key.Substring(0, 8));

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            ICryptoTransform encryptor = des.CreateEncryptor(keys, Keys);

            MemoryStream stream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(stream, encryptor, CryptoStreamMode.Write);
            cryptoStream.Write(byteArray, 0, byteArray.Length);
            cryptoStream.FlushFinalBlock();
            byte[] ret = stream.ToArray();
            return System.Convert.ToBase64String(ret);
        }
        public static string DecryptW(string orgString, string Key)
        {
            try
            {
                byte[] byteArray = System.Convert.FromBase64String(orgString);
                byte[] keys = Encoding.ASCII.GetBytes(Key.Substring(0, 8));

                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                ICryptoTransform decryptor = des.CreateDecryptor(keys, Keys);

                MemoryStream stream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(stream, decryptor, CryptoStreamMode.Write);
                cryptoStream.Write(byteArray, 0, byteArray.Length);
                cryptoStream.FlushFinalBlock();
                byte[] ret = stream.ToArray();
                return Encoding.Unicode.GetString(ret);
            }
            catch (FormatException)
            {
                // Only bad Base64 is caught; a short key or a padding error from FlushFinalBlock
                // still throws to the caller.
                return "Error string";
            }
            
        }
    }
}
