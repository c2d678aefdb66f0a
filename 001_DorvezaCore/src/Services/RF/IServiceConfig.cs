namespace Dorveza.Core.Services.RF
{
    /// <summary>
    /// Every member is get-only.
    /// </summary>
    public interface IServiceConfig
    {
        string ServiceUrl { get; }

        string ServiceContentUrl { get; }

        string ServiceSignalRUrl { get; }

		/// <summary>
		/// Gets the request timeout.
		/// </summary>
		/// <value>The request timeout.</value>
		int RequestTimeout { get; }

        //Option: To ignore untrusted certificate

        bool IsIgnoreCertificate { get; }

        /// <summary>
        /// Holds the certificate check used for requests.
        /// </summary>
        ICertificateValidation CertificateValidation { get; }

    }
}
