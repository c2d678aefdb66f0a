/*
 * Provides the shared base for fragments that show a grid of items over a background image, with a
 * variant that also owns a view model. The view model is created on first read, either from its
 * parameterless constructor or from the service locator, and always receives the fragment's
 * current navigator. Bindings are built on resume and torn down on pause, while view model
 * messages are registered in OnCreate and unregistered in OnDestroy. OnDetach cleans up the view
 * model and drops it, so the next read of ViewModel builds a fresh one.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Helpers;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Droid.Views.GridLayout;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Zalvenia.ElreRio.Droid.Screens
{
	internal abstract class BaseGridLayoutFragment<THeader, TViewModel> : BaseGridLayoutFragment<THeader>
		where THeader : ZalveniaHeader
		where TViewModel : BaseViewModel
	{
		/// <summary>
		/// Guards SetBindingsIfNeed so that SetBindings runs only once per bound period.
		/// </summary>
		readonly object _locker = new object();
		/// <summary>
		/// Filled by SetBindings in subclasses; every entry is detached and the list cleared on
		/// pause.
		/// </summary>
		protected readonly List<Binding> _bindings = new List<Binding>();
		protected TViewModel _viewModel;
		/// <summary>
		/// True between a completed SetBindings and the next RemoveBindings.
		/// </summary>
		bool _isBound;

		protected abstract void SetBindings();

		#region Properties

		public TViewModel ViewModel
		{
			get
			{
				if (_viewModel == null)
				{
					TViewModel temp;
					// A new instance comes from the public parameterless constructor if TViewModel
					// has one, and otherwise from the service locator; when the flag is false, the
					// locator is used directly.
					if (IsCreatedAsANewInstance)
					{
						var types = new Type[] { };
						var constructor = typeof(TViewModel).GetConstructor(types);
						if (constructor != null)
						{
							var constructorInfoObj = constructor;
							var arg = types;
							temp = (TViewModel)constructorInfoObj.Invoke(arg);
						}
						else
						{
							temp = ServiceLocator.Current.GetInstance<TViewModel>();
						}
					}
					else
					{
						temp = ServiceLocator.Current.GetInstance<TViewModel>();
					}
					// Goes through SetViewModel so the new instance receives the current
					// Navigator.
					SetViewModel(temp);
				}
				return _viewModel;
			}
			set
			{
				SetViewModel(value);
			}
		}

		void SetViewModel(TViewModel viewModel)
		{
			if (viewModel != _viewModel)
			{
				_viewModel = viewModel;
				// A null view model is stored as-is, and no navigator is assigned to it.
				if (_viewModel != null) { _viewModel.Navigator = Navigator; }
			}
		}

		public override INavigator Navigator
		{
			get { return base.Navigator; }
			set
			{
				// Sets the base value first, so that reading ViewModel below creates it with the
				// new navigator if it does not exist yet.
				base.Navigator = value;
				ViewModel.Navigator = value;
			}
		}

		#endregion Properties

		#region Override Method

		public override void OnDetach()
		{
			base.OnDetach();
			// Reading ViewModel here creates one if none exists, so Cleanup runs on an instance
			// either way.
			ViewModel?.Cleanup();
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

		#endregion Override Method

		#region Helper Method

		protected virtual void RemoveBindings()
		{
			// Null entries are skipped; resetting the flag lets the next OnResume rebind.
			_bindings.ForEach(x => { x?.Detach(); });
			_bindings.Clear();

			_isBound = false;
		}

		void SetBindingsIfNeed()
		{
			// The outer check avoids taking the lock once bound, and the inner check stops a
			// second caller that waited on the lock from binding again.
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

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			ViewModel.RegisterMessages();
		}

		public override void OnDestroy()
		{
			ViewModel.UnregisterMessages();
			base.OnDestroy();
		}

		#endregion Helper Method
	}

	internal abstract class BaseGridLayoutFragment<THeader> : BaseFragmentWithDynamicHeader<THeader>
        where THeader: ZalveniaHeader
	{
		Views.GridLayout.GridLayout _gridLayout;
		AppCompatImageView _backgroundImageView;

		protected override int LayoutResource => Resource.Layout.fragment_base_grid;

		#region Properties

		/// <summary>
		/// Looked up once and cached; if the lookup returns null, it is retried on the next access.
		/// </summary>
		Views.GridLayout.GridLayout GridLayout => _gridLayout ?? (_gridLayout = FindViewById<Views.GridLayout.GridLayout>(Resource.Id.gridLayout));
		AppCompatImageView BackgroundImageView => _backgroundImageView ?? (_backgroundImageView = FindViewById<AppCompatImageView>(Resource.Id.backgroundImageView));

		#endregion Properties

		protected void SetItems(IGridLayoutAdapter adapter)
		{
			GridLayout.SetItems(adapter);
		}

		protected void SetBackgroundResource(int resourceId)
		{
            BackgroundImageView.SetBackgroundResource(resourceId);
		}
	}
}
