/*
 * Two-page form for adding a policy. Page one holds questions built from ViewModel.Questions, and
 * page two picks agents. LoadData sets the category and asks the view model for data. A later
 * PropertyChanged for Questions builds page one and then requests agents. Next, or the bottom
 * Submit button, copies the form into ViewModel.Policy with SubmitData and moves to page two only
 * if IsValidate passes. Done, or the agents view's OK button, sends the chosen agent ids through
 * SubmitPolicy. Header buttons are swapped on each page change, and view-model subscriptions last
 * only from OnResume to OnPause.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Interfaces;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Screens.KYCMyHealth;
using Zalvenia.ElreRio.Droid.Screens.QuoteRequest;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.Headers;
using System;
using System.Collections.Generic;
using System.Linq;
using Dorveza.Core.Definition.Enums;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;
using Application = Android.App.Application;
using Color = Android.Graphics.Color;
using EditText = Zalvenia.ElreRio.Droid.Views.QuoteRequest.EditText;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Android.Graphics;
using Android.App;

namespace Zalvenia.ElreRio.Droid.Screens.AddPolicy
{
    public class AddPolicyFragment : BaseFragmentWithDynamicHeader<QuoteRequestHeader,AddPolicyViewModel>
    {
        private Button _bottomSubmitButton;
        private AttachmentSectionView _attachmentView;
        /// <summary>
        /// BuildQuestionsScreen and SubmitData read this field's _sectionViews directly. It is
        /// already set by the time they run, because Build goes through Manager first and the
        /// buttons that call SubmitData are added only after that.
        /// </summary>
        private QuoteRequestQuestionsManager _manager;

        private LinearLayout _page1ContentView;
        private QuoteRequestAgentsView _page2ContentView;
        private ScrollView _page1ScrollView;
        private ScrollView _page2ScrollVie;
        private ProgressBar _loadingView;

        protected override int LayoutResource => Resource.Layout.add_policy_fragment;

        /// <summary>
        /// The manager is created on first access and gets the Navigator current at that moment.
        /// </summary>
        protected virtual Zalvenia.ElreRio.Core.Definition.Interfaces.IQuestionsManager<ViewGroup> Manager => _manager ?? (_manager = new QuoteRequestQuestionsManager
        {
            Navigator = Navigator
        });

        /// <summary>
        /// This property and the view properties below look their view up once and cache it in the
        /// field.
        /// </summary>
        private LinearLayout Page1ContentView => _page1ContentView ?? (_page1ContentView = FindViewById<LinearLayout>(Resource.Id.add_policy_fragment_page1_content_view));

        protected QuoteRequestAgentsView Page2ContentView => _page2ContentView ?? (_page2ContentView = FindViewById<QuoteRequestAgentsView>(Resource.Id.add_policy_fragment_page2_content_view));

        private ScrollView Page1ScrollView => _page1ScrollView ?? (_page1ScrollView = FindViewById<ScrollView>(Resource.Id.add_policy_fragment_page1_scroll_view));

        private ScrollView Page2ScrollView => _page2ScrollVie ?? (_page2ScrollVie = FindViewById<ScrollView>(Resource.Id.add_policy_fragment_page2_scroll_view));

        private ProgressBar LoadingView => _loadingView ?? (_loadingView = FindViewById<ProgressBar>(Resource.Id.add_policy_fragment_loading_view));
        
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            HeaderView.TitleTextView.Text = "Add Policy";

            AddBackButton();

            // The agents page is shown without its notes on this screen.
            Page2ContentView.HideNotes();
        }

        public override void OnPause()
        {
            base.OnPause();

            // Clearing the OK callback and unsubscribing here pairs with OnResume, so a paused
            // fragment neither submits nor rebuilds its form.
            Page2ContentView.OnOkButtonClicked = null;
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
        }

        public override void OnResume()
        {
            base.OnResume();

            // The loading view is hidden on every resume.
            LoadingView.Visibility = ViewStates.Gone;
            Page2ContentView.OnOkButtonClicked = SubmitPolicy;
            // Questions changes raised while the fragment is paused are not seen, because the
            // handler is attached only here.
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        protected override void LoadData(object arg)
        {
            // A null argument loads nothing. An argument that is not a ProductCategory becomes
            // null through as, and category.Name then throws.
            if (arg != null)
            {
                var category = arg as ProductCategory;

                HeaderView.ProductName = category.Name;

                ViewModel.ProductCategory = category;
                // Page one is not built here. It is built when the view model later raises
                // PropertyChanged for Questions.
                ViewModel.GetData();
            }
        }

        protected override void SetBindings()
        {
            // The binding is kept in _bindings. A null Agents value is ignored, so the agents page
            // keeps its previous list.
            _bindings.Add(this.SetBinding(() => ViewModel.Agents).WhenSourceChanges(() =>
            {
                if (ViewModel.Agents != null)
                {
                    Page2ContentView.Agents = ViewModel.Agents;
                }
            }));
        }

        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Questions is the only property name handled here; every other change is ignored.
                case nameof(ViewModel.Questions):
                    BuildQuestionsScreen();
                    break;
            }
        }

        private void BuildQuestionsScreen()
        {
            try
            {
                // With null questions nothing changes and neither page is shown by this method.
                if (ViewModel.Questions != null)
                {
                    Page1ScrollView.Visibility = ViewStates.Visible;
                    Page2ScrollView.Visibility = ViewStates.Gone;

                    // Build fills Page1ContentView with one section view per question, in question
                    // order, and those positions are what SubmitData switches on.
                    Manager.Build(Page1ContentView, ViewModel.Questions);

                    // Position 8 is taken to be the attachment section. The Count > 8 check makes
                    // sure index 8 exists before it is read.
                    if (_manager._sectionViews != null && _manager._sectionViews.Count > 8 && _manager._sectionViews[8] != null)
                    {
                        if(_manager._sectionViews[8] is AttachmentSectionView)
                        {
                            var attachmentSection = _manager._sectionViews[8] as AttachmentSectionView;
                            attachmentSection.HasDocument = true;
                        }
                        
                    }

                    // The Next header button and the bottom Submit button are added after the
                    // questions, so the Submit button sits below the last question.
                    AddNextButton();
                    AddSubmitButton();

                    // Agents are requested only after page one has been built without throwing.
                    ViewModel.GetAgents();
                }
            }
            catch (Exception ex)
            {
                // On any build failure, page one's content and page two are hidden and an error
                // dialog is shown whose OK leaves the screen.
                Page1ContentView.Visibility = ViewStates.Gone;
                Page2ScrollView.Visibility = ViewStates.Gone;

                ViewModel.DialogService.ShowError(ex, AppResources.Error,
                    AppResources.ButtonOK,
                    () => Navigator.GoBack());
            }
        }

        /// <summary>
        /// Copies the form into ViewModel.Policy by section position: 0 product type, 1 premium, 2
        /// premium type, 3 start date, 4 expiry date, 5 product name, 6 insurer name, 7 policy
        /// number, 10 notes. Reordering the questions breaks this mapping silently.
        /// </summary>
        private void SubmitData()
        {
            try
            {
                // _manager is set here because Next and Submit exist only after
                // BuildQuestionsScreen has called Manager.Build.
                var sectionViews = _manager._sectionViews;
                if (sectionViews != null && sectionViews.Count > 0)
                {
                    // Attachments are cleared before being appended, so each call starts from the
                    // current files. Both Next and the bottom Submit button call this method.
                    ViewModel.AttachmentFiles.Clear();
                    ViewModel.AttachmentTypes.Clear();
                    // The loop index i is the section position that the switch below maps to
                    // Policy fields. The attachment branches do not depend on i.
                    for (var i = 0; i < sectionViews.Count; i++)
                    {
                        var v = sectionViews[i];

                        if (v is SectionView)
                        {
                            var sectionView = (v as SectionView);

                            // Skipped sections leave their Policy field at whatever value it had
                            // before.
                            if (sectionView == null || sectionView.ContentView == null)
                            {
                                continue;
                            }

                            switch (i)
                            {
                                // Product Category
                                case 0:
                                    if (sectionView.ContentView is CheckBoxGroup)
                                    {
                                        var cbGroup = (sectionView.ContentView as CheckBoxGroup);
                                        var selectedItem = cbGroup.GetSingleChoiceSelectedItem();
                                        if (selectedItem is CustomizableValueCheckBox)
                                        {
                                            var checkBox = (selectedItem as CustomizableValueCheckBox);
                                            // When the customizable option is chosen, the user's
                                            // typed text becomes ProductType.
                                            ViewModel.Policy.ProductType = checkBox._customizeValueEditText.Text;
                                        }
                                        else if (selectedItem is SingleLineCheckBox)
                                        {
                                            var checkBox = (selectedItem as SingleLineCheckBox);
                                            // The checkbox's position in the group is used as an
                                            // index into ProductTypes, so the group's children
                                            // must follow the list order. For example, the third
                                            // checkbox has index 2 and gives ProductTypes[2].Id.
                                            var index = cbGroup.IndexOfChild(checkBox);
                                            ViewModel.Policy.ProductType = ViewModel.ProductTypes[index].Id.ToString();
                                        }
                                    }
                                    else if (sectionView.ContentView is EditText)
                                    {
                                        var etSectionView = (sectionView.ContentView as EditText);
                                        ViewModel.Policy.ProductType = etSectionView.Text;
                                    }

                                    break;

                                // Premium
                                case 1:
                                    if (sectionView.ContentView is EditText)
                                    {
                                        var etSectionView = (sectionView.ContentView as EditText);
                                        double value = 0;
                                        // The text is parsed with the current culture. For
                                        // example, "1200.50" gives 1200.5, while empty or
                                        // non-numeric text sets Premium to -1.
                                        if (double.TryParse(etSectionView.Text, out value))
                                        {
                                            ViewModel.Policy.Premium = value;
                                        }
                                        else
                                        {
                                            ViewModel.Policy.Premium = -1;
                                        }
                                    }

                                    break;

                                // Premium Type
                                case 2:
                                    if (sectionView.ContentView is CheckBoxGroup)
                                    {
                                        var cbGroup = (sectionView.ContentView as CheckBoxGroup);
                                        var selectedItem = cbGroup.GetSingleChoiceSelectedItem();
                                        // If the item is not a child of the group, IndexOfChild
                                        // returns -1, the list indexer throws, and the catch below
                                        // shows the error message.
                                        var index = cbGroup.IndexOfChild(selectedItem);
                                        // The chosen Id is cast straight to the PremiumType enum.
                                        ViewModel.Policy.PremiumType = (Core.Definition.Enums.PremiumType)ViewModel.PremiumTypes[index].Id;
                                    }

                                    break;

                                // Start Date
                                case 3:
                                    if (sectionView.ContentView is DateEditText)
                                    {
                                        var etSectionView = (sectionView.ContentView as DateEditText);
                                        ViewModel.Policy.StartDate = etSectionView.Value;
                                    }
                                    break;

                                // Expiry Date
                                case 4:
                                    if (sectionView.ContentView is DateEditText)
                                    {
                                        var etSectionView = (sectionView.ContentView as DateEditText);
                                        ViewModel.Policy.ExpiryDate = etSectionView.Value;
                                    }
                                    break;

                                // Product Name
                                case 5:
                                    if (sectionView.ContentView is EditText)
                                    {
                                        var etSectionView = (sectionView.ContentView as EditText);
                                        ViewModel.Policy.ProductName = etSectionView.Text;
                                    }
                                    break;

                                // Agent Company Name
                                case 6:
                                    if (sectionView.ContentView is EditText)
                                    {
                                        var etSectionView = (sectionView.ContentView as EditText);
                                        ViewModel.Policy.AgentCompanyName = etSectionView.Text;
                                    }
                                    break;

                                // Policy Number
                                case 7:
                                    if (sectionView.ContentView is EditText)
                                    {
                                        var etSectionView = (sectionView.ContentView as EditText);
                                        ViewModel.Policy.CompanyPolicyNumber = etSectionView.Text;
                                    }
                                    break;

                                // Additional notes
                                case 10:
                                    // The notes at position 10 are a plain AppCompatEditText, not
                                    // the custom EditText. Positions 8 and 9 have no case here.
                                    if (sectionView.ContentView is AppCompatEditText)
                                    {
                                        var etSectionView = (sectionView.ContentView as AppCompatEditText);
                                        ViewModel.Policy.AdditionalDescription = etSectionView.Text;
                                    }
                                    break;
                            }
                        }
                        else if (v is AttachmentSectionView)
                        {
                            var imgSection = v as AttachmentSectionView;
                            if (imgSection != null)
                            {
                                // Each file adds a matching entry to AttachmentTypes, so both
                                // lists stay the same length and the type at position i describes
                                // the file at position i.
                                foreach (var fileData in imgSection.FileData)
                                {
                                    ViewModel.AttachmentFiles.Add(fileData);
                                    ViewModel.AttachmentTypes.Add("Image");
                                }
                            }
                        }
                        else if (v is AttachmentPDFSectionView)
                        {
                            var imgSection = v as AttachmentPDFSectionView;
                            if (imgSection != null)
                            {
                                // PDF sections are handled like image sections but are tagged
                                // "PDF".
                                foreach (var fileData in imgSection.FileData)
                                {
                                    ViewModel.AttachmentFiles.Add(fileData);
                                    ViewModel.AttachmentTypes.Add("PDF");
                                }
                            }
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                // Policy fields set before the failure stay set. Because the exception is caught
                // here, the callers still run IsValidate afterwards.
                System.Console.WriteLine(ex.StackTrace);
                ViewModel.DialogService.ShowMessage("Unable to submit policy, please correct your input data", "Error");
            }
        }

        private void SubmitPolicy()
        {
            // The selected ids are copied into an array before the view model submits.
            ViewModel.SelectedAgents = Page2ContentView.SelectedAgentIds.ToArray();
            ViewModel.SubmitPolicy();
        }

        private void AddBackButton()
        {
            // On page one the left button leaves the screen, while AddPreviousButton puts back a
            // button that returns to page one. Each Set*Items call replaces the buttons already on
            // that side.
            var backButton = ZalveniaHeaderItem.CreateImageButton(Application.Context,
                Resource.Drawable.icon_arrow_back,
                () => Navigator.GoBack());
            var leftItems = new List<ZalveniaHeaderItem> { backButton };
            HeaderView.SetLeftItems(leftItems);
        }

        private void AddPreviousButton()
        {
            var backButton = ZalveniaHeaderItem.CreateImageButton(Application.Context,
                Resource.Drawable.icon_back,
                () => ScrollToPage(0));
            var leftItems = new List<ZalveniaHeaderItem> { backButton };
            HeaderView.SetLeftItems(leftItems);
        }

        private void AddNextButton()
        {
            var nextButton = ZalveniaHeaderItem.CreateImageButton(Application.Context,
                Resource.Drawable.icon_next,
                () =>
                {
                    // SubmitData runs first so that IsValidate checks the current form. If
                    // validation fails, the user stays on page one.
                    SubmitData();
                    if (ViewModel.IsValidate())
                    {
                        ScrollToPage(1);
                    }
                });
            var rightItems = new List<ZalveniaHeaderItem> { nextButton };
            HeaderView.SetRightItems(rightItems);
        }

        private void AddDoneButton()
        {
            var nextButton = ZalveniaHeaderItem.CreateImageButton(Application.Context,
                Resource.Drawable.icon_done,
                SubmitPolicy);
            var rightItems = new List<ZalveniaHeaderItem> { nextButton };
            HeaderView.SetRightItems(rightItems);
        }

        private void AddSubmitButton()
        {
            // The button is built once and reused. On a rebuild it is removed first, because
            // Android throws when a view that already has a parent is added again. Removing it
            // also moves it back to the end of page one.
            if (_bottomSubmitButton == null)
            {
                _bottomSubmitButton = new Button(Activity);
                _bottomSubmitButton.Text = AppResources.ButtonSubmit;
                _bottomSubmitButton.SetAllCaps(false);
                _bottomSubmitButton.SetBackgroundResource(Resource.Drawable.background_add_policy_button);
                _bottomSubmitButton.SetTextColor(Color.White);
                _bottomSubmitButton.SetTextSize(Android.Util.ComplexUnitType.Sp, 17);
                _bottomSubmitButton.Typeface = TypefaceManager.Instance.GetFont(Activity, "Fonts/OpenSans-Regular.ttf");

                // The margin is 10dp converted to pixels; for example, at a density of 2.0 it is
                // 20px on every side.
                var margin = (int)UnitConverter.ConvertDpToPx(Activity, 10);
                var submitButtonParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                submitButtonParams.SetMargins(margin, margin, margin, margin);
                _bottomSubmitButton.LayoutParameters = submitButtonParams;
                // This does the same thing as the Next header button: copy, validate, then move to
                // page two.
                _bottomSubmitButton.Click += (sender, e) =>
                {
                    SubmitData();
                    if (ViewModel.IsValidate())
                    {
                        ScrollToPage(1);
                    }
                };
            } else
            {
                Page1ContentView.RemoveView(_bottomSubmitButton);
            }

            Page1ContentView.AddView(_bottomSubmitButton);
        }

        private void ScrollToPage(int v)
        {
            // Only 0 selects page one, and any other value selects page two. Each page also sets
            // its own pair of header buttons.
            if(v == 0)
            {
                Page1ScrollView.Visibility = ViewStates.Visible;
                Page2ScrollView.Visibility = ViewStates.Gone;
                AddBackButton();
                AddNextButton();

            } else
            {
                Page1ScrollView.Visibility = ViewStates.Gone;
                Page2ScrollView.Visibility = ViewStates.Visible;
                AddPreviousButton();
                AddDoneButton();
            }
        }
    }
}
