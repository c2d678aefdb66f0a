/*
 * Shared base for screens that add or edit a document. It holds attachment bytes, their types and
 * file entries that subclasses bundle when SubmitDocument runs, and offers commands to load the
 * user's agents from the service or the local store. Submitting asks for confirmation, runs the
 * subclass's SubmitDocument through an asynchronous command, and then calls OnDocumentCompleted,
 * which by default reports success and navigates back.
 */
using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public abstract class DocumentBaseViewModel : BaseViewModel
	{
		public List<byte[]> Attachments { get; set; } = new List<byte[]>();
        public List<string> AttachmentTypes { get; } = new List<string>();
        public List<File> Files { get; set; }
        #region Managers
        private DocumentManager _documentManager;
		public DocumentManager DocumentManager
		{
			// Both managers are resolved from the service locator on first use and then reused.
			get { return _documentManager ?? (_documentManager = ServiceLocator.Current.GetInstance<DocumentManager>()); }
		}

		private AgentManager _agentManager;
		public AgentManager AgentManager
		{
			get { return _agentManager ?? (_agentManager = ServiceLocator.Current.GetInstance<AgentManager>()); }
		}
		#endregion

		private List<Agent> _agentList;

		public List<Agent> AgentList
		{
			get { return _agentList; }
			set { _agentList = value; }
		}

		private RelayCommandEx<List<Agent>> _getAgentListFromService;
		public RelayCommandEx<List<Agent>> GetAgentListFromService
		{
			get
			{
				return _getAgentListFromService ?? (_getAgentListFromService = new RelayCommandEx<List<Agent>>(() => AgentManager.GetAgentsByUser()));
			}
		}

		private RelayCommandEx<List<Agent>> _getAgentListFromLocal;
		public RelayCommandEx<List<Agent>> GetAgentListFromLocal
		{
			get
			{
				return _getAgentListFromLocal ?? (_getAgentListFromLocal = new RelayCommandEx<List<Agent>>(() => AgentManager.GetLocalAgents()));
			}
		}

		/// <summary>
		/// Each subclass decides whether the document is added or updated and how the local store
		/// is kept in step.
		/// </summary>
		public abstract void SubmitDocument(Document document);

		private RelayCommand<Document> _syncSubmitDocumentCommand;
		private RelayCommand<Document> SyncSubmitDocumentCommand
		{
			get
			{
				// Private, so outside callers reach SubmitDocument only through
				// SubmitDocumentCommand and its confirmation dialog.
				return _syncSubmitDocumentCommand ?? (_syncSubmitDocumentCommand = new RelayCommand<Document>(param =>
																								 SubmitDocument(param)));
			}
		}

		private RelayCommand<Document> _submitDocumentCommand;
		public RelayCommand<Document> SubmitDocumentCommand
		{
			get
			{
				return _submitDocumentCommand ?? (_submitDocumentCommand = new RelayCommand<Document>(param =>
				{
					DialogService.ShowMessage(AppResources.SubmitDocumentContent, AppResources.SubmitDocument,
						AppResources.ButtonOK, AppResources.ButtonCancel, res =>
						{
							if (res)
							{
								// The same Document passed to SubmitDocumentCommand goes to
								// SubmitDocument, and OnDocumentCompleted is handed over as the
								// completion callback.
								SyncSubmitDocumentCommand.ExecuteAsync(param, this, OnDocumentCompleted);
							}
						});
				}));
			}
		}

		private RelayCommand<string> _viewDocumentCommand;
		public RelayCommand<string> ViewFileCommand
		{
			get
			{
				return _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand<string>((url) =>
				{
					// The url string is passed as the navigation parameter to the external page
					// screen.
					Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, url, false);
				}));
			}
		}

		public virtual void OnDocumentCompleted()
		{
			// Virtual, so a subclass can replace the success message and the back navigation.
			DialogService.ShowMessage(AppResources.DocumentAdded,AppResources.LabelAddDocument,AppResources.ButtonOK, () =>
			{
				Navigator.GoBack();
			});
		}


		private void SetData(List<Agent> data)
		{
			lock (_locker)
			{
				AgentList = data;
			}
		}
	}
}
