using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Views.GridLayout
{
    /// <summary>
    /// A grid item whose icon is given by IconUrl.
    /// </summary>
    public class AsyncGridItem : GridItem
    {
    }
}
