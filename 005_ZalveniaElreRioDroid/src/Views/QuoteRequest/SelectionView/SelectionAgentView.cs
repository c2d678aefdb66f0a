/*
 * A horizontal, non-reversed RecyclerView with fixed size. Change animations are turned off, which
 * assumes the default item animator is a SimpleItemAnimator.
 */
using Android.Content;
using Android.Util;
using Android.Support.V7.Widget;

namespace Zalvenia.ElreRio.Droid.Views.QuoteRequest.SelectionView
{
    public class SelectionAgentView : RecyclerView
    {
        public SelectionAgentView(Context context) : base(context)
        {
            Initialize();
        }

        public SelectionAgentView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        private void Initialize()
        {
            HasFixedSize = true;
            // The layout manager is built with the application context rather than the view's
            // context.
            LinearLayoutManager layoutManager = new LinearLayoutManager(Android.App.Application.Context, LinearLayoutManager.Horizontal, false);
            SetLayoutManager(layoutManager);
            ((SimpleItemAnimator)GetItemAnimator()).SupportsChangeAnimations = false;
        }
    }
}
