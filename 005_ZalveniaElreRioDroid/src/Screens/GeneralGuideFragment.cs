/*
 * Drives a seven-page onboarding pager with Back, Next and Skip buttons. The private adapter keeps
 * one entry per page, pairing an image name and description with a view it creates on first
 * request and then reuses. A page's content view can have inner states, so Next first asks the
 * current view to advance and moves the pager only when that call returns false. Page changes
 * arrive through the circle indicator's listener: UpdateState resets the new page and sets button
 * labels and enablement, then the page's animation starts. Finishing or skipping goes back by
 * default, and subclasses override those hooks.
 */
using System;
using System.Collections.Generic;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Views.Guideline;
using Zalvenia.ElreRio.Droid.Views.Guideline.ContentViews;
using Zalvenia.ElreRio.Droid.Views.Guideline.GeneralGuide.ContentViews;
using ViewPagerIndicator;

#pragma warning disable CS0618
namespace Zalvenia.ElreRio.Droid.Screens
{
    public class GeneralGuideFragment : BaseFragment, ViewPager.IOnPageChangeListener
    {
        /// <summary>
        /// Page adapter whose item keys are the content views themselves; Count comes from the
        /// fixed list filled in the constructor, so positions 0 to 6 exist.
        /// </summary>
        private class Adapter : PagerAdapter
        {
            public override int Count => _contentViews.Count;

            /// <summary>
            /// Entries are in display order; each entry's View is empty until InstantiateItem first
            /// builds it, and is then kept for the adapter's lifetime.
            /// </summary>
            private readonly List<ContentViewData> _contentViews = new List<ContentViewData>();

            public Adapter()
            {
                _contentViews.Add(new ContentViewData
                {
                    Data = new ContentData
                    {
                        ImageName = "onboarding1",
                        Description = AppResources.GeneralGuidelineOneDescription
                    }
                });
                _contentViews.Add(new ContentViewData
                {
                    Data = new ContentData
                    {
                        ImageName = "onboarding2",
                        Description = AppResources.GeneralGuidelineTwoDescription
                    }
                });
                _contentViews.Add(new ContentViewData
                {
                    Data = new ContentData
                    {
                        ImageName = "onboarding3",
                        Description = AppResources.GeneralGuidelineThreeDescription
                    }
                });
                _contentViews.Add(new ContentViewData
                {
                    Data = new ContentData
                    {
                        ImageName = "onboarding4",
                        Description = AppResources.GeneralGuidelineFourDescription
                    }
                });
                _contentViews.Add(new ContentViewData
                {
                    Data = new ContentData
                    {
                        ImageName = "onboarding5",
                        Description = AppResources.GeneralGuidelineFiveDescription
                    }
                });
                // This sixth entry is shown by a StaticContentView in CreateContentView rather
                // than a GeneralGuideContentView.
                _contentViews.Add(new ContentViewData
                {
                    Data = new ContentData
                    {
                        ImageName = "onboarding_page6_screen1",
                        Description = AppResources.GeneralGuidelineSixDescription
                    }
                });
                _contentViews.Add(new ContentViewData
                {
                    Data = new ContentData
                    {
                        ImageName = "onboarding7",
                        Description = AppResources.GeneralGuidelineSevenDescription
                    }
                });
            }

            /// <summary>
            /// Identity comparison is enough because InstantiateItem returns the same view it
            /// placed in the container.
            /// </summary>
            public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object)
            {
                return view == @object;
            }

            /// <summary>
            /// On the first request for a position, the page view is created, given its data, added
            /// to the container and cached. Later requests reuse the cached view without adding it
            /// again, which works because DestroyItem never removes it from the container. In both
            /// cases OnVisible runs before the view is returned.
            /// </summary>
            public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
            {
                ContentView contentView;
                if (_contentViews[position].View == null)
                {
                    contentView = CreateContentView(container.Context, position);
                    contentView.Data = _contentViews[position].Data;
                    container.AddView(contentView);
                    _contentViews[position].View = contentView;

                    // Only page 0 starts animating when it is created; every other page starts its
                    // animation when it is selected, through StartPageAnimation.
                    if (position == 0)
                    {
                        contentView.StartAnimation();
                    }
                }
                else
                {
                    contentView = _contentViews[position].View;
                }

                contentView.OnVisible();
                return contentView;
            }

