// Stand-in for PCLCrypto, which NuGet does not serve here: the members the project calls, handed on
// to System.Security.Cryptography.
namespace PCLCrypto
{
    /// <summary>
    /// Entry points in the style of .NET Framework's crypto API.
    /// </summary>
    public static class NetFxCrypto
    {
        public static DeriveBytes DeriveBytes { get; } = new DeriveBytes();
    }
}
