/*
 * Presents an agent profile header. The top bar holds a back button and an upper-cased Details
 * text button. Below it are a circular avatar, name, relationship and product labels, and two
 * action buttons. Initialize, run from the constructor, finds every child view, sets texts and
 * fonts, and maps clicks to the four public events, each raised with this as sender and null event
 * args. The string properties write straight to the labels, which exist once the constructor has
 * finished.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Transformations;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Views.Headers
{
    public class AgentProfileFormHeader : HomeHeader
    {
        #region Fields

        private AppCompatTextView _tvAgentName;
        private AppCompatTextView _tvRelationship;
        private AppCompatTextView _tvInsuranceName;
        private FFImageLoading.Views.ImageViewAsync _avatar;
        private AppCompatButton _btnCall;
        private AppCompatButton _btnMessages;

        private string _avatarURL;
        public event EventHandler OnBackButtonClicked;
        public event EventHandler OnDetailsButtonClicked;
        public event EventHandler OnCallButtonClicked;
        public event EventHandler OnMessageButtonClicked;

        #endregion
        #region Properties

        /// <summary>
        /// Plain pass-through to the name label. The relationship and product properties below
        /// follow the same pattern.
        /// </summary>
        public string AgentNameText
        {
            get => _tvAgentName.Text;
            set => _tvAgentName.Text = value;
        }

        public string AgentRuleText
        {
            get => _tvRelationship.Text;
            set => _tvRelationship.Text = value;
        }

        public string ProductNameText
        {
            get => _tvInsuranceName.Text;
            set => _tvInsuranceName.Text = value;
        }

        /// <summary>
        /// Setting a URL starts an asynchronous circle-cropped load that is not awaited. A null or
        /// empty value loads the bundled user_default image instead, so clearing the URL shows the
        /// placeholder rather than leaving the old picture.
        /// </summary>
        public string AvatarURL
        {
            get => _avatarURL;
            set
            {
                _avatarURL = value;
                if (!string.IsNullOrEmpty(_avatarURL))
                    ImageService.Instance.LoadUrl(_avatarURL).Transform(new CircleTransformation()).IntoAsync(_avatar);
                else
                    ImageService.Instance.LoadCompiledResource("user_default")
                        .Transform(new CircleTransformation()).IntoAsync(_avatar);
            }
        }

        public override int ContentResourceId => Resource.Layout._agent_profile_header;

        #endregion
        #region Constructor

        public AgentProfileFormHeader(Context context) : base(context) => Initialize();

        #endregion

        #region Private Methods

        private void Initialize()
        {
            var btnBack = ZalveniaHeaderItem.CreateImageButton(Context, Resource.Drawable.ic_back_24, () => OnBackButtonClicked?.Invoke(this, null));
            SetLeftItems(new List<ZalveniaHeaderItem> { btnBack });

            // The third argument styles the created text view, here making the label white.
            var btnDetails = ZalveniaHeaderItem.CreateTextButton(Context, AppResources.Details.ToUpper(),
                () => OnDetailsButtonClicked?.Invoke(this, null),
                textView => textView.SetTextColor(Color.White));

            SetRightItems(new List<ZalveniaHeaderItem> { btnDetails });

            _avatar = ContentView.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.ivAgentAvatar);
            _tvAgentName = ContentView.FindViewById<AppCompatTextView>(Resource.Id.userNameTextView);
            _tvRelationship = ContentView.FindViewById<AppCompatTextView>(Resource.Id.relationshipTextView);
            _tvInsuranceName = ContentView.FindViewById<AppCompatTextView>(Resource.Id.tvInsuranceName);

            _btnCall = ContentView.FindViewById<AppCompatButton>(Resource.Id.bv_call);
            _btnMessages = ContentView.FindViewById<AppCompatButton>(Resource.Id.bttnMessages);

            // The call and messages buttons are relabelled with the refer and website texts from
            // AppResources, while their click events keep the call and message names.
            _btnCall.Text = AppResources.LabelRefer;
            _btnMessages.Text = AppResources.Website;

            // Three weights are fetched once and shared: light for the name and both buttons,
            // semibold for the relationship, and regular for the product name.
            var lightFont = TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Light.ttf");
            var regularFont = TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Regular.ttf");
            var semiBoldFont = TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Semibold.ttf");

            _tvAgentName.Typeface = lightFont;
            _tvRelationship.Typeface = semiBoldFont;
            _tvInsuranceName.Typeface = regularFont;
            _btnCall.Typeface = lightFont;
            _btnMessages.Typeface = lightFont;

            _btnCall.Click += (sender, e) => OnCallButtonClicked?.Invoke(this, null);
            _btnMessages.Click += (sender, e) => OnMessageButtonClicked?.Invoke(this, null);
        }

        #endregion
    }
}
