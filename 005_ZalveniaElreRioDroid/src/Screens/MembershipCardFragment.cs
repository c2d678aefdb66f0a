/*
 * Builds the membership card screen, which shows either the member's card or a screen listing the
 * profile steps still needed to activate it. OnCreatedView finds the views, sets the navigator on
 * the view model, wires the error buttons and loads two typefaces. LoadData, and OnNavigateBack on
 * return, ask the view model for the card. The two bindings in SetBindings then switch between the
 * content and error views as Membership or MissingFields change. The card itself is drawn by small
 * helpers that write label-value rows, render the QR code, load the round avatar and list
 * dependants.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using FFImageLoading;
using FFImageLoading.Transformations;
using FFImageLoading.Views;
using FFImageLoading.Work;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using ZXing.Common;
using ZXing.Mobile;

namespace Zalvenia.ElreRio.Droid.Screens
{
    internal class MembershipCardFragment : BaseFragment<MembershipCardViewModel>
    {
        #region Members

        /// <summary>
        /// Maps each missing-field key the view model can report ("PersonalDetail" or "Property")
        /// to the button that leads the user to complete it.
        /// </summary>
        private Dictionary<string, View> ErrorButtonMapper;

        private View contentView;
        private View errorView;
        private TextView nameTextView;
        private ImageViewAsync avatarImageView;
        private ImageView qrCodeImageView;
        private TextView qrCodeTextView;
        private TextView memberSinceTextView;
        private TextView memberNumberTextView;
        private TextView redeemTextView;
        private Typeface semiboldTypeface;
        private Typeface regularTypeface;
        private LinearLayout dependantLinearLayout;
        private TextView errorTitleTextView;
        private Button personalDetailsButton;
        private Button propertyDetailsButton;

        #endregion

        protected override int LayoutResource => Resource.Layout.MembershipCardFragment;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            // The navigator is set here, before any button can be pressed, because both error
            // buttons and the back-navigation reload go through view-model methods.
            ViewModel.Navigator = ServiceLocator.Current.GetInstance<INavigator>();
            contentView = FindViewById<View>(Resource.Id.contentView);
            errorView = FindViewById<View>(Resource.Id.errorView);
            nameTextView = FindViewById<TextView>(Resource.Id.nameTextView);
            avatarImageView = FindViewById<ImageViewAsync>(Resource.Id.avatarImageView);

            qrCodeImageView = FindViewById<ImageView>(Resource.Id.qrCodeImageView);
            qrCodeTextView = FindViewById<TextView>(Resource.Id.qrCodeTextView);
            memberSinceTextView = FindViewById<TextView>(Resource.Id.memberSinceTextView);
            memberNumberTextView = FindViewById<TextView>(Resource.Id.memberNumberTextView);
            redeemTextView = FindViewById<TextView>(Resource.Id.redeemTextView);
            dependantLinearLayout = FindViewById<LinearLayout>(Resource.Id.dependantLinearLayout);

            errorTitleTextView = FindViewById<TextView>(Resource.Id.errorTitleTextView);
            personalDetailsButton = FindViewById<Button>(Resource.Id.personalDetailsButton);
            propertyDetailsButton = FindViewById<Button>(Resource.Id.propertyDetailsButton);

            // Must run after both buttons are found above, because it stores them in the map and
            // attaches their click handlers.
            PrepairErrorButtons();

            // SetValue spans use these two typefaces for the label and value parts, so they must
            // be loaded before any card row is written.
            semiboldTypeface = TypefaceManager.Instance.GetFont(inflater.Context, "Fonts/OpenSans-Semibold.ttf");
            regularTypeface = TypefaceManager.Instance.GetFont(inflater.Context, "Fonts/OpenSans-Regular.ttf");
            errorTitleTextView.Text = "Your Membership is not activated.\n\nTo activate your Membership, please complete the following in your Profile";
        }

        private void PrepairErrorButtons()
        {
            // A new map is built on each call, but the click handlers are added to the button
            // objects themselves.
            ErrorButtonMapper = new Dictionary<string, View>();
            ErrorButtonMapper.Add("PersonalDetail", personalDetailsButton);
            personalDetailsButton.Click += (sender, e) => ViewModel.NavigateToPersonalDetailsScreen();
            ErrorButtonMapper.Add("Property", propertyDetailsButton);
            propertyDetailsButton.Click += (sender, e) => ViewModel.NavigateToPropertiesScreen();
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            ViewModel.GetMembershipCard();
        }

        protected override void SetBindings()
        {
            base.SetBindings();
            // A non-null Membership shows the card and hides the error view. A null Membership
            // changes nothing, so whichever view was shown last stays visible.
            this.SetBinding(() => ViewModel.Membership)
                                  .WhenSourceChanges(() =>
                                  {
                                      if (ViewModel.Membership != null)
                                      {
                                          contentView.Visibility = ViewStates.Visible;
                                          errorView.Visibility = ViewStates.Gone;

                                          var temp = ViewModel.Membership;
                                          SetValue(redeemTextView, "REDEEM", temp.RedeemCode);
                                          // The date is written month first, so a member since 3
                                          // July 2021 shows "MEMBER SINCE: 07/03/2021".
                                          SetValue(memberSinceTextView, "MEMBER SINCE", temp.MemberSince.ToString("MM/dd/yyyy"));
                                          SetValue(memberNumberTextView, "MEMBER NUMBER", temp.MemberNumber);
                                          SetQRCode(temp.MemberCode);
                                          SetAvatar(temp.AvatarUrl);
                                          SetName(temp.Name.ToUpper());
                                          SetDependants(temp.Dependants);
                                      }
                                  })
                                  .AttachTo(_bindings);

            // A non-null MissingFields hides the card and shows the error view. If both properties
            // change, the binding that fires last decides which view is visible.
            this.SetBinding(() => ViewModel.MissingFields)
                            .WhenSourceChanges(() =>
                            {
                                if (ViewModel.MissingFields != null)
                                {
                                    contentView.Visibility = ViewStates.Gone;
                                    errorView.Visibility = ViewStates.Visible;
                                    UpdateErrorButtons(ViewModel.MissingFields);
                                }
                            })
                            .AttachTo(_bindings);
        }

        private void UpdateErrorButtons(Dictionary<string, bool> missingFields)
        {
            // Every mapped button is hidden first, so a button whose field is no longer reported
            // does not stay visible from an earlier update.
            foreach (var item in ErrorButtonMapper)
            {
                item.Value.Visibility = ViewStates.Gone;
            }
            if (missingFields != null)
            {
                foreach (var item in missingFields)
                {
                    // A button is shown for each key present, whatever its bool value. Keys with
                    // no mapped button are skipped, so an unknown key cannot throw.
                    if (ErrorButtonMapper.ContainsKey(item.Key))
                    {
                        ErrorButtonMapper[item.Key].Visibility = ViewStates.Visible;
                    }
                }
            }
        }

        private void SetDependants(IEnumerable<Dependant> dependants)
        {
            // Old rows are removed first, so each Membership update rebuilds the list instead of
            // appending to it.
            dependantLinearLayout.RemoveAllViews();

            if (dependants != null)
            {
                foreach (var dependant in dependants)
                {
                    var textView = new TextView(Context);
                    textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 11);
                    SetValue(textView, dependant.RelationshipRole, dependant.FullName);
                    dependantLinearLayout.AddView(textView);
                }
            }
        }

        /// <summary>
        /// Writes "title: value" with the title in semibold and the rest in regular, all in black.
        /// For example, "REDEEM" and "AB12" give "REDEEM: AB12" (12 chars): semibold covers 0–6 and
        /// regular covers 7–12.
        /// </summary>
        private void SetValue(TextView textView, string title, string value)
        {
            var str = title + ": " + value;
            var spannable = new SpannableString(str);
            spannable.SetSpan(new Implementations.TypefaceSpan("", semiboldTypeface), 0, title.Length, SpanTypes.InclusiveInclusive);
            // The regular span starts one past the title, at the space. The colon at index
            // title.Length lies between the two typeface spans and is covered only by the colour
            // span.
            spannable.SetSpan(new Implementations.TypefaceSpan("", regularTypeface), title.Length + 1, str.Length, SpanTypes.InclusiveInclusive);
            spannable.SetSpan(new ForegroundColorSpan(Color.Black), 0, str.Length, SpanTypes.InclusiveInclusive);
            textView.TextFormatted = spannable;
        }

        private void SetQRCode(string memberCode)
        {
            // White modules on a transparent background, so whatever lies behind the image view
            // shows through the light parts of the code.
            var renderer = new BitmapRenderer
            {
                Foreground = Color.White,
                Background = Color.Transparent
            };
            // Renders a 300 by 300 pixel QR code with no quiet-zone margin around it.
            var writer = new BarcodeWriter
            {
                Format = ZXing.BarcodeFormat.QR_CODE,
                Renderer = renderer,
                Options = new EncodingOptions
                {
                    Width = 300,
                    Height = 300,
                    Margin = 0
                }
            };

            var bitmap = writer.Write(memberCode);
            qrCodeImageView.SetImageBitmap(bitmap);
            qrCodeTextView.Text = "Member No";
        }

        private async void SetAvatar(string avatarUrl)
        {
            try
            {
                // Downsamples to 100 dip wide, with height 0 so the aspect ratio is kept, and
                // crops to a circle. Any load failure is caught and ignored, so the view keeps its
                // previous image.
                await ImageService.Instance.LoadUrl(avatarUrl).DownSampleInDip(100, 0).Transform(new CircleTransformation()).IntoAsync(avatarImageView);
            }
            catch (Exception) { }
        }

        private void SetName(string name)
        {
            nameTextView.Text = name;
        }

        protected override void OnNavigateBack()
        {
            base.OnNavigateBack();
            // Reloads the card when the user comes back, for example after completing profile
            // details from an error button, so the screen can switch from the error view to the
            // card.
            ViewModel.GetMembershipCard();
        }
    }
}
