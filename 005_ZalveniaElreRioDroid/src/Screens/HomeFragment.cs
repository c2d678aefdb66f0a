/*
 * Builds the home screen as a fixed vertical list of five menu tiles. OnCreatedView runs the base
 * setup, creates the tile list once and hands it to an adapter; nothing rebuilds it later, and
 * SetBindings binds nothing. Four tiles navigate through the INavigator they look up from the
 * service locator when tapped. The fifth opens a dialog offering to dial a branding-configured
 * number or to call the view model's OpenWhatsApp.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Screens
{
    [Dorveza.Droid.Definition.Attributes.BackStackIgnoreAttribute]
    public class HomeFragment : BaseFragmentWithDynamicHeader<MembershipHeader, HomeViewModel>
    {
        RecyclerView _recyclerView;

        protected override int LayoutResource => Resource.Layout.fragment_home;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // The base setup runs first, before RootView and HeaderView are used below.
            base.OnCreatedView(inflater);
            _recyclerView = RootView.FindViewById<RecyclerView>(Resource.Id.home_list);
            // A vertical, non-reversed linear layout shows the tiles as a single column in list
            // order.
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));
            // GetItems is called only here, so the tiles and their click actions are fixed for the
            // lifetime of this view.
            var adapter = new InsuranceMenuAdapter(GetItems());
            _recyclerView?.SetAdapter(adapter);
            // Turns on the notification bell in the membership header for this screen.
            HeaderView.IsAddNotificationBell = true;
        }

        protected override void SetBindings()
        {
        }

        /// <summary>
        /// Returns the tiles in display order. Screen keys are cast to int because NavigateTo takes
        /// integer keys, and the trailing false is passed on every navigation.
        /// </summary>
        private List<Core.Models.GridItem> GetItems()
        {
            List<Core.Models.GridItem> items = new List<Core.Models.GridItem>();
            items.Add(new Core.Models.GridItem()
            {
                Icon = "ic_doctor_tabbar",
                Title = "Visit a Doctor",
                OnClick = () => {
                        // The navigator is resolved at tap time rather than when the list is
                        // built.
                        var nav = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<Dorveza.Core.Interfaces.Views.INavigator>();
                        nav.NavigateTo((int)Core.ScreenKey.LocateClinics, false);
                }

            });
            items.Add(new Core.Models.GridItem()
            {
                Icon = "ic_ecard",
                Title = "Membership Cards",
                OnClick = () => {
                        var nav = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<Dorveza.Core.Interfaces.Views.INavigator>();
                        // This tile and the Financial Planner tile both target QuickAccess; the
                        // planner also passes "SET_MY_INSURANCE_TAB" as an extra argument.
                        nav.NavigateTo((int)Core.ScreenKey.QuickAccess, false);
                }
            });
            
            items.Add(new Core.Models.GridItem()
            {
                Icon = "ic_insurer_portal",
                Title = "Insurance Portals",
                OnClick = () =>
                {
                        var nav = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<Dorveza.Core.Interfaces.Views.INavigator>();
                        // Passes the external web link configured for
                        // FeatureConstant.InsurerPortals as the navigation argument.
                        nav.NavigateTo((int)Core.ScreenKey.ExternalHeaderPage, App.Instance.Configs.GetExternalWebLink(FeatureConstant.InsurerPortals), false);
                }
            });
            items.Add(new Core.Models.GridItem()
            {
                Icon = "ic_portfolio",
                Title = "Financial Planner",
                OnClick = () =>
                {
                        var nav = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<Dorveza.Core.Interfaces.Views.INavigator>();
                        nav.NavigateTo((int)Core.ScreenKey.QuickAccess, "SET_MY_INSURANCE_TAB", false);
                }
            });
            items.Add(new Core.Models.GridItem()
            {
                Icon = "ic_conceirge",
                Title = Core.Resources.AppResources.WellnexHelplineTitle,
                OnClick = OpenCallDialog
            });
            return items;
        }

        /// <summary>
        /// Shows a two-choice dialog for the helpline: dial the number, or hand off to the view
        /// model.
        /// </summary>
        private void OpenCallDialog()
        {
            var branding = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<Dorveza.Core.Definition.IBrandingConfigs>();
            // Uses the "ContactConcierge" branding entry when HasConfig reports it; otherwise it
            // falls back to the number written here.
            var phoneNumber = branding.HasConfig("ContactConcierge") ? branding.OtherConfigs["ContactConcierge"] : "+65 60000000";
            new Android.App.AlertDialog.Builder(Context)
                    .SetMessage($"Call or Whatsapp to {phoneNumber}?")
                    .SetPositiveButton("Call", (sender, e) => {
                            // ActionDial with a tel: URI opens the dialer with the number already
                            // filled in; the user still places the call.
                            var intent = new Android.Content.Intent(Android.Content.Intent.ActionDial, Android.Net.Uri.Parse("tel:" + phoneNumber));
                            StartActivity(intent);
                    })
                    .SetNeutralButton("Whatsapp", (sender, e) => {
                            // The Whatsapp choice does not use phoneNumber and leaves all the work
                            // to the view model.
                            ViewModel.OpenWhatsApp();
                    })
                    .Create()
                    .Show();
        }
    }
}
