/*
 * Shows the view model's title, upper-limit and yearly-amount texts as styled text, plus two
 * buttons that run the view model's buy and extend commands. Fonts are loaded first because every
 * span and button style built in InitViews uses them. Each text gets a base typeface and colour
 * over its whole length, and then the first occurrence of each highlight substring is restyled.
 * The view references are looked up lazily and cached, and the click handlers are attached and
 * detached with the base event lifecycle.
 */
using System;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Android.Support.V7.Widget;
using Android.Graphics;
using Zalvenia.ElreRio.Droid.Implementations;
using TypefaceSpan = Zalvenia.ElreRio.Droid.Implementations.TypefaceSpan;


namespace Zalvenia.ElreRio.Droid.Screens
{
   public class IBuyProductCategoriesFragmentV2 : BaseFragment<IBuyProductCategoriesViewModelV2>
    {
        private Typeface _lightTypeface;
        private Typeface _extraBoldTypeface;

        private AppCompatTextView _titleTextView;
        private AppCompatTextView _upToTextView;
        private AppCompatTextView _amountPerYearTextView;
        private AppCompatButton _tapAndBuyButton;
        private AppCompatButton _tapAndExtendButton;

        protected override int LayoutResource => Resource.Layout.fragment_iBuy_v2;

        /// <summary>
        /// Declares no bindings; all text comes from the view model once, in InitViews.
        /// </summary>
        protected override void SetBindings()
        {
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

 			// Must come before InitViews, which reads both typeface fields.
 			LoadFonts(inflater.Context);

            InitViews(inflater.Context);
        }

        private void LoadFonts(Android.Content.Context context)
        {
            _lightTypeface = TypefaceManager.Instance.GetFont(context, "Fonts/OpenSans-Light.ttf");
            _extraBoldTypeface = TypefaceManager.Instance.GetFont(context, "Fonts/OpenSans-ExtraBold.ttf");
        }
 
         private void InitViews(Android.Content.Context context)
        {
            // The whole title is white and extra bold, and the highlight part is then recoloured
            // black; for example, with title "Buy now" and highlight "now", IndexOf gives 4 and
            // the black span covers 4 to 7.
            void ApplyTitleTextStyle(AppCompatTextView titleTextView)
            {
                var title = ViewModel.Title;
                var titleSpannable = new SpannableString(title);
                titleSpannable.SetSpan(new TypefaceSpan("", _extraBoldTypeface), 0, title.Length, SpanTypes.ExclusiveExclusive);
                titleSpannable.SetSpan(new ForegroundColorSpan(Color.White), 0, title.Length, SpanTypes.ExclusiveExclusive);

                var titleHighlight = ViewModel.TitleHighlight;
                // The highlight must occur within the title; only its first occurrence is styled.
                var titleHighlightIndex = title.IndexOf(titleHighlight);
                titleSpannable.SetSpan(new ForegroundColorSpan(Color.Black), titleHighlightIndex, titleHighlightIndex + titleHighlight.Length, SpanTypes.ExclusiveExclusive);

                titleTextView.TextFormatted = titleSpannable;
            }

            // The whole text is set light and black, and its highlight part is then switched to
            // extra bold.
            void ApplyUpToTextStyle(AppCompatTextView upToTextView)
            {
                var upTo = ViewModel.UpTo;
                var upToSpannable = new SpannableString(upTo);
                upToSpannable.SetSpan(new TypefaceSpan("", _lightTypeface), 0, upTo.Length, SpanTypes.ExclusiveExclusive);
                upToSpannable.SetSpan(new ForegroundColorSpan(Color.Black), 0, upTo.Length, SpanTypes.ExclusiveExclusive);

                var upToHighlight = ViewModel.UpToHighlight;
                var upToHighlightIndex = upTo.IndexOf(upToHighlight);
                upToSpannable.SetSpan(new TypefaceSpan("", _extraBoldTypeface), upToHighlightIndex, upToHighlightIndex + upToHighlight.Length, SpanTypes.ExclusiveExclusive);

                upToTextView.TextFormatted = upToSpannable;
            }

            // The whole text is set light and white, and two separate highlights, the amount and
            // the total, are each switched to extra bold at their first occurrence.
            void ApplyAmountPerYearTextStyle(AppCompatTextView amountPerYearTextView)
            {
                var amountPerYear = ViewModel.AmountPerYear;
                var amountPerYearSpannable = new SpannableString(amountPerYear);
                amountPerYearSpannable.SetSpan(new TypefaceSpan("", _lightTypeface), 0, amountPerYear.Length, SpanTypes.ExclusiveExclusive);
                amountPerYearSpannable.SetSpan(new ForegroundColorSpan(Color.White), 0, amountPerYear.Length, SpanTypes.ExclusiveExclusive);

                var amountPerYearHighlight = ViewModel.AmountPerYearHighlight;
                var amountPerYearHighlightIndex = amountPerYear.IndexOf(amountPerYearHighlight);

                amountPerYearSpannable.SetSpan(new TypefaceSpan("", _extraBoldTypeface), amountPerYearHighlightIndex, amountPerYearHighlightIndex + amountPerYearHighlight.Length, SpanTypes.ExclusiveExclusive);

                var amountPerYearHighlightTotal = ViewModel.AmountPerYearHighlightTotal;
                // Searched from the start of the string, so if the total's text also appears
                // earlier, the earlier match is the one made bold.
                var amountPerYearHighlightTotalIndex = amountPerYear.IndexOf(amountPerYearHighlightTotal);
                amountPerYearSpannable.SetSpan(new TypefaceSpan("", _extraBoldTypeface), amountPerYearHighlightTotalIndex, amountPerYearHighlightTotalIndex + amountPerYearHighlightTotal.Length, SpanTypes.ExclusiveExclusive);

                amountPerYearTextView.TextFormatted = amountPerYearSpannable;
            }




            ApplyTitleTextStyle(TitleTextView);
            ApplyUpToTextStyle(UpToTextView);
            ApplyAmountPerYearTextStyle(AmountPerYearTextView);

            TapAndBuyButton.Text = ViewModel.TapAndBuyTitle;
            // An alpha of 128 out of 255 gives about half-transparent white; the extend button
            // below uses the same alpha on black.
            TapAndBuyButton.SetBackgroundColor(Color.Argb(128, 255, 255, 255));
            ApplyButtonTextStyle(TapAndBuyButton);

            TapAndExtendButton.Text = ViewModel.TapAndExtendTitle;
            TapAndExtendButton.SetBackgroundColor(Color.Argb(128, 0, 0, 0));
            ApplyButtonTextStyle(TapAndExtendButton);
        }

