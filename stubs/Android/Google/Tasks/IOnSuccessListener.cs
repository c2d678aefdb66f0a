// Stands in for Google Play services' OnSuccessListener (not served here).
namespace Android.Gms.Tasks
{
    public interface IOnSuccessListener
    {
        void OnSuccess(Java.Lang.Object result);
    }
}
