/*
 * Routes service failures to the right reaction and refreshes expired tokens before a request is
 * retried. ServiceErrorHandler switches on ServiceException.ErrorType: it sends certificate
 * failures to ICertificateValidation, logs out and navigates away on an unauthorized error, and
 * shows a dialog otherwise. It suppresses a dialog whose message is already on screen by tracking
 * the message in DisplayingDialogs until it is dismissed. MyServiceClient uses the shared
 * HttpClient. For any request that is not itself a refresh, it exchanges the refresh token at
 * "/token", replaces the stored user, and re-sends the original request with the new bearer token.
 */
using Dorveza.Core.Definition.Interfaces.Service;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.Services.RF;
using Dorveza.Core.Services.RF.Clients;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services.DTOs;
using Zalvenia.ElreRio.Core.Services.Request;
using System;
using Xamarin.Essentials;
using System.Collections.Generic;
namespace Zalvenia.ElreRio.Core.Services
{
	/// <summary>
	/// The error codes are kept as string constants, not numbers.
	/// </summary>
	public class Error
	{
		//common error
		public const string AGENT_NOT_EXIST = "-30001";
		
		public const string VEHICLE_MODEL_STATE_ERROR = "-70005";
		
		/// <summary>
		/// customer already register with Email
		/// </summary>
		public const string CUSTOMER_REGISTER_BY_EMAIL_ERROR = "-10003";
	}
}
namespace Zalvenia.ElreRio.Core.Services
{
    public class ErrorDialog
    {
        public string ErrorMessage { get; set; }
    }

    public class ServiceErrorHandler : IServiceErrorHandler
    {
        /// <summary>
        /// Holds the messages currently on screen, and also serves as the lock object in
        /// ShowDialog.
        /// </summary>
        private List<ErrorDialog> DisplayingDialogs { get; set; } = new List<ErrorDialog>();

        private Dorveza.Core.Interfaces.Views.IDialogServiceEx _dialogService;
        /// <summary>
        /// The dialog service is resolved on first use and cached in the field after that.
        /// </summary>
        protected Dorveza.Core.Interfaces.Views.IDialogServiceEx DialogService => _dialogService ?? (_dialogService = ServiceLocator.Current.GetInstance<Dorveza.Core.Interfaces.Views.IDialogServiceEx>());

        UserManager UserManager
        {
            get
            {
                // UserManager is resolved again on every access rather than cached.
                return ServiceLocator.Current.GetInstance<UserManager>();
            }
        }

        public void OnServiceFailed(Exception exception)
        {
            ServiceException serviceException = null;
            // Any other exception type skips the switch and goes straight to the generic error
            // dialog with its own message.
            if (exception is ServiceException) serviceException = exception as ServiceException;

            if (serviceException != null)
            {
                switch (serviceException.ErrorType)
                {
                    case ErrorTypes.TrustFailure:
                        HandleUnstrustedCertificateError(exception);
                        break;

                    case ErrorTypes.Unauthorized:
                        HandleUnauthorizedError(exception);
                        break;
                    case ErrorTypes.NoInternetConnection:
                        HandleNoInternetConnectionError();
                        break;
                    default:
                        ShowDialog(exception.Message, AppResources.Error);
                        break;
                }
     
            }
            else
            {
                ShowDialog(exception.Message, AppResources.Error);
            }
        }

        private void ShowDialog(string errorMessage, string title)
        {
            // The lock is held only while ShowDialogAsync runs synchronously, that is through the
            // duplicate check and the Add, up to its first await. The task is not awaited, so
            // ShowDialog returns as soon as the dialog starts.
            lock (DisplayingDialogs)
            {
                ShowDialogAsync(errorMessage, title);
            }
        }

        private async System.Threading.Tasks.Task ShowDialogAsync(string errorMessage, string title)
        {
            // Duplicates are matched by exact message text. For example, two no-internet failures
            // in a row give one dialog until the user taps OK.
            if (IsDuplicated(errorMessage))
            {
                return;
            }

            var dialogItem = new ErrorDialog { ErrorMessage = errorMessage };
            DisplayingDialogs.Add(dialogItem);
            await DialogService.ShowMessage(errorMessage, title, AppResources.ButtonOK, () =>
             {
                 // Removing the entry when the dialog is dismissed lets the same message be shown
                 // again later.
                 DisplayingDialogs.Remove(dialogItem);
             });
        }

        private bool IsDuplicated(string errorMessage)
        {
            return DisplayingDialogs.Exists(x => x.ErrorMessage == errorMessage);
        }

        private void HandleNoInternetConnectionError()
        {
            ShowDialog(AppResources.ErrorInternetConnection, AppResources.Error);
        }

