/*
 * Edits or deletes an existing document. Deletion is confirmed first, then removes the document on
 * the server and, only if that succeeds, from the local store; the result decides whether the
 * screen closes. Submitting sends the edit with its attachments to the server and then updates the
 * local copy.
 */
using Dorveza.Core.Helpers;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services.Request;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public partial class DocumentEditViewModel : MyDocumentDetailsViewModel
	{
		/// <summary>
		/// Set to true whenever SetData loads a document, before the base class applies it.
		/// </summary>
		public bool IsUpdateDocumentData { get; set; }

		private RelayCommand<string, bool> _syncDeleteDocumentCommand;
		private RelayCommand<string, bool> SyncDeleteDocumentCommand
		{
			get
			{
				return _syncDeleteDocumentCommand ?? (_syncDeleteDocumentCommand = new RelayCommand<string, bool>(param =>
				{
					// A false result from the server skips the local delete, so both stores keep
					// the document.
					if (DocumentManager.DeleteDocument(param))
					{
						DocumentManager.DeleteLocalDocument(param);
						return true;
					}
					return false;
				}));
			}
		}

		private RelayCommand<string> _deleteDocumentCommand;
		public RelayCommand<string> DeleteDocumentCommand
		{
			get
			{
				return _deleteDocumentCommand ?? (_deleteDocumentCommand = new RelayCommand<string>(param =>
				{
					DialogService.ShowMessage(AppResources.RemoveDocumentContent, AppResources.RemoveDocument, AppResources.ButtonOK, AppResources.ButtonCancel,
						result =>
						{
							if (result)
							{
								SyncDeleteDocumentCommand.ExecuteAsync(param, this, OnDocumentDeleted);
							}
						});
				}));
			}
		}

		protected override void SetData(Document data)
		{
			IsUpdateDocumentData = true;
			base.SetData(data);
		}

		public override void SubmitDocument(Document document)
		{
			var documentAttachment = new DocumentAttachment()
											   {
												   Attachment = Attachments,
												   Files = Files
											   };

			// The id comes from this view model rather than the passed document, so the edit
			// always targets this view model's DocumentId whatever the incoming object held.
			document.DocumentId = DocumentId;
			DocumentManager.EditDocument(document, documentAttachment);
			DocumentManager.UpdateLocalDocument(document);
		}

		/// <summary>
		/// Goes back once the document is gone; a failed delete leaves the screen open.
		/// </summary>
		private void OnDocumentDeleted(bool deleted)
		{
			if (deleted)
			{
				Navigator.GoBack();
			}
		}
	}
}
