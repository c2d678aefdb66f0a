namespace Zalvenia.ElreRio.Core
{
    /// <summary>
    /// Shared helpers of the list view models.
    /// </summary>
    public static class LvmCommon
    {
        public static DataManager DataManager { get; } = new DataManager();
    }
}
