/*
 * Confirms a pay-later payment before it is paid through Grab. LoadData receives a tuple of two
 * strings and an AgentActiveBNPL. It shows the first string as the invoiced amount with "SGD"
 * removed and passes the whole tuple to the view model. Bindings on TotalFee and Agent fill in the
 * fee, the total amount and a "To:" line with the agent name in bold. The pay button copies the
 * typed note into the view model before starting the payment. Every view is looked up under
 * RootView on first access and cached in its field.
 */
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using FFImageLoading.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PayLaterConfirmFragment : BaseFragmentWithDynamicHeader<CommonHeader, BNPLViewModel>, ISubTabPage
    {
        private LinearLayout _payNowHeader;
        private LinearLayout _shadowLineView2;
        private LinearLayout _viewAmount2;
        private TextView _tvTotalAmount;
        private TextView _tvInvoiced;
        private TextView _tvTotalFee;
        private LinearLayout _patnerView2;
        private ImageViewAsync _payWithGrabAvatar;
        private TextView _partnerName2;
        private LinearLayout _btnPayWithGrab;
        private EditText _tvNote;

        protected override int LayoutResource => Resource.Layout.fragment_paylater_confirmpayment;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Back returns to the pay-later screen by passing its ScreenKey to GoBack.
            ZalveniaHeaderItem backButton = ZalveniaHeaderItem.CreateImageButton(Activity, Resource.Drawable.ic_back, () =>
            {
                Navigator.GoBack((int)ScreenKey.PayLater);
            });

            List<ZalveniaHeaderItem> leftItems = new List<ZalveniaHeaderItem>
            {
                backButton
            };
            HeaderView.SetLeftItems(leftItems);

            // Clearing the background removes the EditText's default drawable from the note field.
            TvNote.Background = null;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            if (arg != null)
            {
                Tuple<string, string, AgentActiveBNPL> param = arg as Tuple<string, string, AgentActiveBNPL>;

                // Example: "SGD 12.50" becomes "12.50". Replace is case-sensitive and removes
                // every occurrence, and Trim strips the space that is left.
                TvInvoiced.Text = param.Item1.Replace("SGD", string.Empty).Trim();

                ViewModel.LoadData(param);
            }
        }

        /// <summary>
        /// Both ISubTabPage members do nothing on this screen.
        /// </summary>
        public void OnLoadData()
        {
        }

        public void OnVisible()
        {
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            BtnPayWithGrab.Click += BtnPayWithGrab_Click;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            BtnPayWithGrab.Click -= BtnPayWithGrab_Click;
        }

        private void BtnPayWithGrab_Click(object sender, EventArgs e)
        {
            // The note is copied first so that PayWithGrab sees the text currently typed.
            ViewModel.Note = TvNote.Text;
            ViewModel.PayWithGrab();
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.TotalFee).WhenSourceChanges(() =>
            {
                TvTotalFee.Text = ViewModel.TotalFee;
                // TotalAmount is in hundredths: 1250 becomes 12.5 and is shown as "12.50" in the
                // current culture's format. The total is redrawn only from this TotalFee handler;
                // no binding watches TotalAmount.
                TvTotalAmount.Text = string.Format("{0:F2}", ((double)ViewModel.TotalAmount) / 100);
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.Agent).WhenSourceChanges(() =>
            {
                if (ViewModel.Agent != null)
                {
                    string partnerName = "To: " + ViewModel.Agent.Name;

                    var partnerNameContent = new SpannableStringBuilder(partnerName);

                    var sss = new StyleSpan(Android.Graphics.TypefaceStyle.Bold);
                    // Example: with the name "Ann", the text is "To: Ann", idx1 = 4 and idx2 = 7,
                    // so only "Ann" is bold. InclusiveExclusive extends the bold to text inserted
                    // at the start of the span but not at its end.
                    int idx1 = partnerName.IndexOf(ViewModel.Agent.Name, 0, StringComparison.InvariantCulture);
                    int idx2 = idx1 + ViewModel.Agent.Name.Length;

                    partnerNameContent.SetSpan(sss, idx1, idx2, SpanTypes.InclusiveExclusive);

                    PartnerName.TextFormatted = partnerNameContent;
                }
            }).AttachTo(_bindings);
        }

        /// <summary>
        /// Each view accessor below calls FindViewById once and reuses the cached field after that.
        /// </summary>
        public LinearLayout PayNowHeader =>
            _payNowHeader ?? (_payNowHeader = RootView.FindViewById<LinearLayout>(Resource.Id.view_header_notification));

        public LinearLayout ShadowLineView2 =>
            _shadowLineView2 ?? (_shadowLineView2 = RootView.FindViewById<LinearLayout>(Resource.Id.shadowLineView));

        public LinearLayout ViewAmount2 =>
            _viewAmount2 ?? (_viewAmount2 = RootView.FindViewById<LinearLayout>(Resource.Id.viewAmount));

        public TextView TvTotalAmount =>
            _tvTotalAmount ?? (_tvTotalAmount = RootView.FindViewById<TextView>(Resource.Id.tvTotalAmount));

        public TextView TvInvoiced =>
            _tvInvoiced ?? (_tvInvoiced = RootView.FindViewById<TextView>(Resource.Id.tvInvoiced));

        public TextView TvTotalFee =>
            _tvTotalFee ?? (_tvTotalFee = RootView.FindViewById<TextView>(Resource.Id.tvTotalFee));

        public LinearLayout PatnerView2 =>
            _patnerView2 ?? (_patnerView2 = RootView.FindViewById<LinearLayout>(Resource.Id.patnerView));

        public ImageViewAsync PayWithGrabAvatar =>
            _payWithGrabAvatar ?? (_payWithGrabAvatar = RootView.FindViewById<ImageViewAsync>(Resource.Id.payWithGrabAvatar));

        public TextView PartnerName =>
            _partnerName2 ?? (_partnerName2 = RootView.FindViewById<TextView>(Resource.Id.partnerName));

        public LinearLayout BtnPayWithGrab =>
            _btnPayWithGrab ?? (_btnPayWithGrab = RootView.FindViewById<LinearLayout>(Resource.Id.btnPayWithGrab));

        public EditText TvNote =>
            _tvNote ?? (_tvNote = RootView.FindViewById<EditText>(Resource.Id.tvNote));
    }
}
