namespace Zalvenia.ElreRio.Core.Definition
{
    /// <summary>
    /// Facts about the device the app runs on, as AppData.DeviceInfo holds them. Nothing in the
    /// core reads any yet.
    /// </summary>
    public class DeviceInfo
    {
    }
}
