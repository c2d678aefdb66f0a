/*
 * Encrypts and decrypts string data with a string key.
 */
namespace Dorveza.Core.Helpers.Security
{
    public interface ICrypto
    {
        string Encrypt(string data, string key);
        string Decrypt(string data, string key);
    }
}
