/*
 * Encrypts a string into bytes and decrypts bytes back into a string with Rijndael, using a key
 * and IV taken from the MD5 hash of a password. Password supplies a per-device value built from
 * the executing assembly's full name. Encrypt and Decrypt must get the same password, and both
 * encode the text as UTF-16. When the password has no value, both fall back to plain
 * Encoding.Default conversion.
 */
using Hineini.Utility;
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Hineini.Encryption
{
    public static class Encryptor
    {
        public static string Password
        {
            get
            {
                // The assembly full name is passed as application data, so the resulting ID, and
                // so the password, depends on both this assembly and the device.
                return UniqueDeviceId.GetDeviceID(Assembly.GetExecutingAssembly().GetName().FullName);
            }
        }

        /// <summary>
        /// Set only by the encrypting branch of Encrypt, so it holds the latest ciphertext and the
        /// fallback branch leaves it unchanged.
        /// </summary>
        public static byte[] EncryptedData
        {
            get;
            set;
        }

        public static byte[] Encrypt(string message, string password)
        {
            if (password.StringHasValue())
            {
                SymmetricAlgorithm sa = new RijndaelManaged();

                PasswordToKey(password, sa);

                byte[] inBuffer = Encoding.Unicode.GetBytes(message);

                MemoryStream ms = new MemoryStream();
                CryptoStream encStream = new CryptoStream(ms, sa.CreateEncryptor(), CryptoStreamMode.Write);

                encStream.Write(inBuffer, 0, inBuffer.Length);
                // Writes the final padded block; without it the last partial block would be
                // missing from ms.
                encStream.FlushFinalBlock();
                encStream.Close();

                byte[] encryptedData = ms.ToArray();

                EncryptedData = encryptedData;

                return encryptedData;
            }
            else
            {
                return Encoding.Default.GetBytes(message);
            }
        }

        public static string Decrypt(byte[] encrypted, string password)
        {
            if (password.StringHasValue())
            {
                SymmetricAlgorithm sa = new RijndaelManaged();

                PasswordToKey(password, sa);

                // Decryption
                MemoryStream ms = new MemoryStream();
                using (CryptoStream cs = new CryptoStream(ms, sa.CreateDecryptor(),
                       CryptoStreamMode.Write))
                {
                    cs.Write(encrypted, 0, encrypted.Length);
                    cs.Flush();
                    cs.Close();
                }
                byte[] decryptedData = ms.ToArray();

                return Encoding.Unicode.GetString(decryptedData, 0, decryptedData.Length);
            }
            else
            {
                string returnString = Encoding.Default.GetString(encrypted, 0, encrypted.Length);

                int xmlloc = returnString.IndexOf("<?xml");

                // Trimming happens only when the declaration starts after index 0. For example,
                // three stray bytes before "<?xml" are cut off, while -1 or 0 leaves the string
                // unchanged.
                if (xmlloc > 0)
                {
                    returnString = returnString.Substring(xmlloc);
                }

                return returnString;
            }
        }
        
        private static void PasswordToKey(string password, SymmetricAlgorithm sa)
        {
            HashAlgorithm md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(password));

            // MD5 gives 16 bytes, so the block size becomes 128 bits and the same 16 bytes serve
            // as both key and IV.
            sa.BlockSize = hash.Length * 8;
            sa.Key = hash;
            sa.IV = hash;
        }
    }
}
