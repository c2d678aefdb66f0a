/*
 * Loads the user's quotes for display. It combines two lists fetched through QuoteManager, the
 * user's quotes and the user's quote requests, into a dictionary of two titled sections that
 * MyQuotes publishes. GetMyQuotesCommand shows locally stored lists first and then refreshes both
 * from the server, while GetMyQuotesFromServiceCommand goes straight to the server. Server fetches
 * are chained, with the requests fetched only inside the quotes callback, and each call's second
 * callback invokes OnRequestingEnded. A messenger registration turns a quote picked elsewhere into
 * a detail fetch and a navigation; these paths use commands that InitCommands creates, so it must
 * run first.
 */
using System;
using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Dorveza.Core.Models;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyQuotesViewModel : BaseViewModel
    {
        RelayCommand _getMyQuotesCommand;
        RelayCommand getMyQuotesFromServiceCommand;
        RelayCommandEx<List<Quote>> _getMyQuotesServiceCommand;
        RelayCommandEx<List<Quote>> _getMyQuotesRequestServiceCommand;
        RelayCommandEx<Quote> _getQuoteDetailCommand;

        QuoteManager _quoteManager;
        Quote _quote;

        public Action OnError { get; set; }

        private Dictionary<string, List<Quote>> _myQuotes = new Dictionary<string, List<Quote>>();
        public Dictionary<string, List<Quote>> MyQuotes
        {
            get
            {
                return _myQuotes;
            }
            set
            {
                Set(() => MyQuotes, ref _myQuotes, value);
            }
        }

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

        public RelayCommand GetMyQuotesFromServiceCommand
        {
            get
            {
                return getMyQuotesFromServiceCommand ?? (getMyQuotesFromServiceCommand = new RelayCommand(() =>
                {
                    GetMyQuotesServiceCommand.ExecuteAsync(quotes =>
                    {
                        // Because the requests fetch starts only inside the quotes callback,
                        // SetData receives both lists from the same pass.
                        _getMyQuotesRequestServiceCommand.ExecuteAsync(quotesRequest =>
                        {
                            SetData(quotes, quotesRequest);
                        }, obj =>
                        {
                            OnRequestingEnded();
                        });
                    }, obj =>
                    {
                        OnRequestingEnded();
                    });
                }));
            }
        }

        public RelayCommand GetMyQuotesCommand
        {
            get
            {
                return _getMyQuotesCommand ?? (_getMyQuotesCommand = new RelayCommand(() =>
                {
                    var quotes = QuoteManager.GetMyQuotesFromLocal();
                    var quoteRequests = QuoteManager.GetMyQuotesRequestFromLocal();

                    // If either local list is missing, nothing is shown from cache and both lists
                    // are fetched with this view model passed as first argument. Otherwise the
                    // cached lists render immediately and a refresh without that argument replaces
                    // them.
                    if (quotes == null || quoteRequests == null)
                    {
                        GetMyQuotesServiceCommand.ExecuteAsync(this, quotes2 =>
                        {
                            _getMyQuotesRequestServiceCommand.ExecuteAsync(this, quotesRequest =>
                            {
                                SetData(quotes2, quotesRequest);
                            }, obj =>
                            {
                                OnRequestingEnded();
                            });
                        }, obj =>
                        {
                            OnRequestingEnded();
                        });

                        return;
                    }

                    SetData(quotes, quoteRequests);

                    GetMyQuotesServiceCommand.ExecuteAsync(quotes2 =>
                    {
                        _getMyQuotesRequestServiceCommand.ExecuteAsync(quotesRequest =>
                        {
                            SetData(quotes2, quotesRequest);
                        }, obj =>
                        {
                            OnRequestingEnded();
                        });
                    }, obj =>
                    {
                        OnRequestingEnded();
                    });
                }));
            }
        }

        public RelayCommandEx<List<Quote>> GetMyQuotesServiceCommand
        {
            get
            {
                return _getMyQuotesServiceCommand ?? (_getMyQuotesServiceCommand = new RelayCommandEx<List<Quote>>(() =>
                {
                    return QuoteManager.GetMyQuotesFromServer();
                }));
            }
        }

        /// <summary>
        /// Quotes with Status 1, 2 or 3 go under ResponseToMyQuotes and requests with Status 0 go
        /// under MyPendingRequests; any other status is dropped. A null input list leaves a null
        /// value for its section rather than an empty list. Example: quote statuses [0, 1, 3, 4]
        /// keep only the entries with 1 and 3.
        /// </summary>
        public void SetData(List<Quote> myQuotes, List<Quote> quotesRequest)
        {

            var pendingTemp = myQuotes?.FindAll(quote => quote.Status == 3 || quote.Status == 1 || quote.Status == 2);
            var pending = quotesRequest?.FindAll(quote => quote.Status == 0);

            var list = new Dictionary<string, List<Quote>>();
            // The two resource strings serve as dictionary keys, so they must differ or Add throws
            // ArgumentException.
            list.Add(AppResources.ResponseToMyQuotes, pendingTemp);
            list.Add(AppResources.MyPendingRequests, pending);
            // Assigning a new dictionary instead of editing the existing one gives Set a different
            // instance, which lets it raise the change notification.
            MyQuotes = list;
        }

        public override void RegisterMessages()
        {
            base.RegisterMessages();
            // _quote is shared state. The detail command reads its QuoteId and the callback copies
            // fields from it, so both use whichever quote arrived last.
            Messenger.Default.Register<Quote>(this, "navigate_to_quote_detail", quote =>
            {
                _quote = quote;
                _getQuoteDetailCommand.ExecuteAsync(this, obj =>
                {
                    // QuoteId, ProductIconURL and AgentId are copied from the list item onto the
                    // fetched detail, so the detail passed to the screen carries the list item's
                    // values for these three fields.
                    obj.QuoteId = _quote.QuoteId;
                    obj.ProductIconURL = _quote.ProductIconURL;
                    obj.AgentId = _quote.AgentId;
                    Navigator.NavigateTo((int)ScreenKey.AgentQuoteDetail, obj);
                });
            });
        }

        public override void UnregisterMessages()
        {
            Messenger.Default.Unregister<Quote>(this, "navigate_to_quote_detail");
        }

        protected override void InitCommands()
        {
            _getMyQuotesRequestServiceCommand = new RelayCommandEx<List<Quote>>(() =>
            {
                return QuoteManager.GetMyQuotesRequestFromServer();
            });

            _getQuoteDetailCommand = new RelayCommandEx<Quote>(() =>
            {
                // Reads _quote at execution time, so the message handler must assign it before
                // executing this command.
                return QuoteManager.GetQuoteDetail(_quote.QuoteId);
            });
        }
    }
}
