/*
 * Provides fragment bases that stack a typed header above the fragment's content and tie that
 * content to a view model. The single-parameter class builds the root once: a vertical
 * LinearLayout holding a header created by reflection and the inflated view. It also records which
 * main tab it was created under and applies its tab-bar visibility whenever that tab is current.
 * The two-parameter class adds a lazily resolved view model that shares the fragment's Navigator
 * and registers its messages in OnCreate. Subclass bindings are removed on every pause and
 * recreated on the next resume.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Definition;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.ViewModels;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using FFImageLoading;
using FFImageLoading.Transformations;
using FFImageLoading.Views;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.ServiceLocation;

using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public abstract class BaseFragmentWithDynamicHeader<THeader, TViewModel> : BaseFragmentWithDynamicHeader<THeader>
        where THeader : ZalveniaHeader
        where TViewModel : BaseViewModel
	{
		bool _isBound;
		private readonly object _locker = new object();
		protected TViewModel _viewModel;
		
		/// <summary>
		/// Subclasses add the bindings they create in SetBindings to this list, so RemoveBindings
		/// can detach them on pause.
		/// </summary>
		protected readonly List<Binding> _bindings = new List<Binding>();
		protected abstract void SetBindings();
        #region ViewModel
        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public TViewModel ViewModel
        {
            // Resolves the view model on first access. A new-instance fragment builds its own
            // through a parameterless constructor when one exists and otherwise falls back to the
            // service locator; any other fragment takes the locator's instance. Whichever is
            // chosen passes through SetViewModel so it receives the Navigator.
            get
            {
                if (_viewModel == null)
                {
                    TViewModel viewModel;
                    if (IsCreatedAsANewInstance)
                    {
                        var constructor = typeof(TViewModel).GetConstructor(new Type[] { });
                        if (constructor != null)
                        {
                            viewModel = (TViewModel)constructor.Invoke(new object[] { });
                        }
                        else
                        {
                            viewModel = ServiceLocator.Current.GetInstance<TViewModel>();
                        }

                    }
                    else
                    {
                        viewModel = ServiceLocator.Current.GetInstance<TViewModel>();
                    }
                    SetViewModel(viewModel);
                }

                return _viewModel;
            }
            set
            {
                SetViewModel(value);
            }
        }
		/// <summary>
		/// Assigning the same instance again does nothing. Assigning null leaves _viewModel null,
		/// so the next getter call resolves a new one.
		/// </summary>
		void SetViewModel(TViewModel viewModel)
		{
            if (viewModel != _viewModel)
            {
                _viewModel = viewModel;

                if (_viewModel != null)
                {
                    _viewModel.Navigator = Navigator;
                }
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
				// Base is set first because reading ViewModel here may create it, and SetViewModel
				// then copies the already-updated base Navigator.
				base.Navigator = value;
				ViewModel.Navigator = value;
			}
		}

		/// <summary>
		/// After Cleanup the reference is dropped, so a later access resolves a fresh view model
		/// rather than reusing the cleaned one.
		/// </summary>
		public override void OnDetach()
		{
			base.OnDetach();
			ViewModel?.Cleanup();

            // set view model to null for desposed it
            ViewModel = null;
		}

		public override void OnPause()
		{
			base.OnPause();
			RemoveBindings();
		}

		public override void OnResume()
		{
			// Bindings are set before base.OnResume runs. SetBindingsIfNeed uses a double-checked
			// lock on _isBound, so SetBindings runs only once until RemoveBindings clears the
			// flag.
			SetBindingsIfNeed();
			base.OnResume();
		}

		protected virtual void RemoveBindings()
		{
			// Null entries are skipped. Clearing the list and the flag lets the next resume
			// rebuild every binding from scratch.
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

        public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
            ViewModel.RegisterMessages();
		}

        public override void OnStart()
        {
            base.OnStart();
            // Paints both the wrapping root and the fragment's View with the configured
            // BackgroundColor2, so the header container and the content share one colour.
            var zalveniaBackgroundColor = ColorUtils.FromHex(App.Instance.Configs.BackgroundColor2);
            if (RootView != null)
            {
                RootView.SetBackgroundColor(zalveniaBackgroundColor);
            }

            View?.SetBackgroundColor(zalveniaBackgroundColor);
        }
        public override void OnDestroy()
        {
            // Unregisters before the base teardown. In the fragment lifecycle this precedes
            // OnDetach, which later cleans up and drops the view model.
            ViewModel.UnregisterMessages();
            base.OnDestroy();
        }
    }

    public abstract class BaseFragmentWithDynamicHeader<THeader> : BaseFragment where THeader : ZalveniaHeader
    {
        public bool TabBarHidden { get; set; }

        public THeader HeaderView { get; private set; }

        public int BelongToTabPosition { get; private set; }

        /// <summary>
        /// Any failure resolving the main tab from the service locator yields null, so the tab
        /// logic below does nothing when no main tab is registered.
        /// </summary>
        private IMainTab MainTab
        {
            get
            {
                try
                {
                    return ServiceLocator.Current.GetInstance<IMainTab>();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The root is built once and reused on later calls, keeping the header and content
            // when the view is recreated; later calls only reapply the tab-bar state.
            if (RootView == null)
            {
                HeaderView = GetHeaderView(inflater.Context);
                var view = base.OnCreateView(inflater, container, savedInstanceState);
                var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                view.LayoutParameters = layoutParams;

                if (HeaderView == null)
                {
                    throw new Exception("Cannot initialize header view");
                }

                // Create parent container of view
                var linearLayout = new LinearLayout(Application.Context)
                {
                    Orientation = Orientation.Vertical
                };

                // A membership header's button opens the quick access screen with the card-tab
                // parameter. It uses the navigator from the service locator rather than this
                // fragment's own.
                if (HeaderView is MembershipHeader)
                {
                    var header = HeaderView as MembershipHeader;
                    header.OnMembershipButtonClicked += (sender, e) =>
                    {
                        var navigator = ServiceLocator.Current.GetInstance<INavigator>();
                        navigator.NavigateTo((int)ScreenKey.QuickAccess, "SET_MY_CARD_TAB", false);
                    };
                }
                linearLayout.AddView(HeaderView);
                linearLayout.AddView(view);
                RootView = linearLayout;

                // Records the tab that is active at creation, or 0 when no main tab is available.
                BelongToTabPosition = MainTab?.CurrentTabIndex ?? 0;
            }

            // Only a fragment on its owning tab changes tab-bar visibility. For example, a
            // fragment created under tab 2 leaves the bar alone if its view is recreated while tab
            // 0 is current.
            if (MainTab != null && MainTab.CurrentTabIndex == BelongToTabPosition)
            {
                SetTabBarState(TabBarHidden);
			}

            return RootView;
        }

        /// <summary>
        /// Closes the soft keyboard over this screen.
        /// </summary>
        protected void HideKeyboard()
        {
            View?.HideKeyboard();
        }

        void SetTabBarState(bool tabBarHidden)
        {
            if (MainTab != null)
            {
                MainTab.TabViewHidden = tabBarHidden;
            }
        }

        /// <summary>
        /// Needs a public constructor that takes only a Context; without one this throws instead of
        /// returning null.
        /// </summary>
        THeader GetHeaderView(Android.Content.Context context)
        {
            var constructor = typeof(THeader).GetConstructor(new Type[] { typeof(Android.Content.Context) });
            if (constructor == null)
            {
                throw new Exception("THeader must have a constructor which has a context as parameter");
            }
            var instance = constructor.Invoke(new object[] { context }) as THeader;
            return instance;
		}
    }
}
