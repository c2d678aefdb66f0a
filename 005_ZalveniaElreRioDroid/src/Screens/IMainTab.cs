/*
 * Main tab contract that adds the current tab index and invalidation of all tabs.
 */
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public interface IMainTab : ISwitchableTab, IHideableTab, IReloadableTab
    {
        int CurrentTabIndex { get; }
        void InvalidateAllTabs();
    }
}
