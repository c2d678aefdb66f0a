/*
 * Implements ICrypto by passing data and key to Crypto.Encrypt and Crypto.Decrypt with a salt kept
 * as Base64 in Acr.Settings. The Salt getter reads the setting on each call. When the setting is
 * empty, it creates and stores a new 16-byte salt, so losing that setting leaves earlier
 * ciphertext undecryptable.
 */
using System;
using Acr.Settings;

namespace Dorveza.Core.Helpers.Security
{
    public class SimpleCrypto : ICrypto
    {
        const string SettingKeySalt = "setting_key_salt";

        byte[] Salt
        {
            get
            {
                var strSalt = Settings.Current.Get(SettingKeySalt, string.Empty);

                byte[] salt;
                if (string.IsNullOrEmpty(strSalt))
                {
                    salt = Crypto.CreateSalt(16);
                    Settings.Current.Set(SettingKeySalt, Convert.ToBase64String(salt));
                }
                else
                {
                    salt = Convert.FromBase64String(strSalt);
                }

                return salt;
            }
        }

        public string Decrypt(string data, string key)
        {
            return Crypto.Decrypt(data, key, Salt);
        }

        public string Encrypt(string data, string key)
        {
            return Crypto.Encrypt(data, key, Salt);
        }
    }
}
