/*
 * Stand-in for the host SDK's DesktopHelp.Security.CEncryption: a symmetric cipher keyed by Key.
 * AES with a key derived from Key and a random IV in front; the result is Base64, so it fits in
 * an XML element.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace DesktopHelp.Security
{
    public class CEncryption
    {
        public string Key { get; set; }

        private Aes CreateAes()
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(Key ?? ""));
            }
            return aes;
        }

        public string Encryp(string strPlain)
        {
            using (Aes aes = CreateAes())
            using (ICryptoTransform enc = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(strPlain);
                byte[] cipher = enc.TransformFinalBlock(plain, 0, plain.Length);
                byte[] all = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(all, 0);
                cipher.CopyTo(all, aes.IV.Length);
                return Convert.ToBase64String(all);
            }
        }

        public string Decryp(string strCipher)
        {
            byte[] all = Convert.FromBase64String(strCipher);
            using (Aes aes = CreateAes())
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(all, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform dec = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(all, iv.Length, all.Length - iv.Length));
                }
            }
        }
    }
}
