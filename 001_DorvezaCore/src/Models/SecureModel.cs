/*
 * SecureModel makes auto-increment entities protected; SecureAttribute carries an optional
 * password, empty by default.
 */
using System;
using Newtonsoft.Json;

namespace Dorveza.Core.Models
{
    public class SecureModel : BaseAutoIncrease
    {
        [JsonIgnore]
        [SQLite.Ignore]
        public override bool IsProtected => true;
    }

    /// <summary>
    /// Can be applied several times to one target and is not inherited.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class SecureAttribute : Attribute
    {
        // This is a positional argument
        public SecureAttribute(string password = "")
        {
            _password = password;
        }

        private readonly string _password;

        public string Password => _password;
    }
}
