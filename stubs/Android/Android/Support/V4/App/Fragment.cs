// Stands in for the support library's android.support.v4.app.Fragment: a part of an activity's
// screen whose FragmentManager calls its lifecycle in Android's order (attach, create, create
// view, view created, activity created, start, resume, and back down), with a child manager.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    public class Fragment : Java.Lang.Object
    {
        private FragmentManager _childFragmentManager;

        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #region State

        internal int State { get; set; }

        internal int ContainerId { get; set; }

        public FragmentActivity Activity => FragmentManager?.Activity;

        public Context Context => Activity;

        public FragmentManager FragmentManager { get; internal set; }

        /// <summary>
        /// As on Android, a child manager made late starts at the state its fragment has reached
        /// (short of a view while the fragment's view is still being made).
        /// </summary>
        public FragmentManager ChildFragmentManager => _childFragmentManager ?? (_childFragmentManager = new FragmentManager(null, this, View == null ? Math.Min(State, FragmentManager.Created) : State));

        public Fragment ParentFragment => FragmentManager?.Parent;

        public Android.Views.View View { get; private set; }

        public Bundle Arguments { get; set; }

        public string Tag { get; internal set; }

        public int Id => ContainerId;

        public bool IsAdded => FragmentManager != null && FragmentManager.IsAdded(this);

        public bool IsHidden { get; internal set; }

        public bool IsDetached { get; internal set; }

        public bool IsResumed => State == FragmentManager.Resumed;

        public bool IsVisible => IsAdded && !IsHidden && View != null && View.WindowToken != null && View.Visibility == ViewStates.Visible;

        public Resources Resources => (Context ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to a context.")).Resources;

        public string GetString(int resId) => Resources.GetString(resId);

        #endregion

        #region Lifecycle

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(Android.Views.View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnHiddenChanged(bool hidden)
        {
        }

        /// <summary>
        /// The animator for the fragment's view as it enters or leaves with a transaction's
        /// transition; nothing is drawn, so it ends at once.
        /// </summary>
        public virtual Android.Animation.Animator OnCreateAnimator(int transit, bool enter, int nextAnim) => null;

        internal virtual void PerformAttach() => OnAttach(Context);

        internal virtual void PerformCreate() => OnCreate(null);

        internal virtual LayoutInflater PerformGetLayoutInflater() => new LayoutInflater(Activity);

        /// <summary>
        /// Makes the view and puts it in the container (hidden when the fragment is).
        /// </summary>
        internal virtual void PerformCreateView(ViewGroup container)
        {
            View = OnCreateView(PerformGetLayoutInflater(), container, null);
            if (View != null)
            {
                container?.AddView(View);
                if (IsHidden)
                {
                    View.Visibility = ViewStates.Gone;
                }

                OnViewCreated(View, null);
            }

            OnActivityCreated(null);
        }

        internal virtual void PerformStart() => OnStart();

        internal void PerformResume() => OnResume();

        internal void PerformPause() => OnPause();

        internal virtual void PerformStop() => OnStop();

        internal virtual void PerformDestroyView()
        {
            OnDestroyView();
            if (View?.Parent is ViewGroup container)
            {
                container.RemoveView(View);
            }

            View = null;
        }

        /// <summary>
        /// As on Android, a fragment added again after this starts with a new child manager.
        /// </summary>
        internal void PerformDestroy()
        {
            OnDestroy();
            OnDetach();
            _childFragmentManager = null;
        }

        internal void DispatchChildState(int state) => _childFragmentManager?.DispatchState(state);

        #endregion

        #region Results

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        /// <summary>
        /// As ActivityCompat's: the device's user grants, and the answer reaches this fragment.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode) => PermissionStore.Request(Activity, permissions, results => OnRequestPermissionsResult(requestCode, permissions, results));

        public bool ShouldShowRequestPermissionRationale(string permission) => false;

        /// <summary>
        /// The result comes back to this fragment's OnActivityResult.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityFromFragment(this, intent, requestCode);

        #endregion
    }
}
