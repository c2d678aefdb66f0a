/*
 * Callback signature reporting whether a view became expanded or collapsed.
 */
namespace Zalvenia.ElreRio.Droid.Screens
{
    public delegate void ExpandStatusChangedHandler(bool isExpanded);
}
