/*
 * Routes push notifications to app screens and keeps the unread badge count on registered UI
 * items. A notification given to Broadcast is held until a navigator is available, and Handle
 * supplies the navigator and processes whatever is pending. HandleNotificationData maps the
 * notification type to a screen key and a navigation parameter. For many types it first loads the
 * related entity on a worker thread through a manager resolved from the service locator. It then
 * navigates, shows a dialog before navigating, or only shows the message. The pending notification
 * is cleared after handling, so each one is acted on once.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.Interfaces.Views;
using GalaSoft.MvvmLight.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services.Request;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.Managers
{
    public class NotificationManager : BaseManager
    {
        /// <summary>
        /// Items that receive the badge count and the click callback. Each one gets the current
        /// count when registered and every change after that.
        /// </summary>
        private List<INotificationItem> _notificationItems = new List<INotificationItem>();

        public int NotificationsCount => _notificationsCount;

        /// <summary>
        /// The single instance is created lazily on first access. The constructor is private, so
        /// this property is the only way to get one.
        /// </summary>
        public static NotificationManager Instance => _instance ?? (_instance = new NotificationManager());
        private int _notificationsCount;
        private static NotificationManager _instance;
        private INavigator _navigator;
        private NotificationData _notificationData;

        private NotificationManager()
        {
        }

        /// <summary>
        /// The argument is stored even when it is null, so a null clears any pending notification.
        /// The handler call is not awaited, and if no navigator is set yet the data waits for
        /// Handle.
        /// </summary>
        public void Broadcast(NotificationData data)
        {
            _notificationData = data;
            if (data != null)
            {
                HandleNotificationData();
            }
        }

        /// <summary>
        /// Sets or replaces the navigator, then handles any pending notification. With nothing
        /// pending it returns at once.
        /// </summary>
        public async Task Handle(INavigator navigator)
        {
            _navigator = navigator;
            await HandleNotificationData();
        }

        private async Task HandleNotificationData()
        {
            // Without both a notification and a navigator nothing happens, and the pending data is
            // kept for a later call.
            if (_notificationData == null || _navigator == null)
            {
                return;
            }

            var screenKey = ScreenKey.None;
            object navigationParameter = null;

            try
            {
                // Most cases use PostId as the id of the entity to load, while
                // MembershipCardDetail uses AgentIdentityId instead.
                switch (_notificationData.NotificationType)
                {
                    case "ChatMessage":

                        screenKey = ScreenKey.Chatting;

                        navigationParameter = await GetAgentById(_notificationData.PostId);

                        break;
                    case "MembershipCardDetail":

                        screenKey = ScreenKey.AgentProfileForm;
                        navigationParameter = await GetAgentById(_notificationData.AgentIdentityId);

                        break;
                    case "PolicyDetail":

                        screenKey = ScreenKey.AgentPolicyDetail;

                        navigationParameter = await GetPolicyById(_notificationData.PostId);

                        break;
                    case "BenefitsDetail":
                        screenKey = ScreenKey.AgentPolicyDetail;
                        var policy = await GetPolicyById(_notificationData.PostId);
                        // The integer in the tuple goes to the target screen along with the loaded
                        // policy. BenefitsDetail sends 1 and PolicyComment sends 2 to the same
                        // policy screen.
                        navigationParameter = new Tuple<Policy, int>(policy, 1);
                        break;
                    case "PolicyComment":

                        screenKey = ScreenKey.AgentPolicyDetail;

                        var policyActivity = await GetPolicyById(_notificationData.PostId);

                        navigationParameter = new Tuple<Policy, int>(policyActivity, 2);

                        break;
                    case "QuoteDetail":

                        screenKey = ScreenKey.AgentQuoteDetail;

                        navigationParameter = await GetQuoteById(_notificationData.PostId);

                        break;
                    case "QuoteComment":

                        screenKey = ScreenKey.AgentQuoteDetail;

                        var quote = await GetQuoteById(_notificationData.PostId);

                        navigationParameter = new Tuple<Quote, int>(quote, 1);

                        break;
                    case "RenewalDetail":

                        screenKey = ScreenKey.AgentRenewalDetails;

                        navigationParameter = await GetRenewalById(_notificationData.PostId);

                        break;
                    case "RenewalComment":

                        screenKey = ScreenKey.AgentRenewalDetails;

                        var renewal = await GetRenewalById(_notificationData.PostId);

                        navigationParameter = new Tuple<Renewal, int>(renewal, 2);

                        break;
                    case "ClaimDetail":

                        screenKey = ScreenKey.AgentClaimDetails;

                        navigationParameter = await GetClaimById(_notificationData.PostId);

                        break;
                    case "ClaimComment":

                        screenKey = ScreenKey.AgentClaimDetails;

                        var claim = await GetClaimById(_notificationData.PostId);

                        navigationParameter = new Tuple<Claim, int>(claim, 1);

                        break;
                    case "NewsDetail":

                        screenKey = ScreenKey.NewsPromotionDetails;

                        navigationParameter = await GetNewPromotionById(_notificationData.PostId);

                        break;
                    case "ServiceComment":

                        screenKey = ScreenKey.ServiceDetailsForm;

                        // Here PostId is looked up as a comment id, not as the id of the service
                        // itself.
                        var conciergeAndAssistance = await GetConciergeAndAssistanceByCommentId(_notificationData.PostId);

                        navigationParameter = new Tuple<ConciergeAndAssistance, int>(conciergeAndAssistance, 1);

                        break;
                    case "CustomerDetail":
                        // All four profile notification types open MyProfile and differ only in
                        // the integer parameter, from 0 to 3.
                        screenKey = ScreenKey.MyProfile;
                        navigationParameter = 0;
                        break;
                    case "VehicleList":
                        screenKey = ScreenKey.MyProfile;
                        navigationParameter = 1;
                        break;
                    case "PropertyList":
                        screenKey = ScreenKey.MyProfile;
                        navigationParameter = 2;
                        break;

                    case "DependantList":
                        screenKey = ScreenKey.MyProfile;
                        navigationParameter = 3;
                        break;


                    case "PostcardDetail":
                        screenKey = ScreenKey.PostCardDetails;
                        navigationParameter = new PostcardNotificationData()
                        {
                            PostcardId = _notificationData.PostId,
                            PostcardRelationId = _notificationData.PostcardRelationId
                        };
                        break;

                    case "ScheduledEmailDetails":
                        screenKey = ScreenKey.PostCardDetails;
                        // For scheduled emails the relation id comes from PolicyId. The
                        // ScheduledEmail type makes PostcardManager use the scheduled email lookup
                        // instead of the postcard one.
                        navigationParameter = new PostcardNotificationData()
                        {
                            PostcardId = _notificationData.PostId,
                            PostcardRelationId = _notificationData.PolicyId,
                            PostCardType = PostCardNotificationType.ScheduledEmail
                        };
                        break;

                    case "DocumentDetail":
                        screenKey = ScreenKey.MyDocumentView;
                        navigationParameter = _notificationData.PostId;
                        break;

                    case "FinancialDetails":
                        screenKey = ScreenKey.KYCMyFinancials;
                        // FinancialDetails ignores the ids on the notification and loads the
                        // current future needs instead.
                        var financialNeeds = await GetFutureNeeds();
                        navigationParameter = financialNeeds;
                        break;
                    case "CheckInCompleted":
                        // Check-in completion is sent to messenger subscribers under the
                        // NotificationSelected token, carrying the notification Id. The
                        // notification is then cleared and the method returns before any dialog or
                        // navigation.
                        Messenger.Default.Send(_notificationData.Id, "NotificationSelected");
                        _notificationData = null;
                        return;
                    case "PaymentCompleted":
                    // These types, like any unknown type, only show a message dialog with the
                    // notification's description and title.
                    case "NoPaymentAfterCheckIn":
                        {
                            screenKey = ScreenKey.None;
                            navigationParameter = _notificationData;
                            break;
                        }
                    case "BookingPublication":
                        screenKey = ScreenKey.MyBookingDetails;
                        navigationParameter = _notificationData.PostId;
                        break;
                    default:

                        screenKey = ScreenKey.None;

                        navigationParameter = _notificationData;

                        break;
                }

                switch (screenKey)
                {
                    // Membership card notifications first show the message with an OK button, and
                    // navigation happens only in that button's callback.
                    case ScreenKey.AgentProfileForm:

                        await DialogService.ShowMessage(_notificationData.Description, _notificationData.Title, "OK", delegate
                        {
                            _navigator.NavigateTo((int)screenKey, navigationParameter, true);
                        });
                        break;
                    case ScreenKey.None:
                        await DialogService.ShowMessage(_notificationData.Description, _notificationData.Title);
                        break;
                    default:
                        // Every other screen key navigates straight away, without a dialog.
                        _navigator.NavigateTo((int)screenKey, navigationParameter, true);
                        break;
                }
            }
            catch (Exception e)
            {
                // A failure while loading the entity or showing the screen is reported as a dialog
                // with the exception message. The notification is still cleared below.
                await DialogService.ShowMessage(e.Message, AppResources.Error);
            }

            _notificationData = null;
        }

        /// <summary>
        /// Each loader runs a synchronous manager call inside Task.Factory.StartNew so the awaiting
        /// caller is not blocked. The manager is resolved afresh from the service locator on every
        /// call.
        /// </summary>
        private async Task<FutureNeeds> GetFutureNeeds()
        {
            var future = await Task.Factory.StartNew(() =>
            {
                var manager = ServiceLocator.Current.GetInstance<FutureNeedsManager>();

                return manager.GetFutureNeeds();
            });

            return future;
        }

        private async Task<Agent> GetAgentById(string agentId)
        {
            var agent = await Task.Factory.StartNew(() =>
            {
                var agentManager = ServiceLocator.Current.GetInstance<AgentManager>();

                return agentManager.GetAgentById(agentId);
            });

            return agent;
        }


        private async Task<Quote> GetQuoteById(string quoteId)
        {
            var quote = await Task.Factory.StartNew(() =>
            {
                var quoteManager = ServiceLocator.Current.GetInstance<QuoteManager>();

                var quote2 = quoteManager.GetQuoteDetail(quoteId);

                // The requested id is written onto the returned quote before the quote becomes the
                // navigation parameter. A null quote throws here, and that error surfaces through
                // the handler's catch.
                quote2.QuoteId = quoteId;

                return quote2;
            });

            return quote;
        }

        private async Task<Policy> GetPolicyById(string policyId)
        {
            var policy = await Task.Factory.StartNew(() =>
            {
                var policyManager = ServiceLocator.Current.GetInstance<PolicyManager>();

                return policyManager.GetPolicyDetail(policyId);
            });

            return policy;

        }

        private async Task<Renewal> GetRenewalById(string renewalId)
        {
            var renewal = await Task.Factory.StartNew(() =>
            {
                var renewalManager = ServiceLocator.Current.GetInstance<RenewalManager>();

                return renewalManager.GetRenewalDetail(renewalId);
            });

            return renewal;

        }

        private async Task<Claim> GetClaimById(string claimId)
        {
            var claim = await Task.Factory.StartNew(() =>
            {
                var claimManager = ServiceLocator.Current.GetInstance<ClaimManager>();

                return claimManager.GetClaimDetail(claimId);
            });

            return claim;

        }

        private async Task<NewPromotion> GetNewPromotionById(string newsId)
        {
            var newPromotion = await Task.Factory.StartNew(() =>
            {
                var homeManager = ServiceLocator.Current.GetInstance<HomeManager>();

                return homeManager.GetNewsPromotionDetails(newsId);
            });

            return newPromotion;

        }

        private async Task<ConciergeAndAssistance> GetConciergeAndAssistanceByCommentId(string conciergeAndAssistanceCommentId)
        {
            var conciergeAndAssistance = await Task.Factory.StartNew(() =>
            {
                var conciergeAssistanceManager = ServiceLocator.Current.GetInstance<ConciergeAssistanceManager>();

                return conciergeAssistanceManager.GetConciergeAssistanceDetailsByCommentId(conciergeAndAssistanceCommentId);
            });

            return conciergeAndAssistance;
        }

        /// <summary>
        /// Removes the stored row with the same Id and then saves the new copy, so the notification
        /// replaces its earlier version.
        /// </summary>
        public void SaveExistingNotification(Notification notification)
        {
            Repository.Delete<Notification>(notification.Id);
            Repository.Save(notification);
        }

        /// <summary>
        /// A null item is ignored. Otherwise the item gets its click action and the current count
        /// straight away.
        /// </summary>
        public void RegisterItem(INotificationItem item, Action onClicked)
        {
            if (item == null)
            {
                return;
            }

            item.OnClicked = onClicked;
            _notificationItems?.Add(item);

            item.Badge = _notificationsCount;
        }

        /// <summary>
        /// Items that were never registered are left alone. When disposing, the click action is
        /// cleared first.
        /// </summary>
        public void UnregisterItem(INotificationItem item, bool shouldBeDisposed = true)
        {
            if (item == null || _notificationItems.Contains(item) == false)
            {
                return;
            }

            _notificationItems.Remove(item);

            if (shouldBeDisposed)
            {
                item.OnClicked = null;
                item.Dispose();
            }
        }

        public void UnregisterItems(IEnumerable<INotificationItem> items, bool shouldBeDisposed = true)
        {
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                UnregisterItem(item, shouldBeDisposed);
            }
        }

        /// <summary>
        /// Disposes every registered item, skipping nulls, and empties the list. Click actions are
        /// not cleared here.
        /// </summary>
        public void UnregisterItems()
        {
            foreach (var item in _notificationItems)
            {
                item?.Dispose();
            }

            _notificationItems.Clear();
        }

        /// <summary>
        /// A negative count is ignored and leaves both the stored count and the badges unchanged.
        /// </summary>
        public void SetNotificationNumber(int count)
        {
            if (count < 0)
            {
                return;
            }

            _notificationsCount = count;

            foreach (var item in _notificationItems)
            {
                item.Badge = count;
            }
        }

        /// <summary>
        /// With a count of 0 or less this returns at once; otherwise the new value goes through
        /// SetNotificationNumber. A range larger than the count is therefore dropped: count 2 with
        /// range 5 gives -3, which is ignored, so the count stays 2.
        /// </summary>
        public void DecreaseNotificationNumber(int range = 1)
        {
            if (_notificationsCount <= 0)
            {
                return;
            }

            SetNotificationNumber(_notificationsCount - range);
        }

        #region Services

        /// <summary>
        /// These two calls only reach the server and do not change the local badge count.
        /// </summary>
        public void MarkAsViewed()
        {
            ServiceManager.MarkAsViewed();
        }

        public bool MarkAsRead(List<string> notifications)
        {
            return ServiceManager.MarkAsRead(notifications);
        }
        #endregion
    }
}
