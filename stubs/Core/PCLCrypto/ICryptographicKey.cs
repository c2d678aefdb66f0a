// Stand-in for PCLCrypto, which NuGet does not serve here: the members the project calls, handed on
// to System.Security.Cryptography.
namespace PCLCrypto
{
    /// <summary>
    /// A symmetric key made by a provider.
    /// </summary>
    public interface ICryptographicKey
    {
        SymmetricAlgorithm Algorithm { get; }

        byte[] KeyMaterial { get; }
    }
}