            /// <summary>
            /// Maps a position to a view holding that page's drawables in order. For example,
            /// position 2 gets two images and position 6 gets four. Position 5 gets a static view,
            /// and positions outside 0 to 6 get null.
            /// </summary>
            private ContentView CreateContentView(Android.Content.Context context, int position)
            {
                switch (position)
                {
                    case 0:
                        return new GeneralGuideContentView(context, new int[] {
                           Resource.Drawable.general_guideline_1,
                           Resource.Drawable.general_guideline_1_1,
                           Resource.Drawable.general_guideline_1_2
                       });
                    case 1:
                        return new GeneralGuideContentView(context, new int[] {
                          Resource.Drawable.general_guideline_2,
                          Resource.Drawable.general_guideline_2_1,
                          Resource.Drawable.general_guideline_2_2,
                      });
                    case 2:
                        return new GeneralGuideContentView(context, new int[] {
                          Resource.Drawable.general_guideline_3,
                          Resource.Drawable.general_guideline_3_1
                      });
                    case 3:
                        return new GeneralGuideContentView(context, new int[] {
                          Resource.Drawable.general_guideline_4,
                          Resource.Drawable.general_guideline_4_1
                      });
                    case 4:
                        return new GeneralGuideContentView(context, new int[] {
                           Resource.Drawable.general_guideline_5,
                           Resource.Drawable.general_guideline_5_1,
                           Resource.Drawable.general_guideline_5_2
                       });
                    case 5:
                        return new StaticContentView(context);
                    case 6:
                        return new GeneralGuideContentView(context, new int[] {
                           Resource.Drawable.general_guideline_7,
                           Resource.Drawable.general_guideline_7_1,
                           Resource.Drawable.general_guideline_7_2,
                           Resource.Drawable.general_guideline_7_3,
                       });
                    default:
                        return null;
                }
            }

            /// <summary>
            /// Returns the cached view, or null for a page that has not been instantiated yet;
            /// callers in this class only pass the pager's current item.
            /// </summary>
            public ContentView GetView(int position)
            {
                return _contentViews[position].View;
            }

            /// <summary>
            /// PositionNone tells the ViewPager that every item is gone whenever a data change is
            /// reported, so it rebuilds all pages; the cache then hands back the same views.
            /// </summary>
            public override int GetItemPosition(Java.Lang.Object @object)
            {
                return PositionNone;
            }

            /// <summary>
            /// This only tells the view it is off screen; the view stays in the container and in
            /// the cache, so leaving the pager's off-screen range does not free it.
            /// </summary>
            public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
            {
                _contentViews[position].View.OnInvisible();
            }

            /// <summary>
            /// Links a page's content with the view created for it.
            /// </summary>
            private class ContentViewData
            {
                public ContentView View { get; set; }

                public ContentData Data { get; set; }
            }
        }

        private Adapter _adapter;
        protected override int LayoutResource => Resource.Layout.NewGeneralGuide;

        /// <summary>
        /// Each accessor looks its control up once and stores it in the backing field below; a
        /// lookup that finds nothing leaves the field null, so the next access tries again.
        /// </summary>
        protected ViewPager ViewPager => _viewPager ?? (_viewPager = FindViewById<ViewPager>(Resource.Id.ViewPager));
        protected CirclePageIndicator IndicatorView => _indicatorView ?? (_indicatorView = FindViewById<CirclePageIndicator>(Resource.Id.IndicatorView));
        protected global::Android.Support.V7.Widget.AppCompatButton SkipButton => _skipButton ?? (_skipButton = FindViewById<global::Android.Support.V7.Widget.AppCompatButton>(Resource.Id.SkipButton));
        protected global::Android.Support.V7.Widget.AppCompatButton BackButton => _backButton ?? (_backButton = FindViewById<global::Android.Support.V7.Widget.AppCompatButton>(Resource.Id.BackButton));
        protected global::Android.Support.V7.Widget.AppCompatButton NextButton => _nextButton ?? (_nextButton = FindViewById<global::Android.Support.V7.Widget.AppCompatButton>(Resource.Id.NextButton));

        private ViewPager _viewPager;
        private CirclePageIndicator _indicatorView;
        private global::Android.Support.V7.Widget.AppCompatButton _skipButton;
        private global::Android.Support.V7.Widget.AppCompatButton _backButton;
        private global::Android.Support.V7.Widget.AppCompatButton _nextButton;

        /// <summary>
        /// The listener interface requires the scroll callbacks; they do nothing here.
        /// </summary>
        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        public void OnPageScrollStateChanged(int state)
        {
        }

