/*
 * Runs agent search on one RecyclerView that switches between two adapters. Typing in the header
 * asks the view model for suggestion strings, which fill the suggestion adapter. A search-button
 * press or a tap on a suggestion runs a full search, which fills the result adapter with Agent
 * rows. Both searches report a warning string through a second callback. An empty warning hides
 * the no-data label; otherwise the label shows the warning, light grey for suggestions and black
 * for full results. RegisterEvents and UnregisterEvents attach and detach the same four header
 * handlers as a pair.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Droid.Screens.AddAgent;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.Helpers;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Android.Graphics;
using Zalvenia.ElreRio.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AddAgentFragment : BaseFragmentWithDynamicHeader<AddAgentHeader, AddAgentViewModel> 
    {
        #region Const
        public static SmartCollection<Agent> Agents;

        #endregion Const

        #region Fields
        AddAgentAdapter _resultAdapter;
        SuggestionAgentAdapter _suggestionAdapter;
		RecyclerView _rvAgent;
        AppCompatTextView _noDataTextView;
        AppCompatTextView _searchResultTextView;
        ProgressBar _progessView;
        #endregion Fields

        #region Lifecycle (Create/Destroy)
        protected override int LayoutResource => Resource.Layout.fragment_add_agent;

        public AddAgentFragment()
        {
            TabBarHidden = true;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitControls();
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            InitEvents();
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            HeaderView.OnPreferButtonClicked -= OnPreferButtonClicked;
            HeaderView.OnBackButtonClicked -= OnBackButtonClicked;
            HeaderView.OnValueChanged -= OnValueChanged;
            HeaderView.OnSearchButtonClicked -= OnSearchButtonClicked;
        }
        #endregion Lifecycle (Create/Destroy)

        #region Binding Events
        protected override void SetBindings()
        {
		}
        #endregion Binding Events

        #region Init
        private void InitControls()
        {
			// The label starts out showing the search prompt, greyed like a suggestion warning.
			NoDataTextView.Text = AppResources.WarningSearch;
            NoDataTextView.SetTextColor(Color.LightGray);
            // Navigator is read here once, and every result row holder inherits it through the
            // adapter.
            _resultAdapter = new AddAgentAdapter(this)
            {
                Navigator = Navigator
            };
            RecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            // The result adapter is attached first; SetDataSuggestions and SetDataResults swap
            // adapters later as searches return.
            RecyclerView.SetAdapter(_resultAdapter);

            _suggestionAdapter = new SuggestionAgentAdapter();
            // Tapping a suggestion copies it into the header's search box, so the box matches the
            // query, and then runs a full search for it.
            _suggestionAdapter.OnItemClick += (obj) =>
            {
                if (HeaderView != null)
                {
                    HeaderView.SearchText = obj;
                }

                SearchAgents(obj);
            };
        }

        /// <summary>
        /// Must stay in step with UnregisterEvents; a handler added here but not removed there
        /// would run twice after the events are registered again.
        /// </summary>
        private void InitEvents()
        {
            HeaderView.OnPreferButtonClicked += OnPreferButtonClicked;
            HeaderView.OnBackButtonClicked += OnBackButtonClicked;
            HeaderView.OnValueChanged += OnValueChanged;
            HeaderView.OnSearchButtonClicked += OnSearchButtonClicked;
        }
        #endregion Init

        #region Events
        private void OnSearchButtonClicked(object sender, string e)
        {
            SearchAgents(e);
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
           // Expects the header to raise this event with its EditText as sender.
           var text = (sender as EditText).Text;
            SearchSuggestionAgents(text);
        }

        /// <summary>
        /// This is async void, so callers do not wait for it and nothing else observes an exception
        /// it throws. The success callback retitles the list and switches to suggestions. The
        /// warning callback shows or hides the no-data label.
        /// </summary>
        private async void SearchSuggestionAgents(string text)
        {
            await ViewModel.SearchSuggestionAgents(text, agents =>
            {
                SearchResultTextView.Text = AppResources.SearchSuggestionResult;
                SetDataSuggestions(agents);
            }, warningSearch => 
            {
                var isHide = string.IsNullOrEmpty(warningSearch);
                ShowDataTextView(isHide, warningSearch);
            });
        }

        private void SearchAgents(string text)
        {
            // The keyboard is hidden before the search so the results are not covered. The
            // null-conditional skips this step when there is no root view yet.
            var rootView = RootView;
            rootView?.HideKeyboard();

            ViewModel.SearchAgents(text, agents =>
            {
                SearchResultTextView.Text = AppResources.SearchResult;
                SetDataResults(agents);
            }, warningSearch =>
            {
                var isHide = string.IsNullOrEmpty(warningSearch);
                ShowDataTextView(isHide, warningSearch, isSuggestion: false);
            });
        }

        private void OnBackButtonClicked(object sender, EventArgs e)
        {
            ViewModel.GoBackCommnad.Execute(null);
        }

        private void OnPreferButtonClicked(object sender, EventArgs e)
        {
            // Uses the navigator from the service locator, not this fragment's Navigator property.
            var nav = ServiceLocator.Current.GetInstance<INavigator>();
            nav.NavigateTo((int)ScreenKey.ReferAgent, false);
        }

        private void SetDataResults(List<Agent> data) 
        {
            // SetAdapter is called only when another adapter is attached, so repeated searches
            // with the same adapter just refresh the data.
            var adapter = RecyclerView.GetAdapter();
            if(adapter != _resultAdapter)
            {
                RecyclerView.SetAdapter(_resultAdapter);
            }

            // The list is assigned before the notify call; ItemCount reads it during the redraw.
            _resultAdapter.Items = data;
            _resultAdapter.NotifyDataSetChanged();
        }

        private void SetDataSuggestions(List<String> suggestions)
        {
            var adapter = RecyclerView.GetAdapter();
            if (adapter != _suggestionAdapter)
            {
                RecyclerView.SetAdapter(_suggestionAdapter);
            }

            _suggestionAdapter.Items = suggestions;
            _suggestionAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Example: a warning of "" gives isHide true, so the label is Gone and keeps its old text.
        /// Only the colour is set, grey or black, depending on isSuggestion.
        /// </summary>
        private void ShowDataTextView(bool isHide, string text, bool isSuggestion = true)
        {
			NoDataTextView.Visibility = isHide ? ViewStates.Gone : ViewStates.Visible;
			if (!isHide)
			{
				NoDataTextView.Text = text;
			}

            if(isSuggestion)
            {
				NoDataTextView.SetTextColor(Color.LightGray);
            }
            else
            {
                NoDataTextView.SetTextColor(Color.Black);
            }
        }
        #endregion Events

        #region UI
        /// <summary>
        /// These UI properties look up their view on first use and cache it. A null lookup is not
        /// cached, so the lookup is tried again on the next access.
        /// </summary>
        protected RecyclerView RecyclerView => _rvAgent ?? (_rvAgent = FindViewById<RecyclerView>(Resource.Id.rv_agent));

        protected AppCompatTextView NoDataTextView => _noDataTextView ?? (_noDataTextView = FindViewById<AppCompatTextView>(Resource.Id.lblNodata));

        protected AppCompatTextView SearchResultTextView => _searchResultTextView ?? (_searchResultTextView = FindViewById<AppCompatTextView>(Resource.Id.txtSearchResult));

        protected ProgressBar ProgressView => _progessView ?? (_progessView = FindViewById<ProgressBar>(Resource.Id.progressView));
        #endregion UI
    }
}
