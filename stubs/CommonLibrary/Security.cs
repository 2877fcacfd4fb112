// Stand-in for the maker's common library: MD5, DES and Base64 through the framework.
using System;
using System.Security.Cryptography;
using System.Text;

namespace CZStudio.CommonLibrary.GeneralLibrary.Security
{
    public class MD5Helper
    {
        /// <summary>32 hex digits of the MD5 of the text's UTF-8 bytes.</summary>
        public static string MD5EncryptStringFor32(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }

    public class NetDESHelper
    {
        /// <summary>DES (CBC) with the 8-character key as key and IV; the result is Base64.</summary>
        public static string ToDESEncrypt(string text, string key)
        {
            using (DESCryptoServiceProvider des = Create(key))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string ToDESDecrypt(string text, string key)
        {
            using (DESCryptoServiceProvider des = Create(key))
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static DESCryptoServiceProvider Create(string key)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(key);
            return new DESCryptoServiceProvider { Key = bytes, IV = bytes };
        }
    }

    public class Base64Helper
    {
        public static byte[] Decrypt(string text)
        {
            return Convert.FromBase64String(text);
        }
    }
}
