// Stands in for android.content.SharedPreferences.Editor: changes made together, then committed.
using System;

namespace Android.Content
{
    /// <summary>
    /// Lacks the real editor's Clear, PutLong, PutFloat and PutStringSet.
    /// </summary>
    public interface ISharedPreferencesEditor : IDisposable
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor Remove(string key);

        bool Commit();

        void Apply();
    }
}
