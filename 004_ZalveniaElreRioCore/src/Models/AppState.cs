/*
 * Two application states; Background is 0, so it is the default value.
 */
namespace Zalvenia.ElreRio.Core.Models
{
    public enum AppState
    {
        Background,
        Foreground,
    }
}
