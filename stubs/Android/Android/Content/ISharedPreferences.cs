// Stands in for android.content.SharedPreferences (the interface).
namespace Android.Content
{
    public interface ISharedPreferences
    {
    }
}
