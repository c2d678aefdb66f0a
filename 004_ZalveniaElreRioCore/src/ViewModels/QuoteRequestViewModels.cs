/*
 * Drives the create and edit quote-request screens through one generic base. GetData loads the
 * screen's data by id through a subclass-supplied command and hands it to OnDataReceived.
 * GetAgents fills the agent list from local storage and then from a sync. Submit sends a
 * QuoteRequestInfo through the subclass's SendQuoteRequest and runs a success handler or shows a
 * failure message. The create subclass generates questions for a product and posts a new request;
 * the edit subclass loads an existing request, restores its agents, note and questions, and posts
 * an edit for QuoteRequestId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    /// <summary>
    /// Carries the answered questions, chosen agent ids and note from the screen into
    /// SendQuoteRequest.
    /// </summary>
    public class QuoteRequestInfo
    {
        public IEnumerable<QA> Questions { get; set; }
        public IEnumerable<string> AgentIds { get; set; }
        public string Note { get; set; }
    }

    /// <summary>
    /// TData is the type the subclass's GetDataCommand returns and its OnDataReceived receives.
    /// </summary>
    public abstract class QuoteRequestBaseViewModel<TData> : BaseViewModel
    {
        private RelayCommandEx<List<Agent>> _getAgentsCommand;
        private RelayCommandEx<List<Agent>> _syncAgentsCommand;
        private RelayCommand<QuoteRequestInfo, bool> _sendQuoteRequest;

        private AgentManager _agentManager;
        private QuoteManager _quoteManager;

        private List<QA> _questions;
        private List<Agent> _agents;
        private bool _isLoading;

        protected abstract RelayCommand<string, TData> GetDataCommand { get; }
        protected abstract bool SendQuoteRequest(QuoteRequestInfo quoteRequest);

        public AgentManager AgentManager => _agentManager ?? (_agentManager = ServiceLocator.Current.GetInstance<AgentManager>());
        public QuoteManager QuoteManager => _quoteManager ?? (_quoteManager = ServiceLocator.Current.GetInstance<QuoteManager>());

        public List<QA> Questions
        {
            get => _questions;
            set => Set(() => Questions, ref _questions, value);
        }

        public List<Agent> Agents
        {
            get => _agents;
            set => Set(() => Agents, ref _agents, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => Set(() => IsLoading, ref _isLoading, value);
        }

        public void GetData(string id)
        {
            // IsLoading stays true until OnDataReceived or the error handler below clears it.
            IsLoading = true;
            GetDataCommand.ExecuteAsync(id, OnDataReceived, (obj) =>
            {
                IsLoading = false;
                var errorMessage = obj.Message;
                // A message containing ConnectFailure is swapped for the localized
                // internet-connection text; any other message is shown as is. Dismissing the
                // dialog leaves the screen.
                if (errorMessage.Contains("ConnectFailure"))
                {
                    errorMessage = AppResources.ErrorInternetConnection;
                }
                DialogService.ShowError(errorMessage, AppResources.Error, AppResources.ButtonOK, () =>
                {
                    Navigator.GoBack();
                });
            }, false);
        }

        /// <summary>
        /// Overrides must call this base version, or IsLoading stays true after data arrives.
        /// </summary>
        protected virtual void OnDataReceived(TData data)
        {
            IsLoading = false;
        }

        public void GetAgents()
        {
            _getAgentsCommand.ExecuteAsync(obj =>
            {
                // When local agents exist, they are shown at once. The sync result replaces them
                // only if it is a non-empty list, so a failed or empty sync keeps the local list.
                if (obj != null && obj.Count > 0)
                {
                    SetData(obj);
                    _syncAgentsCommand.ExecuteAsync(updatedAgents =>
                    {
                        if (updatedAgents != null && updatedAgents.Count > 0)
                        {
                            SetData(updatedAgents);

                        }
                    }, null, true);
                }
                else
                {
                    // With no local agents, the sync result is passed on unchecked, so a null
                    // result ends in the error dialog and navigation back.
                    _syncAgentsCommand.ExecuteAsync(updatedAgents =>
                    {
                        SetData(updatedAgents);
                    }, null, true);
                }
            }, null, true);
        }

        /// <summary>
        /// Both the local and the sync callbacks call this under _locker. A null list shows an
        /// error and goes back, while an empty list is stored as is.
        /// </summary>
        private void SetData(List<Agent> data)
        {
            lock (_locker)
            {
                if (data != null)
                {
                    Agents = data;
                }
                else
                {
                    DialogService.ShowError("You must have at least one agent to create a quote request", AppResources.Error, AppResources.ButtonOK, () =>
                    {
                        Navigator.GoBack();
                    });
                }
            }
        }

        protected override void InitCommands()
        {
            base.InitCommands();
            _getAgentsCommand = new RelayCommandEx<List<Agent>>(() =>
            {
                return AgentManager.GetLocalAgents();
            });

            _syncAgentsCommand = new RelayCommandEx<List<Agent>>(() =>
            {
                return AgentManager.SyncAgentsData();
            });

            // Wraps the abstract SendQuoteRequest so Submit can run it through ExecuteAsync.
            _sendQuoteRequest = new RelayCommand<QuoteRequestInfo, bool>((arg) =>
            {
                return SendQuoteRequest(arg);
            });
        }

        public void Submit(QuoteRequestInfo quoteRequest)
        {
            _sendQuoteRequest.ExecuteAsync(quoteRequest, this, isSuccess =>
            {
                // Only a true result runs the subclass's success handler. False keeps the user on
                // the screen with a generic failure message.
                if (isSuccess)
                {
                    OnQuoteRequestSentSuccessfully();
                }
                else
                {
                    DialogService.ShowMessage("Submit failed", "Request for Quote");
                }
            }, null, true);
        }

        /// <summary>
        /// By default, success returns to the previous screen. Both subclasses override this to
        /// confirm first and then return to the main screen.
        /// </summary>
        protected virtual void OnQuoteRequestSentSuccessfully()
        {
            Navigator.GoBack();
        }
    }

    public class QuoteRequestCreateViewModel : QuoteRequestBaseViewModel<List<QA>>
    {
        private RelayCommand<string, List<QA>> _getDataCommand;
        private ProductManager _productManager;

        public ProductManager ProductManager => _productManager ?? (_productManager = ServiceLocator.Current.GetInstance<ProductManager>());

        protected override RelayCommand<string, List<QA>> GetDataCommand
        {
            get
            {
                return _getDataCommand ?? (_getDataCommand = new RelayCommand<string, List<QA>>((id) =>
                {
                    // The id given to GetData is passed to GenerateQAs; OnDataReceived stores the
                    // questions only when the result is non-null.
                    return ProductManager.GenerateQAs(id);
                }));
            }
        }

        public ProductCategory ProductCategory { get; set; }

        protected override void OnDataReceived(List<QA> data)
        {
            if (data != null)
            {
                Questions = data;
            }
            base.OnDataReceived(data);
        }

        protected override bool SendQuoteRequest(QuoteRequestInfo quoteRequest)
        {
            // ProductCategory must be set before Submit, since its ProductId and Name are read
            // here.
            return QuoteManager.CreateQuoteRequest(quoteRequest.Questions, quoteRequest.AgentIds, quoteRequest.Note, ProductCategory.ProductId, ProductCategory.Name);
        }

        protected override void OnQuoteRequestSentSuccessfully()
        {
            DialogService.ShowMessage(AppResources.QuoteRequestAdded, AppResources.LabelAddQuoteRequest, AppResources.ButtonOK, () =>
            {
                // Back to QuoteRequest list
                Navigator.GoBack((int)ScreenKey.Main);
            });
        }
    }

    public class QuoteRequestEditViewModel : QuoteRequestBaseViewModel<QuoteRequest>
    {
        private RelayCommand<string, QuoteRequest> _getDataCommand;
        /// <summary>
        /// Agent ids the loaded request was sent to, taken from its SendedAgentIds.
        /// </summary>
        private IEnumerable<string> _selectedAgentIds;
        private string _additionalNote;
        public IEnumerable<string> SelectedAgentIds
        {
            get => _selectedAgentIds;
            set => Set(() => SelectedAgentIds, ref _selectedAgentIds, value);
        }

        public string AdditionalNote
        { 
            get => _additionalNote;
            set => Set(() => AdditionalNote, ref _additionalNote, value);
        }

        protected override RelayCommand<string, QuoteRequest> GetDataCommand
        {
            get
            {
                return _getDataCommand ?? (_getDataCommand = new RelayCommand<string, QuoteRequest>((arg) =>
                   {
                       return QuoteManager.GetQuoteRequestDetail(arg);
                   }));
            }
        }

        public string QuoteRequestId { get; set; }

        protected override void OnDataReceived(QuoteRequest data)
        {
            if (data != null)
            {
                SelectedAgentIds = data.SendedAgentIds;
                AdditionalNote = data.Note;
                // Questions are stored as JSON in ContentJson and deserialized into a QA list
                // here.
                var questions = JsonConvert.DeserializeObject<List<QA>>(data.ContentJson);
                Questions = questions;
            }

            base.OnDataReceived(data);
        }

        protected override bool SendQuoteRequest(QuoteRequestInfo quoteRequest)
        {
            // The edited request is identified by QuoteRequestId, which must be set separately
            // from the id passed to GetData.
            return QuoteManager.EditQuoteRequest(quoteRequest.Questions, quoteRequest.AgentIds, quoteRequest.Note, QuoteRequestId);
        }

        protected override void OnQuoteRequestSentSuccessfully()
        {
            DialogService.ShowMessage(AppResources.QuoteRequestEditted, AppResources.LabelEditQuoteRequest, AppResources.ButtonOK, () =>
            {
                // Back to QuoteRequest list
                Navigator.GoBack((int)ScreenKey.Main);
            });
        }
    }
}
