/*
 * Shows the details of a finished GrabPay payment and collects the user's feedback on it. LoadData
 * takes a GrabPayResult, converts its amount and fills the amount, invoice, fee, date and
 * reference fields, while OnCreatedView clears the view model and sets localized labels and theme
 * colours. Two rating bars write whole-number scores of at least one into the view model, the
 * comment field is bound to ViewModel.Comment, and the OK button calls SubmitRatingResult. Each
 * view is found in RootView through a property and cached in its backing field; RegisterEvents and
 * UnregisterEvents add and remove the same three handlers.
 */
using System;
using Android.Views;
using Android.Graphics;
using Android.Widget;
using Dorveza.Droid.Helpers;
using FFImageLoading;
using FFImageLoading.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PaymentResultFragment : BaseFragmentWithDynamicHeader<CommonHeader, PaymentResultViewModel>
    {
        private LinearLayout _paymentResultContainer;
        private TextView _tvInvoiced;
        private TextView _tvFee;
        private TextView _tvTotalAmount;
        private EditText _edtTotalAmount;
        private TextView _tvTransactionReferenceTitle;
        private TextView _tvTransactionReference;
        private TextView _tvRatingTitle;
        private ImageViewAsync _payWithGrabAvatar;
        private TextView _partnerName;
        private TextView _partnerDescription;
        private TextView _tvDateTime;
        private TextView _tvSatisfactionRating;
        private RatingBar _ratingSatisfaction;
        private TextView _tvTimeRating;
        private RatingBar _ratingTime;
        private EditText _tvCommentArea;
        private FrameLayout _btnOKContainer;
        private Button _btnOK;

        public PaymentResultFragment()
        {
        }

        protected override int LayoutResource => Resource.Layout.FragmentPaymentResult;

        protected override void SetBindings()
        {
            // The edit field is the source and ViewModel.Comment the target, so typed text flows
            // into the view model rather than the other way round.
            this.SetBinding(() => TvCommentArea.Text, () => ViewModel.Comment).AttachTo(_bindings);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();

            BtnOK.Click               += BtnOK_Click;
            RatingTime.RatingBarChange += RatingTime_RatingBarChange;
            RatingSatisfaction.RatingBarChange += RatingSatisfaction_RatingBarChange;
        }

        /// <summary>
        /// Each handler added in RegisterEvents is removed here by the same method reference, so
        /// repeated registration does not stack duplicate subscriptions.
        /// </summary>
        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();

            BtnOK.Click -= BtnOK_Click;
            RatingTime.RatingBarChange -= RatingTime_RatingBarChange;
            RatingSatisfaction.RatingBarChange -= RatingSatisfaction_RatingBarChange;
        }

        private void RatingSatisfaction_RatingBarChange(object sender, RatingBar.RatingBarChangeEventArgs e)
        {
            // A rating under one star is pushed back up to one, so SatisfactionScore is never
            // below 1; the cast then truncates half stars, so 3.5 stars stores 3.
            if (RatingSatisfaction.Rating < 1)
            {
                RatingSatisfaction.Rating = 1;
            }

            ViewModel.SatisfactionScore = (int)RatingSatisfaction.Rating;
        }

        private void RatingTime_RatingBarChange(object sender, RatingBar.RatingBarChangeEventArgs e)
        {
            // Same rule as the satisfaction bar: 0.5 becomes 1 after the clamp, and 4.5 is
            // truncated to 4 by the cast.
            if (RatingTime.Rating < 1)
            {
                RatingTime.Rating = 1;
            }

            ViewModel.TimeScore = (int)RatingTime.Rating;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Submits whatever scores and comment the handlers and the binding have already copied
            // into the view model.
            ViewModel.SubmitRatingResult();
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            // Any argument that is not a GrabPayResult only reaches the base LoadData and leaves
            // the fields as they are.
            if (arg != null && arg is GrabPayResult)
            {
                var result = arg as GrabPayResult;

                // Positive amounts are divided by 100 before display, e.g. 2500 becomes 25 and is
                // written as "25.00"; zero or negative amounts are shown as given.
                var amount = result.Amount > 0 ? result.Amount / 100 : result.Amount;

                // The view model and the total amount field receive the same two-decimal string.
                ViewModel.LoadData(amount.ToString("F2"));

                EdtTotalAmount.Text              = amount.ToString("F2");
                TvInvoiced.Text                     = result.Invoice;
                TvFee.Text                          = result.Fee;
                // The date shown comes from the view model, not from the payment result.
                TvDateTime.Text                     = ViewModel.CurrentDateTime;
                TvTransactionReference.Text      = result.TransactionReference;
            }
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            // The view model is cleared on every view creation, before the labels and colours
            // below are set.
            ViewModel.ClearData();
            
            BtnOK.Text = AppResources.ThankyouUsing;

            TvTransactionReferenceTitle.Text = AppResources.GrabTransactionReferenceText;
            // Both the reference title and its value take MainColor2 from the app configuration,
            // parsed from a hex string.
            TvTransactionReferenceTitle.SetTextColor(ColorUtils.FromHex(App.Instance.Configs.MainColor2));
            TvTransactionReference.SetTextColor(ColorUtils.FromHex(App.Instance.Configs.MainColor2));

            TvTimeRating.Text = AppResources.WaitingTimeTitle;
            TvSatisfactionRating.Text = AppResources.SatisfactionTitle;
            TvRatingTitle.Text = AppResources.FeedbackTitle;

            TvCommentArea.Hint = AppResources.FeedbackNote;
        }

        public LinearLayout PaymentResultContainer
        {
            get
            {
                // Like every view property below, the lookup runs only while the field is null; a
                // found view is cached, while a missing one returns null and is looked up again on
                // the next access.
                return _paymentResultContainer ?? (_paymentResultContainer = RootView.FindViewById<LinearLayout>(Resource.Id.payment_result_container));
            }
        }

        public TextView TvInvoiced
        {
            get
            {
                return _tvInvoiced ?? (_tvInvoiced = RootView.FindViewById<TextView>(Resource.Id.tv_invoiced));
            }
        }

        public TextView TvFee
        {
            get
            {
                return _tvFee ?? (_tvFee = RootView.FindViewById<TextView>(Resource.Id.tv_fee));
            }
        }

        public TextView TvTotalAmount
        {
            get
            {
                return _tvTotalAmount ?? (_tvTotalAmount = RootView.FindViewById<TextView>(Resource.Id.tv_total_amount));
            }
        }

        public EditText EdtTotalAmount
        {
            get
            {
                // Holds the formatted total written in LoadData.
                return _edtTotalAmount ?? (_edtTotalAmount = RootView.FindViewById<EditText>(Resource.Id.edt_total_amount));
            }
        }

        public TextView TvTransactionReferenceTitle
        {
            get
            {
                return _tvTransactionReferenceTitle ?? (_tvTransactionReferenceTitle = RootView.FindViewById<TextView>(Resource.Id.tv_transaction_reference_title));
            }
        }

        public TextView TvTransactionReference
        {
            get
            {
                return _tvTransactionReference ?? (_tvTransactionReference = RootView.FindViewById<TextView>(Resource.Id.tv_transaction_reference));
            }
        }

        public TextView TvRatingTitle
        {
            get
            {
                return _tvRatingTitle ?? (_tvRatingTitle = RootView.FindViewById<TextView>(Resource.Id.tv_rating_title));
            }
        }

        public ImageViewAsync PayWithGrabAvatar
        {
            get
            {
                return _payWithGrabAvatar ?? (_payWithGrabAvatar = RootView.FindViewById<ImageViewAsync>(Resource.Id.pay_with_grab_avatar));
            }
        }

        public TextView PartnerName
        {
            get
            {
                return _partnerName ?? (_partnerName = RootView.FindViewById<TextView>(Resource.Id.partner_name));
            }
        }

        public TextView PartnerDescription
        {
            get
            {
                return _partnerDescription ?? (_partnerDescription = RootView.FindViewById<TextView>(Resource.Id.partner_description));
            }
        }

        public TextView TvDateTime
        {
            get
            {
                return _tvDateTime ?? (_tvDateTime = RootView.FindViewById<TextView>(Resource.Id.tv_date_time));
            }
        }

        public TextView TvSatisfactionRating
        {
            get
            {
                return _tvSatisfactionRating ?? (_tvSatisfactionRating = RootView.FindViewById<TextView>(Resource.Id.tv_satisfaction_rating));
            }
        }

        public RatingBar RatingSatisfaction
        {
            get
            {
                // Read back inside its own change handler, so the clamped value is the one that
                // gets stored.
                return _ratingSatisfaction ?? (_ratingSatisfaction = RootView.FindViewById<RatingBar>(Resource.Id.rating_satisfaction));
            }
        }

        public TextView TvTimeRating
        {
            get
            {
                return _tvTimeRating ?? (_tvTimeRating = RootView.FindViewById<TextView>(Resource.Id.tv_time_rating));
            }
        }

        public RatingBar RatingTime
        {
            get
            {
                return _ratingTime ?? (_ratingTime = RootView.FindViewById<RatingBar>(Resource.Id.rating_time));
            }
        }

        public EditText TvCommentArea
        {
            get
            {
                // Source of the Comment binding; OnCreatedView gives it the feedback hint.
                return _tvCommentArea ?? (_tvCommentArea = RootView.FindViewById<EditText>(Resource.Id.tv_comment_area));
            }
        }

        public FrameLayout BtnOKContainer
        {
            get
            {
                return _btnOKContainer ?? (_btnOKContainer = RootView.FindViewById<FrameLayout>(Resource.Id.btn_ok_container));
            }
        }

        public Button BtnOK
        {
            get
            {
                // RegisterEvents, UnregisterEvents and OnCreatedView all reach the button through
                // this property, so they share one cached instance.
                return _btnOK ?? (_btnOK = RootView.FindViewById<Button>(Resource.Id.btnOK));
            }
        }
    }
}
