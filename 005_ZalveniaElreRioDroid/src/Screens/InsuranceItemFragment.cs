/*
 * Provides two abstract fragment bases for insurance screens that show a sub-tab strip under a
 * dynamic header. The one-parameter base inflates a sub-tab layout and fills a SubTabViewAdapter
 * from TabItems when the view is created. It selects the tab at the constructor's position when
 * data loads. The two-parameter base adds a lazily obtained view model that shares the fragment's
 * Navigator and receives messages from OnCreate until OnDestroy. It builds bindings on resume and
 * removes them on pause, so SetBindings runs once for each resumed period.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.Models;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Helpers;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.DynamicItemsView;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
	public abstract class InsuranceItemFragment<THeaderView, TViewModel> : InsuranceItemFragment<THeaderView>
			where THeaderView : ZalveniaHeader
			where TViewModel : BaseViewModel

	{
		#region ViewModel field

		private readonly object _locker = new object();
		private bool _isBound;

		protected TViewModel _viewModel;
		protected readonly List<Binding> _bindings = new List<Binding>();

		/// <summary>
		/// Set data binding in this method
		/// </summary>
		protected abstract void SetBindings();


		#endregion

		#region ViewModel Properties


		public new TViewModel ViewModel
		{
			get
			{
				if (_viewModel != null)
					return _viewModel;

				TViewModel viewModel;

				// A new-instance fragment builds its own view model through a parameterless
				// constructor when one exists, falling back to the service locator otherwise.
				if (IsCreatedAsANewInstance)
				{
					var parameterlessConstructorInfo = typeof(TViewModel).GetConstructor(new Type[0]);
					viewModel = parameterlessConstructorInfo != null ? (TViewModel)parameterlessConstructorInfo.Invoke(new object[0]) : ServiceLocator.Current.GetInstance<TViewModel>();
				}
				else
				{
					viewModel = ServiceLocator.Current.GetInstance<TViewModel>();
				}

				SetViewModel(viewModel);

				return _viewModel;

			}
			set
			{
				SetViewModel(value);

			}
		}

		public override INavigator Navigator
		{
			get
			{
				return base.Navigator;
			}

			set
			{
				base.Navigator = value;
				// Reading ViewModel here may create the view model if none exists yet, which then
				// takes the new navigator.
				ViewModel.Navigator = value;
			}
		}
		#endregion

		#region Constructor
		protected InsuranceItemFragment()
		{

		}

		protected InsuranceItemFragment(int currentItemPosition) : base(currentItemPosition)
		{

		}
		#endregion

		#region Method
		void SetViewModel(TViewModel viewModel)
		{
			// Assigning the same reference again is a no-op, so the navigator is not reassigned.
			if (viewModel == _viewModel)
			{
				return;
			}

			_viewModel = viewModel;
			if (_viewModel != null)
			{
				_viewModel.Navigator = Navigator;
			}
		}

		public override void OnDetach()
		{
			base.OnDetach();
			ViewModel?.Cleanup();
			// After detach the field is cleared, so the next ViewModel read obtains a view model
			// again.
			ViewModel = default(TViewModel);
		}
		#endregion

		#region Fragment life cycle
		public override void OnPause()
		{
			base.OnPause();
			RemoveBindings();
		}

		public override void OnResume()
		{
			// Bindings are created before base.OnResume runs.
			SetBindingsIfNeed();
			base.OnResume();
		}

		protected virtual void RemoveBindings()
		{
			// Null entries in the list are skipped, and the list is emptied afterwards so the next
			// resume starts fresh.
			_bindings.ForEach(x =>
			{
				if (x != null)
				{
					x.Detach();
				}
			});
			_bindings.Clear();
			_isBound = false;
		}

		void SetBindingsIfNeed()
		{
			// Double-checked flag inside the lock, so concurrent callers cannot run SetBindings
			// twice before the flag is set.
			if (_isBound == false)
			{
				lock (_locker)
				{
					if (_isBound == false)
					{
						SetBindings();
						_isBound = true;
					}
				}
			}
		}
		#endregion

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

	}

	public abstract class InsuranceItemFragment<THeaderView> : BaseFragmentWithDynamicHeader<THeaderView>
			where THeaderView : ZalveniaHeader

	{
		/// <summary>
		/// Defaults to 0, the first tab, when the parameterless constructor is used.
		/// </summary>
		protected int _currentItemPosition;

		private SubTabView _subTabView;

		protected override int LayoutResource => Resource.Layout.view_base_fragment_sub_tab_with_dynamic_header;
		/// <summary>
		/// Looked up once and cached, so it is only valid after the layout has been inflated.
		/// </summary>
		protected SubTabView SubTabView => _subTabView ?? (_subTabView = FindViewById<SubTabView>(Resource.Id.subTabView));

		protected abstract IEnumerable<SubTabItem> TabItems { get; }

		#region Constructor
		protected InsuranceItemFragment()
		{

		}

		protected InsuranceItemFragment(int currentItemPosition)
		{
			_currentItemPosition = currentItemPosition;
		}
		#endregion

		protected override void OnCreatedView(LayoutInflater inflater)
		{
			Initialize();
		}

		private void Initialize()
		{
			SubTabView.Style = SubTabView.HeaderStyle.NonFullWidth;

			// Uses the child fragment manager because the tab pages are fragments nested inside
			// this one.
			var adapter = GetSubTabViewAdapter(ChildFragmentManager);
			adapter.Items = TabItems;
			SubTabView.Adapter = adapter;
		}

		protected virtual SubTabViewAdapter GetSubTabViewAdapter(FragmentManager fragmentManager)
		{
			return new SubTabViewAdapter(fragmentManager);
		}

		protected override void RegisterEvents()
		{
			base.RegisterEvents();
			SubTabView.OnItemSelected += OnItemSelected;
		}

		protected override void UnregisterEvents()
		{
			base.UnregisterEvents();
			SubTabView.OnItemSelected -= OnItemSelected;
		}

		protected virtual void OnItemSelected(object sender, int e)
		{

		}

		protected override void LoadData(object arg)
		{
			base.LoadData(arg);

			SubTabView.SetCurrentItem(_currentItemPosition);
		}
	}
}
