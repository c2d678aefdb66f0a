namespace Zalvenia.ElreRio.Droid.Views.GridLayout
{
    /// <summary>
    /// The grid of items whose icons are loaded from their IconUrl.
    /// </summary>
    public class AsyncGridLayoutAdapter : ResourceGridLayoutAdapter
    {
    }
}
