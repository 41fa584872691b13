/*
 * xUnit tests of Encryptor cover a password round trip, the pass-through used for a null or empty
 * password, and the default password taken from the device.
 */
using Hineini.Encryption;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Hineini.Encryption.Tests
{
    public class EncryptorTests
    {
        [Fact]
        public void PasswordRoundTrip()
        {
            string message = "Grüße, naïve café";
            byte[] encrypted = Encryptor.Encrypt(message, "secret");

            Assert.NotEqual(Encoding.Unicode.GetBytes(message), encrypted);
            // Expects the returned array to be the same instance Encryptor exposes as
            // EncryptedData.
            Assert.Same(encrypted, Encryptor.EncryptedData);
            Assert.Equal(message, Encryptor.Decrypt(encrypted, "secret"));
            // A wrong password must fail with CryptographicException instead of returning altered
            // text.
            Assert.Throws<CryptographicException>(() => Encryptor.Decrypt(encrypted, "other"));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void NoPasswordPassesTextThrough(string password)
        {
            string xml = "<?xml version='1.0'?><a/>";

            Assert.Equal(Encoding.Default.GetBytes(xml), Encryptor.Encrypt(xml, password));
            // Without a password, the bytes ahead of the XML declaration are expected to be
            // dropped, while text with no declaration comes back unchanged.
            Assert.Equal(xml, Encryptor.Decrypt(Encoding.Default.GetBytes("junk" + xml), password));
            Assert.Equal("plain text", Encryptor.Decrypt(Encoding.Default.GetBytes("plain text"), password));
        }

        [Fact]
        public void DevicePassword()
        {
            string password = Encryptor.Password;
            byte[] encrypted = Encryptor.Encrypt("device message", password);

            Assert.Equal(password, Encryptor.Password);
            // The default password must equal the device ID derived from the Encryptor assembly's
            // full name, and differ from another application's.
            Assert.Equal(UniqueDeviceId.GetDeviceID(typeof(Encryptor).Assembly.GetName().FullName), password);
            Assert.NotEqual(password, UniqueDeviceId.GetDeviceID("another application"));
            Assert.Equal("device message", Encryptor.Decrypt(encrypted, password));
        }
    }
}
