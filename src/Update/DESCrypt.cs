/*
 * Converts strings to and from uppercase hex DES ciphertext, normalising any key to exactly eight
 * characters and reusing it as the IV. Text becomes bytes through Encoding.Default in both
 * directions, so a round trip only matches when both sides share the same default code page.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Update
{
    public class DESCrypt
    {
        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="pToEncrypt"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public static string string_Encrypt(string pToEncrypt, string sKey)
        {
            // Empty input returns empty here instead of the ciphertext of an empty string, while
            // string_Decrypt maps empty input to null.
            if (pToEncrypt == "")
            {
                return "";
            }

            // Short keys are padded with a fixed suffix and then cut to eight, so "abc" becomes
            // "abcCHANG"; a null key throws here.
            if (sKey.Length < 8)
            {
                sKey = sKey + "CHANGEME";
            }
            if (sKey.Length > 8)
            {
                sKey = sKey.Substring(0, 8);
            }

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputByteArray = Encoding.Default.GetBytes(pToEncrypt);

            // DES needs an 8-byte key and IV, which the eight characters give when each encodes to
            // a single byte.
            des.Key = Encoding.Default.GetBytes(sKey);
            des.IV = Encoding.Default.GetBytes(sKey);
            MemoryStream ms = new MemoryStream();

            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the padded last block; without it the output would lack its
            // final bytes.
            cs.FlushFinalBlock();

            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                // Each byte becomes two uppercase hex digits, so the result is twice the
                // ciphertext length, always a multiple of 16.
                ret.AppendFormat("{0:X2}", b);
            }
            return ret.ToString();
        }


        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="pToDecrypt"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public static string string_Decrypt(string pToDecrypt, string sKey)
        {
            if (pToDecrypt == "")
            {
                return null;
            }

            if (sKey.Length < 8)
            {
                sKey = sKey + "CHANGEME";
            }
            if (sKey.Length > 8)
            {
                sKey = sKey.Substring(0, 8);
            }

            try
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                // Input is read as hex pairs; an odd trailing character is ignored, and a non-hex
                // pair throws, which the catch turns into null.
                byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
                for (int x = 0; x < pToDecrypt.Length / 2; x++)
                {
                    inputByteArray[x] = (byte)Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16);
                }

                des.Key = Encoding.Default.GetBytes(sKey);
                des.IV = Encoding.Default.GetBytes(sKey);
                MemoryStream ms = new MemoryStream();

                CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // A wrong key or damaged data fails padding here and also returns null.
                cs.FlushFinalBlock();

                return Encoding.Default.GetString(ms.ToArray());
            }
            catch
            {
                return null;
            }
        }
    }
}
