/*
 * Shows an agent's membership card: header details, a QR code, member number and start date, the
 * signed-in user's name, benefit details, and a sized list of joint communities. The agent arrives
 * through a constructor or as the navigation argument in LoadData. OnCreatedView finds the
 * subviews, sets fonts and wires the header events to view model commands. OnStart asks the view
 * model for the membership card. The Membership binding made in SetBindings then calls
 * SetMembershipData, which fills the card. Header texts follow their own bindings.
 */
using System;
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using FFImageLoading;
using FFImageLoading.Transformations;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Views;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.Headers;
using ZXing.Common;
using ZXing.Mobile;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AgentProfileFormFragment : BaseFragmentWithDynamicHeader<AgentProfileFormHeader, AgentProfileFormViewModel>
    {
        #region Subviews

        FFImageLoading.Views.ImageViewAsync avatarImageView;
        TextView nameTextView;
        TextView nameSubTextView;
        /// <summary>
        /// Built in OnCreatedView and shares the view model; SetMembershipData replaces its Items
        /// and refreshes it.
        /// </summary>
        JointCommunitiesAdapter _adapter;

        TextView membershipTextView;
        TextView myReferralCodeTextView;
        TextView tvJointCommunity;
        TextView sinceTextView;
        TextView textBenefitTitle;
        TextView textValidityTitle;
        TextView textTCTitle;
        TextView textTypeOfferTitle;
        TextView textBenefit;
        TextView textValidity;
        TextView textTC;
        TextView textTypeOffer;
        ImageView qrCodeImageView;
        Button btnMessage;
        Button btnCheckReferral;
        LinearLayout _containerJointCommunity;

        /// <summary>
        /// Fields read by SetValue's spans; they are assigned in OnCreatedView before any
        /// membership data is shown.
        /// </summary>
        Typeface semiboldTypeface, regularTypeface;
        #endregion

        RecyclerView _jointCommunitiesRecyclerView;

        #region Regular view setup

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.agent_profile_form_fragment;
            }
        }

        /// <summary>
        /// Looked up on first use and then cached, so later calls skip the view search.
        /// </summary>
        protected LinearLayout ContainerJointCommunity => _containerJointCommunity ?? (_containerJointCommunity = this.FindViewById<LinearLayout>(Resource.Id.containerJointCommunity));

        protected RecyclerView JointCommunitiesRecyclerView => _jointCommunitiesRecyclerView ?? (_jointCommunitiesRecyclerView = this.FindViewById<RecyclerView>(Resource.Id.recyclerViewJointCommunities));

        public AgentProfileFormFragment() : base()
        {
        }

        public AgentProfileFormFragment(Agent agent)
        {
            // Sets the agent straight on the view model; LoadData can still replace it if the
            // navigation argument is an Agent.
            ViewModel.Agent = agent;
        }

        public AgentProfileFormFragment(string agentId)
        {
            ViewModel.AgentId = agentId;
        }

        /// <summary>
        /// The agent comes as the navigation parameter (from the agent list or a notification).
        /// </summary>
        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // Any other argument type leaves the agent or id set by the constructor as it was.
            if (arg is Agent agent)
            {
                ViewModel.Agent = agent;
            }
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // Get subviews
            avatarImageView = FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.avatarImageView);
            nameTextView = FindViewById<TextView>(Resource.Id.nameTextView);
            nameSubTextView = FindViewById<TextView>(Resource.Id.nameSubTextView);
            membershipTextView = FindViewById<TextView>(Resource.Id.membershipTextView);
            myReferralCodeTextView = FindViewById<TextView>(Resource.Id.myReferralCodeTextView);
            sinceTextView = FindViewById<TextView>(Resource.Id.sinceTextView);
            textBenefit = FindViewById<TextView>(Resource.Id.textBenefit);
            tvJointCommunity = FindViewById<TextView>(Resource.Id.tvJointCommunity);
            textBenefitTitle = FindViewById<TextView>(Resource.Id.textBenefitTitle);
            textValidity = FindViewById<TextView>(Resource.Id.textValidity);
            textValidityTitle = FindViewById<TextView>(Resource.Id.textValidityTitle);
            textTypeOffer = FindViewById<TextView>(Resource.Id.textTypeOffer);
            textTypeOfferTitle = FindViewById<TextView>(Resource.Id.textTypeOfferTitle);
            textTC = FindViewById<TextView>(Resource.Id.textTC);
            textTCTitle = FindViewById<TextView>(Resource.Id.textTCTitle);
            qrCodeImageView = FindViewById<ImageView>(Resource.Id.qrCodeImageView);
            btnMessage = FindViewById<Button>(Resource.Id.btnMessage);
            btnCheckReferral = FindViewById<Button>(Resource.Id.btnCheckReferral);
            // The referral check button starts hidden, and nothing in this screen shows it again.
            btnCheckReferral.Visibility = ViewStates.Gone;




            //Typeface
            var lightTypeface = TypefaceManager.Instance.GetFont(this.Context, "Fonts/OpenSans-Light.ttf");
            var regularTypeface = TypefaceManager.Instance.GetFont(this.Context, "Fonts/OpenSans-Regular.ttf");
            var semiboldTypeface = TypefaceManager.Instance.GetFont(this.Context, "Fonts/OpenSans-Semibold.ttf");

            btnMessage.Typeface = lightTypeface;
            btnMessage.SetLines(1);
            btnCheckReferral.Typeface = lightTypeface;
            btnMessage.Text = Core.Resources.AppResources.Publications;

            btnMessage.Click += (sender, e) =>
            {
                // Passes the agent's UserId, so ViewModel.Agent must be set before the button is
                // tapped.
                Navigator.NavigateTo((int)ScreenKey.Publications, ViewModel.Agent.UserId, false);
            };



            //Typeface
            this.semiboldTypeface = TypefaceManager.Instance.GetFont(inflater.Context, "Fonts/OpenSans-Semibold.ttf");
            regularTypeface = TypefaceManager.Instance.GetFont(inflater.Context, "Fonts/OpenSans-Regular.ttf");

            textBenefitTitle.SetTypeface(this.semiboldTypeface, TypefaceStyle.Bold);
            textValidityTitle.SetTypeface(this.semiboldTypeface, TypefaceStyle.Bold);
            textTCTitle.SetTypeface(this.semiboldTypeface, TypefaceStyle.Bold);
            textTypeOfferTitle.SetTypeface(this.semiboldTypeface, TypefaceStyle.Bold);
            tvJointCommunity.SetTypeface(this.semiboldTypeface, TypefaceStyle.Bold);
            textBenefit.SetTypeface(regularTypeface, TypefaceStyle.Normal);
            textValidity.SetTypeface(regularTypeface, TypefaceStyle.Normal);
            textTC.SetTypeface(regularTypeface, TypefaceStyle.Normal);
            textTypeOffer.SetTypeface(regularTypeface, TypefaceStyle.Normal);

            HeaderView.OnDetailsButtonClicked += (sender, e) =>
            {
                ViewModel.NavigateToProfileFormCommand.Execute(null);
            };

            HeaderView.OnBackButtonClicked += (sender, e) =>
            {
                ViewModel.GoBackCommand.Execute(null);
            };

            HeaderView.OnCallButtonClicked += (sender, e) =>
            {
                ViewModel.ReferToSelectAndShareContact();
            };

            HeaderView.OnMessageButtonClicked += (sender, e) =>
            {
                ViewModel.NavigateToPartnerCommand.Execute(null);
            };


            JointCommunitiesRecyclerView.SetClipToPadding(false);
            // A vertical LinearLayoutManager; the list's height is set later from the item count
            // in SetMembershipData.
            JointCommunitiesRecyclerView.SetLayoutManager(new LinearLayoutManager(Context));
            _adapter = new JointCommunitiesAdapter()
            { VM = this.ViewModel };
            JointCommunitiesRecyclerView.SetAdapter(_adapter);

        }

        public override void OnStart()
        {
            base.OnStart();

            // Runs on every start, so the card reloads each time the screen returns to the
            // foreground; the result comes back through the Membership binding.
            ViewModel.GetMembershipCard();
        }

        protected override void SetBindings()
        {
            // Each binding copies a view model property into the header when it changes; the
            // bindings are attached to _bindings so they stay alive with the fragment.
            this.SetBinding(() => ViewModel.AgentName).WhenSourceChanges(() => HeaderView.AgentNameText = ViewModel.AgentName).AttachTo(_bindings);
            this.SetBinding(() => ViewModel.AgentRule).WhenSourceChanges(() => HeaderView.AgentRuleText = ViewModel.AgentRule).AttachTo(_bindings);
            this.SetBinding(() => ViewModel.ProductName).WhenSourceChanges(() => HeaderView.ProductNameText = ViewModel.ProductName).AttachTo(_bindings);
            this.SetBinding(() => ViewModel.AvatarUrl).WhenSourceChanges(() => HeaderView.AvatarURL = ViewModel.AvatarUrl).AttachTo(_bindings);
            this.SetBinding(() => ViewModel.Membership).WhenSourceChanges(SetMembershipData).AttachTo(_bindings);
        }

        #endregion

        private void SetMembershipData()
        {
            // A null membership leaves every view as it was; nothing is cleared.
            if (ViewModel.Membership != null)
            {
                var membership = ViewModel.Membership;
                //Set QRCode
                if(!string.IsNullOrWhiteSpace(ViewModel.Agent.QuickKYCRefLink))
                {
                    SetQRCode(ViewModel.Agent.QuickKYCRefLink);
                }

                SetValue(sinceTextView, "SINCE", membership.MemberSince.ToString("dd/MM/yyyy"));
                SetValue(membershipTextView, "MEMBERSHIP", membership.MemberNumber);
                myReferralCodeTextView.Text = Core.Resources.AppResources.MyReferralCode; 

                //Set Avatar
                SetAvatar(membership.AvatarUrl);

                // The name shows the signed-in user from AppData, in upper case, not the agent's
                // name; an empty first or last name shows an empty line.
                nameTextView.Text = !string.IsNullOrEmpty(AppData.Instance.User.FirstName) ? $"{AppData.Instance.User.FirstName.ToUpper()}" : string.Empty;
                nameSubTextView.Text = !string.IsNullOrEmpty(AppData.Instance.User.LastName) ? $"{AppData.Instance.User.LastName.ToUpper()}" : string.Empty;


                // All eight benefit views are shown or hidden together, depending on whether
                // BenefitInfo exists.
                textBenefit.Visibility = membership.BenefitInfo == null ? ViewStates.Gone : ViewStates.Visible;
                textBenefitTitle.Visibility = membership.BenefitInfo == null ? ViewStates.Gone : ViewStates.Visible;
                textValidity.Visibility = membership.BenefitInfo == null ? ViewStates.Gone : ViewStates.Visible;
                textValidityTitle.Visibility = membership.BenefitInfo == null ? ViewStates.Gone : ViewStates.Visible;
                textTC.Visibility = membership.BenefitInfo == null ? ViewStates.Gone : ViewStates.Visible;
                textTCTitle.Visibility = membership.BenefitInfo == null ? ViewStates.Gone : ViewStates.Visible;
                textTypeOffer.Visibility = membership.BenefitInfo == null ? ViewStates.Gone : ViewStates.Visible;
                textTypeOfferTitle.Visibility = membership.BenefitInfo == null ? ViewStates.Gone : ViewStates.Visible;

                if (membership.BenefitInfo != null)
                {
                    textBenefit.Text = membership.BenefitInfo.Title;
                    textTypeOffer.Text = membership.BenefitInfo.Type;
                    // With no activation date, the validity field shows a zero-filled date
                    // instead.
                    textValidity.Text = membership.BenefitInfo.ActivatedOn != null ? membership.BenefitInfo.ActivatedOn.Value.ToString("dd/MM/yyyy") : "00/00/0000";
                    textTC.Text = membership.BenefitInfo.TC;
                    if(membership.BenefitInfo.JointCommunities != null && membership.BenefitInfo.JointCommunities.Count > 0)
                    {
                        // The list gets the filtered communities, so it can hold fewer items than
                        // the raw count tested above, possibly none.
                        var data = ViewModel.FilterCommunitied(membership.BenefitInfo.JointCommunities);
                        #region calculate height of recyclerview based on item
                        var heightDp = 200;
                        // The starting value of 200 is always overwritten. For example, two
                        // communities give 880, and any count other than 1 to 3, zero included,
                        // falls to the default of 1680.
                        switch (data.Count)
                        {
                            case 1:
                                heightDp = 400;
                                break;
                            case 2:
                                heightDp = 880;
                                break;
                            case 3:
                                heightDp = 1280;
                                break;
                            default:
                                heightDp = 1680;
                                break;
                        }

                        #endregion
                        // The height is passed to LayoutParams as it stands, and Android reads
                        // that number in pixels.
                        JointCommunitiesRecyclerView.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, heightDp);
                        _adapter.Items = data;
                        _adapter.NotifyDataSetChanged();
                    }
                    else
                    {
                        RemoveJointCommunityContainer();
                    }

                }
                else
                {
                    RemoveJointCommunityContainer();
                }
                

            }
        }

        private void RemoveJointCommunityContainer()
        {
            // Hides the whole joint-community block, both its title and its list.
            ContainerJointCommunity.Visibility = ViewStates.Gone;
        }

        private void SetQRCode(string memberCode)
        {
            // Draws white modules on a transparent background, so the card behind the image must
            // give the contrast.
            var qrRenderer = new BitmapRenderer
            {
                Foreground = Android.Graphics.Color.White,
                Background = Android.Graphics.Color.Transparent
            };

            var writer = new BarcodeWriter
            {
                Format = ZXing.BarcodeFormat.QR_CODE,
                Renderer = qrRenderer,
                Options = new EncodingOptions
                {
                    Width = 300,
                    Height = 300,
                    Margin = 0
                }
            };

            // Encodes the link as a 300×300 QR bitmap with no quiet-zone margin.
            var bitmap = writer.Write(memberCode);
            qrCodeImageView.SetImageBitmap(bitmap);
        }

        private void SetValue(TextView textView, string title, string value)
        {
            // For example, "MEMBERSHIP" and "123" give "MEMBERSHIP: 123", 15 characters long. The
            // semibold span covers indices 0 to 10, the regular span covers 11 to 15, and the
            // colon at index 10 gets neither typeface.
            var str = title + ": " + value;

            var spannable = new Android.Text.SpannableString(str);
            spannable.SetSpan(new Zalvenia.ElreRio.Droid.Implementations.TypefaceSpan("", semiboldTypeface), 0, title.Length, Android.Text.SpanTypes.InclusiveInclusive);
            spannable.SetSpan(new Zalvenia.ElreRio.Droid.Implementations.TypefaceSpan("", regularTypeface), title.Length + 1, str.Length, Android.Text.SpanTypes.InclusiveInclusive);
            // The black color covers the whole string, whatever the text color set in the layout.
            spannable.SetSpan(new Android.Text.Style.ForegroundColorSpan(Android.Graphics.Color.Black), 0, str.Length, Android.Text.SpanTypes.InclusiveInclusive);

            textView.TextFormatted = spannable;
        }

        /// <summary>
        /// Runs as async void, so callers don't wait for it. Load errors are caught here, and the
        /// default user image is shown instead.
        /// </summary>
        private async void SetAvatar(string avatarUrl, bool isDependant = false)
        {
            if (!string.IsNullOrEmpty(avatarUrl))
            {
                try
                {
                    // The image is downsampled to 100 dip and cropped to a circle before it goes
                    // into the avatar view.
                    await ImageService.Instance.LoadUrl(avatarUrl)
                                      .DownSampleInDip(100)
                                      .Transform(new CircleTransformation())
                                      .IntoAsync(avatarImageView);
                }
                catch (Exception)
                {
                    avatarImageView.SetImageResource(Resource.Drawable.default_user);
                }
            }
            else
            {
                avatarImageView.SetImageResource(Resource.Drawable.default_user);
            }
        }
    }
}
