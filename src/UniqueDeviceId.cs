/*
 * Reads a device identifier through the Windows CE GetDeviceUniqueID call, combined with an
 * application string, and returns it as text.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace Hineini.Encryption
{
    public class UniqueDeviceId
    {
        [DllImport("coredll.dll", EntryPoint = "GetDeviceUniqueID", SetLastError = false)]
        private static extern int GetDeviceUniqueID(
            [In, Out] byte[] appdata,
            int cbApplictionData,
            int dwDeviceIDVersion,
            [In, Out] byte[] deviceIDOuput,
            out uint pcbDeviceIDOutput);

        public static string GetDeviceID(string AppString)
        {
            byte[] bytes = new byte[AppString.Length];
            for (int i = 0; i < AppString.Length; i++)
            {
                // Each char is cast to a single byte, so only its low 8 bits are kept.
                bytes[i] = (byte)AppString[i];
            }

            byte[] buff = new byte[20];
            uint size;
            GetDeviceUniqueID(bytes, bytes.Length, 1, buff, out size);

            // All 20 buffer bytes are decoded with the system default code page.
            return Encoding.Default.GetString(buff, 0, buff.Length);
        }
    }
}
