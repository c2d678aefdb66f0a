/*
 * Holds app-wide state in a single instance created on first access: the signed-in user, flags for
 * the membership card, new-user loading and instructions, clinic info, check-in id and date
 * formats. User reads and writes are forwarded to a UserManager that is looked up from the service
 * locator on every access, so AppData keeps no user copy of its own. Start picks the first screen.
 * It shows the instructions on first use. Otherwise it loads tenant settings and then opens the
 * main screen for a signed-in user or the account screen for anyone else. Service errors during
 * that work lead to a logout or an error dialog. CheckAppStatus sets the disabled flag that
 * IsDisabled reports.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.Services.RF;
using FFImageLoading;
using FFImageLoading.Config;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;
using Plugin.BreachDetector;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services;
using GalaSoft.MvvmLight.Ioc;
using Zalvenia.ElreRio.Core.Services.DTOs;
using Dorveza.Core.Definition.Interfaces.Service;

namespace Zalvenia.ElreRio.Core
{
    public class AppData
    {
        private static AppData _instance;
        public static AppData Instance => _instance ?? (_instance = new AppData());

        public readonly string KYCUrl = "http://kyc-local.example:6999";
        /// <summary>
        /// Resolved again on each use rather than cached; TenantManager below works the same way.
        /// </summary>
        private UserManager UserManager => ServiceLocator.Current.GetInstance<UserManager>();
        private TenantManager TenantManager => ServiceLocator.Current.GetInstance<TenantManager>();
        protected User _user;
        public User User
        {
            get { return UserManager.CurrentUser; }
            set
            {
                // Passes the manager's current SavedToLocal flag, so assigning a user here keeps
                // whatever persistence mode is already in effect.
                UserManager.SetUser(value, UserManager.SavedToLocal);
            }
        }
        /// <summary>
        /// True whenever UserManager has a current user; there is no separate registration flag.
        /// </summary>
        public bool IsRegistered => User != null;
        public bool MembershipCardActived { get; set; }
        public bool LoadNewUser { get; set; }
        public bool HasShowedInstructions { get; set; }

        public string CheckInId { get; set; }
        public ClinicInfo ClinicInfo { get; set; }
        private bool _isDisable;

        public bool IsDisabled => _isDisable;


        public void ConfigImageService(string token)
        {
            var serviceConfig = ServiceLocator.Current.GetInstance<IServiceConfig>();
            // Sets up the shared FFImageLoading service so every image download goes through a
            // handler built with the given token. Both the read and the header timeouts take the
            // configured RequestTimeout.
            ImageService.Instance.Initialize(new Configuration()
            {
                HttpClient = new HttpClient(new AuthenticatedHttpImageClientHandler(token)),
                HttpReadTimeout = serviceConfig.RequestTimeout,
                HttpHeadersTimeout = serviceConfig.RequestTimeout
            });
        }

        public void CheckAppStatus()
        {
            var isRooted = CrossBreachDetector.Current.IsRooted();
            var isRunningOnVirtualDevice = CrossBreachDetector.Current.IsRunningOnVirtualDevice();
            var inDebugMode = CrossBreachDetector.Current.InDebugMode();
            // Disables the app on a rooted device, or on a virtual device when not in debug mode.
            // For example, an emulator running a debug build stays enabled. Nothing here ever sets
            // the flag back to false.
            if (isRooted == true ||
                (isRunningOnVirtualDevice == true &&
                inDebugMode == false))
            {
                _isDisable = true;

            }
        }

        public void Start(bool isFirstUse)
        {
            var navigator = ServiceLocator.Current.GetInstance<INavigator>();
            if (isFirstUse)
            {
                navigator.NavigateTo((int)ScreenKey.FirstInstruction);
            }
            else
            {
                try
                {
                    // Tenant configs must load first, because TenantKey is read from them on the
                    // next line and handed to UserManager.
                    TenantManager.LoadTenantConfigs();
                    UserManager.TenantAPIToken = TenantManager.TenantKey;
                    if (Instance.IsRegistered)
                    {
                        // Runs on the thread pool and is not awaited, so navigation does not wait
                        // for the image service to be configured.
                        Task.Run(() => { ConfigImageService(Instance.User.AccessToken); });
                        if (Instance.User != null)
                        {
                            // Fetched synchronously before navigating. A null or empty
                            // MemberNumber leaves the card marked as not activated.
                            MembershipCardData membership = ServiceLocator.Current.GetInstance<MembershipManager>().GetMembership(Instance.User.UserId);
                            Instance.MembershipCardActived = string.IsNullOrEmpty(membership.MemberNumber) ? false : true;
                        }
                        navigator.NavigateTo((int)ScreenKey.Main);
                    }
                    else
                    {
                        navigator.NavigateTo((int)ScreenKey.Account);
                    }
                }
                catch (ServiceException se)
                {
                    var unauthorizedError = se;

                    if (se.ErrorType == ErrorTypes.Unauthorized)
                    {
                        // The `as` cast yields null if the registered handler is not a
                        // ServiceErrorHandler, and then no logout happens.
                        var serviceErrorHandler = SimpleIoc.Default.GetInstance<IServiceErrorHandler>() as ServiceErrorHandler;
                        serviceErrorHandler?.LogoutWhenUnauthorized(unauthorizedError);
                    }
                    else if (se.ErrorType == ErrorTypes.NoInternetConnection)
                    {
                        var dialogService = SimpleIoc.Default.GetInstance<IDialogServiceEx>();
                        // Shown with an empty title, unlike the generic error below, which uses
                        // the Error title.
                        dialogService?.ShowMessage(AppResources.ErrorInternetConnection, "");
                    }
                    else
                    {
                        var dialogService = SimpleIoc.Default.GetInstance<IDialogServiceEx>();
                        dialogService?.ShowMessage(se.ErrorMessage, AppResources.Error);
                    }
                }
            }
        }

        public void UpdateUserLocal(User user)
        {
            // Always saves the user with persistence on. It also raises LoadNewUser, which other
            // code may check and clear.
            UserManager.SetUser(user, true);
            LoadNewUser = true;
        }

        public HttpClient HttpClient { get; set; }
        public static DeviceInfo DeviceInfo { get; set; }
        private const string DefaultLocale = "en-US";

        /// <summary>
        /// Static and writable, so a change affects every reader app-wide.
        /// </summary>
        public static string DeviceDateFormat = "yyyy-MM-dd";
        public static string DeviceTimeFormat = "HH:mm";
        public static string DeviceDateTimeFormat = "yyyy-MM-dd HH:mm";
        public string GetDefaultLocale()
        {
            return DefaultLocale;
        }
    }
}
