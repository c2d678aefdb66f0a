/*
 * Hosts one tab's own screen stack inside a FrameLayout, using a child Navigator built on
 * ChildFragmentManager. A navigation request made before the view exists is held in
 * _originScreenKey and _originParameter. OnCreateView replays it, because the child Navigator
 * needs the container's id. When the fragment stops while the outer navigator shows a page other
 * than ContainerScreenKey, the hosted views are removed.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Definition;
using Dorveza.Droid.Definition.Attributes;
using GalaSoft.MvvmLight.Ioc;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Droid.Screens;

namespace Zalvenia.ElreRio.Droid.Screens
{
    [BackStackIgnore]
    public class TabFragment : Fragment
    {
        private ScreenKey? _originScreenKey = null;
        private object _originParameter = null;
        private FrameLayout _containerView;
        private Dorveza.Droid.Views.Navigator.Navigator _navigator;

        public Dorveza.Droid.Views.Navigator.Navigator ContainerScreenNavigator { get; set; }

        public int ContainerScreenKey { get; set; }

        public View RootView { get; private set; }

        /// <summary>
        /// The navigator is created lazily because GetNavigator reads _containerView.Id, which is
        /// set only in OnCreateView.
        /// </summary>
        private Dorveza.Droid.Views.Navigator.Navigator Navigator => _navigator ?? (_navigator = GetNavigator());

        private Dorveza.Droid.Views.Navigator.Navigator GetNavigator()
        {
            var navigator = new Dorveza.Droid.Views.Navigator.Navigator();
            navigator.Initialize(Activity, ChildFragmentManager, _containerView.Id);

            return navigator;
        }

        public void NavigateTo(ScreenKey screenKey, object parameter = null)
        {
            // Only the latest early request is kept; a second call before the view exists
            // overwrites the first.
            if (RootView == null)
            {
                _originScreenKey = screenKey;
                _originParameter = parameter;
            }
            else
            {
                Navigator?.NavigateTo((int)screenKey, parameter, false);
            }
        }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // RootView is kept across view recreation, so a later OnCreateView returns the same
            // view and does not replay the stored navigation again.
            if (RootView == null)
            {
                RootView = inflater.Inflate(Resource.Layout.TabFragment, container, false);
                _containerView = RootView.FindViewById<FrameLayout>(Resource.Id.view_container);

                //workaround: sometimes listener is not ready, this ensure it is called.
                if (_originScreenKey.HasValue)
                {
                    NavigateTo(_originScreenKey.Value, _originParameter);
                }
            }

            return RootView;
        }

        public override void OnStop()
        {
            // A null ContainerScreenNavigator makes the keys compare unequal, so the views are
            // removed in that case too.
            if (ContainerScreenKey != ContainerScreenNavigator?.CurrentPageKey)
            {
                RemoveView();
            }
            
            base.OnStop();
        }

        public void RemoveView()
        {
            // Removing children from the last index down keeps the remaining indexes valid while
            // the loop runs.
            for (var i = _containerView.ChildCount - 1; i >= 0; i--)
            {
                _containerView.RemoveViewAt(i);
            }
        }
        
        public void Invalidate()
        {
            Navigator.Invalidate();
        }
    }
}
