using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Cute_Timer.EvalVerstion
{
    /// <summary>
    /// DES with a key and IV fixed in this class, for the trial dates in data.ini. The cipher
    /// text is Base64, so it can be written as one line.
    /// </summary>
    public class DES
    {
        private static readonly byte[] Key = { 0x43, 0x75, 0x74, 0x65, 0x54, 0x6D, 0x72, 0x31 };
        private static readonly byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

        public string EncryptString(string text)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                return Convert.ToBase64String(Transform(des.CreateEncryptor(Key, IV), Encoding.UTF8.GetBytes(text)));
            }
        }

        /// <summary>
        /// Throws when the text is not Base64 or not written by EncryptString.
        /// </summary>
        public string DecryptString(string text)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                return Encoding.UTF8.GetString(Transform(des.CreateDecryptor(Key, IV), Convert.FromBase64String(text)));
            }
        }

        private static byte[] Transform(ICryptoTransform transform, byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                {
                    cs.Write(data, 0, data.Length);
                }
                return ms.ToArray();
            }
        }
    }
}
