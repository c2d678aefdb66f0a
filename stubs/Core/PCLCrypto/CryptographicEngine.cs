// Stand-in for PCLCrypto, which NuGet does not serve here: the members the project calls, handed on
// to System.Security.Cryptography.
using System.Security.Cryptography;

namespace PCLCrypto
{
    /// <summary>
    /// AES in CBC mode with PKCS7 padding; without an IV a zero-filled one is used.
    /// </summary>
    public class CryptographicEngine
    {
        public byte[] Encrypt(ICryptographicKey key, byte[] data, byte[] iv = null)
        {
            using (var aes = Create(key, iv))
            using (var transform = aes.CreateEncryptor())
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        public byte[] Decrypt(ICryptographicKey key, byte[] data, byte[] iv = null)
        {
            using (var aes = Create(key, iv))
            using (var transform = aes.CreateDecryptor())
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        static Aes Create(ICryptographicKey key, byte[] iv)
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = key.KeyMaterial;
            aes.IV = iv ?? new byte[aes.BlockSize / 8];
            return aes;
        }
    }
}
