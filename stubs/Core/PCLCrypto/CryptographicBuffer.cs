// Stand-in for PCLCrypto, which NuGet does not serve here: the members the project calls, handed on
// to System.Security.Cryptography.
using System.Security.Cryptography;

namespace PCLCrypto
{
    public class CryptographicBuffer
    {
        public byte[] GenerateRandom(int length)
        {
            var buffer = new byte[length];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(buffer);
            }
            return buffer;
        }
    }
}
