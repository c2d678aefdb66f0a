// Stand-in for PCLCrypto, which NuGet does not serve here: the members the project calls, handed on
// to System.Security.Cryptography.
using System.Security.Cryptography;

namespace PCLCrypto
{
    /// <summary>
    /// PBKDF2 with HMAC-SHA1, as .NET Framework's Rfc2898DeriveBytes.
    /// </summary>
    public class DeriveBytes
    {
        public byte[] GetBytes(string password, byte[] salt, int iterations, int countBytes)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, iterations))
            {
                return pbkdf2.GetBytes(countBytes);
            }
        }
    }
}
