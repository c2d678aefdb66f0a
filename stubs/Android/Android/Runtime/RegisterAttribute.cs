// Stands in for Mono.Android's Android.Runtime.RegisterAttribute: the Java name of a bound member.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Property)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name, string signature = null, string connector = null)
        {
            Name = name;
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }

        public string Signature { get; }

        public string Connector { get; }

        public bool DoNotGenerateAcw { get; set; }
    }
}
