/*
 * Builds and runs the app's bottom tab bar: each enabled feature gets a tab, and each tab gets its
 * own content frame that lazily hosts a TabFragment with a separate navigation stack.
 * OnCreatedView registers this instance with the IoC container, builds the tab list and creates
 * the tabs. OnStart wires the tab and messenger handlers and registers for push notifications.
 * Selecting a tab recolours its label, creates or reuses its fragment, navigates it to the tab's
 * root screen and shows only that tab's frame. Other code switches tabs through SetCurrentTab,
 * with an optional target screen, or refreshes them through the reload methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Definition;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Droid.Definition.Attributes;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using FFImageLoading;
using FFImageLoading.Views;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Views;
using Microsoft.AppCenter.Analytics;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Screens
{
    [BackStackRoot]
    public class MainTabFragment : BaseFragment, IMainTab, ISwitchableTab, IHideableTab, IReloadableTab
    {
        /// <summary>
        /// Base for content frame ids on devices older than API 17, offset by tab index; for
        /// example, index 2 gets id 224.
        /// </summary>
        private const int ContentOriginKey = 222;
        private const int DefaultSelectedTabIndex = 0;
        private TextView _itemTitle;
        private ImageViewAsync _itemImage;
        /// <summary>
        /// The three arrays below are indexed by tab position and stay aligned with listTab once
        /// the tabs have been built.
        /// </summary>
        private FrameLayout[] _contentViews;
        private TabFragment[] _tabFragments;
        private ScreenKey[] _screenKeys;
        private int _previousSelectedTab;
        private bool _initTabs;
        private bool _shouldNavigate = true;
        /// <summary>
        /// Per tab: Item1 is the screen key, Item2 the title, Item3 the drawable resource name and
        /// Item4 the remote logo URL.
        /// </summary>
        private List<Tuple<ScreenKey, string, string, string>> listTab;
        const string _grayColor = "#808080";
        private IBrandingConfigs _configs;
        public IBrandingConfigs Configs => _configs ?? (_configs = SimpleIoc.Default.GetInstance<IBrandingConfigs>());
        private int maxChars = 14;

        private TabLayout _tabLayout;
        private FrameLayout _contentContainer;

        protected override int LayoutResource => Resource.Layout.MainTabLayout;
        public bool TabViewHidden
        {
            // Gone rather than Invisible, so the content area can use the space the bar frees.
            get => TabLayout.Visibility == ViewStates.Gone;
            set => TabLayout.Visibility = value ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Falls back to the first tab when the tab layout cannot be resolved.
        /// </summary>
        public int CurrentTabIndex => TabLayout?.SelectedTabPosition ?? DefaultSelectedTabIndex;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            try
            {
                //Register ISwitchableTab for ViewModels dependency injection
                SimpleIoc.Default.Unregister<IMainTab>();
                // Unregistering first lets a newly created view replace the instance registered by
                // an earlier one, so view models resolve the live tab host.
                SimpleIoc.Default.Unregister<ISwitchableTab>();
                SimpleIoc.Default.Unregister<IReloadableTab>();
                SimpleIoc.Default.Register<IMainTab>(() => this);
                SimpleIoc.Default.Register<ISwitchableTab>(() => this);
                SimpleIoc.Default.Register<IReloadableTab>(() => this);
                // Entry order matters: InitViews removes disabled features by these fixed indices.
                // Titles are capped at maxChars characters through GetNameOrDefault.
                listTab = new List<Tuple<ScreenKey, string, string, string>>
                {
                    new Tuple<ScreenKey, string, string, string>(ScreenKey.Home, Configs.Features.GetNameOrDefault(FeatureConstant.Home, AppResources.HomeTab, maxChar: maxChars),
                        "tab_icon_home", Configs.GetLogoUrl(FeatureConstant.Home)),
                    new Tuple<ScreenKey, string, string, string>(ScreenKey.Partners, Configs.Features.GetNameOrDefault(FeatureConstant.LifeStyle, AppResources.MainTabLifeStyleItem, maxChar: maxChars), 
                        "ic_tab_benefits", Configs.GetLogoUrl(FeatureConstant.LifeStyle)),
                    new Tuple<ScreenKey, string, string, string>(ScreenKey.MyServices, Configs.Features.GetNameOrDefault(FeatureConstant.Service, AppResources.MyServicesTab, maxChar: maxChars), 
                       "ic_newspaper", Configs.GetLogoUrl(FeatureConstant.Service)),
                    new Tuple<ScreenKey, string, string, string>(ScreenKey.PartnerInfo, Configs.Features.GetNameOrDefault(FeatureConstant.Health, AppResources.MainTabHealthItem, maxChar: maxChars), 
                        "ic_tab_partners", Configs.GetLogoUrl(FeatureConstant.Health)),
                    new Tuple<ScreenKey, string, string, string>(ScreenKey.More, Configs.Features.GetNameOrDefault(FeatureConstant.More, AppResources.MoreTab, maxChar: maxChars),
                        "tab_icon_menu", Configs.GetLogoUrl(FeatureConstant.More)),
                };
                InitViews();
            }
            catch (Exception)
            {
            }
            // Pending notifications are handled off the UI thread and use this screen's Navigator.
            Task.Run(() => NotificationManager.Instance.Handle(Navigator));

        }

        public override void OnStart()
        {
            base.OnStart();
            // Called on every start; InitEvents detaches before attaching, so handlers never stack
            // up.
            InitEvents();
            var filenameKey = Resources.GetString(Resource.String.FirebasePref);
            var settings = ServiceLocator.Current.GetInstance<SharedPreferencesManager>().GetSharedPreferences(filenameKey, FileCreationMode.Private);
            var keyToken = Resources.GetString(Resource.String.FireBaseToken);
            // The Firebase token comes from private shared preferences and is empty if none has
            // been stored yet.
            var token = settings.GetString(keyToken, string.Empty);
            try
            {
                // Only the service's own ServiceException is caught and reported to analytics; any
                // other exception propagates out of OnStart.
                ServiceLocator.Current.GetInstance<PushManager>().RegisterServiceIfNeeded("", token, DeviceType.Android);
            }
            catch (Dorveza.Core.Services.RF.ServiceException ser)
            {
                //Analytic
                Analytics.TrackEvent("REGISTER_PUSH_NOTIFICATION_ERROR", new Dictionary<string, string>
                {
                    {"Category", "PushNotification" },
                    {"Platform", "Android" },
                    {"DeviceInfo", Android.OS.Build.Model },
                    {"OSVersion", Android.OS.Build.VERSION.Release },
                    {"Exception", ser.ErrorMessage },
                    {"ErrorCode", ser.ErrorCode },
                });
            }
        }

        private void InitViews()
        {
            // Removal goes from the highest index down, so each earlier RemoveAt still targets its
            // original entry. For example, with Health and LifeStyle disabled, RemoveAt(3) runs
            // first and RemoveAt(1) then still hits LifeStyle.
            if (!App.Instance.Configs.IsFeatureEnabled(FeatureConstant.More))
                listTab.RemoveAt(4);
            if (!App.Instance.Configs.IsFeatureEnabled(FeatureConstant.Health))
                listTab.RemoveAt(3);
            if (!App.Instance.Configs.IsFeatureEnabled(FeatureConstant.Service))
                listTab.RemoveAt(2);
            if (!App.Instance.Configs.IsFeatureEnabled(FeatureConstant.LifeStyle))
                listTab.RemoveAt(1);
            if (!App.Instance.Configs.IsFeatureEnabled(FeatureConstant.Home))
                listTab.RemoveAt(0);
            if (listTab != null && listTab.Count > 0)
                InitTabBarItems();
        }

        private void InitEvents()
        {
            // Removing a handler that was never added is a no-op, so -= followed by += leaves
            // exactly one subscription.
            TabLayout.TabSelected -= TabLayout_TabSelected;
            TabLayout.TabSelected += TabLayout_TabSelected;
            TabLayout.TabUnselected -= TabLayout_TabUnselected;
            TabLayout.TabUnselected += TabLayout_TabUnselected;
            Messenger.Default.Unregister<string>(this, "NAVIGATE_TO_MY_DOCTOR", NavigateToMyDoctor);
            Messenger.Default.Register<string>(this, "NAVIGATE_TO_MY_DOCTOR", NavigateToMyDoctor);
        }

        private void NavigateToMyDoctor(string obj)
        {
            // The Consult tab's position depends on which tabs are enabled; without that tab
            // there is nothing to select.
            var position = listTab.FindIndex(tab => tab.Item1 == ScreenKey.PartnerInfo);
            if (position >= 0)
                SetCurrentTab(position, ScreenKey.PartnerInfo);
        }

        private void InitTabBarItems()
        {
            // Without an active membership card, the user is sent to the card screen and no tabs
            // are built; a later call can build them once the card is active.
            if (!AppData.Instance.MembershipCardActived)
            {
                INavigator navigator = ServiceLocator.Current.GetInstance<INavigator>();
                navigator.NavigateTo((int)ScreenKey.MembershipCard, false);
                return;
            }
            // The _initTabs flag ensures the tabs and frames are created only once.
            if (!_initTabs)
            {
                _initTabs = true;
                // Five slots covers the full list; when features are disabled, the trailing slots
                // stay unused.
                _tabFragments = new TabFragment[5];
                _contentViews = new FrameLayout[5];
                _screenKeys = new ScreenKey[5];
                // All tabs are added before any is configured, because InitTabBarItem looks tabs
                // up by position.
                for (int i = 0; i < listTab.Count; i++)
                {
                    AddContentView(i);
                    var newTab = TabLayout.NewTab();
                    newTab.SetCustomView(Resource.Layout.TabBarViewItemLayout);
                    TabLayout.AddTab(newTab);
                }

                for (int i = 0; i < listTab.Count; i++)
                {
                    InitTabBarItem(i, listTab[i].Item2, listTab[i].Item3.GetDrawable(), listTab[i].Item1, listTab[i].Item4);
                }

                // SetTabView is called directly because Select may not raise TabSelected here: the
                // first added tab can already be selected, and the handlers are attached only in
                // OnStart. The direct call loads the first tab's content.
                var tab1 = TabLayout.GetTabAt(DefaultSelectedTabIndex);
                tab1.Select();
                SetTabView(tab1, true);
            }
        }

        private void AddContentView(int index)
        {
            var fragment = new FrameLayout(Android.App.Application.Context);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr1)
            {
                // Each frame needs a unique id because fragment transactions use it as the
                // container to replace.
                fragment.Id = View.GenerateViewId();
            }
            else
            {
                fragment.Id = ContentOriginKey + index;
            }

            var layoutParams = new ViewGroup.LayoutParams(
                ViewGroup.LayoutParams.MatchParent,
                ViewGroup.LayoutParams.MatchParent);

            fragment.LayoutParameters = layoutParams;
            // All frames are stacked in the same container; SelectTab switches between them by
            // toggling visibility.
            ContentContainer.AddView(fragment);

            _contentViews[index] = fragment;
        }

        private void TabLayout_TabUnselected(object sender, TabLayout.TabUnselectedEventArgs e)
        {
            // Remembered so a blocked selection can fall back to this tab.
            _previousSelectedTab = e.Tab.Position;
            SetTabView(e.Tab, false);
        }
        private void TabLayout_TabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            // The check uses the position, not the screen key, so it applies to whichever feature
            // sits second after removals. For example, with LifeStyle disabled, MyServices is at
            // position 1.
            if (e.Tab.Position == 1 && !AppData.Instance.MembershipCardActived)
            {
                // Reselecting the previous tab undoes the switch before the message is shown.
                TabLayout.GetTabAt(_previousSelectedTab).Select();
                IDialogServiceEx dialogServiceEx = ServiceLocator.Current.GetInstance<IDialogServiceEx>();
                dialogServiceEx.ShowMessage("You must be a Member to access this screen", "", "OK", null);
            }
            else
                SetTabView(e.Tab, true);
        }

        private void InitTabBarItem(int position, string title, int imageID, ScreenKey screenKey, string logoUrl = "")
        {
            var tabItem = TabLayout.GetTabAt(position).CustomView;
            // These fields are overwritten on each call and end up pointing at the last configured
            // tab's views.
            _itemTitle = tabItem.FindViewById<TextView>(Resource.Id.tvItemTitle);
            _itemImage = tabItem.FindViewById<ImageViewAsync>(Resource.Id.ivItemImage);
            var layoutItem = tabItem.FindViewById<LinearLayout>(Resource.Id.lnlTabItem);
            layoutItem.SetBackgroundColor(ColorUtils.FromHex(App.Instance.Configs.MenuBackgroundColor));
            _itemTitle.Text = title;
            // The bundled icon shows first and is replaced if a configured logo URL loads.
            _itemImage.SetImageResource(imageID);
            if (!string.IsNullOrEmpty(logoUrl))
            {
                // The image is downsampled to the view's current measured size.
                ImageService.Instance.LoadUrl(logoUrl).DownSample(_itemImage.Width, _itemImage.Height).Into(_itemImage);
            }
#pragma warning disable
            // The first tab starts in the selected colour because it is the default selection.
            if (position == 0)
            {
                var color = ColorUtils.FromHex(App.Instance.Configs.MainColor2);
                _itemTitle.SetTextColor(color);
            }
            else
            {
                _itemTitle.SetTextColor(ColorUtils.FromHex(_grayColor));
            }
            // Used by SelectTab to decide where each tab's fragment navigates.
            _screenKeys[position] = screenKey;
#pragma warning restore
        }

        private void SetTabView(TabLayout.Tab tab, bool selected)
        {
            var tabItem = tab.CustomView;
#pragma warning disable
            if (tabItem != null)
            {
                var tvItemTitle = tabItem.FindViewById<TextView>(Resource.Id.tvItemTitle);
                var ivItemImage = tabItem.FindViewById<ImageView>(Resource.Id.ivItemImage);
                if (selected)
                {
                    var color = ColorUtils.FromHex(App.Instance.Configs.MainColor2);
                    tvItemTitle.SetTextColor(color);
                }
                else
                {
                    tvItemTitle.SetTextColor(ColorUtils.FromHex(_grayColor));
                }
            }
#pragma warning restore
            // Colours are updated first, then the content is shown or hidden.
            SelectTab(tab.Position, selected);
        }

        private void SelectTab(int selectedIndex, bool selected)
        {
#pragma warning disable
            var contentView = _contentViews[selectedIndex];

            if (selected)
            {
                var fragment = _tabFragments[selectedIndex];

                // The fragment is created on the first selection and cached, so its navigation
                // stack survives later tab switches.
                if (fragment == null)
                {
                    fragment = GetTabFragment();
                    ReplaceFragment(contentView, fragment);
                    _tabFragments[selectedIndex] = fragment;
                }

                // False only while SetCurrentTab selects a tab; this stops the tab's root screen
                // from being pushed before the requested one.
                if (_shouldNavigate)
                {
                    var screenId = _screenKeys[selectedIndex];
                    fragment.NavigateTo(screenId);
                }

                contentView.Visibility = ViewStates.Visible;
            }
            else
            {
                // Invisible keeps the frame laid out while it is not shown.
                contentView.Visibility = ViewStates.Invisible;
            }
#pragma warning restore
        }

        private void ReplaceFragment(FrameLayout contentView, TabFragment tabFragment)
        {
            // CommitAllowingStateLoss lets the commit proceed even after the activity has saved
            // its state, at the cost of losing it on restore.
            ChildFragmentManager.BeginTransaction().Replace(contentView.Id, tabFragment).CommitAllowingStateLoss();
        }

        private TabFragment GetTabFragment()
        {
            // The fragment navigates through the host's Navigator and is tied to this screen's
            // key.
            TabFragment fragment = new TabFragment
            {
                ContainerScreenNavigator = Navigator as Dorveza.Droid.Views.Navigator.Navigator,
                ContainerScreenKey = Key
            };
            return fragment;
        }
        public void SetCurrentTab(int position, ScreenKey screenId, object parameter = null)
        {
            // Navigation is suppressed during Select so that the caller's screen and parameter are
            // pushed instead of the tab's root.
            _shouldNavigate = false;
#pragma warning disable
            var tab = TabLayout.GetTabAt(position);
            tab.Select();
            _shouldNavigate = true;
            var fragment = _tabFragments[position];
            fragment.NavigateTo(screenId, parameter);
#pragma warning restore
        }

        public void SetCurrentTab(int position)
        {
#pragma warning disable
            var tab = TabLayout.GetTabAt(position);
            tab.Select();
#pragma warning restore
        }

        public void ReloadAllDataAboutAgent()
        {
#pragma warning disable
            // The tab bar is shown again, the first two tab slots are refreshed, and the view
            // returns to the first tab.
            TabViewHidden = false;
            _tabFragments[0]?.Invalidate();
            _tabFragments[1]?.Invalidate();
            SetCurrentTab(0);
#pragma warning restore
        }

        public void InvalidateAllTabs()
        {
            // The array exists only after the tabs are built, and slots for tabs never opened stay
            // null.
            if (_tabFragments != null)
            {
                foreach (var tabFragment in _tabFragments)
                {
                    tabFragment?.Invalidate();
                }
            }
        }

        /// <summary>
        /// Both views are looked up on first access and cached afterwards.
        /// </summary>
        private TabLayout TabLayout => _tabLayout ?? (_tabLayout = RootView.FindViewById<TabLayout>(Resource.Id.tlMainTab));
        private FrameLayout ContentContainer => _contentContainer ?? (_contentContainer = FindViewById<FrameLayout>(Resource.Id.flContent));
    }
}