        /// <summary>
        /// The new page's state is reset before its animation starts, so the animation always
        /// begins from the page's first state.
        /// </summary>
        public void OnPageSelected(int position)
        {
            UpdateState();
            StartPageAnimation();
        }

        private void StartPageAnimation()
        {
            _adapter.GetView(ViewPager.CurrentItem).StartAnimation();
        }

        /// <summary>
        /// Resets the current page and sets the buttons for its position. With seven pages,
        /// CurrentItem 6 gives 6 + 1 == 7, so Next reads Got it; CurrentItem 0 disables Back and
        /// dims it to half opacity; a middle page shows Next and a fully visible Back. This is also
        /// where the buttons disabled by OnNextButtonClick are turned back on.
        /// </summary>
        private void UpdateState()
        {
            var content = _adapter.GetView(ViewPager.CurrentItem);

            content.StopAnimation();
            content.ResetState();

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
                BackButton.Enabled = true;

                if (ViewPager.CurrentItem == 0)
                {
                    BackButton.Enabled = false;
                    BackButton.Alpha = 0.5f;
                }
                else
                {
                    BackButton.Enabled = true;
                    BackButton.Alpha = 1.0f;
                }

                NextButton.Text = AppResources.Next;
                NextButton.Enabled = true;
            }
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitViews();
            InitEvents();
        }

        private void InitEvents()
        {
            // The listener is registered on the indicator, because the indicator receives the
            // pager's page changes after SetViewPager and passes them on.
            IndicatorView.SetOnPageChangeListener(this);
            SkipButton.Click += OnSkipButtonClick;
            NextButton.Click += OnNextButtonClick;
            BackButton.Click += OnBackButtonClick;
        }

        private void OnBackButtonClick(object sender, EventArgs e)
        {
            // Back is already disabled on page 0, and this guard also stops a request for position
            // -1.
            if (ViewPager.CurrentItem > 0)
            {
                GoTo(ViewPager.CurrentItem - 1);
            }
        }

        /// <summary>
        /// When GoToNextState returns false on any page but the last, all three buttons are
        /// disabled during the scroll until UpdateState runs for the new page. When it returns
        /// false on the last page, the finish hook runs. A true result leaves the pager where it
        /// is, because the page moved its own inner state.
        /// </summary>
        protected virtual void OnNextButtonClick(object sender, EventArgs e)
        {
            var movedToLastState = _adapter.GetView(ViewPager.CurrentItem).GoToNextState();

            if (movedToLastState == false && ViewPager.CurrentItem + 1 < _adapter.Count)
            {
                BackButton.Enabled = false;
                SkipButton.Enabled = false;
                NextButton.Enabled = false;
                GoTo(ViewPager.CurrentItem + 1);
            }
            else if (movedToLastState == false && ViewPager.CurrentItem + 1 == _adapter.Count)
            {
                OnGotItButtonClick();
            }
        }

        /// <summary>
        /// Finish hook for the last page; by default it returns to the previous screen.
        /// </summary>
        protected virtual void OnGotItButtonClick()
        {
            Navigator.GoBack();
        }

        private void GoTo(int position)
        {
            // Smooth-scrolls to the position, and the resulting page change reaches OnPageSelected
            // through the indicator.
            ViewPager.SetCurrentItem(position, true);
        }

        /// <summary>
        /// Skip hook; by default it returns to the previous screen, the same as finishing.
        /// </summary>
        protected virtual void OnSkipButtonClick(object sender, EventArgs e)
        {
            Navigator.GoBack();
        }

        private void InitViews()
        {
            SkipButton.Text = AppResources.ButtonDone;
            BackButton.Text = AppResources.Back;
            NextButton.Text = AppResources.Next;

            // The adapter must be set on the pager before the indicator is bound, because
            // CirclePageIndicator needs a pager that already has an adapter.
            _adapter = new Adapter();
            ViewPager.Adapter = _adapter;
            IndicatorView.SetViewPager(ViewPager);
        }

        /// <summary>
        /// Unregisters the indicator listener and the button handlers added in InitEvents, so these
        /// controls stop calling into this instance once it is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (IndicatorView != null)
            {
                IndicatorView.SetOnPageChangeListener(null);
            }
            SkipButton.Click -= OnSkipButtonClick;
            NextButton.Click -= OnNextButtonClick;
            BackButton.Click -= OnBackButtonClick;
            base.Dispose(disposing);
        }
    }
}
#pragma warning restore CS0618
