/*
 * Saves bytes under a file name and returns a string.
 */
namespace Dorveza.Core.Interfaces.Helpers
{
    public interface IFileManager
    {
        string SaveToFile(string fileName, byte[] data);
    }
}
