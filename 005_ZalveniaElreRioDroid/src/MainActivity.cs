using System.Linq;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Dorveza.Core.Definition;
using Dorveza.Core.Definition.Interfaces;
using Dorveza.Core.Definition.Interfaces.Repository;
using Dorveza.Core.Definition.Interfaces.Service;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Helpers;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.Repository;
using Dorveza.Core.Services.RF;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Managers;
using Dorveza.Droid.Views;
using Dorveza.Droid.Views.Navigator;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Configs;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.SignalR;
using Zalvenia.ElreRio.Droid.Implementations;

namespace Zalvenia.ElreRio.Droid
{
    /// <summary>
    /// The one activity that hosts every screen. It wires the app's parts together (the core's
    /// managers, the service layer over HTTP, the local store and the Android implementations of
    /// what the core asks for), then lets AppData open the first screen: the guide on first use,
    /// else the main tabs for a signed-in customer and the account screen for the others.
    /// </summary>
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Instance = this;
            SetContentView(Resource.Layout.activity_main);

            var navigator = new Navigator();
            navigator.Initialize(this, SupportFragmentManager, Resource.Id.main_container);
            RegisterServices(navigator);
            var navigationConfig = new NavigationConfig();
            navigator.Configuration = navigationConfig;
            navigationConfig.Setup(navigator);

            var preferences = GetSharedPreferences(GetString(Resource.String.settings_name), FileCreationMode.Private);
            var isFirstUse = preferences.GetBoolean(Constant.IsFirstUseKey, true);
            if (isFirstUse)
            {
                preferences.Edit().PutBoolean(Constant.IsFirstUseKey, false).Apply();
                // AppData.Start loads the tenant's configuration only on later starts, and the first
                // start's screens read it too.
                ServiceLocator.Current.GetInstance<TenantManager>().LoadTenantConfigs();
            }

            AppData.Instance.Start(isFirstUse);
        }

        /// <summary>
        /// A tapped push notification starts this activity again with the message's data as its
        /// extras (ZalveniaFirebaseMessagingService copies each key); the notification manager
        /// then opens what the message names.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            var extras = intent.Extras;
            if (extras?.ContainsKey("NotificationType") == true)
            {
                var data = JObject.FromObject(extras.KeySet().ToDictionary(key => key, extras.GetString)).ToObject<NotificationData>();
                Core.Managers.NotificationManager.Instance.Broadcast(data);
            }
        }

        private static void RegisterServices(INavigator navigator)
        {
            var ioc = SimpleIoc.Default;
            // A new activity (the old one was destroyed) wires everything anew.
            ioc.Reset();
            ServiceLocator.SetLocatorProvider(() => new ServiceProviderLocator(ioc.GetInstance));
            AppCore.Instance.RegisterIoC();
            AppData.Instance.HttpClient = new HttpClient();

            ioc.Register<INavigator>(() => navigator);
            ioc.Register<IServiceConfig, ServiceConfig>();
            ioc.Register<ICertificateValidation, CertificateValidation>();
            ioc.Register<IServiceClient>(() => new MyServiceClient { ServiceConfig = ioc.GetInstance<IServiceConfig>() });
            ioc.Register<ISQLite, DroidSQLite>();
            ioc.Register<IRepository, ElreRioRepository>();
            ioc.Register<IServiceManager, ServiceManager>();
            ioc.Register<IServiceErrorHandler, Implementations.ServiceErrorHandler>();
            ioc.Register<IDialogServiceEx, DialogService>();
            ioc.Register<IBrandingConfigs, BrandingConfigs>();
            ioc.Register<IFileManager, FileManager>();
            ioc.Register<IWhatsAppService, WhatsAppService>();
            ioc.Register<IImagePicker>(() => new ImagePickerDialog());
            ioc.Register<IContactSelector>(() => new ContactSelector());
            ioc.Register<IImageViewer>(() => new ImageViewer());
            ioc.Register<DispatcherHelper, DispatcherHelperImpl>();
            ioc.Register<SharedPreferencesManager>();
            ioc.Register<BaseSignalRHub, DroidSignalRHub>();
        }
    }
}
