// Stands in for the support library's FragmentActivity: an activity with a FragmentManager that
// follows its lifecycle, whose back key first pops the fragment back stack, and which hands
// results back to the fragment that asked.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Support.V4.App
{
    public class FragmentActivity : Activity
    {
        private readonly Dictionary<int, Fragment> _requests = new Dictionary<int, Fragment>();
        private FragmentManager _fragmentManager;

        public FragmentManager SupportFragmentManager => _fragmentManager ?? (_fragmentManager = new FragmentManager(this, null));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SupportFragmentManager.DispatchState(FragmentManager.Created);
        }

        protected override void OnStart()
        {
            base.OnStart();
            SupportFragmentManager.DispatchState(FragmentManager.ViewCreated);
            SupportFragmentManager.DispatchState(FragmentManager.Started);
        }

        internal override void PerformResume()
        {
            base.PerformResume();
            SupportFragmentManager.DispatchState(FragmentManager.Resumed);
        }

        protected override void OnPause()
        {
            base.OnPause();
            SupportFragmentManager.DispatchState(FragmentManager.Started);
        }

        protected override void OnStop()
        {
            base.OnStop();
            SupportFragmentManager.DispatchState(FragmentManager.ViewCreated);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            SupportFragmentManager.DispatchState(FragmentManager.Initializing);
        }

        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate())
            {
                base.OnBackPressed();
            }
        }

        internal void StartActivityFromFragment(Fragment fragment, Intent intent, int requestCode)
        {
            // The library throws IllegalArgumentException for a request code that uses more than
            // the lower 16 bits, and starts the activity without mapping a code of -1; this one
            // keeps only the lower bits of any code.
            var code = ((_requests.Count + 1) << 16) + (requestCode & 0xffff);
            _requests[code] = fragment;
            StartActivityForResult(intent, code);
        }

        internal override void DispatchActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (_requests.TryGetValue(requestCode, out var fragment))
            {
                _requests.Remove(requestCode);
                fragment.OnActivityResult(requestCode & 0xffff, (int)resultCode, data);
                return;
            }

            base.DispatchActivityResult(requestCode, resultCode, data);
        }
    }
}
