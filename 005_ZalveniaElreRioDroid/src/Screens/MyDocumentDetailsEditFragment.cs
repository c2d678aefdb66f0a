/*
 * Uses the shared document details screen to edit a document identified by a string id. LoadData
 * stores the id before calling the base, and the remote fetch, local fetch and delete overrides
 * each pass that stored id to a view model command. Bindings copy the fetched document into the
 * form and the agent list into the agent picker. OnPause clears the document.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyDocumentDetailsEditFragment : MyDocumentDetailsFragment<DocumentEditViewModel>
    {
        protected override void LoadData(object arg)
        {
            // An argument that is not a string sets DocumentId to null. A null argument leaves the
            // id unchanged.
            if (arg != null) 
                ViewModel.DocumentId = arg as string;     
            
            base.LoadData(arg);
        }

        protected override void LoadDocumentData()
        {
            ViewModel.GetDocumentCommand.Execute(ViewModel.DocumentId);
        }

        protected override void LoadDocumentDataLocal()
        {
            ViewModel.GetDocumentCommandFromLocal.Execute(ViewModel.DocumentId);
        }

        protected override void OnRemoveButtonClick(object sender, EventArgs e)
        {
            ViewModel.DeleteDocumentCommand.Execute(ViewModel.DocumentId);
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.DocumentData).WhenSourceChanges(() =>
            {
                if (ViewModel.DocumentData != null)
                    SetControlsData(ViewModel.DocumentData);
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.AgentList).WhenSourceChanges(() =>
            {
                if (ViewModel.AgentList != null)
                    PageAgentContentView.Agents = ViewModel.AgentList;
            }).AttachTo(_bindings);
        }

        private void SetControlsData(Document model)
        {
            TitleEditText.Text = model.Title;
            SubtitleEditText.Text = model.Subtitle;
            NotesEditText.Text = model.Notes;
            // The spinner position is the enum's integer value, so the spinner entries must be in
            // the same order as the Type values.
            DocumentTypeSpinner.SetSelection((int)model.Type);
            AttachmentView.HasDocument = false;

            // Null lists are skipped, so those controls keep their previous contents.
            if (model.AgentIdentityUserIds != null)
                PageAgentContentView.SelectedAgentIds = model.AgentIdentityUserIds;

            if (model.AttachmentUrls != null)
                AttachmentView.ImagesUrl = model.AttachmentUrls;

            if (model.FileAttachmentUrls != null)
                FileAttachmentView.Files = model.FileAttachmentUrls;
        }

        protected override void InitControls(Context context)
        {
            base.InitControls(context);

            // Set after base.InitControls, so this text replaces any text the base gave the
            // button.
            SubmitButton.Text = AppResources.ButtonSubmitDelete;
        }

        public override void OnPause()
        {
            // The null is skipped by the guard in SetBindings, so the form keeps its values while
            // paused.
            ViewModel.DocumentData = null; //reset value
            base.OnPause();
        }
    }
}
