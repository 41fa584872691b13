/*
 * Encrypts the first command-line argument with the second one, or with Encryptor.Password when no
 * second is given. It then prints the ciphertext as Base64 and the text decrypted back from it.
 */
using Hineini.Encryption;
using System;

namespace Hineini.Encryption.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- MESSAGE [PASSWORD]");
                // A missing message exits with code 1; a successful run returns 0.
                return 1;
            }

            string password = args.Length > 1 ? args[1] : Encryptor.Password;
            byte[] encrypted = Encryptor.Encrypt(args[0], password);

            Console.WriteLine(Convert.ToBase64String(encrypted));
            Console.WriteLine(Encryptor.Decrypt(encrypted, password));
            return 0;
        }
    }
}
