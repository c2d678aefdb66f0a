// Stands in for android.content.SharedPreferences (the interface).
using System;

namespace Android.Content
{
    /// <summary>
    /// Lacks the real interface's GetLong, GetFloat, GetStringSet, Contains, All and change
    /// listeners.
    /// </summary>
    public interface ISharedPreferences : IDisposable
    {
        bool GetBoolean(string key, bool defValue);

        int GetInt(string key, int defValue);

        string GetString(string key, string defValue);

        ISharedPreferencesEditor Edit();
    }
}
