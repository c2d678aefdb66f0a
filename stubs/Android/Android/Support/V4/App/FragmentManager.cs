// Stands in for the support library's FragmentManager: the fragments of an activity (or of a
// parent fragment, the child manager). As on Android, a committed transaction is scheduled on the
// main thread and takes effect when the thread next gets to it (or ExecutePendingTransactions
// runs it); one added to the back stack is undone by PopBackStack. Each fragment is moved to the
// state its host is in: added ones follow the host, detached ones and removed ones kept by the
// back stack lose only their view, and the others are destroyed and detached.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;

namespace Android.Support.V4.App
{
    public class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;

        internal const int Initializing = 0;
        internal const int Created = 1;
        internal const int ViewCreated = 2;
        internal const int Started = 3;
        internal const int Resumed = 4;

        private readonly FragmentActivity _activity;
        private readonly List<Fragment> _added = new List<Fragment>();
        private readonly List<Fragment> _active = new List<Fragment>();
        private readonly List<FragmentTransaction> _backStack = new List<FragmentTransaction>();
        private readonly Queue<FragmentTransaction> _pending = new Queue<FragmentTransaction>();
        private bool _executing;
        private int _state;

        internal FragmentManager(FragmentActivity activity, Fragment parent, int state = Initializing)
        {
            _activity = activity;
            Parent = parent;
            _state = state;
        }

        internal FragmentActivity Activity => _activity ?? Parent.Activity;

        internal Fragment Parent { get; }

        public int BackStackEntryCount => _backStack.Count;

        public IList<Fragment> Fragments => _added.ToList();

        public event EventHandler BackStackChanged;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentByTag(string tag) => _added.LastOrDefault(f => f.Tag == tag) ?? _active.LastOrDefault(f => f.Tag == tag);

        /// <summary>
        /// Runs the committed transactions not yet run; whether there were any.
        /// </summary>
        public bool ExecutePendingTransactions()
        {
            if (_executing || _pending.Count == 0)
            {
                return false;
            }

            _executing = true;
            try
            {
                while (_pending.Count > 0)
                {
                    Run(_pending.Dequeue());
                }
            }
            finally
            {
                _executing = false;
            }

            return true;
        }

        public void PopBackStack() => PopBackStackImmediate();

        public bool PopBackStackImmediate() => PopBackStackImmediate(null, 0);

        /// <summary>
        /// Undoes back stack entries down to the one with the name (and it too when inclusive);
        /// a null name undoes the top entry, or all of them when inclusive.
        /// </summary>
        public bool PopBackStackImmediate(string name, int flags)
        {
            ExecutePendingTransactions();
            var inclusive = (flags & PopBackStackInclusive) != 0;
            int keep;
            if (name == null)
            {
                keep = inclusive ? 0 : _backStack.Count - 1;
            }
            else
            {
                var index = _backStack.FindLastIndex(t => t.Name == name);
                if (index < 0)
                {
                    return false;
                }

                keep = inclusive ? index : index + 1;
            }

            if (keep < 0 || keep >= _backStack.Count)
            {
                return false;
            }

            var popped = new List<FragmentTransaction>();
            while (_backStack.Count > keep)
            {
                var transaction = _backStack[_backStack.Count - 1];
                _backStack.RemoveAt(_backStack.Count - 1);
                Animate(transaction, false, true);
                transaction.Undo();
                popped.Add(transaction);
            }

            Sync();
            popped.ForEach(t => Animate(t, true, true));
            BackStackChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }

        internal bool IsAdded(Fragment fragment) => _added.Contains(fragment);

        /// <summary>
        /// Asks the entering or leaving fragments that have a view for their animator; a popped
        /// transaction runs the reverse transition (open and close swapped).
        /// </summary>
        private static void Animate(FragmentTransaction transaction, bool entering, bool undo)
        {
            var transit = transaction.Transition;
            if (undo)
            {
                transit = transit == (int)Android.App.FragmentTransit.FragmentOpen ? (int)Android.App.FragmentTransit.FragmentClose
                    : transit == (int)Android.App.FragmentTransit.FragmentClose ? (int)Android.App.FragmentTransit.FragmentOpen : transit;
            }

            foreach (var fragment in transaction.Moved(entering, undo).Where(f => f.View != null).ToList())
            {
                fragment.OnCreateAnimator(transit, entering, 0);
            }
        }

