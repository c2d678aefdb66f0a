/*
 * Amount entry screen that comes before the payment summary. After the view is created, the amount
 * field starts at "SGD 0.00". The amount area and the pay button take the configured main brand
 * color, and the view model's SendEmailGrabPay runs. A click on the amount area or a touch on the
 * field moves focus there, sets a decimal number keyboard and opens the soft input. The pay button
 * passes the amount and note texts to the view model. All handlers are attached in RegisterEvents
 * and removed in UnregisterEvents.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces;
using Dorveza.Core.Models;
using Dorveza.Droid.Helpers;
using FFImageLoading.Views;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PayWithGrabFragment : BaseFragmentWithDynamicHeader<CommonHeader, PayWithGrabViewModel>, ISubTabPage
    {
        private LinearLayout _viewAmount;
        private Zalvenia.ElreRio.Droid.Views.InputFields.CurrencyInputText _tvAmount;
        private ImageViewAsync _ivAvatar;
        private TextView _tvPartnerName;
        private TextView _tvPartnerDescription;
        private AppCompatEditText _etNote;
        private LinearLayout _payWithGrabButton;
        private TextView _tvChargeFeeDescription;

        protected override int LayoutResource => Resource.Layout.fragment_pay_with_grab;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // setup left side of header view
            var backBtn = ZalveniaHeaderItem.CreateImageButton(
                Activity as Android.App.Activity,
                Resource.Drawable.ic_back,
                Navigator.GoBack
                );

            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem>() { backBtn });

            TvAmount.Text = "SGD 0.00";
            TvChargeFeeDescription.Text = AppResources.ChargeFeeDescription;
            TvChargeFeeDescription.TextAlignment = TextAlignment.Gravity;
            ViewAmount.SetBackgroundColor(ColorUtils.FromHex(App.Instance.Configs.MainColor1, 255));
            PayWithGrabButton.SetBackgroundColor(ColorUtils.FromHex(App.Instance.Configs.MainColor1, 255));
            // This runs on every OnViewCreated, so recreating the view calls SendEmailGrabPay
            // again.
            ViewModel.SendEmailGrabPay();
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            ViewAmount.Clickable = true;
            ViewAmount.Click += ViewAmount_Click;

            // The field's own touch events lead to the same focus routine as clicks on its
            // container. Touch fires for each touch event, so one tap can run it more than once.
            TvAmount.Touch += ViewAmount_Click;

            PayWithGrabButton.Clickable = true;
            PayWithGrabButton.Click += PayWithGrabButton_Click;
        }

        private void PayWithGrabButton_Click(object sender, EventArgs e)
        {
            // The texts go to the view model exactly as shown, including any currency prefix; no
            // parsing happens here.
            ViewModel.PayWithGrab(TvAmount.Text, EtNote.Text);
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            ViewAmount.Click -= ViewAmount_Click;
            TvAmount.Touch -= ViewAmount_Click;
            PayWithGrabButton.Click -= PayWithGrabButton_Click;
        }

        private void ViewAmount_Click(object sender, EventArgs e)
        {
            TvAmount.RequestFocus();
            // The input type is set again on every tap. It allows digits and one decimal point,
            // for example 12.50.
            TvAmount.InputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal;
            InputMethodManager imm = this.Context.GetSystemService(Context.InputMethodService) as InputMethodManager;
            imm.ShowSoftInput(TvAmount, ShowFlags.Implicit);
        }

        public void OnLoadData()
        {
        }

        public void OnVisible()
        {
        }

        protected override void SetBindings()
        {
        }

        /// <summary>
        /// Cached lazy lookups like those in the summary screen; each needs RootView and retries if
        /// the view is not found.
        /// </summary>
        public LinearLayout ViewAmount => _viewAmount ?? (_viewAmount = RootView.FindViewById<LinearLayout>(Resource.Id.viewAmount));
        public Zalvenia.ElreRio.Droid.Views.InputFields.CurrencyInputText TvAmount => _tvAmount ?? (_tvAmount = RootView.FindViewById<Zalvenia.ElreRio.Droid.Views.InputFields.CurrencyInputText>(Resource.Id.tvAmount));
        public ImageViewAsync IvAvatar => _ivAvatar ?? (_ivAvatar = RootView.FindViewById<ImageViewAsync>(Resource.Id.ivAvatar));
        public TextView TvPartnerName => _tvPartnerName ?? (_tvPartnerName = RootView.FindViewById<TextView>(Resource.Id.tvPartnerName));
        public TextView TvPartnerDescription => _tvPartnerDescription ?? (_tvPartnerDescription = RootView.FindViewById<TextView>(Resource.Id.tvPartnerDescription));
        public AppCompatEditText EtNote => _etNote ?? (_etNote = RootView.FindViewById<AppCompatEditText>(Resource.Id.etNote));
        public LinearLayout PayWithGrabButton => _payWithGrabButton ?? (_payWithGrabButton = RootView.FindViewById<LinearLayout>(Resource.Id.payWithGrabButton));
        public TextView TvChargeFeeDescription => _tvChargeFeeDescription ?? (_tvChargeFeeDescription = RootView.FindViewById<TextView>(Resource.Id.tvChargeFeeDescription));
    }
}
