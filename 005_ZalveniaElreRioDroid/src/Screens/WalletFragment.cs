/*
 * Shows the balance of the connected GrabPay wallet and lets the user disconnect it. OnViewCreated
 * adds a back button that returns to the MyProfile screen and binds the disconnect button to
 * ViewModel.UnbindGrabPayCommand. OnResume asks the view model for the balance each time the
 * screen resumes, and a binding copies every change of ViewModel.WalletBalance into the balance
 * label. Views are found in RootView on first access and cached.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.OS;
using Android.Views;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Color = Android.Graphics.Color;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class WalletFragment : BaseFragmentWithDynamicHeader<CommonHeader, WalletViewModel>, ISubTabPage
    {
        LinearLayout _walletHeader;
        private TextView _tvWalletTitle;
        private TextView _tvWalletBalance2;
        private Button _btnDisconnect;

        public WalletFragment()
        {            
        }

        protected override int LayoutResource => Resource.Layout.FragmentWallet;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var headerItemBackButton = ZalveniaHeaderItem.CreateImageButton(Activity,
                                                                         Resource.Drawable.back_button,
                                                                         new Action(() =>
                                                                                    {
                                                                                        // Passes the MyProfile screen key to GoBack, unlike
                                                                                        // the parameterless GoBack used by the binding
                                                                                        // screen.
                                                                                        Navigator.GoBack((int)ScreenKey.MyProfile);
                                                                                    }),
                                                                         null);
            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem> { headerItemBackButton });

            // Set in OnViewCreated, so the command is attached once per created view.
            BtnDisconnect.SetCommand("Click", ViewModel.UnbindGrabPayCommand);
        }

        public void OnLoadData()
        {
        }

        public void OnVisible()
        {
        }

        public override void OnResume()
        {
            base.OnResume();

            // Requested on every resume, so returning from another screen fetches the balance
            // again.
            ViewModel.RequestWalletBalance();
        }

        protected override void SetBindings()
        {
            // WhenSourceChanges writes the label directly instead of binding to a target property.
            this.SetBinding(() => ViewModel.WalletBalance).WhenSourceChanges(() =>
            {
                TvWalletBalance2.Text = ViewModel.WalletBalance;
            }).AttachTo(_bindings);
        }


        public LinearLayout WalletHeader
        {
            get
            {
                return _walletHeader ?? (_walletHeader = RootView.FindViewById<LinearLayout>(Resource.Id.wallet_header));
            }
        }

        public TextView TvWalletTitle
        {
            get
            {
                return _tvWalletTitle ?? (_tvWalletTitle = RootView.FindViewById<TextView>(Resource.Id.tv_wallet_title));
            }
        }

        public TextView TvWalletBalance2
        {
            get
            {
                // Written by the WalletBalance binding; the lookup is retried while it returns
                // null.
                return _tvWalletBalance2 ?? (_tvWalletBalance2 = RootView.FindViewById<TextView>(Resource.Id.tv_wallet_balance2));
            }
        }

        public Button BtnDisconnect
        {
            get
            {
                return _btnDisconnect ?? (_btnDisconnect = RootView.FindViewById<Button>(Resource.Id.btn_disconnect));
            }
        }
    }
}
