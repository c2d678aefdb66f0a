/*
 * Navigation between pages identified by int keys: forward with an optional parameter and
 * new-instance flag, back by one step or to a given key, and out to external URLs.
 */
namespace Dorveza.Core.Interfaces.Views
{
    public interface INavigator
    {
        int CurrentPageKey { get; }

        INavigationConfig Configuration { get; }

        void GoBack();

        void NavigateTo(int pageKey, bool createNewInstance = false);

        void NavigateTo(int pageKey, object parameter, bool createNewInstance = false);

        void Invalidate();

        void GoBack(int pageKey);

        bool ContainsKey(int key);

        void NavigateExternal(string url);
    }
}
