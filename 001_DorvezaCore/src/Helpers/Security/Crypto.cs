/*
 * Password-based AES helpers built on PCLCrypto. A password and salt are turned into a key by
 * NetFxCrypto.DeriveBytes, and that key is used with AES in CBC mode with PKCS7 padding.
 * EncryptAes and DecryptAes exchange raw ciphertext bytes, while Encrypt and Decrypt carry it as
 * Base64 text. Decryption only succeeds with the same password, salt, key length and iteration
 * count used to encrypt.
 */
using Acr.Settings;
using PCLCrypto;
using System;
using System.Text;

namespace Dorveza.Core.Helpers.Security
{
    public static class Crypto
    {
        public static byte[] CreateSalt(int lengthInBytes)
        {
            // The salt serves two purposes:
            // 1. Make sure two users with the same plain-text password don't
            //    end up with the same cipher-text.
            // 2. Magnify the amount of work an attacker has to do if they are
            //    using pre-computed hash tables to speed up their attack.
            var salt = WinRTCrypto.CryptographicBuffer.GenerateRandom(lengthInBytes);
            return salt;
        }

        /// <summary>
        /// The defaults give a 32-byte key, the size for AES-256, after 1000 iterations. Changing
        /// either default makes data encrypted with the old values unreadable by callers that rely
        /// on the defaults.
        /// </summary>
        public static byte[] CreateDerivedKey(string password, byte[] salt, int keyLengthInBytes = 32, int iterations = 1000)
        {
            var key = NetFxCrypto.DeriveBytes.GetBytes(password, salt, iterations, keyLengthInBytes);
            return key;
        }

        #region Binary 

        public static byte[] EncryptAes(string data, string password, byte[] salt)
        {
            var key = CreateDerivedKey(password, salt, 32);

            var symmetricAlgorithm = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7);
            var saltKey = symmetricAlgorithm.CreateSymmetricKey(key);

            // Text is encoded as UTF-8 here and decoded as UTF-8 in DecryptAes, so any string
            // round-trips.
            var buffer = Encoding.UTF8.GetBytes(data);
            var enc = WinRTCrypto.CryptographicEngine.Encrypt(saltKey, buffer);

            return enc;
        }

        public static string DecryptAes(byte[] data, string password, byte[] salt)
        {
            var key = CreateDerivedKey(password, salt, 32);

            var symmetricAlgorithm = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7);
            var saltKey = symmetricAlgorithm.CreateSymmetricKey(key);

            var dec = WinRTCrypto.CryptographicEngine.Decrypt(saltKey, data);

            return Encoding.UTF8.GetString(dec, 0, dec.Length);
        }

        #endregion

        public static string Encrypt(string data, string password, byte[] salt)
        {
            // The explicit 32 and 1000 match the defaults used by the binary pair, so both pairs
            // derive the same key from the same inputs.
            var key = CreateDerivedKey(password, salt, 32, 1000);

            var symmetricAlgorithm = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7);
            var saltKey = symmetricAlgorithm.CreateSymmetricKey(key);

            var buffer = Encoding.UTF8.GetBytes(data);
            var enc = WinRTCrypto.CryptographicEngine.Encrypt(saltKey, buffer);

            return Convert.ToBase64String(enc);
        }

        public static string Decrypt(string data, string password, byte[] salt)
        {
            var key = CreateDerivedKey(password, salt, 32, 1000);

            var symmetricAlgorithm = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7);
            var saltKey = symmetricAlgorithm.CreateSymmetricKey(key);

            // Input that is not valid Base64 throws FormatException before any decryption.
            var encData = Convert.FromBase64String(data);
            var decData = WinRTCrypto.CryptographicEngine.Decrypt(saltKey, encData);

            return Encoding.UTF8.GetString(decData, 0, decData.Length);
        }
    }
}
