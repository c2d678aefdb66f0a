// Stands in for android.content.ContextWrapper: a Context that hands on to a base context.
namespace Android.Content
{
    public class ContextWrapper : Context
    {
        public ContextWrapper(Context baseContext)
        {
            BaseContext = baseContext;
        }

        public Context BaseContext { get; private set; }

        protected void AttachBaseContext(Context baseContext)
        {
            BaseContext = baseContext;
        }
    }
}
