/*
 * Builds the insurance-details header. It has a back item on the left and an optional edit item on
 * the right. Its content area shows the product title, ID and icon, the agent name, company and
 * avatar, an expiry line, an expiry progress view, a claim label, and an accept/decline button
 * pair. The constructor runs Initialize: it adds the back item, InitViews looks up and styles
 * every child view in ContentView, and InitEvents wires the buttons and avatar to the public
 * callbacks. The bound properties write straight into those child views, so they only work once
 * construction has finished. Several visibility properties touch the same claim label and progress
 * group, so the order they are set in decides what ends up visible.
 */
namespace Zalvenia.ElreRio.Droid.Views.HeaderViews
{
    using System;
    using System.Collections.Generic;
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.OS;
    using Android.Text;
    using Android.Text.Style;
    using Android.Util;
    using Android.Views;
    using Android.Support.V7.Widget;
    using Dorveza.Droid.Helpers;
    using FFImageLoading;
    using FFImageLoading.Transformations;
    using FFImageLoading.Views;
    using Zalvenia.ElreRio.Core.Resources;
    using Zalvenia.ElreRio.Droid.Helper;
    using Android.Graphics.Drawables;

    public class InsuranceDetailsHeader : HomeHeader
    {
        public event EventHandler OnBackButtonClicked;

        /// <summary>
        /// Invoked with this header as sender and null arguments when the item added by
        /// ShowEditButton is tapped. Because it is a plain field, assigning it replaces any earlier
        /// handler.
        /// </summary>
        public EventHandler OnEditButtonTouch;

        /// <summary>
        /// Called when the Renew button (_btnRenew) is tapped. While it is null, the tap does
        /// nothing.
        /// </summary>
        public Action OnAccept;
        /// <summary>
        /// Called when the Decline button (_btnDecline) is tapped. While it is null, the tap does
        /// nothing.
        /// </summary>
        public Action OnDecline;

        /// <summary>
        /// Called when the agent avatar image is tapped.
        /// </summary>
        public Action OnAvatarClicked;

        public InsuranceDetailsHeader(Context context) : base(context)
        {
            Initialize();
        }

        public override ContentWidthType ContentWidthType => ContentWidthType.MatchParent;

        /// <summary>
        /// Layout whose views InitViews looks up in ContentView, so it must contain every id used
        /// there.
        /// </summary>
        public override int ContentResourceId => Resource.Layout.header_insurance_details;

        #region Bind Data
        /// <summary>
        /// Write-only: the text is turned into a two-colour span by SetExpiredMonthText and cannot
        /// be read back.
        /// </summary>
        public string ExpriedText
        {
            set
            {
                SetExpiredMonthText(value);
            }
        }

        private string _btnRightText;
        /// <summary>
        /// The same button that BtnRightText writes to and that fires OnAccept.
        /// </summary>
        public AppCompatButton BtnRight => _btnRenew;

        /// <summary>
        /// The getter returns only what was last set here. It stays null after construction, even
        /// though InitViews gives the button the Renew caption.
        /// </summary>
        public string BtnRightText
        {
            get => _btnRightText;
            set
            {
                _btnRightText = value;
                _btnRenew.Text = value;
            }
        }

        private string _btnLeftText;
        /// <summary>
        /// The same button that BtnLeftText writes to and that fires OnDecline.
        /// </summary>
        public AppCompatButton BtnLeft => _btnDecline;

        public string BtnLeftText
        {
            get => _btnLeftText;
            set
            {
                _btnLeftText = value;
                _btnDecline.Text = value;
            }
        }

