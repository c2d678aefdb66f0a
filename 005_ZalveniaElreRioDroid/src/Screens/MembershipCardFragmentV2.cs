/*
 * Drives an Android membership-card screen from a MembershipCardViewModelV2. OnCreatedView looks
 * up the views, styles them and wires click handlers. LoadData then asks the view model for future
 * needs, the membership card and any required password change. The bindings in SetBindings react
 * to four view-model properties: Membership fills the card, MissingFields swaps to an error view
 * with buttons for the profile sections still to complete, IsHideConfirmationDialog toggles the
 * clinic confirmation dialog, and CheckedInClinic switches to a clinic card with a radio selector
 * for the holder and dependants. The bindings and event handlers all use the view fields that
 * OnCreatedView fills.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Zalvenia.ElreRio.Core.ViewModels;
using FFImageLoading;
using FFImageLoading.Transformations;
using ZXing;
using ZXing.Common;
using ZXing.Mobile;
using ZXing.Rendering;
using System.Linq;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Zalvenia.ElreRio.Core.Models;
using Dorveza.Droid.Helpers;
using FFImageLoading.Views;
using Android.Graphics.Drawables;
using Dorveza.Droid.Views;
using Android.App;
using Android.Content;
using Dorveza.Core.Definition;
using Dorveza.Core.Definition.Interfaces;
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.Interfaces.Views;
using Android.Support.V4.View;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Implementations;
using Android.Runtime;
using Android.Graphics;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MembershipCardFragmentV2 : BaseFragment<MembershipCardViewModelV2>, RadioGroup.IOnCheckedChangeListener
    {
        #region View

        /// <summary>
        /// Maps missing-field keys from ViewModel.MissingFields to the button that sends the user
        /// to complete that section. PrepairErrorButtons fills it and UpdateErrorButtons reads it.
        /// </summary>
        private Dictionary<string, View> ErrorButtonMapper;
        private View contentView;
        private View errorView;
        private TextView nameTextView;
        private TextView nameSubTextView;

        private ImageViewAsync avatarImageView;

        private TextView redeemTextView;
        private TextView membershipTextView;
        private TextView myReferralCodeTextView;
        private TextView sinceTextView;

        private Typeface semiboldTypeface;

        private Typeface regularTypeface;

        private ImageView qrCodeImageView;

        private TextView errorTitleTextView;
        private Button personalDetailsButton;
        private Button myNeedsButton;
        private Button myPropertyButton;
        private Button myRiskProfileButton;
        private Button mySavingButton;
        private Button myRetirementButton;
        private Button myIncomeProtectionButton;
        private Button myBigInvestmentButton;
        private Button myLifestyleButton;
        private Button editAvatarButton;
        private TextView logoutButton;
        private View btnCheckBenefit;
        private View viewCheckBenefit;
        private TextView tvBtnCheckBenefit;
        private View LayoutCardInfo;
        private View LayoutDependentCard;
        private TextView clinicNameTextView;
        private View btnHelpline;
        private View viewHelpline;
        private View btnClose;
        private View viewClose;
        protected override int LayoutResource => Resource.Layout.fragment_new_member_card;

        /// <summary>
        /// Only ever reset to false in this class. When it is true and the error view is showing
        /// once Membership is loaded, the MissingFields binding navigates to the KYCMyHealth
        /// screen.
        /// </summary>
        private bool _navigateToLifestyle;
        private IImagePicker _imagePicker;
        private TextView _confirmationDialogHeader;
        private View _btnConfirmationDialogYes;
        private View _viewYes;
        private View _btnConfirmationDialogNo;
        private View _viewNo;
        private View _confirmationDialogContainer;

        /// <summary>
        /// Resolved from the service locator on first use and cached in _imagePicker for later
        /// calls.
        /// </summary>
        private IImagePicker ImagePicker => _imagePicker ?? (_imagePicker = ServiceLocator.Current.GetInstance<IImagePicker>());
        private RadioGroup memberCardSelectButton;
        /// <summary>
        /// Filled in OnCreatedView in the same order as radioButtonIds, so index 0 is the holder
        /// button. InitDependantCard shows a prefix of this list and ClearDependantItemView resets
        /// it.
        /// </summary>
        List<RadioButton> radioButtons = new List<RadioButton>();
        /// <summary>
        /// Order matters: the first id is the holder and the rest are dependants. OnCheckedChanged
        /// maps the selected child's position in the group to Cards[position - 1], so the group's
        /// child order should match this array.
        /// </summary>
        int[] radioButtonIds =
        {
            Resource.Id.radioHolder,
            Resource.Id.radioSpouse,
            Resource.Id.radioChild1,
            Resource.Id.radioChild2,
            Resource.Id.radioChild3,
            Resource.Id.radioChild4,
            Resource.Id.radioChild5,
            Resource.Id.radioChild6
        };

        #endregion


        public MembershipCardFragmentV2()
        {
        }
        /// <summary>
        /// Stores the observable on the view model as soon as the fragment is built. A fragment
        /// that Android recreates through the parameterless constructor will not have it set.
        /// </summary>
        public MembershipCardFragmentV2(IMembershipInfoObservable membershipInfoObservable)
        {
            ViewModel.MembershipInfoObservable = membershipInfoObservable;
        }

        #region OnCreatedView

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            // The view model needs a navigator before any of the Navigate* handlers wired below
            // can run.
            ViewModel.Navigator = ServiceLocator.Current.GetInstance<INavigator>();

            // The token arrives through the callback, possibly after this method returns, and is
            // written to ViewModel.DeviceToken.
            var firebaseInstanceIdUtils = new FirebaseInstanceIdUtils(token => { ViewModel.DeviceToken = token; });
            firebaseInstanceIdUtils.GetFirebaseInstanceId();

            contentView = FindViewById(Resource.Id.contentView);
            errorView = FindViewById(Resource.Id.errorView);
            nameTextView = FindViewById<TextView>(Resource.Id.nameTextView);
            nameSubTextView = FindViewById<TextView>(Resource.Id.txt_name);
            avatarImageView = FindViewById<ImageViewAsync>(Resource.Id.avatarImageView);
            redeemTextView = FindViewById<TextView>(Resource.Id.redeemTextView);
            membershipTextView = FindViewById<TextView>(Resource.Id.membershipTextView);
            myReferralCodeTextView = FindViewById<TextView>(Resource.Id.myReferralCodeTextView);
            sinceTextView = FindViewById<TextView>(Resource.Id.sinceTextView);
            qrCodeImageView = FindViewById<ImageView>(Resource.Id.qrCodeImageView);

            errorTitleTextView = FindViewById<TextView>(Resource.Id.errorTitleTextView);
            personalDetailsButton = FindViewById<Button>(Resource.Id.personalDetailsButton);
            myNeedsButton = FindViewById<Button>(Resource.Id.myNeedsButton);
            myPropertyButton = FindViewById<Button>(Resource.Id.myPropertyButton);
            myRiskProfileButton = FindViewById<Button>(Resource.Id.myRiskProfileButton);
            mySavingButton = FindViewById<Button>(Resource.Id.mySavingButton);
            myRetirementButton = FindViewById<Button>(Resource.Id.myRetirementButton);
            myBigInvestmentButton = FindViewById<Button>(Resource.Id.myBigInvestmentButton);
            myIncomeProtectionButton = FindViewById<Button>(Resource.Id.myIncomeProtectionButton);
            myLifestyleButton = FindViewById<Button>(Resource.Id.myLifestyleButton);
            editAvatarButton = FindViewById<Button>(Resource.Id.editAvatarButton);
            logoutButton = FindViewById<TextView>(Resource.Id.logoutButton);

            SetLogoutButtonText(Core.Resources.AppResources.LogoutMembershipCard);

            clinicNameTextView = FindViewById<TextView>(Resource.Id.clinicNameTextView);
            btnHelpline = FindViewById(Resource.Id.btnHelpline);
            viewHelpline = FindViewById(Resource.Id.viewHelpline);
            // Removing the handler before adding it keeps a single subscription even if this runs
            // again for the same view.
            btnHelpline.Click -= Helpline_Click;
            btnHelpline.Click += Helpline_Click;
            btnClose = FindViewById(Resource.Id.btnClose);
            viewClose = FindViewById(Resource.Id.viewClose);
            btnClose.Click -= MyDoctorButton_Click;
            btnClose.Click += MyDoctorButton_Click;
            LayoutDependentCard = FindViewById(Resource.Id.LayoutDependentCard);
            LayoutCardInfo = FindViewById(Resource.Id.LayoutCardInfo);
            btnCheckBenefit = FindViewById(Resource.Id.btnCheckBenefit);
            viewCheckBenefit = FindViewById(Resource.Id.viewCheckBenefit);
            tvBtnCheckBenefit = FindViewById<TextView>(Resource.Id.tvBtnCheckBenefit);
            tvBtnCheckBenefit.Text = "Contact Concierge";
            // MainColor2 with a fixed alpha of 255 is used to tint the concierge labels and the
            // arrow icon below.
            var color = ColorUtils.FromHex(App.Instance.Configs.MainColor2, 255);

            // Builds a hex string by prefixing "88" to MainColor3's hex form and parses it as base
            // 16. The result is the first stop of a top-to-bottom gradient whose other two stops
            // are 0. MappingConfirmationDialogComponent repeats this for the dialog buttons.
            var blur_neutral = App.Instance.Configs.MainColor3.ToString("X").Insert(0, "88");
            GradientDrawable gd = new GradientDrawable(
                 GradientDrawable.Orientation.TopBottom,
                 new int[] { Convert.ToInt32(blur_neutral, 16), 0, 0 }
               );
            // The single GradientDrawable instance is shared as the background of several overlay
            // views.
            viewCheckBenefit.Background = gd;
            viewClose.Background = gd;
            viewCheckBenefit.Background = gd;
            viewHelpline.Background = gd;

            var contactConcierge1 = FindViewById<TextView>(Resource.Id.contactConcierge1);
            var contactConcierge2 = FindViewById<TextView>(Resource.Id.contactConcierge2);
            var imgArrow = FindViewById<ImageView>(Resource.Id.imgArrow);

            contactConcierge1.SetTextColor(color);
            contactConcierge2.SetTextColor(color);
            imgArrow.SetColorFilter(color, PorterDuff.Mode.SrcIn);
            memberCardSelectButton = FindViewById<RadioGroup>(Resource.Id.memberCardSelectButton);
            memberCardSelectButton.SetOnCheckedChangeListener(this);
            // Hidden until a checked-in clinic makes the dependant selector relevant.
            memberCardSelectButton.Visibility = ViewStates.Invisible;
            for (int i = 0; i < radioButtonIds.Length; i++)
            {
                var radioButton = FindViewById<RadioButton>(radioButtonIds[i]);
                // Removing the button drawable drops the standard radio indicator, so only the
                // button's own content shows.
                radioButton.SetButtonDrawable(null);
                this.radioButtons.Add(radioButton);
            }
            btnCheckBenefit.Click -= TapToCheckBenefitsArea_Click;
            btnCheckBenefit.Click += TapToCheckBenefitsArea_Click;

            semiboldTypeface = TypefaceManager.Instance.GetFont(inflater.Context, "Fonts/OpenSans-Semibold.ttf");
            regularTypeface = TypefaceManager.Instance.GetFont(inflater.Context, "Fonts/OpenSans-Regular.ttf");
            
            errorTitleTextView.Text = "Your Membership is not activated.\n\nTo activate your Membership, please complete the following in your Profile";

            // Must run after all error buttons are found, because it stores them in
            // ErrorButtonMapper and attaches their click handlers.
            PrepairErrorButtons();
            // The registered IImagePicker must be an ImagePickerDialog. Otherwise the `as` cast
            // yields null and the next line throws.
            var imagePickerDialog = ImagePicker as ImagePickerDialog;
            imagePickerDialog.HasDocument = false;
            imagePickerDialog.OnItemMenuDialogClicked = () =>
            {
                // Broadcasts a string message, using the same text as its token, when an item in
                // the picker's menu is tapped.
                Messenger.Default.Send<string>("HIDE_CLINIC_LIST_WHEN_NAVIGATE_OUT", "HIDE_CLINIC_LIST_WHEN_NAVIGATE_OUT");
            };
            editAvatarButton.Click += (object sender, EventArgs e) =>
            {
                // The picked image bytes go to HandleAvatarUpdated, which uploads them and
                // refreshes the card.
                ImagePicker.PickImage(HandleAvatarUpdated);
            };
            // The dialog views have to be mapped before they can be decorated and hidden, so these
            // three calls must stay in this order.
            MappingConfirmationDialogComponent();
            DecorateConfirmationDialogUI();
            HideConfirmationDialog();
            // Starts with the member card info visible and the dependant card and selector hidden.
            HideCardInfo(false);
            myReferralCodeTextView.Visibility = ViewStates.Gone;
        }
       
        void Helpline_Click(object sender, EventArgs e)
        {
            var brandingConfigs = ServiceLocator.Current.GetInstance<IBrandingConfigs>();
            // Uses the branding config value under "ContactConcierge" when present, and a built-in
            // number otherwise.
            var contactConcierNumber = brandingConfigs.HasConfig("ContactConcierge") ? brandingConfigs.OtherConfigs["ContactConcierge"] : "+65 55501234";
            var dialog = new Android.Support.V7.App.AlertDialog.Builder(Context)
                    .SetMessage("Call or Whatsapp to " + contactConcierNumber + "?")
                    .SetPositiveButton("Call", (a, b) =>
                    {
                        // ActionDial opens the dialer with the number filled in rather than
                        // placing the call directly.
                        Intent callIntent = new Intent(Intent.ActionDial, Android.Net.Uri.Parse("tel:" + contactConcierNumber));
                        StartActivity(callIntent);
                    })
                    .SetNeutralButton("Whatsapp", (i, j) =>
                    {
                        ViewModel.OpenWhatsApp();
                    })
                    .Create();
            dialog.Show();
        }

        async void TapToCheckBenefitsArea_Click(object sender, EventArgs e)
        {
            var dialog = AlertDialogUtils.CreateOpenByWhatsappAlert(this, ViewModel.OpenWhatsApp);
            dialog.Show();
        }

        private void MyDoctorButton_Click(object sender, EventArgs e)
        {
            ViewModel.NavigateToMyDoctor();
        }

        /// <summary>
        /// Switches between two states. With true, the member card info is hidden and the dependant
        /// card and selector are shown. With false, the member card info is shown and both of those
        /// are removed. The default is true.
        /// </summary>
        private void HideCardInfo (bool isHidden = true)
        {
            LayoutCardInfo.Visibility = isHidden ? ViewStates.Gone : ViewStates.Visible;
            LayoutDependentCard.Visibility = isHidden ? ViewStates.Visible : ViewStates.Gone;
            memberCardSelectButton.Visibility = isHidden ? ViewStates.Visible : ViewStates.Gone;
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Each button is registered under its missing-field key and gets its navigation handler.
        /// These handlers are lambdas added with +=, so calling this method twice would stack them.
        /// </summary>
        private void PrepairErrorButtons()
        {
            ErrorButtonMapper = new Dictionary<string, View>();
            ErrorButtonMapper.Add("PersonalDetail", personalDetailsButton);
            personalDetailsButton.Click += (object sender, EventArgs e) =>
            {
                ViewModel.NavigateToProfileScreen();
            };
            ErrorButtonMapper.Add("Need", myNeedsButton);
            myNeedsButton.Click += (object sender, EventArgs e) =>
            {
                ViewModel.NavigateToNeedAssessmentScreen();
            };
            ErrorButtonMapper.Add("Property", myPropertyButton);
            myPropertyButton.Click += (object sender, EventArgs e) =>
            {
                ViewModel.NavigateToPropertyScreen();
            };
            ErrorButtonMapper.Add("RiskProfile", myRiskProfileButton);
            myRiskProfileButton.Click += (object sender, EventArgs e) =>
            {
                ViewModel.NavigateToRiskProfileScreen();
            };
            ErrorButtonMapper.Add("Saving", mySavingButton);
            mySavingButton.Click += (object sender, EventArgs e) =>
            {
                // The KYC "my needs" screen is shared by several buttons, and the string argument
                // selects the section to open.
                ViewModel.NavigateToKYCMyNeedsScreen("MySavings");
            };
            ErrorButtonMapper.Add("RetirementPlaning", myRetirementButton);
            myRetirementButton.Click += (object sender, EventArgs e) =>
            {
                ViewModel.NavigateToKYCMyNeedsScreen("MyRetirement");
            };
            ErrorButtonMapper.Add("IncomeProtection", myIncomeProtectionButton);
            myIncomeProtectionButton.Click += (object sender, EventArgs e) =>
            {
                ViewModel.NavigateToKYCMyNeedsScreen("MyIncomeProtection");
            };
            ErrorButtonMapper.Add("MyProject", myBigInvestmentButton);
            myBigInvestmentButton.Click += (object sender, EventArgs e) =>
            {
                ViewModel.NavigateToKYCMyNeedsScreen("MyBigInvestmentPlan");
            };
            ErrorButtonMapper.Add("Lifestyle", myLifestyleButton);
            myLifestyleButton.Click += (object sender, EventArgs e) =>
            {
                ViewModel.NavigateToLifeStyleScreen();
            };
            logoutButton.Clickable = true;
            logoutButton.Click +=LogoutButton_Click;
        }

        void LogoutButton_Click(object sender, EventArgs e)
        {
            ViewModel.LogoutCommand.Execute(null);
        }

        /// <summary>
        /// Requests future needs, then the membership card, then a password-change check. Results
        /// come back through the bindings set up in SetBindings.
        /// </summary>
        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            ViewModel.GetFutureNeeds();
            ViewModel.GetMembershipCard();

            ViewModel.RequirePasswordChangedIfNeeded();
        }

        protected override void SetBindings()
        {
            // Each change to Membership refills the card through SetMembershipData.
            this.SetBinding(() => ViewModel.Membership).WhenSourceChanges(SetMembershipData).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.MissingFields).WhenSourceChanges(() =>
            {
                // A null or empty MissingFields shows the card. Any entry at all switches to the
                // error view, whatever its value.
                if (ViewModel.MissingFields != null && ViewModel.MissingFields.Count > 0)
                {
                    contentView.Visibility = ViewStates.Invisible;
                    errorView.Visibility = ViewStates.Visible;
                }
                else
                {
                    contentView.Visibility = ViewStates.Visible;
                    errorView.Visibility = ViewStates.Invisible;
                }

                UpdateErrorButtons(ViewModel.MissingFields);

                if (ViewModel.Membership != null)
                {
                    // contentView is Invisible only when MissingFields has at least one entry.
                    // Either way the flag is cleared, so the navigation fires at most once per
                    // time it is set.
                    if (contentView.Visibility == ViewStates.Invisible && _navigateToLifestyle)
                    {
                        _navigateToLifestyle = false;
                        ViewModel.Navigator.NavigateTo((int)ScreenKey.KYCMyHealth, ViewModel.FutureNeeds);
                    }
                    else
                    {
                        _navigateToLifestyle = false;
                    }
                }
            }).AttachTo(_bindings);
            // Refills the card, then shows or hides the confirmation dialog from the flag.
            // HideCardInfo(false) runs last, so the member card info stays visible afterwards.
            this.SetBinding(() => ViewModel.IsHideConfirmationDialog).WhenSourceChanges(() =>
            {
                SetMembershipData();
                HideConfirmationDialog(ViewModel.IsHideConfirmationDialog);
                memberCardSelectButton.Visibility = ViewModel.IsHideConfirmationDialog ? ViewStates.Visible : ViewStates.Invisible;
                HideCardInfo(false);
            }).AttachTo(_bindings);
            // A null clinic is ignored by LoadClinicCardInfo. OnPause sets it to null when
            // leaving.
            this.SetBinding(() => ViewModel.CheckedInClinic).WhenSourceChanges(() => {
               LoadClinicCardInfo(ViewModel.CheckedInClinic);
            }).AttachTo(_bindings);
        }
        /// <summary>
        /// Does nothing until Membership is loaded. The name comes from AppData's current user
        /// rather than from the membership. Example: FirstName "anna" becomes "ANNA", and a null or
        /// empty name shows as an empty string.
        /// </summary>
        private void SetMembershipData()
        {
            if (ViewModel.Membership != null)
            {
                Membership membership = ViewModel.Membership;

                // With a blank member code, the image view keeps whatever QR bitmap it showed
                // before.
                if (!string.IsNullOrWhiteSpace(membership.MemberCode))
                {
                    SetQRCode(membership.MemberCode);
                }
                // The date is shown day-first, for example 05/03/2021.
                SetValue(sinceTextView, "SINCE", membership.MemberSince.ToString("dd/MM/yyyy"));
                SetValue(membershipTextView, "MEMBERSHIP", membership.MemberNumber);

                SetAvatar(membership.AvatarUrl);
                // Set name
                nameTextView.Text = !string.IsNullOrEmpty(AppData.Instance.User.FirstName) ? AppData.Instance.User.FirstName.ToUpper() : string.Empty;
                nameSubTextView.Text = !string.IsNullOrEmpty(AppData.Instance.User.LastName) ? AppData.Instance.User.LastName.ToUpper() : string.Empty;

            }
        }

        private void SetQRCode(string memberCode)
        {
            // Renders a 300 by 300 QR code with no quiet-zone margin, drawn white on a transparent
            // background.
            BarcodeWriter barcodeWriter = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Renderer = new BitmapRenderer
                {
                    Foreground = Color.White,
                    Background = Color.Transparent
                },
                Options = new EncodingOptions
                {
                    Width = 300,
                    Height = 300,
                    Margin = 0
                }
            };

            Bitmap bitmap = barcodeWriter.Write(memberCode);

            qrCodeImageView.SetImageBitmap(bitmap);
        }

        /// <summary>
        /// Every mapped button is hidden first. A button becomes visible again only when its key is
        /// present with the value false. Example: {"Need": false, "Saving": true} shows only the
        /// Need button. A null dictionary leaves visibility unchanged.
        /// </summary>
        private void UpdateErrorButtons(Dictionary<string, bool> missingFields)
        {
            if (missingFields != null)
            {
                foreach (KeyValuePair<string, View> entry in ErrorButtonMapper)
                {
                    entry.Value.Visibility = ViewStates.Gone;

                    if (missingFields.ContainsKey(entry.Key))
                    {
                        entry.Value.Visibility = missingFields[entry.Key] ? ViewStates.Gone : ViewStates.Visible;
                    }
                }
            }
        }
        /// <summary>
        /// Builds "TITLE: value" with the title in semibold and the rest from title.Length + 1 in
        /// regular, all in black. Example: "SINCE" and "05/03/2021" give "SINCE: 05/03/2021", with
        /// semibold on characters 0 to 4 and regular from character 6. The colon at 5 gets neither
        /// typeface span.
        /// </summary>
        private void SetValue(TextView textView, string title, string value)
        {
            string fullText = title + ": " + value;
            var spannableString = new Android.Text.SpannableString(fullText);
            spannableString.SetSpan(new TypefaceSpan("", semiboldTypeface), 0, title.Length, Android.Text.SpanTypes.InclusiveInclusive);
            spannableString.SetSpan(new TypefaceSpan("", regularTypeface), title.Length + 1, fullText.Length, Android.Text.SpanTypes.InclusiveInclusive);
            spannableString.SetSpan(new Android.Text.Style.ForegroundColorSpan(Android.Graphics.Color.Black), 0, fullText.Length, Android.Text.SpanTypes.InclusiveInclusive);

            textView.TextFormatted = spannableString;
        }
        private void SetLogoutButtonText(string text)
        {
            var spannableString = new Android.Text.SpannableString(text);
            // Colours characters 3 through 9 red. The resource text must be at least 10 characters
            // long, or SetSpan rejects the range.
            spannableString.SetSpan(new Android.Text.Style.ForegroundColorSpan(Android.Graphics.Color.Red), 3, 10, Android.Text.SpanTypes.InclusiveInclusive);

            logoutButton.TextFormatted = spannableString;
        }

        /// <summary>
        /// async void, so callers continue before the image arrives. Any load failure is swallowed,
        /// leaving the previous image in place. A non-empty URL is loaded downsampled to 100 dip
        /// and cropped to a circle.
        /// </summary>
        private async void SetAvatar(string avatarUrl,bool isDependant =false)
        {
            // Set avatar
            if (!string.IsNullOrEmpty(avatarUrl))
            {
                editAvatarButton.Text = string.Empty;

                try
                {
                    await ImageService.Instance
                    .LoadUrl(avatarUrl)
                    .DownSampleInDip(100)
                    .Transform(new CircleTransformation())
                    .IntoAsync(avatarImageView);
                }
                catch (Exception)
                {

                }
            }
            else
            {
                // With no URL, the holder gets an empty image and a selfie prompt on the edit
                // button. A dependant gets the bundled profile placeholder and no prompt.
                if (!isDependant)
                {
                    avatarImageView.SetImageDrawable(null);
                    editAvatarButton.Text = "Tap to\ntake a\nselfie";
                }
                else
                {
                    editAvatarButton.Text = string.Empty;
                    avatarImageView.SetImageResource(Resource.Drawable.profile);
                }

            }
        }

        /// <summary>
        /// The type argument is not used. Only a successful upload triggers a card refresh, which
        /// brings the membership data and avatar back through the Membership binding.
        /// </summary>
        private void HandleAvatarUpdated(byte[] data, string type)
        {
            bool success = ViewModel.UpdateAvatarCommand.Execute(data);
            if (success)
            {
                ViewModel.GetMembershipCard();
            }
        }

        /// <summary>
        /// Writes the same full string into both the first-name and last-name views.
        /// </summary>
        private void SetName(string name)
        {
            nameTextView.Text = name;
            nameSubTextView.Text = name;
        }

		#endregion

		#region Overridden Functions


		/// <summary>
		/// Refetches the card when returning to this screen, so changes made on other screens show
		/// up.
		/// </summary>
		protected override void OnNavigateBack()
		{
			base.OnNavigateBack();
			ViewModel.GetMembershipCard();
		}

        #endregion

        /// <summary>
        /// Checks only the child whose id matches, unchecks the rest and loads the card for that
        /// child's position. Every child of the group must be a RadioButton, or `child` is null and
        /// reading its Id throws.
        /// </summary>
        public void OnCheckedChanged(RadioGroup group, int checkedId)
        {
            for (int i = 0; i < group.ChildCount; i++)
            {
                var child = group.GetChildAt(i) as RadioButton;
                if (child.Id == checkedId)
                {
                    child.Checked = true;
                    LoadDependantCardInfo(i);
                }
                else
                {
                    child.Checked = false;
                }
            }
        }

        #region Confirmation dialog

        /// <summary>
        /// All lookups are scoped to the dialog container, so these ids resolve inside the dialog
        /// layout only.
        /// </summary>
        private void MappingConfirmationDialogComponent()
        {
            _confirmationDialogContainer = FindViewById(Resource.Id.loConfirmationServiceDialog);
            _confirmationDialogHeader = _confirmationDialogContainer.FindViewById<TextView>(Resource.Id.tvDialogMessage);
            _btnConfirmationDialogYes = _confirmationDialogContainer.FindViewById(Resource.Id.btnDialogYes);
            _btnConfirmationDialogNo = _confirmationDialogContainer.FindViewById(Resource.Id.btnDialogNo);      
            _viewYes = _confirmationDialogContainer.FindViewById(Resource.Id.viewDialogYes);
            _viewNo = _confirmationDialogContainer.FindViewById(Resource.Id.viewDialogNo);

            var blur_neutral = App.Instance.Configs.MainColor3.ToString("X").Insert(0, "88");
            GradientDrawable gd = new GradientDrawable(
                 GradientDrawable.Orientation.TopBottom,
                 new int[] { Convert.ToInt32(blur_neutral, 16), 0, 0 }
               );
            _viewYes.Background = gd;
            _viewNo.Background = gd;
        }

        private void DecorateConfirmationDialogUI()
        {
            _confirmationDialogHeader.Text = Zalvenia.ElreRio.Core.Resources.AppResources.ConfirmationMembershipCardDialogTitle;
            // Keeps the header's current typeface family and only makes it bold.
            _confirmationDialogHeader.SetTypeface(_confirmationDialogHeader.Typeface, TypefaceStyle.Bold);
            _confirmationDialogHeader.SetTextColor(ColorUtils.FromHex(App.Instance.Configs.MainColor2, 255));
        }

        /// <summary>
        /// Always restores the member card info first. A hidden dialog shows the member number and
        /// since date and makes the avatar clickable. A shown dialog hides those two and disables
        /// clicks on the avatar.
        /// </summary>
        private void HideConfirmationDialog(bool isHidden = true)
        {
            HideCardInfo(false);
            _confirmationDialogContainer.Visibility = isHidden ? ViewStates.Gone : ViewStates.Visible;
            membershipTextView.Visibility = isHidden ? ViewStates.Visible : ViewStates.Gone;
            sinceTextView.Visibility = isHidden ? ViewStates.Visible : ViewStates.Gone;
            avatarImageView.Clickable = isHidden ? true : false;
        }
        /// <summary>
        /// The -=/+= pairs keep one handler per button even if events are registered more than
        /// once.
        /// </summary>
        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            _btnConfirmationDialogYes.Click -= BtnConfirmationDialogYes_Click;
            _btnConfirmationDialogYes.Click += BtnConfirmationDialogYes_Click;

            _btnConfirmationDialogNo.Click -= BtnConfirmationDialogNo_Click;
            _btnConfirmationDialogNo.Click += BtnConfirmationDialogNo_Click;
        }

        private void BtnConfirmationDialogNo_Click(object sender, EventArgs e)
        {
            HideConfirmationDialog();
        }

        /// <summary>
        /// The dialog is hidden only in the callback passed to GetClinicList, after the view model
        /// has finished loading the clinic list.
        /// </summary>
        private void BtnConfirmationDialogYes_Click(object sender, EventArgs e)
        {
            ViewModel.GetClinicList(() =>
            {
                HideConfirmationDialog();
            });
        }

        /// <summary>
        /// Position 0 restores the holder's data and re-enables avatar editing. Any other position
        /// reads Cards[position - 1], so position 2 shows the second card. Dependants get a
        /// placeholder avatar and editing is disabled. Cards must hold at least `position` entries.
        /// </summary>
        private void LoadDependantCardInfo(int position)
        {
            if(position == 0)
            {
                SetMembershipData();
                editAvatarButton.Clickable = true;
            }
            else
            {
                var card  = ViewModel.Cards[position - 1];
                nameTextView.Text = !string.IsNullOrEmpty(card.FirstName) ? card.FirstName.ToUpper() : string.Empty;
                nameSubTextView.Text = !string.IsNullOrEmpty(card.LastName) ? card.LastName.ToUpper() : string.Empty;
                SetAvatar(string.Empty, true);
                editAvatarButton.Clickable = false;
            }
           
        }
        /// <summary>
        /// For a non-null clinic, shows its name, closes the dialog and only then calls
        /// HideCardInfo(). Reversing the two would let HideConfirmationDialog's HideCardInfo(false)
        /// undo the switch to the dependant card and selector.
        /// </summary>
        private void LoadClinicCardInfo(ClinicInfo checkedInClinic)
        {
            if(checkedInClinic != null)
            {
                clinicNameTextView.Text = checkedInClinic.ClinicName;
                HideConfirmationDialog();
                HideCardInfo();
                if (ViewModel.Cards!=null)
                {
                    InitDependantCard(ViewModel.Cards.Count);
                }
                editAvatarButton.Clickable = true;
            }
        }

        /// <summary>
        /// Clears the checked-in clinic when leaving unless isNavigateToBenefit is set. In that
        /// case the flag is consumed instead, so the next pause clears the clinic as usual.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();

            if (!isNavigateToBenefit)
            {
                ViewModel.CheckedInClinic = null;
            }
            else
            {
                isNavigateToBenefit = false;
            }
        }
        bool isNavigateToBenefit = false;
        /// <summary>
        /// Shows one button for the holder plus one for each dependant. Example: 2 dependants make
        /// buttons 0, 1 and 2 visible, which are holder, spouse and first child. The i % 8 keeps
        /// the index within the eight buttons, so more than seven dependants wrap around to buttons
        /// already shown.
        /// </summary>
        private void InitDependantCard(int numOfDependant)
        {
            ClearDependantItemView();
            for (int i = 0; i < numOfDependant + 1; i++)
            {
                radioButtons[i%8].Visibility = ViewStates.Visible;
            }

        }

        /// <summary>
        /// Hides all eight buttons and moves the selection back to the holder button before
        /// InitDependantCard shows the needed ones.
        /// </summary>
        private void ClearDependantItemView()
        {
            foreach (var radioButton in radioButtons)
            {
                radioButton.Visibility = ViewStates.Invisible;
            }
            radioButtons[0].Checked = true;
        }
        #endregion

    }
}
