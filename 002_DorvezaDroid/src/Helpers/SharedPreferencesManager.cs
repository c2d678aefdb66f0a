/*
 * Opens named shared preferences through the current BaseActivity, so that instance must exist
 * first.
 */
using Android.Content;
using Dorveza.Droid.Views;

namespace Dorveza.Droid.Helpers
{
    public class SharedPreferencesManager
    {
        public Android.Content.ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return BaseActivity.Instance.GetSharedPreferences(name, mode);
        }
    }
}
