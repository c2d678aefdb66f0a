/*
 * Shows the result of an agent payment and collects rating feedback. OnCreatedView clears the view
 * model and sets default texts and colours. LoadData fills in the amount, invoice, fee,
 * references, agent details and the view model's current date-time, but only when the argument is
 * a GrabPayResult; any other argument leaves the fields untouched. The OK button's label follows
 * ViewModel.IsRating, and a click always calls SubmitRatingResult whichever label is shown. Views
 * are looked up under RootView on first access and cached in their fields.
 */
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using FFImageLoading.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System;
using System.Linq.Expressions;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PaymentAgentResultFragment : BaseFragmentWithDynamicHeader<CommonHeader, PaymentResultViewModel>
    {
        private LinearLayout _paymentResultContainer;
        private TextView _tvInvoiced;
        private TextView _tvAgentName;
        private TextView _tvAgentRef;
        private TextView _tvFee;
        private TextView _tvTotalAmount;
        private EditText _edtTotalAmount;
        private TextView _tvTransactionReferenceTitle;
        private TextView _tvTransactionReference;
        private ImageViewAsync _payWithGrabAvatar;
        private TextView _partnerName;
        private TextView _partnerDescription;
        private TextView _tvDateTime;
        private FrameLayout _btnOKContainer;
        private Button _btnOK;

        public PaymentAgentResultFragment()
        {

        }

        protected override int LayoutResource => Resource.Layout.fragment_agent_payment_result;

        protected override void SetBindings()
        {
            // The label is Submit while IsRating is true; otherwise it offers to skip feedback.
            this.SetBinding(() => ViewModel.IsRating).WhenSourceChanges(() =>
            {
                BtnOK.Text = ViewModel.IsRating ? Core.Resources.AppResources.ButtonSubmit : Core.Resources.AppResources.ButtonDontFeedback;
            }).AttachTo(_bindings);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            BtnOK.Click += BtnOK_Click;
        }

        /// <summary>
        /// The same call runs whether the user rated or chose to skip.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            ViewModel.SubmitRatingResult();
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            BtnOK.Click -= BtnOK_Click;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            if (arg != null)
            {
                if (arg is GrabPayResult)
                {
                    var grabResult = (GrabPayResult)arg;
                    // Only positive amounts are divided by 100.0, which keeps the division in
                    // floating point. For example, 1250 becomes 12.5 and is shown as "12.50". Zero
                    // stays 0 and is shown as "0.00", and a negative value is shown without
                    // scaling.
                    double dAmount = grabResult.Amount > 0 ? (grabResult.Amount / 100.0) : grabResult.Amount;
                    // The view model and the amount field receive the same two-decimal text,
                    // formatted in the current culture.
                    ViewModel.LoadData(dAmount.ToString("F2"));

                    EdtTotalAmount.Text = dAmount.ToString("F2");
                    TvInvoiced.Text = grabResult.Invoice;
                    TvFee.Text = grabResult.Fee;
                    // CurrentDateTime is read after ViewModel.LoadData has run.
                    TvDateTime.Text = ViewModel.CurrentDateTime;
                    TvTransactionReference.Text = grabResult.TransactionReference;
                    TvAgentRef.Text = grabResult.AgentRefId;
                    TvAgentName.Text = grabResult.AgentName;
                }
            }     
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            // The view model is cleared each time the view is created, so fields from an earlier
            // result are reset.
            ViewModel.ClearData();

            // Submit is only the starting label; the IsRating binding replaces it when it fires.
            this.BtnOK.Text = Core.Resources.AppResources.ButtonSubmit;
            this.TvTransactionReferenceTitle.Text = Core.Resources.AppResources.GrabTransactionReferenceText;
            // The reference title and its value share the configured second main colour.
            this.TvTransactionReferenceTitle.SetTextColor(ColorUtils.FromHex(App.Instance.Configs.MainColor2));
            this.TvTransactionReference.SetTextColor(ColorUtils.FromHex(App.Instance.Configs.MainColor2));
        }

        /// <summary>
        /// Each view accessor below calls FindViewById once and reuses the cached field after that.
        /// </summary>
        public LinearLayout PaymentResultContainer =>
            _paymentResultContainer ?? (_paymentResultContainer = RootView.FindViewById<LinearLayout>(Resource.Id.paymentResultContainer));

        public TextView TvInvoiced =>
            _tvInvoiced ?? (_tvInvoiced = RootView.FindViewById<TextView>(Resource.Id.tvInvoiced));

        public TextView TvAgentName =>
            _tvAgentName ?? (_tvAgentName = RootView.FindViewById<TextView>(Resource.Id.tvAgentName));
        
        public TextView TvAgentRef =>
            _tvAgentRef ?? (_tvAgentRef = RootView.FindViewById<TextView>(Resource.Id.tvAgentRef));

        public TextView TvFee =>
            _tvFee ?? (_tvFee = RootView.FindViewById<TextView>(Resource.Id.tvFee));

        public TextView TvTotalAmount =>
            _tvTotalAmount ?? (_tvTotalAmount = RootView.FindViewById<TextView>(Resource.Id.tvTotalAmount));

        public EditText EdtTotalAmount =>
            _edtTotalAmount ?? (_edtTotalAmount = RootView.FindViewById<EditText>(Resource.Id.edtTotalAmount));

        public TextView TvTransactionReferenceTitle =>
            _tvTransactionReferenceTitle ?? (_tvTransactionReferenceTitle = RootView.FindViewById<TextView>(Resource.Id.tvTransactionReferenceTitle));

        public TextView TvTransactionReference =>
            _tvTransactionReference ?? (_tvTransactionReference = RootView.FindViewById<TextView>(Resource.Id.tvTransactionReference));

        public ImageViewAsync PayWithGrabAvatar =>
            _payWithGrabAvatar ?? (_payWithGrabAvatar = RootView.FindViewById<ImageViewAsync>(Resource.Id.payWithGrabAvatar));

        public TextView PartnerName =>
            _partnerName ?? (_partnerName = RootView.FindViewById<TextView>(Resource.Id.partnerName));

        public TextView PartnerDescription =>
            _partnerDescription ?? (_partnerDescription = RootView.FindViewById<TextView>(Resource.Id.partnerDescription));

        public TextView TvDateTime =>
            _tvDateTime ?? (_tvDateTime = RootView.FindViewById<TextView>(Resource.Id.tvDateTime));

        public FrameLayout BtnOKContainer =>
            _btnOKContainer ?? (_btnOKContainer = RootView.FindViewById<FrameLayout>(Resource.Id.btnOKContainer));

        public Button BtnOK =>
            _btnOK ?? (_btnOK = RootView.FindViewById<Button>(Resource.Id.btnOK));
    }
}
