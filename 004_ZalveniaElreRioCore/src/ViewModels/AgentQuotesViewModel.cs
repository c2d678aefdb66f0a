/*
 * Presents an agent's quotes grouped into sections by product category. Both the local and the
 * server fetch run through PrepareData, which turns the flat list into one GroupSections per
 * distinct ProductCategory; SetData then pushes the groups into GroupQuotes. GetQuotesCommand
 * shows cached groups first and refreshes from the server in the background, while
 * GetQuotesServiceCommand fetches from the server only. A failed server call falls back to the
 * local store instead of surfacing an error. Agent must be set before any command runs.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class AgentQuotesViewModel : BaseViewModel
    {
        private SmartCollection<GroupSections<Quote>> _groupQuotes = new SmartCollection<GroupSections<Quote>>();

        private RelayCommandEx<List<GroupSections<Quote>>> _loadLocalQuotesCommand;
        private RelayCommandEx<List<GroupSections<Quote>>> _syncQuotesCommand;
        private RelayCommand _getQuotesCommand;
        private RelayCommand _getQuotesServiceCommand;

        public Agent Agent { get; set; }
        private QuoteManager _quoteManager;
        /// <summary>
        /// Last ungrouped list returned by a successful fetch; it is overwritten on each such
        /// fetch, even with null.
        /// </summary>
        private List<Quote> _listQuote;

        /// <summary>
        /// Resolved through the service locator on first read and cached, so all commands share one
        /// manager.
        /// </summary>
        public QuoteManager QuoteManager
        {
            get
            {
                if (_quoteManager == null)
                {
                    _quoteManager = ServiceLocator.Current.GetInstance<QuoteManager>();
                }
                return _quoteManager;
            }
        }

        public SmartCollection<GroupSections<Quote>> GroupQuotes
        {
            get => _groupQuotes;
            set => Set(() => GroupQuotes, ref _groupQuotes, value);
        }

        public RelayCommandEx<List<GroupSections<Quote>>> LoadLocalQuotesCommand
        {
            get
            {
                return
                    _loadLocalQuotesCommand ?? (_loadLocalQuotesCommand = new RelayCommandEx<List<GroupSections<Quote>>>(() =>
                    {
                        var localData = QuoteManager.GetLocalAgentQuotes(Agent.UserId);

                        _listQuote = localData;

                        return PrepareData(localData);
                    }));
            }
        }

        public RelayCommandEx<List<GroupSections<Quote>>> SyncQuotesCommand
        {
            get
            {
                return
                    _syncQuotesCommand ?? (_syncQuotesCommand = new RelayCommandEx<List<GroupSections<Quote>>>(() =>
                    {
                        try
                        {
                            // Despite the variable name, this holds the server result.
                            var localData = QuoteManager.GetAgentQuotesFromServer(Agent.UserId);
                            _listQuote = localData;
                            return PrepareData(localData);
                        }
                        catch (Exception ex)
                        {
                            // On any server failure the grouped local cache is returned instead,
                            // so the command completes normally and _listQuote keeps its previous
                            // value.
                            return PrepareData(QuoteManager.GetLocalAgentQuotes(Agent.UserId));
                        }
                    }));
            }
        }

        public RelayCommand GetQuotesCommand
        {
            get
            {
                return
                    _getQuotesCommand ?? (_getQuotesCommand = new RelayCommand(() =>
                    {
                        var cachedData = QuoteManager.GetLocalAgentQuotes(Agent.UserId);
                        // False for both a null and an empty cache, so either case takes the
                        // server-only branch.
                        if (cachedData?.Count > 0)
                        {
                            SetData(PrepareData(cachedData));

                            // PrepareData turns an empty server list into an empty group list, so
                            // the cached groups stay on screen unless at least one group comes
                            // back.
                            SyncQuotesCommand.ExecuteAsync(updatedData =>
                            {
                                if (updatedData?.Count > 0)
                                {
                                    SetData(updatedData);
                                }
                            }, defaultErrorHandlerEnabled: true);
                        }
                        else
                        {
                            // A null result here reaches SetData, which then assigns a new empty
                            // collection.
                            SyncQuotesCommand.ExecuteAsync(this, updatedData =>
                            {
                                SetData(updatedData);
                            }, defaultErrorHandlerEnabled: true);
                        }
                    }));
            }
        }
        public RelayCommand GetQuotesServiceCommand
        {
            get
            {
                return
                    _getQuotesServiceCommand ?? (_getQuotesServiceCommand = new RelayCommand(() =>
                    {
                        SyncQuotesCommand.ExecuteAsync(this, updatedData =>
                        {
                            SetData(updatedData);
                        }, defaultErrorHandlerEnabled: true);
                    }));
            }
        }

        /// <summary>
        /// Non-null data refills the existing collection in place and raises the notification
        /// explicitly. Null replaces it with a new empty collection through the GroupQuotes setter,
        /// which raises its own notification. The inherited _locker serialises the cache and server
        /// callbacks.
        /// </summary>
        private void SetData(List<GroupSections<Quote>> data)
        {
            lock (_locker)
            {
                if (data != null)
                {
                    GroupQuotes.Reset(data);
                    this.RaisePropertyChanged(() => GroupQuotes);
                }
                else
                {
                    GroupQuotes = new SmartCollection<GroupSections<Quote>>();
                }
            }
        }
        /// <summary>
        /// Returns null for null input and an empty list for empty input. Groups follow the order
        /// in which each category first appears, and items keep their input order. For quotes with
        /// categories A, B, A the result is group A holding the first and third quotes, then group
        /// B holding the second. Each category makes a full pass over quotes, so the work grows
        /// with categories times quotes.
        /// </summary>
        private List<GroupSections<Quote>> PrepareData(List<Quote> quotes)
        {
            if (quotes == null)
            {
                return null;
            }

            var result = new List<GroupSections<Quote>>();
            var listProductCategory = quotes.Select(p => p.ProductCategory).Distinct().ToList();
            foreach (var item in listProductCategory)
            {
                var items = new SmartCollection<Quote>();
                for (var i = 0; i < quotes.Count; i++)
                {
                    if (quotes[i].ProductCategory == item)
                    {
                        items.Add(quotes[i]);
                    }
                }

                result.Add(new GroupSections<Quote>
                {
                    Group = new Group
                    {
                        Title = item
                    },
                    Items = items
                });
            }
            return result;
        }
    }
}
