/*
 * Shows a list of benefit objects in an expandable collection view under a two-part styled title.
 * Setting ProductType or CompanyPolicyNumber rebuilds the title, with the product part in semibold
 * and any policy number in regular weight. Benefits, IsExpanded and Collapsible pass straight
 * through to the inner collection view, whose expand event switches the show-more button text. The
 * right button hands the current PolicyId to OnRightButtonClick.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Text;
using Android.Util;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Implementations;
using Zalvenia.ElreRio.Droid.Views.Benefit;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

using Java.Lang;

namespace Zalvenia.ElreRio.Droid.Views
{
    public class BenefitCollectionSectionView : SectionView
    {
        #region Private variables

        string _productType = string.Empty;
        string _companyPolicyNumber = string.Empty;
        BenefitCollectionView _contentView;

        #endregion

        #region Public properties

        public string ProductType
        {
            get { return _productType; }
            set
            {
                _productType = value;
                // Each setter rebuilds the whole title from both fields, so the order in which the
                // two are set does not change the result.
                UpdateTitle();
            }
        }

        public string CompanyPolicyNumber
        {
            get { return _companyPolicyNumber; }
            set
            {
                _companyPolicyNumber = value;
                UpdateTitle();
            }
        }

        public IEnumerable<IBenefitObject> Benefits
        {
            // These pass-throughs rely on _contentView, which exists from Initialize until Dispose
            // clears it.
            get => _contentView.Data;
            set => _contentView.Data = value;
        }

        public bool IsExpanded
        {
            get => _contentView.IsExpanded;
            set => _contentView.IsExpanded = value;
        }

        public bool Collapsible
        {
            get => _contentView.Collapsible;
            set => _contentView.Collapsible = value;
        }

        public string PolicyId { get; set; }

        public System.Action<string> OnRightButtonClick { get; set; }

        #endregion

        #region Constructors

        public BenefitCollectionSectionView(Context context) : base(context)
        {
            Initialize(context);
        }

        public BenefitCollectionSectionView(Context context, IAttributeSet attr) : base(context, attr)
        {
            Initialize(context);
        }

        public BenefitCollectionSectionView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        #endregion

        #region Initializing methods

        void Initialize(Context context)
        {
            _contentView = new BenefitCollectionView(context)
            {
                ShowMoreButtonTitle = AppResources.ShowMoreWithPlus
            };
            // The event argument is the new expanded state, and true switches the button to the
            // show-less text.
            _contentView.OnExpandStatusChanged += (sender, e) =>
            {
                if (e)
                {
                    _contentView.ShowMoreButtonTitle = AppResources.ShowLessWithMinus;
                }
                else
                {
                    _contentView.ShowMoreButtonTitle = AppResources.ShowMoreWithPlus;
                }
            };
            ContentView = _contentView;
            // The section starts collapsed, and this is set only after the handler above is
            // attached.
            IsExpanded = false;

            RightButton.Text = AppResources.GoToPolicy;
            // PolicyId is read when the button is clicked, so setting it later needs no new
            // subscription.
            RightButton.Click += (sender, e) => OnRightButtonClick?.Invoke(PolicyId);
        }

        #endregion

        #region IDispose

        protected override void Dispose(bool disposing)
        {
            // The inner view reference is dropped only on explicit disposal, while base cleanup
            // runs in both cases.
            if (disposing)
                _contentView = null;

            base.Dispose(disposing);
        }

        #endregion

        #region Private helpers

        void UpdateTitle()
        {
            var text = ProductType;

            // For example, ProductType "Home" with CompanyPolicyNumber "A12" gives "Home - A12".
            if (!string.IsNullOrEmpty(CompanyPolicyNumber))
                text = $"{text} - {CompanyPolicyNumber}";

            var titleFormatted = new SpannableString(text);

            var semiboldFace = TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Semibold.ttf");
            // The semibold span covers indexes 0 to ProductType.Length, which is "Home" in the
            // example, so ProductType must not be null.
            titleFormatted.SetSpan(new TypefaceSpan("", semiboldFace), 0, ProductType.Length, SpanTypes.InclusiveInclusive);

            if (!string.IsNullOrEmpty(CompanyPolicyNumber))
            {
                var regularFace = TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Regular.ttf");
                // This span starts at ProductType.Length + 1, which is 5 in "Home - A12", and
                // covers "- A12" through the end of the text.
                titleFormatted.SetSpan(new TypefaceSpan("", regularFace), ProductType.Length + 1, text.Length, SpanTypes.ExclusiveInclusive);
            }

            TitleFormatted = titleFormatted;
        }

        #endregion
    }
}
