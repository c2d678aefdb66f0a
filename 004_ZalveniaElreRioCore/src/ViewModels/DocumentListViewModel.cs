/*
 * Lists the user's documents both as a flat list and grouped into four titled sections.
 * GetMyDocumentsCommand shows the locally stored documents at once and then replaces them with the
 * server's list when it arrives, while the other commands load from only one source. Each load
 * goes through ProcessData, which sets NonGroupData and builds the groups that SetData assigns to
 * Data.
 */
using System.Collections.Generic;
using System.Linq;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class DocumentListViewModel : BaseViewModel
	{
		private DocumentManager _documentManager;
		public DocumentManager DocumentManager
		{
			get { return _documentManager ?? (_documentManager = ServiceLocator.Current.GetInstance<DocumentManager>()); }
		}

		/// <summary>
		/// Starts as an empty list so bindings see no null before the first load.
		/// </summary>
		private IEnumerable<GroupSections<Document>> _data = new List<GroupSections<Document>>();
		public IEnumerable<GroupSections<Document>> Data
		{
			get { return _data; }
			set { Set(() => Data, ref _data, value); }
		}

		private IEnumerable<Document> _nonGroupData = new List<Document>();

		public IEnumerable<Document> NonGroupData
		{
			get { return _nonGroupData; }
			set { Set(() => NonGroupData, ref _nonGroupData, value); }
		}

		private RelayCommandEx<List<GroupSections<Document>>> _loadLocalDocumentsCommand;
		public RelayCommandEx<List<GroupSections<Document>>> LoadLocalDocumentsCommand
		{
			get
			{
				return _loadLocalDocumentsCommand ?? (_loadLocalDocumentsCommand = new RelayCommandEx<List<GroupSections<Document>>>(() =>
				{
					var documents = DocumentManager.GetDocumentsFromLocal();
					return ProcessData(documents);
				}));
			}
		}

		private RelayCommandEx<List<GroupSections<Document>>> _syncDocumentsCommand;
		public RelayCommandEx<List<GroupSections<Document>>> SyncDocumentsCommand
		{
			get
			{
				return _syncDocumentsCommand ?? (_syncDocumentsCommand = new RelayCommandEx<List<GroupSections<Document>>>(() =>
				{
					var documents = DocumentManager.GetDocumentsFromServer();
					return ProcessData(documents);
				}));
			}
		}

		private RelayCommand _getMyDocumentsCommand;
		public RelayCommand GetMyDocumentsCommand
		{
			get
			{
				return _getMyDocumentsCommand ?? (_getMyDocumentsCommand = new RelayCommand(() =>
				{
					var localDocuments = DocumentManager.GetDocumentsFromLocal();
					// The local step runs directly inside the command, so the local list is set
					// before the server request starts.
					SetData(ProcessData(localDocuments));

					SyncDocumentsCommand.ExecuteAsync(documents =>
					{
						SetData(documents);
					});
				}));
			}
		}

		private RelayCommand _navigateToAddDocument;
		public RelayCommand NavigateToAddDocument
		{
			get
			{
				return _navigateToAddDocument ?? (_navigateToAddDocument = new RelayCommand(() =>
				{
					Navigator.NavigateTo((int)ScreenKey.MyDocumentCreate, false);
				}));
			}
		}

		private RelayCommand _getMyDocumentsFromServerCommand;
		public RelayCommand GetMyDocumentsFromServerCommand
		{
			get
			{
				return _getMyDocumentsFromServerCommand ?? (_getMyDocumentsFromServerCommand = new RelayCommand(() =>
				{
					SyncDocumentsCommand.ExecuteAsync(this, documents =>
					{
						SetData(documents);
					});
				}));
			}
		}

		private List<GroupSections<Document>> ProcessData(List<Document> documents)
		{
			NonGroupData = documents;

			var groupedData = new List<GroupSections<Document>>();

			// The order of these titles must match the numeric values of Document.Type, because a
			// document of type n is put into groupedData[n].
			var groupTitles = new string[]
			{
				AppResources.MyOtherInsurances,
				AppResources.MyMembershipCards, AppResources.MyBankCards,
				AppResources.MyOtherDocuments
			};

			foreach (var title in groupTitles)
			{
				groupedData.Add(new GroupSections<Document>
							   {
								   Group = new Group()
											   {
												   Title = title
											   }
							   });
			}

			// A null list leaves all four groups without Items, while NonGroupData has already
			// been set to null above.
			if (documents != null)
				foreach (var type in documents.Select(doc => doc.Type).Distinct().ToList())
				{
					// Example: types [1, 3, 1] give the distinct types 1 and 3; MyMembershipCards
					// gets the two type-1 documents, MyOtherDocuments gets the one type-3
					// document, and groups 0 and 2 keep no Items. A Type outside 0 to 3 makes the
					// list indexer throw.
					var caseItems = new SmartCollection<Document>(documents.FindAll(doc => doc.Type == type));

					groupedData[(int)type].Items = caseItems;
				}

			return groupedData;
		}

		private void SetData(List<GroupSections<Document>> data)
		{
			// The base class's _locker makes the local and server results set Data one at a time.
			lock (_locker)
			{
				Data = data;
			}
		}

		public void LoadDocumentsFromLocal()
		{
			// Unlike GetMyDocumentsCommand, this loads only the local store and does it through
			// the asynchronous command.
			LoadLocalDocumentsCommand.ExecuteAsync(obj =>
			{
				SetData(obj);
			});
		}
	}
}
