// Stand-in for PCLCrypto, which NuGet does not serve here: the members the project calls, handed on
// to System.Security.Cryptography.
namespace PCLCrypto
{
    /// <summary>
    /// Makes keys for one algorithm.
    /// </summary>
    public class SymmetricKeyAlgorithmProvider
    {
        readonly SymmetricAlgorithm _algorithm;

        internal SymmetricKeyAlgorithmProvider(SymmetricAlgorithm algorithm)
        {
            _algorithm = algorithm;
        }

        public ICryptographicKey CreateSymmetricKey(byte[] keyMaterial)
        {
            return new SymmetricKey(_algorithm, (byte[])keyMaterial.Clone());
        }

        class SymmetricKey : ICryptographicKey
        {
            public SymmetricKey(SymmetricAlgorithm algorithm, byte[] keyMaterial)
            {
                Algorithm = algorithm;
                KeyMaterial = keyMaterial;
            }

            public SymmetricAlgorithm Algorithm { get; }

            public byte[] KeyMaterial { get; }
        }
    }
}
