// Stands in for android.app.Service: a part of the app that runs without a screen.
namespace Android.App
{
    public abstract class Service : Android.Content.ContextWrapper
    {
        protected Service() : base(null)
        {
        }

        public Application Application => (Application)Application.Context;

        public virtual void OnCreate()
        {
        }

        public virtual void OnDestroy()
        {
        }
    }
}
