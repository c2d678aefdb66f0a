/*
 * Wraps a child WebViewFragment inside a header layout. The non-generic base puts the web fragment
 * into its container once the view exists and forwards LoadUrl calls to it. The generic subclass
 * adds a view model that is created on first access, and it pushes the fragment's Navigator into
 * that view model. It also ties bindings to resume/pause and messenger registration to
 * create/destroy.
 */
using GalaSoft.MvvmLight.Helpers;
using Microsoft.Practices.ServiceLocation;
using System;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Screens;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Android.OS;
using Android.Support.V4.App;
using System.Linq.Expressions;
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Resources;
using System.Collections.Generic;
using Dorveza.Core.Interfaces.Views;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// Subclasses supply SetBindings and add each Binding to _bindings, so the bindings can be
    /// detached on pause.
    /// </summary>
    abstract class WebViewFragmentWithHeader<THeader, TViewModel> : WebViewFragmentWithHeader<THeader> where THeader : ZalveniaHeader where TViewModel : BaseViewModel
    {
        private readonly object _locker = new object();
        protected readonly List<Binding> _bindings = new List<Binding>();
        private bool _isBound = false;
        protected TViewModel _viewModel;

        protected abstract void SetBindings();

        public TViewModel ViewModel
        {
            get
            {
                // Creates the view model on first read. A new instance uses a public parameterless
                // constructor if there is one and otherwise the ServiceLocator. A reused instance
                // always comes from the ServiceLocator.
                if (_viewModel == null)
                {
                    TViewModel viewModel;
                    if (IsCreatedAsANewInstance)
                    {
                        // Create ViewModel instance
                        var parameterlessConstructor = new Type[] { };
                        // An empty Type array looks up the parameterless constructor; the result
                        // is null when there is none.
                        var parameterlessContructorInfo = typeof(TViewModel).GetConstructor(parameterlessConstructor);
                        if (parameterlessContructorInfo != null)
                        {
                            viewModel = (TViewModel)parameterlessContructorInfo.Invoke(parameterlessConstructor);
                        }
                        else
                        {
                            viewModel = ServiceLocator.Current.GetInstance<TViewModel>();
                        }
                    }
                    else
                    {
                        // Use an instance from ServiceLocator
                        viewModel = ServiceLocator.Current.GetInstance<TViewModel>();
                    }
                    SetViewModel(viewModel);
                }
                return _viewModel;
            }
            set { SetViewModel(value); }
        }

        private void SetViewModel(TViewModel viewModel)
        {
            // Ignores a repeat of the current instance. Otherwise it gives the new view model this
            // fragment's Navigator.
            if (viewModel == _viewModel) return;

            _viewModel = viewModel;

            if (_viewModel != null)
            {
                _viewModel.Navigator = Navigator;
            }
        }

        public override INavigator Navigator
        {
            get => base.Navigator;
            set
            {
                base.Navigator = value;

                // Reading ViewModel here creates a view model if none exists yet.
                ViewModel.Navigator = value;
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();

            // Cleans up the view model and drops it, so the next access builds or fetches a fresh
            // one.
            _viewModel?.Cleanup();
            _viewModel = default(TViewModel);
        }
        public override void OnPause()
        {
            base.OnPause();

            RemoveBindings();
        }
        public override void OnResume()
        {
            // Bindings are applied before base.OnResume runs.
            SetBindingsIfNeed();

            base.OnResume();
        }
        /// <summary>
        /// Detaches every binding, clears the list and resets the flag, so the next resume binds
        /// again.
        /// </summary>
        protected virtual void RemoveBindings()
        {
            _bindings.ForEach(x => { x?.Detach(); });
            _bindings.Clear();
            _isBound = false;
        }
        private void SetBindingsIfNeed()
        {
            if (!_isBound)
            {
                // Double-checked lock, so SetBindings runs once between removals even if two
                // threads arrive together.
                lock (_locker)
                {
                    if (!_isBound)
                    {
                        SetBindings();
                        _isBound = true;
                    }
                }
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Message registration follows the base OnCreate, and OnDestroy unregisters before the
            // base teardown.
            ViewModel.RegisterMessages();
        }

        public override void OnDestroy()
        {
            ViewModel.UnregisterMessages();

            base.OnDestroy();
        }
    }
    abstract class WebViewFragmentWithHeader<THeader> : BaseFragmentWithDynamicHeader<THeader> where THeader : ZalveniaHeader {
        protected WebViewFragment childFragment;

        protected override int LayoutResource => Resource.Layout.intermediary_web_view_wrapper;

        protected override void OnCreatedView(Android.Views.LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            SetUpWebFragment();
        }

        /// <summary>
        /// Replaces whatever is in the container with a new web fragment each time the view is
        /// created. Commit only schedules the transaction, so the child is attached later.
        /// </summary>
        private void SetUpWebFragment()
        {
            childFragment = new WebViewFragment();
            ChildFragmentManager
                .BeginTransaction()
                .Replace(Resource.Id.intermediary_web_view_wrapper_container, childFragment)
                .Commit();
        }

        /// <summary>
        /// childFragment stays null until OnCreatedView has run, so this is only usable after the
        /// view is created.
        /// </summary>
        public void LoadUrl(string url)
        {
            childFragment.LoadUrl(url);
        }
		
		public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders)
        {
            childFragment.LoadUrl(url, additionalHttpHeaders);
        }
    }
}
