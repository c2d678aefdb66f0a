/*
 * Generic fragment base that ties a view model to the fragment lifecycle. The view model is
 * resolved lazily on first access, either built through its parameterless constructor or taken
 * from the ServiceLocator, and it always receives the fragment's Navigator. Bindings are created
 * on resume and torn down on pause. Messages are registered in OnCreate and unregistered in
 * OnDestroy, and the view model is cleaned up and dropped on detach.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;

namespace Dorveza.Droid.Views
{
    public abstract class BaseFragment<TViewModel> : BaseFragment where TViewModel : BaseViewModel
    {
        #region Fields
        protected TViewModel _viewModel;        
        private bool _isBound;
        #endregion

        #region Abstract methdos

        /// <summary>
        /// Subclasses create their MvvmLight bindings here and add them to _bindings, so
        /// RemoveBindings can detach them on pause; it runs at most once per resume cycle.
        /// </summary>
        protected virtual void SetBindings()
        {
        }

        #endregion

        #region ViewModel

        public override INavigator Navigator
        {
            get => base.Navigator; set
            {
                base.Navigator = value;
                // Reading ViewModel here creates one if none exists yet, so setting the navigator
                // also forces view model creation.
                ViewModel.Navigator = value;
            }
        }

        public TViewModel ViewModel
        {
            get
            {
                if (_viewModel == null)
                {
                    TViewModel viewModel;
                    // Fresh instances prefer a parameterless constructor found by reflection, so
                    // each fragment gets its own view model; if the type has none, the locator
                    // instance is used, as in the else branch.
                    if (IsCreatedAsANewInstance)
                    {
                        var emptyParamTypes = new Type[0];
                        var classConstructor = typeof(TViewModel).GetConstructor(emptyParamTypes);

                        if (classConstructor != null)
                            viewModel = (TViewModel)classConstructor.Invoke(emptyParamTypes);
                        else
                            viewModel = ServiceLocator.Current.GetInstance<TViewModel>();
                    }
                    else
                        viewModel = ServiceLocator.Current.GetInstance<TViewModel>();


                    SetViewModel(viewModel);
                }

                return _viewModel;
            }
            set => SetViewModel(value);
        }

        private void SetViewModel(TViewModel viewModel)
        {
            if (viewModel != _viewModel)
            {
                _viewModel = viewModel;
                if (_viewModel != null)
                    _viewModel.Navigator = Navigator;
            }
        }

        #endregion

        #region Binding

        protected readonly List<Binding> _bindings = new List<Binding>();
        private readonly object _locker = new object();

        public override void OnDetach()
        {
            base.OnDetach();
            _viewModel?.Cleanup();
            // Setting null lets the next ViewModel read build or resolve a new one if the fragment
            // is attached again.
            ViewModel = null;
        }

        public override void OnPause()
        {
            base.OnPause();
            RemoveBindings();
        }

        public override void OnResume()
        {
            SetBindingsIfNeed();

            base.OnResume();
        }

        protected virtual void RemoveBindings()
        {
            _bindings.ForEach(x =>
                {
                    if (x != null)
                        x.Detach();
                }
            );
            _bindings.Clear();
            // Reset so that the next OnResume calls SetBindings again.
            _isBound = false;
        }

        private void SetBindingsIfNeed()
        {
            // Double-checked flag: the outer test skips the lock in the common case, and the inner
            // one stops two callers from both running SetBindings.
            if (!_isBound)
            {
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
        #endregion

        #region Messages
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // This is usually the first ViewModel read, so the view model is created here.
            ViewModel.RegisterMessages();
        }

        public override void OnDestroy()
        {
            ViewModel.UnregisterMessages();
            // Only fragments that built their own view model clean it up here; a locator-provided
            // one is left in place.
            if (IsCreatedAsANewInstance)
            {
                _viewModel?.Cleanup();
                ViewModel = null;
            }

            base.OnDestroy();
        }
        #endregion
    }
}
