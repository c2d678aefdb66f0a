/*
 * Runs a two-page quote request screen. Page one holds question views that the questions manager
 * builds into a linear layout, and page two holds an agents view with selected agent ids and a
 * note. A Questions change from the view model rebuilds page one, adds the header next button and
 * a bottom button, and requests agents; the Agents binding then fills page two. IsLoading swaps a
 * progress bar with page one. Header buttons and the bottom button switch pages, and submitting
 * packs the questions, agent ids and note into a QuoteRequestInfo for the view model; subclasses
 * supply LoadData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Core.ViewModels;
using Dorveza.Droid;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Screens.QuoteRequest;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// TData appears only in the constraint, tying the view model to
    /// QuoteRequestBaseViewModel&lt;TData&gt;.
    /// </summary>
    public abstract class QuoteRequestBaseFragment<TViewModel, TData> : BaseFragmentWithDynamicHeader<QuoteRequestHeader, TViewModel>, View.IOnTouchListener
        where TViewModel : QuoteRequestBaseViewModel<TData>
    {

        /// <summary>
        /// These view fields start null and are filled on first use by the lookup properties near
        /// the end of the class.
        /// </summary>
        private LinearLayout _page1ContentView;
        private QuoteRequestAgentsView _page2ContentView;
        private ScrollView _page1ScrollView;
        private ScrollView _page2ScrollVie;
        private ProgressBar _loadingView;
        private Button _bottomSubmitButton;
        private QuoteRequestQuestionsManager _manager;

        protected virtual IQuestionsManager<ViewGroup> Manager
        {
            // The manager is created on first access, and Navigator is assigned to it only at that
            // moment; subclasses can override Manager to supply another implementation.
            get { return _manager ?? (_manager = new QuoteRequestQuestionsManager { Navigator = Navigator }); }
        }

        protected override int LayoutResource { get; } = Resource.Layout.QuoteRequestLayout;

        public QuoteRequestBaseFragment()
        {
            // The tab bar stays hidden for this screen.
            TabBarHidden = true;
        }

        public override void OnPause()
        {
            base.OnPause();
            // Page two's OK button and the property handler are attached in OnResume and removed
            // here, so a paused fragment neither submits nor reacts, and repeated resumes never
            // add a second subscription.
            Page2ContentView.OnOkButtonClicked = null;
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
        }

        public override void OnResume()
        {
            base.OnResume();
            Page2ContentView.OnOkButtonClicked = SubmitQuoteRequest;
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitControls();
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.Questions):
                    BuildQuestionsScreen();
                    break;

                case nameof(ViewModel.IsLoading):
                    // The progress bar and page one are shown one at a time; page two's visibility
                    // is left as it was.
                    if (ViewModel.IsLoading)
                    {
                        LoadingView.Visibility = ViewStates.Visible;
                        Page1ScrollView.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        LoadingView.Visibility = ViewStates.Gone;
                        Page1ScrollView.Visibility = ViewStates.Visible;
                    }

                    break;
            }
        }

        private void BuildQuestionsScreen()
        {
            try
            {
                // A null Questions value leaves the screen as it is and does not request agents.
                if (ViewModel.Questions != null)
                {
                    Page1ScrollView.Visibility = ViewStates.Visible;
                    Page2ScrollView.Visibility = ViewStates.Gone;
                    // Questions are built first, so the bottom button added after them ends up
                    // last in the layout.
                    Manager.Build(Page1ContentView, ViewModel.Questions);
                    AddNextButton();
                    AddSubmitButton();
                    // Agents are requested only after the form builds without throwing; their
                    // arrival reaches page two through the binding in SetBindings.
                    ViewModel.GetAgents();
                }
            }
            catch (Exception ex)
            {
                // On any exception both pages are hidden, and the error dialog's OK button
                // navigates back.
                Page1ContentView.Visibility = ViewStates.Gone;
                Page2ScrollView.Visibility = ViewStates.Gone;
                ViewModel.DialogService.ShowError(ex, AppResources.Error, AppResources.ButtonOK, Navigator.GoBack);
            }
        }

        protected override void SetBindings()
        {
            // A null Agents value is skipped, so page two keeps whatever list it already had.
            this.SetBinding(() => ViewModel.Agents).WhenSourceChanges(() =>
            {
                if (ViewModel.Agents != null)
                {
                    Page2ContentView.Agents = ViewModel.Agents;
                }
            }).AttachTo(_bindings);
        }

        private void InitControls()
        {
            // At first the header has only a back button; the next button appears once questions
            // are built.
            AddBackButton();
        }

        private void AddBackButton()
        {
            var backButton = ZalveniaHeaderItem.CreateImageButton(Android.App.Application.Context, Resource.Drawable.ic_chevron_left, Navigator.GoBack);
            var leftItems = new List<ZalveniaHeaderItem>() { backButton };
            HeaderView.SetLeftItems(leftItems);
        }

        private void AddPreviousButton()
        {
            var previousButton = ZalveniaHeaderItem.CreateImageButton(Android.App.Application.Context, Resource.Drawable.left, () =>
            {
                ScrollToPage(0);
            });
            var leftItems = new List<ZalveniaHeaderItem>() { previousButton };
            HeaderView.SetLeftItems(leftItems);
        }

        private void AddNextButton()
        {
            var nextButton = ZalveniaHeaderItem.CreateImageButton(Android.App.Application.Context, Resource.Drawable.ic_right, () =>
            {
                ScrollToPage(1);
            });
            var rightItems = new List<ZalveniaHeaderItem>() { nextButton };
            HeaderView.SetRightItems(rightItems);
        }


        /// <summary>
        /// Zero shows page one with back and next buttons, and any other value shows page two with
        /// previous and done buttons. For example, the next button calls ScrollToPage(1), which
        /// hides page one and puts the done button on the right.
        /// </summary>
        private void ScrollToPage(int v)
        {
            if (v == 0)
            {
                Page1ScrollView.Visibility = ViewStates.Visible;
                Page2ScrollView.Visibility = ViewStates.Gone;
                AddBackButton();
                AddNextButton();
            }
            else
            {
                Page1ScrollView.Visibility = ViewStates.Gone;
                Page2ScrollView.Visibility = ViewStates.Visible;
                AddPreviousButton();
                AddDoneButton();
            }
        }

        private void AddDoneButton()
        {
            var submitButton = ZalveniaHeaderItem.CreateImageButton(Android.App.Application.Context, Resource.Drawable.ic_quote_check, SubmitQuoteRequest);
            var rightItems = new List<ZalveniaHeaderItem>() { submitButton };
            HeaderView.SetRightItems(rightItems);
        }

        private void SubmitQuoteRequest()
        {
            
            // This method is reached from the header done button and from page two's OK button
            // while the fragment is resumed.
            var questions = Manager.Extract(ViewModel.Questions);
            var selectedAgents = Page2ContentView.SelectedAgentIds;
            string additionNote = Page2ContentView.AdditionNote;
            var quoteRequestInfo = new QuoteRequestInfo
            {
                Questions = questions,
                AgentIds = selectedAgents,
                Note = additionNote
            };
            ViewModel.Submit(quoteRequestInfo);
        }


        private void AddSubmitButton()
        {
            // The button is created once. On later rebuilds it is removed and added again, which
            // keeps it after the new questions, and Android refuses to add a view that already has
            // a parent.
            if (_bottomSubmitButton == null)
            {
                _bottomSubmitButton = new Button(Activity);
                _bottomSubmitButton.Text = AppResources.ButtonSubmit;
                _bottomSubmitButton.SetAllCaps(false);
                _bottomSubmitButton.SetBackgroundResource(Resource.Drawable.button_selector_default);
                _bottomSubmitButton.SetTextColor(Color.White);
                _bottomSubmitButton.SetTextSize(ComplexUnitType.Sp, 17);
                _bottomSubmitButton.Typeface = TypefaceManager.Instance.GetFont(Activity, "Fonts/OpenSans-Regular.ttf");
                // Ten dp converted to pixels gives the same margin on all four sides.
                var resolution = (int)UnitConverter.ConvertDpToPx(Activity, 10);
                var layoutParams = new Android.Widget.LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                layoutParams.SetMargins(resolution, resolution, resolution, resolution);
                _bottomSubmitButton.LayoutParameters = layoutParams;
                // A click moves to page two instead of submitting; the request is sent from there.
                _bottomSubmitButton.Click += (object sender, EventArgs e) =>
                {
                    ScrollToPage(1);
                };
            }
            else
            {
                Page1ContentView.RemoveView(_bottomSubmitButton);
            }

            Page1ContentView.AddView(_bottomSubmitButton);
        }

        /// <summary>
        /// Each lookup runs FindViewById once and then reuses the cached view.
        /// </summary>
        private LinearLayout Page1ContentView => _page1ContentView ?? (_page1ContentView = FindViewById<LinearLayout>(Resource.Id.page1ContentView));

        protected QuoteRequestAgentsView Page2ContentView => _page2ContentView ?? (_page2ContentView = FindViewById<QuoteRequestAgentsView>(Resource.Id.page2ContentView));

        private ScrollView Page1ScrollView => _page1ScrollView ?? (_page1ScrollView = FindViewById<ScrollView>(Resource.Id.page1));

        private ScrollView Page2ScrollView => _page2ScrollVie ?? (_page2ScrollVie = FindViewById<ScrollView>(Resource.Id.page2));

        private ProgressBar LoadingView => _loadingView ?? (_loadingView = FindViewById<ProgressBar>(Resource.Id.loadingView));

        /// <summary>
        /// A touch moves focus to page one's scroll view, and returning false leaves the event
        /// unconsumed, so it can still reach other handlers.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            Page1ScrollView.RequestFocusFromTouch();
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            // The handler is removed again in case the fragment is disposed without pausing;
            // removing a handler that is not attached does nothing.
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            base.Dispose(disposing);
        }

        protected override void OnNavigateBack()
        {
            // Coming back to this screen reloads the data with the same navigation parameter.
            LoadData(NavigationParameter);
        }
    }
}
