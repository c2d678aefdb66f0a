/*
 * Displays one document's number, type, title, subtitle, notes and attachment names, loaded by id
 * through the view model. LoadData picks the id, and LoadDocument raises a flag and runs the fetch
 * command. The binding on DocumentData copies the result into the controls only while that flag is
 * set, and OnPause clears it, so data changes after a pause are not pushed to the views until the
 * next load. Tapping an attachment opens the file at the same index through the view document
 * command.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Core.ViewModels;
using Dorveza.Droid.Definition.Attributes;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyDocumentDetailsViewFragment : BaseFragmentWithDynamicHeader<QADetailsHeader, MyDocumentDetailsViewViewModel>
    {
        /// <summary>
        /// True from a load request until the next pause; the DocumentData binding fills controls
        /// only while it is set.
        /// </summary>
        private bool _isNeedsUpdateData;

        private SectionView _numberSectionView;
        private SectionView _typeSectionView;
        private SectionView _titleSectionView;
        private SectionView _subtitleSectionView;
        private SectionView _notesSectionView;
        private DetailItemView _attachmentSectionView;
        private AppCompatTextView _errorTitleTextView;
        private AppCompatEditText _numberEditText;
        private AppCompatEditText _titleEditText;
        private AppCompatEditText _subtitleEditText;
        private AppCompatEditText _notesEditText;
        private AppCompatTextView _documentTypeTextView;

        protected override int LayoutResource => Resource.Layout.fragment_my_document_details_view;

        public MyDocumentDetailsViewFragment()
        {
            // Hides the tab bar while this screen is shown.
            TabBarHidden = true;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            HeaderView.Title = AppResources.DownloadDocument;
            // Only labels and hints are set here; the document values arrive later through
            // SetControlsData.
            InitControls(inflater.Context);
        }

        private void InitControls(Context context)
        {
            AddBackButton(context);
            NumberSectionView.Title = AppResources.DocumentNumber;
            NumberEditText.Hint = AppResources.DocumentNumber;
            TypeSectionView.Title = AppResources.TypeOfDocument;
            TitleSectionView.Title = AppResources.TitleOfDocument;
            TitleEditText.Hint = AppResources.TitleOfDocument;
            SubtitleSectionView.Title = AppResources.SubTitleDocument;
            SubtitleEditText.Hint = AppResources.SubTitleDocument;
            NotesSectionView.Title = AppResources.Notes;
            AttachmentSectionView.Title = AppResources.Attachments;
        }

        private void AddBackButton(Context context)
        {
            var leftItems = new List<ZalveniaHeaderItem>
            {
                ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.icon_header_back, () => Navigator.GoBack())
            };
            HeaderView.SetLeftItems(leftItems);
        }

        protected override void LoadData(object arg)
        {
            // A null argument keeps the id already on the view model, so returning to this screen
            // reloads the same document. A non-string argument yields a null id through the as
            // cast.
            if (arg != null)
            {
                ViewModel.DocumentId = arg as string;
            }

            LoadDocument(ViewModel.DocumentId);
        }

        private void LoadDocument(string documentId)
        {
            // Set before the command runs so that a DocumentData change raised during it passes
            // the check in the binding.
            _isNeedsUpdateData = true;
            // When DialogService is null, no loading indicator is shown. HideLoading runs as soon
            // as Execute returns.
            ViewModel.DialogService?.ShowLoading();
            ViewModel.GetDocumentCommand.Execute(documentId);
            ViewModel.DialogService?.HideLoading();
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.DocumentData)
                .WhenSourceChanges(() =>
                {
                    // Null data is ignored, leaving the previous values on screen.
                    if (_isNeedsUpdateData && ViewModel.DocumentData != null)
                        SetControlsData(ViewModel.DocumentData);
                }).AttachTo(_bindings);
        }

        /// <summary>
        /// Called only from the DocumentData binding, which copies the fetched document into the
        /// controls.
        /// </summary>
        private void SetControlsData(Document model)
        {
            NumberEditText.Text = model.Number;
            TitleEditText.Text = model.Title;
            SubtitleEditText.Text = model.Subtitle;
            NotesEditText.Text = model.Notes;
            // Only file names are shown, in the same order as AllFiles; the click handler relies
            // on this to map a tapped position back to a file. A null AllFiles shows an empty
            // list.
            AttachmentSectionView.SetItems(model.AllFiles?.Select(file => file.Name) ?? new List<string>());

            // Any type not listed here leaves the type text as it was.
            switch (model.Type)
            {
                case DocumentType.MyInsuranceMembershipLoyaltyCards:
                    DocumentTypeTextView.Text = AppResources.MyMembershipCards;
                    break;
                case DocumentType.MyInsuranceNotYetInTheApp:
                    DocumentTypeTextView.Text = AppResources.MyOtherInsurances;
                    break;
                case DocumentType.MyOtherCards:
                    DocumentTypeTextView.Text = AppResources.MyBankCards;
                    break;
                case DocumentType.MyOtherDocuments:
                    DocumentTypeTextView.Text = AppResources.MyOtherDocuments;
                    break;
            }
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // Paired with the removal in UnregisterEvents, so the handler is attached once per
            // registration.
            AttachmentSectionView.OnItemClicked += OnAttachmentSectionViewItemClicked;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            AttachmentSectionView.OnItemClicked -= OnAttachmentSectionViewItemClicked;
        }

        private void OnAttachmentSectionViewItemClicked(object sender, int e)
        {
            // The click index picks the file from AllFiles, matching the order of the names given
            // to SetItems. When the document is null there is no file and nothing happens.
            var file = ViewModel.DocumentData?.AllFiles[e];
            if (file != null)
            {
                ViewModel.ViewDocumentCommand.Execute(file.Url);
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            // Stops later DocumentData changes from overwriting the controls until LoadData runs
            // again.
            _isNeedsUpdateData = false;
        }

        #region Properties

        /// <summary>
        /// Each view property searches the layout on first read and caches the result in its field.
        /// </summary>
        protected SectionView NumberSectionView
        {
            get { return _numberSectionView ?? (_numberSectionView = FindViewById<SectionView>(Resource.Id.n_s_v)); }
        }

        protected SectionView TypeSectionView
        {
            get { return _typeSectionView ?? (_typeSectionView = FindViewById<SectionView>(Resource.Id.type_s_v)); }
        }

        protected SectionView TitleSectionView
        {
            get { return _titleSectionView ?? (_titleSectionView = FindViewById<SectionView>(Resource.Id.title_s_v)); }
        }

        protected SectionView SubtitleSectionView
        {
            get { return _subtitleSectionView ?? (_subtitleSectionView = FindViewById<SectionView>(Resource.Id.sub_title_s_v)); }
        }

        protected SectionView NotesSectionView
        {
            get { return _notesSectionView ?? (_notesSectionView = FindViewById<SectionView>(Resource.Id.notes_s_v)); }
        }

        protected DetailItemView AttachmentSectionView
        {
            get { return _attachmentSectionView ?? (_attachmentSectionView = FindViewById<DetailItemView>(Resource.Id.attachment_s_v)); }
        }

        public AppCompatTextView ErrorTitleTextView
        {
            get { return _errorTitleTextView ?? (_errorTitleTextView = FindViewById<AppCompatTextView>(Resource.Id.error_title_text_view)); }
        }

        protected AppCompatEditText NumberEditText
        {
            get { return _numberEditText ?? (_numberEditText = FindViewById<AppCompatEditText>(Resource.Id.number_edit_text)); }
        }

        protected AppCompatEditText TitleEditText
        {
            get { return _titleEditText ?? (_titleEditText = FindViewById<AppCompatEditText>(Resource.Id.title_edit_text)); }
        }

        protected AppCompatEditText SubtitleEditText
        {
            get { return _subtitleEditText ?? (_subtitleEditText = FindViewById<AppCompatEditText>(Resource.Id.subtitle_edit_text)); }
        }

        protected AppCompatEditText NotesEditText
        {
            get { return _notesEditText ?? (_notesEditText = FindViewById<AppCompatEditText>(Resource.Id.notes_edit_text)); }
        }

        protected AppCompatTextView DocumentTypeTextView
        {
            get { return _documentTypeTextView ?? (_documentTypeTextView = FindViewById<AppCompatTextView>(Resource.Id.type_text_view)); }
        }

        #endregion
    }
}
