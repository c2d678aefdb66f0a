using Android.Animation;
using Android.App;
using Android.OS;
using Android.Views;
using Dorveza.Core.Definition.Enums;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Droid.Helpers;
using Fragment = Android.Support.V4.App.Fragment;

namespace Dorveza.Droid.Views
{
    /// <summary>
    /// A screen that the Navigator shows: its view is inflated from LayoutResource once and kept
    /// while the fragment lives. Each time the Navigator brings it forward it loads data from the
    /// navigation parameter; when it comes back to it, OnNavigateBack runs instead. Events are
    /// registered while resumed.
    /// </summary>
    public abstract class BaseFragment : Fragment, IScreen
    {
        #region IScreen

        public int Key { get; set; }

        public bool IsRoot { get; set; }

        public bool NoCache { get; set; }

        public bool IsNavigateBack { get; set; }

        public object NavigationParameter { get; set; }

        public AnimationType AnimationType { get; set; }

        public bool IsCreatedAsANewInstance { get; set; }

        public virtual INavigator Navigator { get; set; }

        /// <summary>
        /// Asked when the current screen is navigated to again; by default it is refreshed.
        /// </summary>
        public virtual bool ShouldBeRefreshed(object parameter) => true;

        public virtual void OnRefreshScreen(object parameter)
        {
        }

        #endregion

        #region View

        protected abstract int LayoutResource { get; }

        /// <summary>
        /// The screen's view, kept across view recreation.
        /// </summary>
        public View RootView { get; protected set; }

        protected T FindViewById<T>(int id) where T : View => RootView?.FindViewById<T>(id);

        protected View FindViewById(int id) => RootView?.FindViewById(id);

        private bool _viewCreated;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (RootView == null)
            {
                RootView = inflater.Inflate(LayoutResource, container, false);
                OnCreatedView(inflater);
            }

            return RootView;
        }

        /// <summary>
        /// Called once, after the layout is inflated into RootView.
        /// </summary>
        protected virtual void OnCreatedView(LayoutInflater inflater)
        {
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _viewCreated = true;
        }

        protected virtual void LoadData(object arg)
        {
        }

        protected virtual void OnNavigateBack()
        {
        }

        #endregion

        #region Events

        /// <summary>
        /// A view just made loads its data, or comes back, here: after the bindings that the
        /// typed fragments make before base.OnResume, so what LoadData shows stays.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            if (_viewCreated)
            {
                _viewCreated = false;
                if (IsNavigateBack)
                {
                    IsNavigateBack = false;
                    OnNavigateBack();
                }
                else
                {
                    LoadData(NavigationParameter);
                }
            }

            RegisterEvents();
        }

        public override void OnPause()
        {
            UnregisterEvents();
            base.OnPause();
        }

        protected virtual void RegisterEvents()
        {
        }

        protected virtual void UnregisterEvents()
        {
        }

        #endregion

        public override Animator OnCreateAnimator(int transit, bool enter, int nextAnim) => TransitionExtensions.LoadAnimator(AnimationType, (FragmentTransit)transit, enter);
    }
}
