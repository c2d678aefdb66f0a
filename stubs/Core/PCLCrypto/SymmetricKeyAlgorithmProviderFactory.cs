// Stand-in for PCLCrypto, which NuGet does not serve here: the members the project calls, handed on
// to System.Security.Cryptography.
namespace PCLCrypto
{
    public class SymmetricKeyAlgorithmProviderFactory
    {
        public SymmetricKeyAlgorithmProvider OpenAlgorithm(SymmetricAlgorithm algorithm)
        {
            return new SymmetricKeyAlgorithmProvider(algorithm);
        }
    }
}
