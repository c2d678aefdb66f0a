/*
 * Backs one notification in a list. Opening it first marks it read on the server through an async
 * command built in InitCommands, with a loading indicator shown meanwhile. On success the local
 * copy is set to Read and saved, the owner is told through OnMarkAsRead, and the notification's
 * JSON payload is broadcast. InitCommands also wraps quote and policy detail lookups by id.
 */
using System;
using GalaSoft.MvvmLight.Command;
using Dorveza.Core.ViewModels;
using Dorveza.Core.Helpers;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Definition.Enums;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class NotificationItemViewModel : BaseViewModel
    {
        private RelayCommand _navigateToDetailCommand;
        private RelayCommand<string, Quote> _getQuoteDetailServiceCommand;
        private RelayCommand<string, Policy> _getPolicyDetailServiceCommand;
        private RelayCommandEx<bool> _markAsReadNotificationCommand;
        private PolicyManager _policyManager;
        private QuoteManager _quoteManager;
        public Notification Notification { get; set; }

        /// <summary>
        /// Called with the notification after every successful mark-as-read, even when it was
        /// already Read.
        /// </summary>
        public Action<Notification> OnMarkAsRead { get; set; }

        public QuoteManager QuoteManager => _quoteManager ?? (_quoteManager = ServiceLocator.Current.GetInstance<QuoteManager>());

        public PolicyManager PolicyManager => _policyManager ?? (_policyManager = ServiceLocator.Current.GetInstance<PolicyManager>());

        public RelayCommand NavigateToDetailCommand => _navigateToDetailCommand ?? (_navigateToDetailCommand = new RelayCommand(
            () =>
            {
                DialogService?.ShowLoading();

                _markAsReadNotificationCommand.ExecuteAsync(isSuccess =>
                 {
                     if (isSuccess)
                     {
                         // Saving only on a status change avoids rewriting a notification that is
                         // already stored as read.
                         if (Notification.Status != NotificationStatus.Read)
                         {
                             Notification.Status = NotificationStatus.Read;
                             NotificationManager.Instance.SaveExistingNotification(Notification);
                         }
                         OnMarkAsRead?.Invoke(Notification);

                         // Null or empty NotificationData means nothing is broadcast. Otherwise
                         // the JSON is parsed into NotificationData.
                         var notificationData = string.IsNullOrEmpty(Notification?.NotificationData) ? null : JsonConvert.DeserializeObject<NotificationData>(Notification.NotificationData);
                         if (notificationData != null)
                         {
                             // The payload's Id is overwritten with the notification's own id
                             // before broadcasting.
                             notificationData.Id = Notification.NotificationId;
                             NotificationManager.Instance.Broadcast(notificationData);
                         }
                     }

                     // Runs after both a true and a false result, so the loading indicator shown
                     // above is hidden either way.
                     DialogService?.HideLoading();
                 });
            }));

        protected override void InitCommands()
        {
            _getQuoteDetailServiceCommand = new RelayCommand<string, Quote>(quoteId => QuoteManager.GetQuoteDetail(quoteId));
            _getPolicyDetailServiceCommand = new RelayCommand<string, Policy>(policyId => PolicyManager.GetPolicyDetail(policyId));

            _markAsReadNotificationCommand = new RelayCommandEx<bool>(() =>
            {
                // The server call takes a list of ids. Here it always holds exactly one, which is
                // null when Notification is unset.
                var ids = new List<string>();
                ids.Add(Notification?.NotificationId);
                return NotificationManager.Instance.MarkAsRead(ids);
            });
        }
    }
}