        private bool _isShowLabelClaim;
        /// <summary>
        /// Toggles only the claim label. Setting it to true after IsShowButtonRenewal was set to
        /// true makes the label visible again beside the buttons.
        /// </summary>
        public bool IsShowLabelClaim
        {
            get => _isShowLabelClaim;
            set
            {
                _isShowLabelClaim = value;
                _tvClaim.Visibility = value == true ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// Write-only toggle of the group found as layoutExpired.
        /// </summary>
        public bool IsShowProgressView
        {
            set
            {
                _progressViewGroup.Visibility = value == true ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        private bool _isShowButtonRenewal;
        /// <summary>
        /// Showing the buttons also hides the progress group and the claim label. Setting this to
        /// false hides only the buttons, and the other two stay hidden until their own properties
        /// are set again.
        /// </summary>
        public bool IsShowButtonRenewal
        {
            set
            {
                _isShowButtonRenewal = value;
                _buttonViewGroup.Visibility = value == true ? ViewStates.Visible : ViewStates.Gone;

                if (value == true)
                {
                    _progressViewGroup.Visibility = ViewStates.Gone;
                    _tvClaim.Visibility = ViewStates.Gone;
                }
            }
        }

        private string _productIconURL;
        public string ProductIconURL
        {
            get => _productIconURL;
            set
            {
                _productIconURL = value;

                // A null or empty URL only updates the stored value and keeps whatever image is
                // already shown.
                if (!String.IsNullOrEmpty(_productIconURL))
                {
                    ImageService.Instance.LoadUrl(_productIconURL)
                                         .IntoAsync(_imgProduct);

                    // The filter sits on the view, not on the loaded bitmap, so it tints the icon
                    // white whether or not the load started above has finished.
                    _imgProduct.SetColorFilter(Color.White, PorterDuff.Mode.SrcAtop);
                }
            }
        }

        public string ClaimProgess
        {
            get => _tvClaim.Text;
            set
            {
                _tvClaim.Text = value;
            }
        }

        public string ProductNameText
        {
            get => _tvTitle.Text;
            set
            {
                _tvTitle.Text = value;

                // Only these two exact titles shrink the text to 18 sp. Any other value keeps the
                // current size, including a size set by an earlier call.
                if (value == "Personal Accident Insurance" || value == "Healthcare Insurance")
                {
                    _tvTitle.SetTextSize(ComplexUnitType.Sp, 18);
                }
            }
        }

        public string CompanyNameText
        {
            get => _tvAgentCompany.Text;
            set
            {
                _tvAgentCompany.Text = value;
            }
        }

        public string AgentNameText
        {
            get => _tvAgentName.Text;
            set
            {
                _tvAgentName.Text = value;
            }
        }

        public string IDText
        {
            get => _tvproductId.Text;
            set
            {
                _tvproductId.Text = value;
            }
        }

        private string _avatarURL;
        public string AgentAvatarURL
        {
            get => _avatarURL;
            set
            {
                _avatarURL = value;
                // A real URL is cropped to a circle. A null or empty one falls back to the bundled
                // user_default image, which is loaded without the circle transform.
                if (!String.IsNullOrEmpty(_avatarURL))
                {
                    ImageService.Instance.LoadUrl(_avatarURL)
                                        .Transform(new CircleTransformation())
                                        .IntoAsync(_imgAgent);
                }
                else
                {
                    ImageService.Instance.LoadCompiledResource("user_default")
                                        .IntoAsync(_imgAgent);
                }
            }
        }
        #endregion

        private AppCompatTextView _tvTitle;
        private AppCompatTextView _tvproductId;
        private AppCompatTextView _tvExpiredDate;
        private AppCompatTextView _tvClaim;
        private AppCompatTextView _tvAgentName;
        private AppCompatTextView _tvAgentCompany;

        private ImageViewAsync _imgProduct;
        private ImageViewAsync _imgAgent;

        private ViewGroup _progressViewGroup;
        private ViewGroup _buttonViewGroup;

        private AppCompatButton _btnDecline;

        private AppCompatButton _btnRenew;

        /// <summary>
        /// Backs ProgressRatio and ProgressText, which read and write its Ratio and Text directly.
        /// </summary>
        private ExpiryView _expiryView;

        public float ProgressRatio
        {
            get
            {
                return _expiryView.Ratio;
            }

            set
            {
                _expiryView.Ratio = value;
            }
        }

        public string ProgressText
        {
            get
            {
                return _expiryView.Text;
            }

            set
            {
                _expiryView.Text = value;
            }
        }
        /// <summary>
        /// Each call builds a new edit item. Passing true replaces the right items with it; passing
        /// false sets nothing, so any right items already shown stay in place.
        /// </summary>
        public void ShowEditButton(bool isShow)
        {
            var btnNotification = ZalveniaHeaderItem.CreateImageButton(context: Context, imageResourceId: Resource.Drawable.ic_editicon, onClicked: () =>
            {
                // Xử lý sự kiện khi ấn vào Button Edit
                if (OnEditButtonTouch != null)
                {
                    OnEditButtonTouch(this, null);
                }
            });

            var rightItems = new List<ZalveniaHeaderItem>
            {
                btnNotification
            };

            if (isShow)
            {
                SetRightItems(rightItems);
            }

        }
        private void Initialize()
        {
            var btnBack = ZalveniaHeaderItem.CreateImageButton(context: Context, imageResourceId: Resource.Drawable.ic_back3, onClicked: () =>
            {
                // Xử lý sự kiện khi ấn vào nút back
                if (OnBackButtonClicked != null)
                {
                    {
                        OnBackButtonClicked(this, null);
                    }
                }
            });

            var leftItems = new List<ZalveniaHeaderItem>
            {
                btnBack
            };
            // The back item goes in before the content views are looked up.
            SetLeftItems(leftItems);

            InitViews();
            // Must follow InitViews, because it subscribes to the buttons and image that InitViews
            // finds; reversed, those fields would still be null.
            InitEvents();
        }

        private void InitViews()
        {
            _tvTitle = ContentView.FindViewById<AppCompatTextView>(Resource.Id.tvTitle);
            _tvproductId = ContentView.FindViewById<AppCompatTextView>(Resource.Id.tvProductId);
            _tvExpiredDate = ContentView.FindViewById<AppCompatTextView>(Resource.Id.tvExpiredDate);
            _tvClaim = ContentView.FindViewById<AppCompatTextView>(Resource.Id.tvClaim);
            _tvAgentName = ContentView.FindViewById<AppCompatTextView>(Resource.Id.tvAgentName);
            _tvAgentCompany = ContentView.FindViewById<AppCompatTextView>(Resource.Id.tvAgentCompany);

            _btnDecline = ContentView.FindViewById<AppCompatButton>(Resource.Id.btnDecline);
            _btnRenew = ContentView.FindViewById<AppCompatButton>(Resource.Id.btnRenew);

            _progressViewGroup = ContentView.FindViewById<ViewGroup>(Resource.Id.layoutExpired);
            _buttonViewGroup = ContentView.FindViewById<ViewGroup>(Resource.Id.layoutButton);

            _imgAgent = ContentView.FindViewById<ImageViewAsync>(Resource.Id.img_agent);
            _imgProduct = ContentView.FindViewById<ImageViewAsync>(Resource.Id.img_product);

            _expiryView = ContentView.FindViewById<ExpiryView>(Resource.Id.expiry_view);

            _tvTitle.SetTypeface(FontCache.GetFont(name: "Fonts/OpenSans-Light.ttf", context: Context), TypefaceStyle.Normal);
            _tvExpiredDate.SetTypeface(FontCache.GetFont(name: "Fonts/OpenSans-Regular.ttf", context: Context), TypefaceStyle.Normal);
            _tvAgentName.SetTypeface(FontCache.GetFont(name: "Fonts/OpenSans-Semibold.ttf", context: Context), TypefaceStyle.Normal);
            _tvAgentCompany.SetTypeface(FontCache.GetFont(name: "Fonts/OpenSans-Semibold.ttf", context: Context), TypefaceStyle.Normal);
            _tvClaim.SetTypeface(FontCache.GetFont(name: "Fonts/OpenSans-Regular.ttf", context: Context), TypefaceStyle.Normal);

            _tvproductId.SetTypeface(FontCache.GetFont(name: "Fonts/OpenSans-Semibold.ttf", context: Context), TypefaceStyle.Normal);

            _btnRenew.SetTypeface(FontCache.GetFont(name: "Fonts/OpenSans-Light.ttf", context: Context), TypefaceStyle.Normal);
            // Default captions. BtnRightText and BtnLeftText overwrite them later.
            _btnRenew.Text = AppResources.Renew;

            _btnDecline.SetTypeface(FontCache.GetFont(name: "Fonts/OpenSans-Light.ttf", context: Context), TypefaceStyle.Normal);
            _btnDecline.Text = AppResources.Decline;

            _expiryView.Typeface = FontCache.GetFont(name: "Fonts/OpenSans-Light.ttf", context: Context);

            // Set màu nút Renew
            var gradientDrawableRenew = _btnRenew.Background as GradientDrawable;
            // The cast yields null when the background is not a GradientDrawable, and the Renew
            // button then keeps its layout colour.
            if (gradientDrawableRenew != null)
            {
                gradientDrawableRenew.SetColor(ColorUtils.FromHex(App.Instance.Configs.MainColor1));
            }

            // Set màu nút Decline
            var gradientDrawableDecline = _btnDecline.Background as GradientDrawable;
            // Decline is drawn as an outline: its text and a 5 px border use the main colour. The
            // text colour also changes only when the background is a GradientDrawable.
            if (gradientDrawableDecline != null)
            {
                _btnDecline.SetTextColor(ColorUtils.FromHex(App.Instance.Configs.MainColor1));
                gradientDrawableDecline.SetStroke(5, ColorUtils.FromHex(App.Instance.Configs.MainColor1));
            }
        }

        private void InitEvents()
        {
            _btnRenew.Click += (sender, e) =>
            {
                if (OnAccept != null)
                {
                    OnAccept();
                }
            };

            _btnDecline.Click += (sender, e) =>
            {
                if (OnDecline != null)
                {
                    OnDecline();
                }
            };

            //click avatar agent
            _imgAgent.Click += delegate (object sender, EventArgs e)
            {
                OnAvatarClicked?.Invoke();
            };
        }

        /// <summary>
        /// Sets the expired month text.
        /// </summary>
        /// <param name="expireOn">Expire on.</param>
        private void SetExpiredMonthText(string expireOn)
        {
            var expiredMonth = new SpannableString(expireOn);
            // The first span colours the first LabelExpiredOn.Length characters white. The second
            // colours from LabelExpiringIn.Length to the end in the main colour. expireOn must be
            // non-null and at least as long as both labels, otherwise Length or SetSpan throws.
            expiredMonth.SetSpan(new ForegroundColorSpan(Color.ParseColor("#ffffff")), 0, AppResources.LabelExpiredOn.Length, default(SpanTypes));

            var expireDateColor = ColorUtils.FromHex(App.Instance.Configs.MainColor1);
            expiredMonth.SetSpan(new ForegroundColorSpan(expireDateColor), AppResources.LabelExpiringIn.Length, expireOn.Length, default(SpanTypes));

            // TextFormatted keeps the spans, whereas assigning a plain string to Text would drop
            // the colours.
            _tvExpiredDate.TextFormatted = expiredMonth;
        }
    }
}
