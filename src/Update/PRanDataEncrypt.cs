/*
 * Turns a string of character pairs drawn from a 62-character alphabet back into bytes and decodes
 * them with Encoding.Default, one byte per pair.
 */
using System;
using System.Text;

namespace Update
{
    /// <summary>
    /// 特殊机密字符
    /// </summary>
    public static class PRanDataEncrypt
    {
        /// <summary>
        /// 机密数据
        /// </summary>
        private static string randStr = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789abcdefghijklmnopqrstuvwxyz";

        /// <summary>
        /// 还原机密字符
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Unscramble(string str)
        {
            try
            {
                int i, j, k;
                int l = 0;
                int m = randStr.Length;
                byte[] tmpByte = new byte[str.Length / 2];
                for (int n = 0; n < str.Length; n = n + 2)
                {
                    // The second character's index splits into i = index / 8 and k = index mod 8;
                    // the byte is i * 62 plus the first character's index, XORed with k. Pair
                    // "BJ": j = 1, index 9 gives i = 1 and k = 1, so (62 + 1) ^ 1 = 62.
                    j = randStr.IndexOf(str[n]);
                    k = randStr.IndexOf(str[n + 1]);
                    i = k / 8;
                    k = k - i * 8;
                    tmpByte[l] = (byte)(i * m + j);
                    tmpByte[l] = (byte)(tmpByte[l] ^ k);
                    l++;
                }
                return Encoding.Default.GetString(tmpByte);
            }
            catch
            {
                // An odd length throws on str[n + 1] and a null string throws on str.Length; both
                // return empty.
                return "";
            }
        }
    }
}
