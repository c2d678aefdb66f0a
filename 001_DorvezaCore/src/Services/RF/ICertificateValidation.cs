using System;

namespace Dorveza.Core.Services.RF
{
    /// <summary>
    /// SkipUntrustedCertificate is settable by callers.
    /// </summary>
    public interface ICertificateValidation
    {
        //Extra options for users of this library
        bool SkipUntrustedCertificate { get; set; }

        void Validate();

        void OnValidationFailed(Exception exception);
    }
}
