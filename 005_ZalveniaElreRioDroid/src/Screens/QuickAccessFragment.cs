/*
 * Hosts the quick access sub-tabs and a clinic list overlay. The tabs come from the view model,
 * and LoadData can pick the starting tab through an argument string. When the view model's Clinics
 * change, the list is filled and shown, but the first change after creation or a reset is skipped
 * through _isFirstInit. Messenger messages rebuild the header when a membership card lookup
 * completes and hide the list when other screens ask for it. OnPause, a clinic pick, a tap on the
 * overlay and a notification tap all hide the list; OnPause and the notification tap also set the
 * skip flag again.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.Models;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Implementations;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class QuickAccessFragment : BaseFragmentWithDynamicHeader<CommonHeader, QuickAccessViewModel>
    {
        /// <summary>
        /// Messenger token other code can send with any string to hide the clinic list and reset
        /// _isFirstInit.
        /// </summary>
        public const string HIDE_CLINIC_LIST_WHEN_NAVIGATE_OUT = "HIDE_CLINIC_LIST_WHEN_NAVIGATE_OUT";
        private SubTabView _subTabView;
        private LinearLayout _clinicListContainerView;
        private RecyclerView _rvClinics;
        private ClinicsAdapter _clinicsAdapter;
        /// <summary>
        /// While true, the next Clinics change only clears this flag and the list stays hidden.
        /// </summary>
        private bool _isFirstInit = true;

        protected override int LayoutResource => Resource.Layout.fragment_quick_access;
        private SubTabView SubTabView => _subTabView ?? (_subTabView = FindViewById<SubTabView>(Resource.Id.subTabView));

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            var tabItems = ViewModel.GetTabItems();
            var adapter = new QuickAccessSubTabViewAdapter(ChildFragmentManager)
            {
                Items = tabItems
            };
            // With three or more tabs the header switches to NonFullWidth style; with fewer it
            // keeps the default.
            if (tabItems.Count >= 3)
            {
                SubTabView.Style = SubTabView.HeaderStyle.NonFullWidth;
            }
            SubTabView.Adapter = adapter;

            // The views must be looked up before SetupTableView and HideClinicListContainer, which
            // use _rvClinics and _clinicListContainerView.
            MappingClinicListComponents();
            SetupTableView();
            HideClinicListContainer();

            // Always update notification bell header
            Messenger.Default.Unregister<bool>(this, "MESSAGE_KEY_GET_MEMBERSHIP_CARD_COMPLETED", Handle_WhenGetMemberShipCardCompleted);
            // Unregistering first keeps a single subscription if the view is created again on the
            // same instance.
            Messenger.Default.Register<bool>(this, "MESSAGE_KEY_GET_MEMBERSHIP_CARD_COMPLETED", Handle_WhenGetMemberShipCardCompleted);

            Messenger.Default.Unregister<string>(this, HIDE_CLINIC_LIST_WHEN_NAVIGATE_OUT, Handle_HideClinicListWhenNavigateOut);
            Messenger.Default.Register<string>(this, HIDE_CLINIC_LIST_WHEN_NAVIGATE_OUT, Handle_HideClinicListWhenNavigateOut);

        }

        /// <summary>
        /// The message payload is ignored. Resetting the flag makes the next Clinics change after
        /// returning hidden too.
        /// </summary>
        private void Handle_HideClinicListWhenNavigateOut(string obj)
        {
            _isFirstInit = true;
            HideClinicListContainer();
        }

        /// <summary>
        /// Both header sides are always cleared. Only when isActivated is true are the back button
        /// and the notification bell added, so false leaves the header empty.
        /// </summary>
        private void Handle_WhenGetMemberShipCardCompleted(bool isActivated)
        {
            HeaderView.ClearLeftItems();
            HeaderView.ClearRightItems();

            if (isActivated)
            {
                var backBtn = ZalveniaHeaderItem.CreateImageButton(
                    Android.App.Application.Context,
                    Resource.Drawable.ic_back,
                    () =>
                    {
                        HideClinicListContainer();
                        // Resolves the navigator through ServiceLocator instead of the fragment's
                        // own Navigator property.
                        var navigator = ServiceLocator.Current.GetInstance<INavigator>();
                        navigator.GoBack();
                    }
                );

                var headers = new List<ZalveniaHeaderItem>() { backBtn };

                HeaderView.IsAddNotificationBell = true;
                HeaderView.OnNotificationItemClicked = () =>
                {
                    _isFirstInit = true;
                    HideClinicListContainer();
                };
                HeaderView.SetLeftItems(headers);
            }
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            string argString = arg as string;
            var brandingConfigs = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<Dorveza.Core.Definition.IBrandingConfigs>();
            var index = 0;
            // With no argument or an unknown string, index stays 0. The two known strings pick the
            // tab whose Title equals the configured ParentMenuName of a feature. The adapter's
            // Items must be a List<SubTabItem> for the cast to work. If no title matches,
            // FindIndex returns -1, and that value is passed to SetCurrentItem as is.
            if ((argString != null) && argString.Equals("SET_MY_CARD_TAB"))
            {
                index = (SubTabView.Adapter.Items as List<SubTabItem>)
                        .FindIndex(i => i.Title.Equals(brandingConfigs.Features[FeatureConstant.MyDetails].ParentMenuName));
            }
            if ((argString != null) && argString.Equals("SET_MY_INSURANCE_TAB"))
            {
                index = (SubTabView.Adapter.Items as List<SubTabItem>)
                        .FindIndex(i => i.Title.Equals(brandingConfigs.Features[FeatureConstant.AddPolicy].ParentMenuName));
            }

            SubTabView.SetCurrentItem(index);
        }

        protected override void SetBindings()
        {
            // Every change to ViewModel.Clinics goes through ReloadClinics, which applies the
            // _isFirstInit rule.
            this.SetBinding(() => ViewModel.Clinics)
                .WhenSourceChanges(() => ReloadClinics())
                .AttachTo(_bindings);
        }

        public override void OnPause()
        {
            base.OnPause();
            // Each pause hides the list and sets the skip flag again, the same as the navigate-out
            // message.
            Handle_HideClinicListWhenNavigateOut(string.Empty);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // Removing before adding keeps exactly one click handler on the overlay, even if
            // RegisterEvents runs more than once.
            _clinicListContainerView.Click -= ClinicListContainerView_Click;
            _clinicListContainerView.Click += ClinicListContainerView_Click;
        }

        private void ClinicListContainerView_Click(object sender, EventArgs e)
        {
            HideClinicListContainer();
        }

        private void MappingClinicListComponents()
        {
            _clinicListContainerView = FindViewById<LinearLayout>(Resource.Id.clinicListContainerView);
            _rvClinics = FindViewById<RecyclerView>(Resource.Id.rvClinics);
        }
        private void SetupTableView()
        {
            _clinicsAdapter = new ClinicsAdapter()
            {
                HighlightColor = ColorUtils.FromHex(App.Instance.Configs.MainColor1, 255),
                HasArrow = false
            };
            _clinicsAdapter.OnItemClick = OnClinicItemSelected;
            _rvClinics.SetLayoutManager(new LinearLayoutManager(Context));
            _rvClinics.SetAdapter(_clinicsAdapter);
        }

        /// <summary>
        /// The list is hidden first, then the view model checks in with the chosen clinic and shows
        /// the dependants card for it.
        /// </summary>
        private void OnClinicItemSelected(ClinicInfo obj)
        {
            HideClinicListContainer();
            ViewModel.CheckIn(obj);
            ViewModel.ShowDependantsCard(obj);
        }

        /// <summary>
        /// Example: after a reset, the first Clinics change only sets the flag to false. A second
        /// change with three clinics copies them into the adapter, refreshes it and shows the
        /// overlay. A null or empty list leaves the overlay as it was.
        /// </summary>
        private void ReloadClinics()
        {
            if (!_isFirstInit)
            {
                var data = ViewModel.Clinics;
                if (data != null && data.Count > 0)
                {
                    _clinicsAdapter.Items = data.ToList();
                    _clinicsAdapter.NotifyDataSetChanged();
                    // Show container
                    _clinicListContainerView.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                _isFirstInit = false;
            }
        }

        private void HideClinicListContainer()
        {
            _clinicListContainerView.Visibility = ViewStates.Gone;
        }
    }
}
