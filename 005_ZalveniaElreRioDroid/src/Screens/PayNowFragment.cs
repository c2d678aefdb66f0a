/*
 * Payment summary screen reached after the amount entry screen. LoadData takes a pair of strings:
 * the invoiced amount text, with "SGD" removed, and a note. Both are shown, and the pair is
 * forwarded to the view model. A binding on TotalFee refreshes the fee and the total amount. The
 * pay button calls the view model's PayWithGrab. The header's back button returns to the
 * PayWithGrab screen key rather than taking one plain back step. Each view is looked up once on
 * first use and then cached.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using FFImageLoading.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PayNowFragment : BaseFragmentWithDynamicHeader<CommonHeader, PayNowViewModel>, ISubTabPage
    {
        private LinearLayout _payNowHeader;
        private LinearLayout _shadowLineView2;
        private LinearLayout _viewAmount2;
        private TextView _tvTotalAmount;
        private TextView _tvInvoiced;
        private TextView _tvTotalFee;
        private LinearLayout _patnerView2;
        private ImageViewAsync _payWithGrabAvatar2;
        private TextView _partnerName2;
        private TextView _partnerDescription2;
        private LinearLayout _btnPayWithGrab;
        private TextView _tvNote;

        protected override int LayoutResource => Resource.Layout.fragment_pay_now;
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var backBtn = ZalveniaHeaderItem.CreateImageButton(
                        Activity as Android.App.Activity,
                        Resource.Drawable.ic_back,
                        () =>
                        {
                            // Goes back to the Pay with Grab screen instead of a plain back step.
                            Navigator.GoBack((int)ScreenKey.PayWithGrab);
                        }
                        );

            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem>() { backBtn });
        }
        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            if (arg != null)
            {
                // A non-null argument must be a Tuple<string, string> with a non-null Item1,
                // because the code uses param without a check. For example, ("SGD 12.50", "Lunch")
                // shows "12.50" and "Lunch".
                var param = arg as Tuple<string, string>;
                TvInvoiced.Text = param.Item1.Replace("SGD", string.Empty).Trim();
                TvNote.Text = param.Item2;
                ViewModel.LoadData(param);
            }
        }

        public void OnLoadData()
        {
        }

        public void OnVisible()
        {
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // Paired with the removal in UnregisterEvents, so the handler is attached once per
            // register/unregister cycle.
            BtnPayWithGrab.Click += BtnPayWithGrab_Click;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            BtnPayWithGrab.Click -= BtnPayWithGrab_Click;
        }

        private void BtnPayWithGrab_Click(object sender, EventArgs e)
        {
            ViewModel.PayWithGrab();
        }

        protected override void SetBindings()
        {
            // Registered in _bindings so the binding's life follows the base class's handling of
            // that list. Each change to TotalFee reruns OnPropTotleFeeChange.
            this.SetBinding(() => ViewModel.TotalFee).WhenSourceChanges(OnPropTotleFeeChange).AttachTo(_bindings);
        }

        /// <summary>
        /// Each getter runs FindViewById on first access and keeps the result. RootView must
        /// already exist. A null result is not stored, so the lookup is retried on the next access.
        /// </summary>
        public LinearLayout PayNowHeader => _payNowHeader ?? (_payNowHeader = RootView.FindViewById<LinearLayout>(Resource.Id.payNowHeader));
        public LinearLayout ShadowLineView2 => _shadowLineView2 ?? (_shadowLineView2 = RootView.FindViewById<LinearLayout>(Resource.Id.shadowLineView2));
        public LinearLayout ViewAmount2 => _viewAmount2 ?? (_viewAmount2 = RootView.FindViewById<LinearLayout>(Resource.Id.viewAmount2));
        public TextView TvTotalAmount => _tvTotalAmount ?? (_tvTotalAmount = RootView.FindViewById<TextView>(Resource.Id.tvTotalAmount));
        public TextView TvInvoiced => _tvInvoiced ?? (_tvInvoiced = RootView.FindViewById<TextView>(Resource.Id.tvInvoiced));
        public TextView TvTotalFee => _tvTotalFee ?? (_tvTotalFee = RootView.FindViewById<TextView>(Resource.Id.tvTotalFee));


        /// <summary>
        /// These backing fields end in 2 while the resource ids they use (patnerView,
        /// payWithGrab_avatar, partner_name, partner_description) do not.
        /// </summary>
        public LinearLayout PatnerView2 => _patnerView2 ?? (_patnerView2 = RootView.FindViewById<LinearLayout>(Resource.Id.patnerView));
        public ImageViewAsync PayWithGrabAvatar => _payWithGrabAvatar2 ?? (_payWithGrabAvatar2 = RootView.FindViewById<ImageViewAsync>(Resource.Id.payWithGrab_avatar));
        public TextView PartnerName => _partnerName2 ?? (_partnerName2 = RootView.FindViewById<TextView>(Resource.Id.partner_name));
        public TextView PartnerDescription => _partnerDescription2 ?? (_partnerDescription2 = RootView.FindViewById<TextView>(Resource.Id.partner_description));
        public LinearLayout BtnPayWithGrab => _btnPayWithGrab ?? (_btnPayWithGrab = RootView.FindViewById<LinearLayout>(Resource.Id.btnPayWithGrab));
        public TextView TvNote => _tvNote ?? (_tvNote = RootView.FindViewById<TextView>(Resource.Id.tvNote));

        private void OnPropTotleFeeChange()
        {
            TvTotalFee.Text = ViewModel.TotalFee;
            // TotalAmount is divided by 100 and shown with two decimals. For example, 1250 becomes
            // "12.50" and 5 becomes "0.05".
            TvTotalAmount.Text = String.Format("{0:F2}", ViewModel.TotalAmount / 100d);
        }
    }
}
