/*
 * Encrypts and decrypts strings with DES in its default CBC mode with PKCS7 padding and returns
 * Base64 text. The key is the first eight characters of Key as ASCII bytes and the IV is the fixed
 * Keys table, so the same text and key always give the same output. The A pair works on ASCII text
 * and the W pair on UTF-16, and each Decrypt must be paired with the Encrypt of the same letter.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace PeldeRia
{
    /// <summary>
    /// Help Class To Encrypt or Decrypt String
    /// </summary>
    public static class StringCryph
    {
        /// <summary>
        /// Used as the IV on every call; DES needs exactly eight bytes here.
        /// </summary>
        private static byte[] Keys = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
     

        /// <summary>
        /// Encrypt a string in ascii
        /// </summary>
        /// <param name="orgString">original string</param>
        /// <param name="Key">Key</param>
        /// <returns>encrypted string</returns>
        public static string EncryptA(string orgString,string Key)
        {
            // ASCII encoding turns every non-ASCII character into '?', so such text does not come
            // back unchanged.
            byte[] inputByteArray = Encoding.ASCII.GetBytes(orgString);
            // Key needs at least eight characters or Substring throws; characters after the eighth
            // are ignored.
            byte[] key = Encoding.ASCII.GetBytes(Key.Substring(0,8));
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            ICryptoTransform desencrypt = des.CreateEncryptor(key, StringCryph.Keys);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, desencrypt, CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            byte[] cipherBytes = ms.ToArray();
            // Padding rounds up to whole 8-byte blocks: five characters give 5 bytes, one block of
            // 8, and 12 Base64 characters.
            return Convert.ToBase64String(cipherBytes);
        }

        /// <summary>
        ///Decrypt a string in ascii
        /// </summary>
        /// <param name="orgString">original string</param>
        /// <param name="Key">Key</param>
        /// <returns>decrypted string</returns>
        public static string DecryptA(string orgString,string Key)
        {
            string result;
            try
            {
                byte[] inputByteArray = Convert.FromBase64String(orgString);
                byte[] key = Encoding.ASCII.GetBytes(Key.Substring(0,8));
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                ICryptoTransform desdecrypt = des.CreateDecryptor(key, StringCryph.Keys);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, desdecrypt, CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();
                byte[] cipherBytes = ms.ToArray();
                result = Encoding.ASCII.GetString(cipherBytes);
            }
            catch
            {
                // Any failure, including a short key, bad Base64 or a wrong key caught by the
                // padding check, returns the text Error string instead of throwing.
                result = "Error string";
            }
            return result;
        }

         /// <summary>
        /// Encrypt a string in unicode
        /// </summary>
        /// <param name="orgString">original string</param>
        /// <param name="Key">Key</param>
        /// <returns>encrypted string</returns>
        public static string EncryptW(string orgString, string Key)
        {
            // UTF-16 uses two bytes per character: five characters give 10 bytes, two blocks or 16
            // bytes, and 24 Base64 characters.
            byte[] inputByteArray = Encoding.Unicode.GetBytes(orgString);
            byte[] key = Encoding.ASCII.GetBytes(Key.Substring(0,8));
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            ICryptoTransform desencrypt = des.CreateEncryptor(key, StringCryph.Keys);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, desencrypt, CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            byte[] cipherBytes = ms.ToArray();
            return Convert.ToBase64String(cipherBytes);
        }

        /// <summary>
        ///Decrypt a string in Unicode
        /// </summary>
        /// <param name="orgString">original string</param>
        /// <param name="Key">Key</param>
        /// <returns>decrypted string</returns>
        public static string DecryptW(string orgString,string Key)
        {
            string result;
            try
            {
                byte[] inputByteArray = Convert.FromBase64String(orgString);
                byte[] key = Encoding.ASCII.GetBytes(Key.Substring(0,8));
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                ICryptoTransform desdecrypt = des.CreateDecryptor(key, StringCryph.Keys);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, desdecrypt, CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();
                byte[] cipherBytes = ms.ToArray();
                result = Encoding.Unicode.GetString(cipherBytes);
            }
            catch(FormatException)
            {
                // Only bad Base64 becomes Error string here; a short key or a padding failure from
                // a wrong key still throws to the caller.
                result = "Error string";
            }
            return result;
        }
    }
}
