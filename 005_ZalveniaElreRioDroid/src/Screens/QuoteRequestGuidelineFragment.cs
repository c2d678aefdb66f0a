/*
 * Fragment that walks the user through a seven-page quote request guide in a ViewPager, with a
 * circle indicator and Skip, Back and Next buttons. The private Adapter holds the page data,
 * creates each page view once through PageFactory, and keeps it for reuse. When a page is
 * selected, UpdateState resets that page's view and sets the buttons, and then the page's
 * animation is started. Next first lets the current page advance its own internal state and only
 * moves the pager when the page has no states left. On the last page, Next closes the guide, as
 * Skip does.
 */
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Views.Guideline;
using Zalvenia.ElreRio.Droid.Views.Guideline.ContentViews;
using Zalvenia.ElreRio.Droid.Views.Guideline.QuoteRequest.ContentViews;
using System;
using ViewPagerIndicator;
using static Android.Support.V4.View.ViewPager;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class QuoteRequestGuidelineFragment : BaseFragment, IOnPageChangeListener
    {
        #region Variables

        /// <summary>
        /// Created in InitViews. The page methods below read it, so they rely on InitViews having
        /// run.
        /// </summary>
        private Adapter _adapter;

        private ViewPager _viewPager;
        private CirclePageIndicator _indicatorView;
        private AppCompatButton _skipButton;
        private AppCompatButton _backButton;
        private AppCompatButton _nextButton;

        #endregion Variables

        #region Properties

        protected override int LayoutResource => Resource.Layout.quoterequest_guideline;

        protected ViewPager ViewPager => _viewPager ?? (_viewPager = FindViewById<ViewPager>(Resource.Id.quoterequest_guideline_viewpager));

        protected CirclePageIndicator IndicatorView => _indicatorView ?? (_indicatorView = FindViewById<CirclePageIndicator>(Resource.Id.quoterequest_guideline_circlePageIndicator));

        protected AppCompatButton SkipButton => _skipButton ?? (_skipButton = FindViewById<AppCompatButton>(Resource.Id.quoterequest_guideline_btnSkip));

        protected AppCompatButton BackButton => _backButton ?? (_backButton = FindViewById<AppCompatButton>(Resource.Id.quoterequest_guideline_btnBack));

        protected AppCompatButton NextButton => _nextButton ?? (_nextButton = FindViewById<AppCompatButton>(Resource.Id.quoterequest_guideline_btnNext));

        #endregion Properties

        #region IOnPageChangeListener implementations

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        public void OnPageScrollStateChanged(int state)
        {
        }

        /// <summary>
        /// The position argument is not used; both calls read ViewPager.CurrentItem instead.
        /// </summary>
        public void OnPageSelected(int position)
        {
            UpdateState();
            StartPageAnimation();
        }

        #endregion IOnPageChangeListener implementations

        #region Methods

        private void StartPageAnimation()
        {
            // GetView returns the cached view, which exists only once the adapter has instantiated
            // that position.
            _adapter.GetView(ViewPager.CurrentItem).StartAnimation();
        }

        private void UpdateState()
        {
            // The view is stopped and reset before StartPageAnimation runs, so a page shown again
            // starts its animation from the beginning.
            ContentView view = _adapter.GetView(ViewPager.CurrentItem);
            view.StopAnimation();
            view.ResetState();

            // With seven pages, index 6 gives 6 + 1 == 7, so the last page shows the GotIt text on
            // Next.
            if (ViewPager.CurrentItem + 1 == _adapter.Count)
            {
                NextButton.Text = AppResources.GotIt;
                NextButton.Enabled = true;

                SkipButton.Enabled = true;
                BackButton.Enabled = true;
            }
            else
            {
                SkipButton.Enabled = true;
                // The first page dims Back to half opacity; other pages restore full opacity.
                if (ViewPager.CurrentItem == 0)
                {
                    BackButton.Enabled = false;
                    BackButton.Alpha = 0.5f;
                }
                else
                {
                    BackButton.Enabled = true;
                    BackButton.Alpha = 1;
                }

                NextButton.Text = AppResources.Next;
                NextButton.Enabled = true;
                BackButton.Enabled = true;
            }
        }

        #endregion Methods

        #region EventHandlers

        #region RegisterEvents & UnregisterEvents

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // The listener goes on the indicator rather than on the pager. After SetViewPager, the
            // indicator receives the pager's page changes and passes them on.
            IndicatorView.SetOnPageChangeListener(this);
            SkipButton.Click += OnSkipButtonClick;
            NextButton.Click += OnNextButtonClick;
            BackButton.Click += OnBackButtonClick;
        }

        /// <summary>
        /// Mirrors RegisterEvents so that repeated registration does not stack click handlers.
        /// </summary>
        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            if (IndicatorView != null)
            {
                IndicatorView.SetOnPageChangeListener(null);
            }
            SkipButton.Click -= OnSkipButtonClick;
            NextButton.Click -= OnNextButtonClick;
            BackButton.Click -= OnBackButtonClick;
        }

        #endregion RegisterEvents & UnregisterEvents

        #region Button Click

        private void OnBackButtonClick(object sender, EventArgs e)
        {
            // Does nothing on the first page.
            if (ViewPager.CurrentItem > 0)
            {
                GoTo(ViewPager.CurrentItem - 1);
            }
        }

        protected virtual void OnNextButtonClick(object sender, EventArgs e)
        {
            // If GoToNextState returns true, the page moved to another state of its own and the
            // pager stays put. If it returns false and pages are left, the pager moves on. False
            // on the last page (index 6 of 7) acts as GotIt.
            bool canGoToNextView = _adapter.GetView(ViewPager.CurrentItem).GoToNextState();
            if (!canGoToNextView && ViewPager.CurrentItem + 1 < _adapter.Count)
            {
                // The buttons stay disabled while the page changes; UpdateState re-enables them
                // when the new page is selected.
                BackButton.Enabled = false;
                SkipButton.Enabled = false;
                NextButton.Enabled = false;
                GoTo(ViewPager.CurrentItem + 1);
            }
            else if (!canGoToNextView && ViewPager.CurrentItem + 1 == _adapter.Count)
            {
                OnGotItButtonClick();
            }
        }

        protected virtual void OnGotItButtonClick()
        {
            Navigator.GoBack();
        }

        private void GoTo(int position)
        {
            // Scrolls smoothly, and the resulting page change reaches OnPageSelected.
            ViewPager.SetCurrentItem(position, true);
        }

        protected virtual void OnSkipButtonClick(object sender, EventArgs e)
        {
            Navigator.GoBack();
        }

        #endregion Button Click

        #endregion EventHandlers

        #region Initializations

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitViews();
        }

        private void InitViews()
        {
            SkipButton.Text = AppResources.ButtonDone;
            BackButton.Text = AppResources.Back;
            NextButton.Text = AppResources.Next;
            // SetViewPager needs the pager to have an adapter already, so this order matters.
            _adapter = new Adapter();
            ViewPager.Adapter = _adapter;
            IndicatorView.SetViewPager(ViewPager);
        }

        #endregion Initializations

        #region Adapter & PageFactory

        /// <summary>
        /// Pager adapter over a fixed array of seven page slots, each pairing a page's content data
        /// with its view once created. Count is the array length. Adding a page means growing the
        /// array, filling its data here, and adding a case in PageFactory if the page needs its own
        /// view.
        /// </summary>
        private class Adapter : PagerAdapter
        {
            public override int Count => _contentViews.Length;

            private readonly ContentViewData[] _contentViews = new ContentViewData[7];

            private class ContentViewData
            {
                public ContentView View { get; set; }

                public ContentData Data { get; set; }
            }

            /// <summary>
            /// Every slot gets an empty holder first, so the data assignments below and the View
            /// checks in InstantiateItem never meet a null entry.
            /// </summary>
            public Adapter()
            {
                for (int i = 0; i < _contentViews.Length; i++)
                {
                    _contentViews[i] = new ContentViewData();
                }

                _contentViews[0].Data = new ContentData()
                {
                    ImageName = "screenshot_myquotes",
                    Description = AppResources.QuoteRequestGuidelineTitleOne
                };

                _contentViews[1].Data = new ContentData()
                {
                    ImageName = "screenshot_product_categories",
                    Description = AppResources.QuoteRequestGuidelineDescriptionTwo
                };

                _contentViews[2].Data = new ContentData()
                {
                    ImageName = "screenshot_quote_request_1",
                    Description = AppResources.QuoteRequestGuidelineDescriptionThree
                };

                _contentViews[3].Data = new ContentData()
                {
                    ImageName = "screenshot_quote_request_2",
                    Description = AppResources.QuoteRequestGuidelineDescriptionFourOne
                };

                _contentViews[4].Data = new ContentData()
                {
                    ImageName = "screenshot_quote_request_add_successfully",
                    Description = AppResources.QuoteRequestGuidelineDescriptionFive
                };

                _contentViews[5].Data = new ContentData()
                {
                    ImageName = "screenshot_myquotes",
                    Description = AppResources.QuoteRequestGuidelineDescriptionSixOne
                };

                _contentViews[6].Data = new ContentData()
                {
                    ImageName = "screenshot_quote_request_list",
                    Description = AppResources.QuoteRequestGuidelineDescriptionSeven
                };
            }

            public override bool IsViewFromObject(View view, Java.Lang.Object @object)
            {
                // The object returned by InstantiateItem is the view itself, so an identity check
                // is enough.
                return view == (View)@object;
            }

            public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
            {
                ContentView contentView;
                // A view is created only the first time its position is instantiated. After
                // DestroyItem, the view stays in the container and in the array, and it is reused
                // here.
                if (_contentViews[position].View == null)
                {
                    //Create new instance of ContentView subclass based on position
                    contentView = PageFactory.CreateContentView(container.Context, position);
                    //Set data content to ContentView
                    contentView.Data = _contentViews[position].Data;

                    //Add ContentView to container
                    container.AddView(contentView);

                    //Save ContentView for next time
                    _contentViews[position].View = contentView;

                    //Start animation if necessary
                    if (position == 0)
                    {
                        // Other pages start their animation from OnPageSelected. Position 0 is
                        // shown first without a page change, so it starts here.
                        contentView.StartAnimation();
                    }
                }
                else
                {
                    contentView = _contentViews[position].View;
                }

                // Called on every instantiation, whether the view is new or reused. It pairs with
                // OnInvisible in DestroyItem.
                contentView.OnVisible();

                return contentView;
            }

            public ContentView GetView(int position)
            {
                // Null for a position that has not been instantiated yet.
                return _contentViews[position].View;
            }

            public override int GetItemPosition(Java.Lang.Object @object)
            {
                // Causes adapter to reload all Fragments when
                // notifyDataSetChanged is called
                return PositionNone;
            }

            public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
            {
                // The view is not removed from the container; it is only told it is hidden, and it
                // is kept for reuse.
                _contentViews[position].View.OnInvisible();
            }
        }

        private static class PageFactory
        {
            /// <summary>
            /// Positions 0, 3 and 5 get their own ContentView subclasses. Every other position, up
            /// to the adapter's seven, gets a StaticContentView.
            /// </summary>
            public static ContentView CreateContentView(Android.Content.Context context, int position)
            {
                switch (position)
                {
                    case 0:
                        {
                            return new FirstContentView(context);
                        }
                    case 3:
                        {
                            return new QuoteRequestPageTwoContentView(context);
                        }
                    case 5:
                        {
                            return new MyQuotesContentView(context);
                        }
                    default:
                        {
                            //General page
                            return new StaticContentView(context);
                        }
                }
            }
        }
    }

    #endregion Adapter & PageFactory
}
