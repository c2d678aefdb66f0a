/*
 * Shows the "More" screen as a grid of items that come from the view model, under a membership
 * header with a notification bell. The view model's navigator is set again on every resume. A
 * helper builds a dialog that offers to phone or WhatsApp the concierge number.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Definition;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.ViewModels;
using Dorveza.Droid.Definition.Attributes;
using GalaSoft.MvvmLight.Helpers;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.GridLayout;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    [BackStackIgnore]
    class MoreFragmentV2 : BaseGridLayoutFragment<MembershipHeader, MoreViewModel>
    {
        protected override void SetBindings()
        {
        }

        public override void OnResume()
        {
            base.OnResume();
            // Runs on every resume, not only on first creation, so the view model always holds the
            // navigator from the service locator when the screen comes back.
            ViewModel.Navigator = ServiceLocator.Current.GetInstance<INavigator>();
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.IsAddNotificationBell = true;

            // The grid is filled once, when the view is created, from the view model's item list.
            var gridLayoutAdapter = new ResourceGridLayoutAdapter { Items = ViewModel.GetItems() };
            SetItems(gridLayoutAdapter);
        }

        void OpenCallDialog()
        {
            var brandingConfig = ServiceLocator.Current.GetInstance<IBrandingConfigs>();
            // Uses the branding config's "ContactConcierge" value when it exists; otherwise a
            // fixed fallback number is shown and dialled.
            var phoneNumber = brandingConfig.HasConfig("ContactConcierge") ?
                brandingConfig.OtherConfigs["ContactConcierge"] : "+65 00000000";
            var alert = new AlertDialog.Builder(Context)
                .SetMessage($"Call or Whatsapp to {phoneNumber}?")
                .SetPositiveButton("Call", (sender, e) =>
                {
                    // ActionDial opens the dialer with the number filled in; the user still has to
                    // place the call.
                    var intent = new Intent(Intent.ActionDial, Android.Net.Uri.Parse($"tel:{phoneNumber}"));
                    StartActivity(intent);
                })
                .SetNeutralButton("Whatsapp", (sender, e) =>
                {
                    ViewModel.OpenWhatsApp();
                })
                .Create();
            alert.Show();
        }
    }
}