        /// <summary>
        /// Both buttons share white text in the extra-bold typeface, which LoadFonts must already
        /// have loaded.
        /// </summary>
        private void ApplyButtonTextStyle(Button button)
        {
            button.SetTextColor(Color.White);
            button.SetTypeface(_extraBoldTypeface, TypefaceStyle.Normal);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();

            // Each handler here is removed in UnregisterEvents, which keeps attach and detach
            // balanced.
            TapAndBuyButton.Click += OnTapAndBuyButtonClick;
            TapAndExtendButton.Click += OnTapAndExtendButtonClick; ;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();

            TapAndBuyButton.Click -= OnTapAndBuyButtonClick;
            TapAndExtendButton.Click -= OnTapAndExtendButtonClick; 
        }

        void OnTapAndExtendButtonClick(object sender, System.EventArgs e)
        {
            // Neither click handler passes a parameter to its command.
            ViewModel.OpenExtendUrlCommand.Execute(null);
        }
        void OnTapAndBuyButtonClick(object sender, EventArgs e)
        {
            ViewModel.OpenBuyUrlCommand.Execute(null);
        }

        /// <summary>
        /// Each view property finds its view once and then returns the cached reference.
        /// </summary>
        protected AppCompatTextView TitleTextView => _titleTextView ?? (_titleTextView = FindViewById<AppCompatTextView>(Resource.Id.titleTextView));

        protected AppCompatTextView UpToTextView => _upToTextView ?? (_upToTextView = FindViewById<AppCompatTextView>(Resource.Id.upToTextView));

        protected AppCompatTextView AmountPerYearTextView => _amountPerYearTextView ?? (_amountPerYearTextView = FindViewById<AppCompatTextView>(Resource.Id.amountPerYearTextView));

        protected AppCompatButton TapAndBuyButton => _tapAndBuyButton ?? (_tapAndBuyButton = FindViewById<AppCompatButton>(Resource.Id.tapAndBuyButton));
        protected AppCompatButton TapAndExtendButton => _tapAndExtendButton ?? (_tapAndExtendButton = FindViewById<AppCompatButton>(Resource.Id.tapAndExtendButton));

    }
}
