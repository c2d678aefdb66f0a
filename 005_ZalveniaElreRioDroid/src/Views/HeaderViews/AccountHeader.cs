/*
 * Builds a header with two toggle buttons on top of the shared home-header layout, and reports
 * which one the user picks. Both buttons get the same typeface, and each click first restyles the
 * pair through SetCurrentItem and then raises OnItemButtonClicked with the matching screen key.
 * The second button's label and visibility both depend on the Explore feature flag. A logo image
 * is decoded from the configuration bytes when any are present.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Droid.Helper;
using System;

namespace Zalvenia.ElreRio.Droid.Views.HeaderViews
{
    public class AccountHeader : HomeHeader
    {
        /// <summary>
        /// Raised after the clicked button has been marked current, so a handler that reads
        /// CurrentItem already sees the new key.
        /// </summary>
        public event EventHandler<ScreenKey> OnItemButtonClicked;

        public ScreenKey CurrentItem { get; private set; }

        public override int ContentResourceId
        {
            get
            {
                return Resource.Layout.view_header_account;
            }
        }

        /// <summary>
        /// Looked up in the inflated layout on first access and cached; this works only after the
        /// base constructors have inflated and added view_header_account.
        /// </summary>
        private AppCompatButton _signInButton;
        private AppCompatButton SignInButton
        {
            get
            {
                return _signInButton ?? (_signInButton = FindViewById<AppCompatButton> (Resource.Id.signInButton));
            }
        }

        private AppCompatButton _signUpButton;
        private AppCompatButton SignUpButton
        {
            get
            {
                return _signUpButton ?? (_signUpButton = FindViewById<AppCompatButton> (Resource.Id.signUpButton));
            }
        }

        public AccountHeader(Context context) 
            : base(context)
        {
            Initialize();
        }

        private void Initialize()
        {
            var typeface = TypefaceManager.Instance.GetFont(this.Context, "Fonts/OpenSans-Regular.ttf");

            this.SignInButton.Typeface = typeface;
            // Marks the button active before notifying, so listeners and the visual state agree.
            this.SignInButton.Click += (sender, e) =>
            {
                this.SetCurrentItem(ScreenKey.SignIn);
                this.OnItemButtonClicked?.Invoke(this, ScreenKey.SignIn);
            };
            
            this.SignUpButton.Typeface = typeface;
            // Feature "801" is read only when enabled, since the configuration may have no such entry.
            if (App.Instance.Configs.IsFeatureEnabled(FeatureConstant.Explore))
                this.SignUpButton.Text = App.Instance.Configs.Features[FeatureConstant.Explore].Name;
            this.SignUpButton.Click += (sender, e) =>
            {
                this.SetCurrentItem(ScreenKey.SignUp);
                this.OnItemButtonClicked?.Invoke(this, ScreenKey.SignUp);
            };

            var logo = FindViewById<ImageView>(Resource.Id.logo);
            // A null array and an empty array both skip decoding, leaving whatever image the
            // layout itself sets.
            if (App.Instance.Configs.LogoContent != null && App.Instance.Configs.LogoContent.Length > 0)
            {
                byte[] bitmapData = App.Instance.Configs.LogoContent;
                Bitmap bitmap = BitmapFactory.DecodeByteArray(bitmapData, 0, bitmapData.Length);
                logo.SetImageBitmap(bitmap);
            }

            // Gone rather than Invisible, so the button takes no space when the feature is off.
            this.SignUpButton.Visibility = App.Instance.Configs.IsFeatureEnabled(FeatureConstant.Explore) ?  ViewStates.Visible : ViewStates.Gone;
        }

        public void SetCurrentItem(ScreenKey key)
        {
            // Repeated calls with the current key do nothing. CurrentItem starts as the default
            // ScreenKey value, so a first call with that value leaves both backgrounds as the
            // layout defines them.
            if (key != CurrentItem)
            {
                // Any key other than SignIn, not only SignUp, makes the second button the active
                // one.
                if (key == ScreenKey.SignIn)
                {
                    SignInButton.SetBackgroundResource(Resource.Drawable.active_button_small);
                    SignUpButton.SetBackgroundResource(Resource.Drawable.inactive_button_small);
                }
                else
                {
                    SignUpButton.SetBackgroundResource(Resource.Drawable.active_button_small);
                    SignInButton.SetBackgroundResource(Resource.Drawable.inactive_button_small);
                }

                CurrentItem = key;
            }
        }
    }
}
