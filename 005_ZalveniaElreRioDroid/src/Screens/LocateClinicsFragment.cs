/*
 * Clinic search screen that lists the top nearby clinics and adds a filter panel with a
 * clinic-name autocomplete and a speciality spinner. Typing three or more characters queries the
 * view model for matching names, and the ClinicsName binding refills the suggestion adapter and
 * opens the dropdown. Apply sends the name and the spinner index to GetFilteredClinics and closes
 * the panel; closing refreshes the header's count of applied filters. When a reload yields exactly
 * one clinic, the map centres on it and its detail opens.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Implementations;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Zalvenia.ElreRio.Droid.Screens
{
    public class LocateClinicsFragment : BaseClinicsFragment<ClinicLocateHeader>
    {
        /// <summary>
        /// Set when a suggestion is picked, so that the next suggestion refresh does not reopen the
        /// dropdown; it is reset after one use.
        /// </summary>
        private bool _isSelectSuggestion = false;
        private AutoCompleteTextView _suggestion;
        private Spinner _specialitySpinner;
        private Button _btnApply;
        private Button _btnReset;
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            ViewModel.GetClinicsByRadius = false;
            ViewModel.GetClinicsByTopNearby = true;

            ClinicDetailView.BtnCheckInViewState = ViewStates.Visible;
            ClinicDetailView.HighlightColor = Resources.GetColor(Resource.Color.main_highlight_color, Context.Theme);
            ClinicsListView.HighlightColor = Resources.GetColor(Resource.Color.main_highlight_color, Context.Theme);

            HeaderView.Title = "Locate a clinic";

            var locateHeader = HeaderView;
            locateHeader.OnOpenFilter = HandleOpenFilter;
            locateHeader.OnCloseFilter = HandleCloseFilter;

            locateHeader.SetFilterCount(ViewModel.GetTotalFilterApplied());

            _suggestion = RootView.FindViewById<AutoCompleteTextView>(Resource.Id.inp_suggest_clinic_name);
            _suggestion.TextChanged += _suggestion_TextChanged;

            // Starts with an empty adapter; the ClinicsName binding replaces it once names arrive.
            var adapterSuggestionView = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleListItem1, new List<string>());
            _suggestion.Adapter = adapterSuggestionView;
            // Matches the length check in _suggestion_TextChanged, so suggestions are neither
            // shown nor fetched below three characters.
            _suggestion.Threshold = 3;
            _suggestion.ItemClick += _suggestion_ItemClick;

            _specialitySpinner = RootView.FindViewById<Spinner>(Resource.Id.spn_specialities);

            _btnApply = RootView.FindViewById<Button>(Resource.Id.btn_apply);
            _btnReset = RootView.FindViewById<Button>(Resource.Id.btn_reset);

            _btnApply.Click += (object sender, EventArgs e) =>
            {
                _suggestion.HideKeyboard();
                var indexSpeciality = _specialitySpinner.SelectedItemPosition;
                // The spinner position is sent as the speciality index, so index 0 stands for the
                // first entry of ViewModel.Specialities.
                ViewModel.GetFilteredClinics(_suggestion.Text, indexSpeciality);
                HeaderView.OnCloseClick();
            };

            _btnReset.Click += (object sender, EventArgs e) =>
            {
                // Reset only clears the inputs; no new search is made until Apply is pressed.
                _suggestion.Text = string.Empty;
                _specialitySpinner.SetSelection(0);
            };


            // A tap on the filter layout outside its controls closes the panel through the header.
            RootView.FindViewById(Resource.Id.filterLayout).Click += (object sender, EventArgs e) =>
            {
                locateHeader.OnCloseClick();
            };
        }

        private void _suggestion_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            _isSelectSuggestion = true;
        }

        /// <summary>
        /// async void because it is an event handler, so its exceptions cannot be caught by the
        /// caller.
        /// </summary>
        private async void _suggestion_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            var textView = sender as AutoCompleteTextView;
            if (textView.Text.Length >= 3)
            {
                // The current spinner position narrows the name search by speciality.
                await ViewModel.SearchSuggestionClinicNames(textView.Text, _specialitySpinner.SelectedItemPosition);
            }
        }

        protected override void SetBindings()
        {
            base.SetBindings();
            this.SetBinding(() => ViewModel.ClinicsName).WhenSourceChanges(() =>
            {
                if (ViewModel.ClinicsName != null)
                {
                    var names = ViewModel.ClinicsName.Select(x => x.Name).ToList();

                    // A new adapter is built for every result list, using the project's spinner
                    // item layout for each name.
                    var autoCompleteAdapter = new ArrayAdapter<string>(Activity, Resource.Layout.item_text_spinner_status, Resource.Id.tv_item_spinner, names);

                    _suggestion.Adapter = autoCompleteAdapter;
                    // Picking a suggestion changes the text, which starts another search; this
                    // flag keeps that search's result from reopening the dropdown.
                    if (!_isSelectSuggestion)
                    {
                        _suggestion.ShowDropDown();
                    }
                    else
                    {
                        _isSelectSuggestion = false;
                    }
                }
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.Specialities).WhenSourceChanges(() =>
            {
                // An empty or null list keeps the previous spinner adapter.
                if (ViewModel.Specialities != null && ViewModel.Specialities.Count > 0)
                {
                    var adapter = new SimpleSpinnerAdapter(Context, Resource.Layout.item_simple_spinner, ViewModel.Specialities.ToArray());
                    adapter.SetDropDownViewResource(Resource.Layout.item_simple_spinner);
                    _specialitySpinner.Adapter = adapter;
                }

            }).AttachTo(_bindings);
        }

        void HandleCloseFilter()
        {
            _suggestion.HideKeyboard();
            RootView.FindViewById(Resource.Id.filterLayout).Visibility = ViewStates.Gone;

            var locateHeader = HeaderView;
            // Recounts the filters in the view model so the header badge matches what Apply sent.
            locateHeader.SetFilterCount(ViewModel.GetTotalFilterApplied());
        }

        void HandleOpenFilter()
        {
            RootView.FindViewById(Resource.Id.filterLayout).Visibility = ViewStates.Visible;
        }

        protected override void ReloadClinics()
        {
            base.ReloadClinics();
            // Exactly one non-null clinic is treated as a direct hit: e.g. a search matching one
            // name centres the map on it and opens its detail.
            if (ViewModel.Clinics?.Count == 1 && ViewModel.Clinics[0] != null)
            {
                var clinic = ViewModel.Clinics[0];
                googleMapView?.MoveTo(clinic.Latitude, clinic.Longitude);
                Handle_ClinicItemListClicked(clinic);
            }
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // Removing the handler before adding it keeps one subscription even if RegisterEvents
            // runs more than once.
            _specialitySpinner.ItemSelected -= SpecialitySpinner_ItemSelected;
            _specialitySpinner.ItemSelected += SpecialitySpinner_ItemSelected;
        }

        private void SpecialitySpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Looks for the clinic whose name equals the typed text, to check it against the
            // chosen speciality.
            var selectedClinic = ViewModel.ClinicsName.Find(item => item.Name == _suggestion.Text);
            if (selectedClinic != null)
            {
                // Clears the name when it belongs to another speciality, unless the chosen entry
                // is "all"; text that matches no clinic is cleared too.
                if(selectedClinic.Specialty != ViewModel.Specialities[e.Position] && ViewModel.Specialities[e.Position] != "all")
                    _suggestion.Text = string.Empty;
            }
            else
                _suggestion.Text = string.Empty;
        }
    }
}
