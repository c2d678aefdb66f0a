// Stand-in for Acr.Settings, which NuGet does not serve here: the members the project calls.
namespace Acr.Settings
{
    /// <summary>
    /// Typed key-value settings that outlive the process.
    /// </summary>
    public interface ISettings
    {
        T Get<T>(string key, T defaultValue = default(T));

        void Set<T>(string key, T value);
    }
}