        /// <summary>
        /// As on Android, a commit is run later on the main thread, in the order of commits, so a
        /// commit made while a transaction runs (from a fragment's lifecycle call) waits until
        /// that one is done and its container is in place.
        /// </summary>
        internal void Enqueue(FragmentTransaction transaction)
        {
            _pending.Enqueue(transaction);
            if (_pending.Count == 1)
            {
                new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() => ExecutePendingTransactions());
            }
        }

        private void Run(FragmentTransaction transaction)
        {
            Animate(transaction, false, false);
            transaction.Apply();
            if (transaction.AddedToBackStack)
            {
                _backStack.Add(transaction);
            }

            Sync();
            Animate(transaction, true, false);
            if (transaction.AddedToBackStack)
            {
                BackStackChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void Add(Fragment fragment)
        {
            if (fragment.FragmentManager != null && fragment.FragmentManager != this)
            {
                throw new Java.Lang.IllegalStateException("Fragment already added: " + fragment);
            }

            fragment.FragmentManager = this;
            _added.Remove(fragment);
            _added.Add(fragment);
            if (!_active.Contains(fragment))
            {
                _active.Add(fragment);
            }
        }

        internal void Remove(Fragment fragment)
        {
            _added.Remove(fragment);
            fragment.IsDetached = false;
        }

        internal void SetDetached(Fragment fragment, bool detached)
        {
            fragment.IsDetached = detached;
            if (detached)
            {
                _added.Remove(fragment);
            }
            else if (!_added.Contains(fragment))
            {
                _added.Add(fragment);
            }
        }

        internal IEnumerable<Fragment> AddedIn(int containerId) => _added.Where(f => f.ContainerId == containerId).ToList();

        internal void SetHidden(Fragment fragment, bool hidden)
        {
            if (fragment.IsHidden == hidden)
            {
                return;
            }

            fragment.IsHidden = hidden;
            if (fragment.View != null)
            {
                fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            }

            fragment.OnHiddenChanged(hidden);
        }

        /// <summary>
        /// The host (activity or parent fragment) has moved to the state.
        /// </summary>
        internal void DispatchState(int state)
        {
            _state = state;
            Sync();
        }

        private void Sync()
        {
            foreach (var fragment in _active.ToList())
            {
                var target = Target(fragment);
                if (fragment.State > target)
                {
                    MoveToState(fragment, target);
                }
            }

            foreach (var fragment in _added.ToList())
            {
                if (_added.Contains(fragment) && fragment.State < Target(fragment))
                {
                    MoveToState(fragment, Target(fragment));
                }
            }

            _active.RemoveAll(f => f.State == Initializing && !_added.Contains(f) && !f.IsDetached && !InBackStack(f));
        }

        private int Target(Fragment fragment)
        {
            if (_added.Contains(fragment))
            {
                return _state;
            }

            return fragment.IsDetached || InBackStack(fragment) ? Math.Min(Created, _state) : Initializing;
        }

        private bool InBackStack(Fragment fragment) => _backStack.Any(t => t.Refers(fragment));

        private void MoveToState(Fragment fragment, int target)
        {
            while (fragment.State < target)
            {
                switch (fragment.State++)
                {
                    case Initializing:
                        fragment.PerformAttach();
                        fragment.PerformCreate();
                        fragment.DispatchChildState(Created);
                        break;
                    case Created:
                        fragment.PerformCreateView(Container(fragment));
                        fragment.DispatchChildState(ViewCreated);
                        break;
                    case ViewCreated:
                        fragment.PerformStart();
                        fragment.DispatchChildState(Started);
                        break;
                    default:
                        fragment.PerformResume();
                        fragment.DispatchChildState(Resumed);
                        break;
                }
            }

            while (fragment.State > target)
            {
                switch (fragment.State--)
                {
                    case Resumed:
                        fragment.DispatchChildState(Started);
                        fragment.PerformPause();
                        break;
                    case Started:
                        fragment.DispatchChildState(ViewCreated);
                        fragment.PerformStop();
                        break;
                    case ViewCreated:
                        fragment.DispatchChildState(Created);
                        fragment.PerformDestroyView();
                        break;
                    default:
                        fragment.DispatchChildState(Initializing);
                        fragment.PerformDestroy();
                        fragment.FragmentManager = null;
                        break;
                }
            }
        }

        private ViewGroup Container(Fragment fragment)
        {
            if (fragment.ContainerId == 0)
            {
                return null;
            }

            var root = Parent != null ? Parent.View : Activity.Window.DecorView;
            return root?.FindViewById(fragment.ContainerId) as ViewGroup
                ?? throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + fragment.ContainerId.ToString("x") + " for fragment " + fragment.GetType().Name);
        }
    }
}
