// Stands in for the support library's FragmentTransaction: a list of operations that its
// FragmentManager applies on commit, and undoes when it is popped from the back stack.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Support.V4.App
{
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private readonly List<Operation> _operations = new List<Operation>();
        private bool _committed;

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        internal string Name { get; private set; }

        internal bool AddedToBackStack { get; private set; }

        internal int Transition { get; private set; }

        /// <summary>
        /// The fragments this transaction adds (entering) or takes away (leaving); undone, the
        /// other way round.
        /// </summary>
        internal IEnumerable<Fragment> Moved(bool entering, bool undo) => _operations.SelectMany(o =>
            o.Command == Command.Add || o.Command == Command.Replace
                ? (entering != undo ? new[] { o.Fragment } : o.Replaced.ToArray())
                : (o.Command == Command.Attach ? entering != undo : (o.Command == Command.Remove || o.Command == Command.Detach) && entering == undo) ? new[] { o.Fragment } : new Fragment[0]);

        public FragmentTransaction SetTransition(int transit)
        {
            Transition = transit;
            return this;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);

        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op(Command.Add, fragment, containerViewId, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);

        /// <summary>
        /// The library throws IllegalArgumentException for a zero containerViewId in Replace; this
        /// stub takes it.
        /// </summary>
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op(Command.Replace, fragment, containerViewId, tag);

        public FragmentTransaction Remove(Fragment fragment) => Op(Command.Remove, fragment, 0, null);

        /// <summary>
        /// The fragment leaves the screen but stays with its manager: it loses only its view,
        /// until Attach brings it back.
        /// </summary>
        public FragmentTransaction Detach(Fragment fragment) => Op(Command.Detach, fragment, 0, null);

        public FragmentTransaction Attach(Fragment fragment) => Op(Command.Attach, fragment, 0, null);

        public FragmentTransaction Hide(Fragment fragment) => Op(Command.Hide, fragment, 0, null);

        public FragmentTransaction Show(Fragment fragment) => Op(Command.Show, fragment, 0, null);

        public FragmentTransaction AddToBackStack(string name)
        {
            AddedToBackStack = true;
            Name = name;
            return this;
        }

        public int Commit()
        {
            if (_committed)
            {
                throw new Java.Lang.IllegalStateException("commit already called");
            }

            // Nothing checks saved state here, so Commit does not throw after the activity has
            // saved its state as the library's does, and CommitAllowingStateLoss, which calls it,
            // behaves the same.
            _committed = true;
            _manager.Enqueue(this);
            // Always 0 here; the library returns the back stack entry's identifier when
            // AddToBackStack was called and a negative number otherwise.
            return 0;
        }

        public int CommitAllowingStateLoss() => Commit();

        internal bool Refers(Fragment fragment) => _operations.Any(o => o.Fragment == fragment || o.Replaced.Contains(fragment));

        internal void Apply()
        {
            foreach (var operation in _operations)
            {
                switch (operation.Command)
                {
                    case Command.Replace:
                        foreach (var old in _manager.AddedIn(operation.ContainerId).Where(f => f != operation.Fragment))
                        {
                            operation.Replaced.Add(old);
                            _manager.Remove(old);
                        }

                        Add(operation);
                        break;
                    case Command.Add:
                        Add(operation);
                        break;
                    case Command.Remove:
                        _manager.Remove(operation.Fragment);
                        break;
                    case Command.Detach:
                    case Command.Attach:
                        _manager.SetDetached(operation.Fragment, operation.Command == Command.Detach);
                        break;
                    case Command.Hide:
                    case Command.Show:
                        _manager.SetHidden(operation.Fragment, operation.Command == Command.Hide);
                        break;
                }
            }
        }

        internal void Undo()
        {
            foreach (var operation in Enumerable.Reverse(_operations))
            {
                switch (operation.Command)
                {
                    case Command.Replace:
                    case Command.Add:
                        _manager.Remove(operation.Fragment);
                        foreach (var old in operation.Replaced)
                        {
                            _manager.Add(old);
                        }

                        break;
                    case Command.Remove:
                        _manager.Add(operation.Fragment);
                        break;
                    case Command.Detach:
                    case Command.Attach:
                        _manager.SetDetached(operation.Fragment, operation.Command == Command.Attach);
                        break;
                    case Command.Hide:
                    case Command.Show:
                        _manager.SetHidden(operation.Fragment, operation.Command == Command.Show);
                        break;
                }
            }
        }

        private void Add(Operation operation)
        {
            // The library throws IllegalStateException when a fragment would change its tag or
            // container id; here both are overwritten.
            operation.Fragment.ContainerId = operation.ContainerId;
            if (operation.Tag != null)
            {
                operation.Fragment.Tag = operation.Tag;
            }

            _manager.Add(operation.Fragment);
        }

        private FragmentTransaction Op(Command command, Fragment fragment, int containerId, string tag)
        {
            _operations.Add(new Operation { Command = command, Fragment = fragment ?? throw new ArgumentNullException(nameof(fragment)), ContainerId = containerId, Tag = tag });
            return this;
        }

        private enum Command
        {
            Add,
            Replace,
            Remove,
            Detach,
            Attach,
            Hide,
            Show
        }

        private class Operation
        {
            public Command Command;
            public Fragment Fragment;
            public int ContainerId;
            public string Tag;
            public readonly List<Fragment> Replaced = new List<Fragment>();
        }
    }
}
