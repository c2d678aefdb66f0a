// Stand-in for PCLCrypto, which NuGet does not serve here: the members the project calls, handed on
// to System.Security.Cryptography.
namespace PCLCrypto
{
    /// <summary>
    /// Entry points in the style of WinRT's crypto API.
    /// </summary>
    public static class WinRTCrypto
    {
        public static CryptographicBuffer CryptographicBuffer { get; } = new CryptographicBuffer();

        public static SymmetricKeyAlgorithmProviderFactory SymmetricKeyAlgorithmProvider { get; } = new SymmetricKeyAlgorithmProviderFactory();

        public static CryptographicEngine CryptographicEngine { get; } = new CryptographicEngine();
    }
}
