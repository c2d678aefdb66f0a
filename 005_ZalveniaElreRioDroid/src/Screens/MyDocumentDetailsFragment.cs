/*
 * Drives a two-page form for creating a document: a details page with title, subtitle, notes and
 * attachments, and an agent page for picking agents. LoadData fetches the agent list from the
 * service, falls back to the local list on error, and then calls a hook that subclasses override
 * to fill in document data. The submit button validates the title and switches to the agent page.
 * The header's done button, or the agent view's OK callback while the fragment is resumed, then
 * calls SubmitDocument. SubmitDocument builds a Document, passes the attachments to the view model
 * and runs its submit command. Each view is looked up once on first access and cached.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Implementations;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;
using System.Collections.Generic;
using System;
using Zalvenia.ElreRio.Core.Resources;
using System.Linq;
using static Android.App.DatePickerDialog;
using Dorveza.Core.Helpers;
using Dorveza.Droid.Views;


namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Subclasses supply the view model and override the load hooks and the remove handler.
    /// </summary>
    public abstract class MyDocumentDetailsFragment<TViewModel> : BaseFragmentWithDynamicHeader<QADetailsHeader, TViewModel> where TViewModel : DocumentBaseViewModel
    {
        private ScrollView _pageDetailsScrollView;
        private ScrollView _pageAgentScrollView;
        private LinearLayout _pageDetailsContentView;
        private MyDocumentRequestAgentView _pageAgentContentView;
        private AttachmentSectionView _attachmentView;
        private AppCompatEditText _titleEditText;
        private AppCompatEditText _subtitleEditText;
        private AppCompatEditText _notesEditText;
        private Spinner _documentTypeSpinner;
        private AppCompatButton _submitButton;
        private AppCompatTextView _errorTitleTextView;
        private AppCompatButton _removeButton;

        private SectionView _typeSectionView;
        private SectionView _titleSectionView;
        private SectionView _subtitleSectionView;
        private SectionView _notesSectionView;
        private AttachmentPDFSectionView _fileAttachmentView;

        protected override int LayoutResource => Resource.Layout.document_detail;

        protected MyDocumentDetailsFragment()
        {
            TabBarHidden = true;
        }

        /// <summary>
        /// Controls are set up before click handlers and the spinner, so each view is found and
        /// labelled once before use.
        /// </summary>
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            HeaderView.Title = AppResources.DownloadDocument;
            InitControls(inflater.Context);
            InitEvents();
            InitSpinner(inflater.Context);
        }

        /// <summary>
        /// Called after the agent list has loaded from the service, while the loading indicator is
        /// still showing.
        /// </summary>
        protected virtual void LoadDocumentData()
        {

        }

        /// <summary>
        /// Called instead of LoadDocumentData when the service call fails, after the local agent
        /// list has been set.
        /// </summary>
        protected virtual void LoadDocumentDataLocal()
        {

        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            if (ViewModel is DocumentBaseViewModel viewModel)
            {
                viewModel.DialogService?.ShowLoading();
                // The loading indicator is hidden in both the success and the error callback. On
                // success the agent list is replaced only when the result is non-null, so a null
                // result keeps whatever the agent view already holds.
                viewModel.GetAgentListFromService.ExecuteAsync(obj =>
                {
                    if (obj != null)
                    {
                        PageAgentContentView.Agents = obj;
                    }
                    LoadDocumentData();
                    viewModel.DialogService?.HideLoading();
                }, ex =>
                {
                    PageAgentContentView.Agents = viewModel.GetAgentListFromLocal.Execute(null);
                    LoadDocumentDataLocal();
                    viewModel.DialogService?.HideLoading();
                }, true);
            }
        }

        private void InitEvents()
        {
            SubmitButton.Click += OnSubmitButtonClick;
            RemoveButton.Click += OnRemoveButtonClick;
        }

        protected virtual void OnRemoveButtonClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The button does not submit. It asks for page 1, which moves on only if the title passes
        /// validation.
        /// </summary>
        protected virtual void OnSubmitButtonClick(object sender, EventArgs e)
        {
            ScrollToPage(1);
        }

        public override void OnResume()
        {
            base.OnResume();
            // The OK callback is attached only while the fragment is resumed, so the agent view
            // cannot trigger a submit on a paused screen.
            PageAgentContentView.OnOkButtonClicked = SubmitDocument;
        }

        public override void OnPause()
        {
            base.OnPause();
            // Clearing the callback here pairs with setting it in OnResume.
            PageAgentContentView.OnOkButtonClicked = null;
        }

        protected virtual void InitControls(Context context)
        {
            AddBackButton(context);
            AttachmentView.Title = "Images Attachments";
            FileAttachmentView.Title = "Files Attachments";
            SubmitButton.Text = AppResources.ButtonSubmit;

            TypeSectionView.Title = AppResources.TypeOfDocument;
            TitleEditText.Hint = AppResources.TitleOfDocument;
            SubtitleSectionView.Title = AppResources.SubTitleDocument;
            SubtitleEditText.Hint = AppResources.SubTitleDocument;
            NotesSectionView.Title = AppResources.Notes;

            // Only the trailing asterisk is drawn in red. For example, a 5-character title "Title"
            // gives "Title *" of length 7, so the span covers indices 5 to 7, the " *".
            // ExclusiveExclusive keeps text inserted at either edge uncoloured.
            var textTitle = AppResources.TitleOfDocument + " *";
            var titleFormatted = new SpannableString(textTitle);
            titleFormatted.SetSpan(new ForegroundColorSpan(Color.Red), AppResources.TitleOfDocument.Length, textTitle.Length, SpanTypes.ExclusiveExclusive);
            TitleSectionView.TitleFormatted = titleFormatted;

            // The type section is hidden, and SubmitDocument always sends the MyOtherDocuments
            // type.
            TypeSectionView.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Page 0 shows the details page and restores the back button. Any other number moves to
        /// the agent page only when the title is valid, and then adds previous and done buttons.
        /// Right header items are cleared first so they do not pile up across page changes.
        /// </summary>
        private void ScrollToPage(int viewNumber)
        {
            HeaderView.ClearRightItems();
            if (viewNumber == 0)
            {
                PageDetailsScrollView.Visibility = ViewStates.Visible;
                PageAgentScrollView.Visibility = ViewStates.Gone;
                AddBackButton(this.Activity);
            }
            else
            {
                if (this.ValidateTitleField())
                {
                    PageDetailsScrollView.Visibility = ViewStates.Gone;
                    PageAgentScrollView.Visibility = ViewStates.Visible;
                    AddPreviousButton(this.Activity);
                    AddDoneButton(this.Activity);
                }
            }
        }

        /// <summary>
        /// The array order sets the spinner positions, 0 to 3, for the four document categories.
        /// </summary>
        private void InitSpinner(Context context)
        {
            string[] imgBankAccountType = new string[]{
             AppResources.MyOtherInsurances,
             AppResources.MyMembershipCards,
             AppResources.MyBankCards,
             AppResources.MyOtherDocuments
            };

            var adapter = new SimpleSpinnerAdapter(context, Resource.Layout.AlertActionItem, imgBankAccountType);
            adapter.SetDropDownViewResource(Resource.Layout.AlertActionItem);
            DocumentTypeSpinner.Adapter = adapter;
        }

        /// <summary>
        /// Replaces the left header items with a single button that navigates back.
        /// </summary>
        private void AddBackButton(Context context)
        {
            ZalveniaHeaderItem backButton = ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.title_back,
                Navigator.GoBack);
            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem>() { backButton });
        }

        private void AddNextButton(Context context)
        {
            ZalveniaHeaderItem nextButton = ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.title_next, () =>
            {
                ScrollToPage(1);
            });

            HeaderView.SetRightItems(new List<ZalveniaHeaderItem>() { nextButton });
        }

        /// <summary>
        /// Replaces the left header item with one that returns to the details page instead of
        /// leaving the screen.
        /// </summary>
        private void AddPreviousButton(Context context)
        {
            ZalveniaHeaderItem backButton = ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.TitleBarMainBlue, () =>
            {
                ScrollToPage(0);
            });

            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem>() { backButton });
        }

        /// <summary>
        /// The done button submits directly without revalidating the title, since it only appears
        /// after the move to the agent page has passed validation.
        /// </summary>
        protected void AddDoneButton(Context context)
        {
            ZalveniaHeaderItem doneButton = ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.title_done,
                SubmitDocument);
            HeaderView.SetRightItems(new List<ZalveniaHeaderItem>() { doneButton });
        }

        /// <summary>
        /// The keyboard is hidden before the form is read. The text fields are read as they are at
        /// the moment of the call.
        /// </summary>
        protected virtual async void SubmitDocument()
        {
            this.HideKeyboard();
            var data = new Document()
            {
                Title = TitleEditText.Text,
                Subtitle = SubtitleEditText.Text,
                Notes = NotesEditText.Text,
                Type = DocumentType.MyOtherDocuments
            };

            // Agent IDs are copied only once an agent list has been loaded into the agent view,
            // whether from the service or the local fallback.
            if(PageAgentContentView.Agents != null)
            {
                data.AgentIdentityUserIds = PageAgentContentView.SelectedAgentIds.ToList();
            }

            var viewModel = this.ViewModel as DocumentBaseViewModel;
            // Image attachments are handed over at once, but file attachments only after the
            // pending downloads complete.
            viewModel.Attachments = AttachmentView.FileData;
            // Files given by URL are still downloading in the background until Downloads ends.
            await FileAttachmentView.Downloads;
            viewModel.Files = FileAttachmentView.Files;
            // The command receives the built Document, while the attachments travel separately on
            // the view model's properties.
            viewModel.SubmitDocumentCommand.Execute(data);
        }

        protected bool ValidateTitleField()
        {
            bool isValid = true;
            var text = TitleEditText.Text;
            // IsNullOrWhiteSpace already covers the empty case, so a title like "   " is rejected.
            // A rejected title shows "<title label> <required message>" under the field.
            if (string.IsNullOrWhiteSpace(text) || string.IsNullOrEmpty(text))
            {
                isValid = false;
                ErrorTitleTextView.Text = AppResources.TitleOfDocument + " " + AppResources.ErrorFieldRequired;
                ErrorTitleTextView.Visibility = ViewStates.Visible;
            }
            return isValid;
        }

        #region View
        /// <summary>
        /// Each accessor finds its view in the inflated document_detail layout on first use and
        /// caches it in the matching backing field.
        /// </summary>
        private ScrollView PageDetailsScrollView => _pageDetailsScrollView ?? (_pageDetailsScrollView = FindViewById<ScrollView>(Resource.Id.page_details_scroll_view));
        private ScrollView PageAgentScrollView => _pageAgentScrollView ?? (_pageAgentScrollView = FindViewById<ScrollView>(Resource.Id.page_agent_scroll_view));
        private LinearLayout PageDetailsContentView => _pageDetailsContentView ?? (_pageDetailsContentView = FindViewById<LinearLayout>(Resource.Id.page_details_content_view));
        protected MyDocumentRequestAgentView PageAgentContentView => _pageAgentContentView ?? (_pageAgentContentView = FindViewById<MyDocumentRequestAgentView>(Resource.Id.page_agent_content_view));
        protected AttachmentSectionView AttachmentView => _attachmentView ?? (_attachmentView = FindViewById<AttachmentSectionView>(Resource.Id.attachment_view));
        protected AttachmentPDFSectionView FileAttachmentView => _fileAttachmentView ?? (_fileAttachmentView = FindViewById<AttachmentPDFSectionView>(Resource.Id.file_attachment_view));
        protected AppCompatEditText TitleEditText => _titleEditText ?? (_titleEditText = FindViewById<AppCompatEditText>(Resource.Id.edt_document_title));
        protected AppCompatEditText SubtitleEditText => _subtitleEditText ?? (_subtitleEditText = FindViewById<AppCompatEditText>(Resource.Id.edt_document_subtitle));
        protected AppCompatEditText NotesEditText => _notesEditText ?? (_notesEditText = FindViewById<AppCompatEditText>(Resource.Id.edt_document_notes));
        protected Spinner DocumentTypeSpinner => _documentTypeSpinner ?? (_documentTypeSpinner = FindViewById<Spinner>(Resource.Id.bank_card_spinner));
        public AppCompatButton SubmitButton => _submitButton ?? (_submitButton = FindViewById<AppCompatButton>(Resource.Id.btn_submit));
        public AppCompatTextView ErrorTitleTextView => _errorTitleTextView ?? (_errorTitleTextView = FindViewById<AppCompatTextView>(Resource.Id.txt_title_error));
        public AppCompatButton RemoveButton => _removeButton ?? (_removeButton = FindViewById<AppCompatButton>(Resource.Id.btn_remove));

        protected SectionView TypeSectionView => _typeSectionView ?? (_typeSectionView = FindViewById<SectionView>(Resource.Id.document_type_section_view));
        protected SectionView TitleSectionView => _titleSectionView ?? (_titleSectionView = FindViewById<SectionView>(Resource.Id.document_title_section_view));
        protected SectionView SubtitleSectionView => _subtitleSectionView ?? (_subtitleSectionView = FindViewById<SectionView>(Resource.Id.document_subtitle_section_view));
        protected SectionView NotesSectionView => _notesSectionView ?? (_notesSectionView = FindViewById<SectionView>(Resource.Id.document_notes_section_view));
        #endregion
    }
}
