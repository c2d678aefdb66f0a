/*
 * Android handler for unauthorised service errors that logs the user out after a confirmation
 * dialog. The first such error sets _isShowingLogoutConfirmDialog and shows a session-expired
 * message, and later errors are ignored while it stays set. Pressing OK fetches the Firebase
 * token, deletes it on the server when present, invalidates the main tabs if they are registered,
 * and only then runs the base unauthorised handling and clears the flag.
 */
using System;
using System.Threading.Tasks;
using Firebase.Iid;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Views;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Screens;

namespace Zalvenia.ElreRio.Droid.Implementations
{
    public class ServiceErrorHandler : Core.Services.ServiceErrorHandler
    {
        #region Fields
        bool _isShowingLogoutConfirmDialog;
        #endregion
        #region Properties
        private PushManager PushManager => Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<PushManager>();
        #endregion

        /// <summary>
        /// Routes the base error path through the dialog, so the base logout runs only after the
        /// user confirms.
        /// </summary>
        protected override void HandleUnauthorizedError(Exception exception)
        {
            LogoutWhenUnauthorized(exception);
        }

        public override void LogoutWhenUnauthorized(Exception exception)
        {
            if (_isShowingLogoutConfirmDialog)
                return;

            _isShowingLogoutConfirmDialog = true;
            DialogService.ShowMessage(AppResources.SessionExpiredContent, AppResources.SessionExpiredTitle,
                AppResources.ButtonOK, async () =>
                {
                    Action<string> onComplete = async (firebaseMessengerToken) =>
                    {
                        if (!string.IsNullOrEmpty(firebaseMessengerToken))
                        {
                            DialogService?.ShowLoading();
                            // The server call runs on a worker thread with its errors swallowed,
                            // so a failed delete still lets the logout go ahead.
                            await Task.Run(() =>
                            {
                                try
                                {
                                    PushManager.NotificationDeletetoken(firebaseMessengerToken);
                                }
                                catch (Exception)
                                {
                                }
                            });
                            DialogService?.HideLoading();
                        }

                        if (SimpleIoc.Default.IsRegistered<IMainTab>())
                        {
                            var mainTab = SimpleIoc.Default.GetInstance<IMainTab>();
                            mainTab?.InvalidateAllTabs();
                        }

                        base.HandleUnauthorizedError(exception);
                        // Cleared only here, inside the token callback; if the instance ID lookup
                        // never reports success, the flag stays set and later unauthorised errors
                        // are ignored.
                        _isShowingLogoutConfirmDialog = false;
                    };

                    var instanceId = new FirebaseInstanceIdUtils(onComplete);
                    instanceId.GetFirebaseInstanceId();
                });
        }
    }
}
