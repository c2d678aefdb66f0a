/*
 * Fragment for the members tab that lists the view model's grid items in a vertical RecyclerView
 * through MembersTabAdapter. When the view is created, it hands the view model two callbacks. One
 * shows a WhatsApp call dialog wired to ViewModel.OpenWhatsApp; the other opens a URL through the
 * navigator's external navigation. On each start, it requests fine and coarse location permission
 * if either one is denied.
 */
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Models;
using Dorveza.Droid.Definition.Attributes;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using ActivityCompat = Android.Support.V4.App.ActivityCompat;
using AlertDialog = Android.App.AlertDialog;
using Context = Android.Content.Context;
using Manifest = Android.Manifest;

namespace Zalvenia.ElreRio.Droid.Screens.Partners
{
    [BackStackIgnore]
    class MembersTabFragment : BaseFragmentWithDynamicHeader<CommonHeader, PartnersViewModel>
    {
        private RecyclerView _recyclerView;

        protected override int LayoutResource => Resource.Layout.FragmentMembersTab;

        public MembersTabFragment()
        {
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            // These callbacks capture this fragment and are reassigned each time the view is
            // created, so the view model always calls into the current view.
            ViewModel.OpenCallDialog = OpenCallDialog;
            ViewModel.OpenMobileBrowser = url => ViewModel.Navigator.NavigateExternal(url);
            _recyclerView = RootView.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));
            // The item list is fetched once per view creation; SetBindings is empty, so nothing
            // refreshes it afterwards.
            _recyclerView.SetAdapter(new MembersTabAdapter(ViewModel.GetGridItems()));
        }

        protected override void SetBindings()
        {
        }

        public override void OnStart()
        {
            base.OnStart();
            // If either permission is missing, both are requested. Because this runs on every
            // start, the prompt can come back each time the fragment starts while a permission is
            // still denied.
            if (ContextCompat.CheckSelfPermission(Context, Manifest.Permission.AccessFineLocation) == Permission.Denied
            || ContextCompat.CheckSelfPermission(Context, Manifest.Permission.AccessCoarseLocation) == Permission.Denied)
            {
                // 12 is the request code that the activity's permission result callback receives.
                ActivityCompat.RequestPermissions(Activity, new[] { Manifest.Permission.AccessFineLocation, Manifest.Permission.AccessCoarseLocation }, 12);
            }

        }

        public override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnNavigateBack()
        {
            base.OnNavigateBack();
        }

        private void OpenCallDialog()
        {
            // The alert is built with this fragment and with the view model's OpenWhatsApp as its
            // action.
            AlertDialog whatsAppPhoneCallAlert = AlertDialogUtils.CreateOpenByWhatsappAlert(this, ViewModel.OpenWhatsApp);
            whatsAppPhoneCallAlert.Show();
        }
    }
}
