/*
 * Builds the API, content and SignalR base addresses from a fixed scheme, host and optional ports,
 * with an environment variable that can replace all of them. SingPassConfig holds the values for
 * the SingPass sign-in flow, and its two web addresses are rewritten through the same override.
 */
using System;
using Dorveza.Core.Services.RF;
using GalaSoft.MvvmLight.Ioc;

namespace Zalvenia.ElreRio.Core.Configs
{
    public class ServiceConfig : IServiceConfig
    {
        private const string Protocols = "https";
        private const string DomainUrl = "mobileapi.service-portal.example";
        private const string UrlPort = "";
        private const string ContentPort = "";
        private const string SignalRPort = "";

        /// <summary>
        /// When set, ELRERIO_SERVICE_URL replaces the API, content and SignalR addresses, and the
        /// scheme and host of SingPass's.
        /// </summary>
        internal static readonly string OverrideUrl = Environment.GetEnvironmentVariable("ELRERIO_SERVICE_URL");

        /// <summary>
        /// Used by AppData as both image-loading timeouts; the unit is left to the consumers.
        /// </summary>
        public int RequestTimeout => 30;

        public string ServiceUrl => OverrideUrl ?? (string.IsNullOrEmpty(UrlPort) ? $"{Protocols}://{DomainUrl}" : $"{Protocols}://{DomainUrl}:{UrlPort}");

        /// <summary>
        /// Derived from the API host by string replacement, so "mobileapi" becomes "access".
        /// Replace changes every occurrence, not just the first.
        /// </summary>
        public string ServiceContentUrl => OverrideUrl ?? (string.IsNullOrEmpty(ContentPort) ? $"{Protocols}://{DomainUrl}".Replace("mobileapi", "access") : $"{Protocols}://{DomainUrl}:{UrlPort}".Replace("mobileapi", "access"));
        public string ServiceSignalRUrl => OverrideUrl ?? (string.IsNullOrEmpty(SignalRPort) ? $"{Protocols}://{DomainUrl}".Replace("mobileapi", "signalr") : $"{Protocols}://{DomainUrl}:{UrlPort}".Replace("mobileapi", "signalr"));


        public ICertificateValidation CertificateValidation => SimpleIoc.Default.GetInstance<ICertificateValidation>();

        public bool IsIgnoreCertificate => false;
    }

    public static class SingPassConfig
    {
        public static string GetNonce()
        {
            // A fresh GUID's first 8 characters, which are the hex digits before its first hyphen,
            // so each call returns a new value.
            return Guid.NewGuid().ToString().Substring(0, 8);
        }
        public static string GetState()
        {
            return Guid.NewGuid().ToString().Substring(0, 8);
        }

        /// <summary>
        /// Computed once when the type is initialized, so a later change to the environment
        /// variable is not picked up.
        /// </summary>
        public static readonly string QRCodeUrl = WithServiceUrl("https://service-portal.example/SingPass/QR");
        public static readonly string RedirectUrl = WithServiceUrl("https://mobileapi.service-portal.example/api/SingPass/CallBack");
        public const string ClientId = "YOUR_SINGPASS_CLIENT_ID";
        public const string Scope = "openid";
        public const string ResponseType = "code";
        /// <summary>
        /// Not passed through WithServiceUrl, so the override never changes it.
        /// </summary>
        public const string AppLink = "elrerio://mobileapi.deeplink-host.example/api/SingPass/CallBack";

        /// <summary>
        /// The address with ELRERIO_SERVICE_URL, when set, in place of its scheme and host.
        /// </summary>
        private static string WithServiceUrl(string url)
        {
            return ServiceConfig.OverrideUrl == null ? url : ServiceConfig.OverrideUrl.TrimEnd('/') + new Uri(url).AbsolutePath;
        }
    }
}
