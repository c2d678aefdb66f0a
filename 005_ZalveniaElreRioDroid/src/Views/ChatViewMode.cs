/*
 * Display modes of the chat view: normal viewing or editing.
 */
namespace Zalvenia.ElreRio.Droid.Views
{
    public enum ChatViewMode
    {
        Normal,
        Edit
    }
}