        /// <summary>
        /// Steps run in this order: unregister the tab interfaces, log out, clean up view models,
        /// unregister notification items, then go back to the Account screen.
        /// </summary>
        protected virtual void HandleUnauthorizedError(Exception exception)
        {   
            SimpleIoc.Default.Unregister<ISwitchableTab>();
            SimpleIoc.Default.Unregister<IReloadableTab>();
            UserManager.Logout();
            Cleanup();
            NotificationManager.Instance.UnregisterItems();
            ServiceLocator.Current.GetInstance<Dorveza.Core.Interfaces.Views.INavigator>().GoBack((int)ScreenKey.Account);
        }

        /// <summary>
        /// Calls Cleanup on each type in ViewModelLocator.CleanyViewModelTypes. Any exception is
        /// swallowed so that one failure does not stop the rest, and instances that are not
        /// ViewModelBase are skipped.
        /// </summary>
        protected void Cleanup()
        {
            foreach (var cleanViewModelType in ViewModelLocator.CleanyViewModelTypes)
            {
                try
                {
                    (ServiceLocator.Current.GetInstance(cleanViewModelType) as ViewModelBase)?.Cleanup();
                }
                catch (Exception) {}
            }
        }

        protected virtual void HandleUnstrustedCertificateError(Exception exception)
        {
            ICertificateValidation certManager = ServiceLocator.Current.GetInstance<ICertificateValidation>();
            // If the resolved validator is null, nothing happens.
            certManager?.OnValidationFailed(exception);
        }

        /// <summary>
        /// Empty virtual hook that MyServiceClient calls on the main thread when the refresh token
        /// has expired; this base version does nothing.
        /// </summary>
        public virtual void LogoutWhenUnauthorized(Exception exception)
        {

        }
    }


    public class MyServiceClient : ModernHttpClient
    {
        protected override Boolean HandleRefreshToken => true;

        public MyServiceClient() : base()
        {
            // Uses the HttpClient held by AppData rather than creating a new one.
            this.HttpClient = AppData.Instance.HttpClient;
        }

        protected override TResponse InvokeServiceWithRefreshToken<TRequest, TResponse>(TRequest modelRequest, ServiceMethod method = ServiceMethod.Post, string contentUrl = "")
        {

            // A RefreshRequest never starts another refresh; it falls through to the base
            // implementation instead.
            if (!(modelRequest is RefreshRequest))
            {
                var refreshTokenRequest = new RefreshRequest();
                refreshTokenRequest.RefreshToken = modelRequest.TokenRefresh;
                refreshTokenRequest.Uri = "/token";
                refreshTokenRequest.Method = ServiceMethod.Get;

                // Sends the refresh token with a GET to "/token".
                var loginResponse = InvokeService<RefreshRequest, LoginResponse>(refreshTokenRequest, ServiceMethod.Get);
                // A null login response skips the replacement steps and falls back to the base
                // implementation.
                if (loginResponse != null)
                {

                    var driver = ServiceLocator.Current.GetInstance<IServiceManager>();
                    var repo = ServiceLocator.Current.GetInstance<Dorveza.Core.Definition.Interfaces.Repository.IRepository>();
                    // Order matters: delete the stored users, clear the old token, configure the
                    // image service with the new access token, flag that a new user should be
                    // loaded, then save the returned user.
                    repo.DeleteAll<User>();

                    driver.ClearToken();

                    AppData.Instance.ConfigImageService(loginResponse.AccessToken);

                    AppData.Instance.LoadNewUser = true;
                    repo.Save<User>(loginResponse.Content);


                    // The original request is re-sent once, with the new access token, type
                    // "Bearer", and the same method and contentUrl.
                    modelRequest.TokenAuthentication = loginResponse.AccessToken;
                    modelRequest.TokenType = "Bearer";

                    return InvokeService<TRequest, TResponse>(modelRequest, method, contentUrl);
                }
            }
            return base.InvokeServiceWithRefreshToken<TRequest, TResponse>(modelRequest, method, contentUrl);
        }

        public override void ThrowUnauthorizeExceptionWhenRefreshTokenExpired(Exception ex)
        {
            // The handler is looked up in SimpleIoc and cast to ServiceErrorHandler. Any other
            // IServiceErrorHandler type gives null, and then nothing happens.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var service = SimpleIoc.Default.GetInstance<IServiceErrorHandler>() as ServiceErrorHandler;
                service?.LogoutWhenUnauthorized(ex);
            });
        }
    }
}


namespace Zalvenia.ElreRio.Core.Services
{
    /// <summary>
    /// The three values are sent as query-string parameters named Code, State and TenantId.
    /// </summary>
    public class SingPassLoginRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "Code")]
        public string Code { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "State")]
        public string State { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "TenantId")]
        public string TenantId { get; set; }
    }
}
