/*
 * Holds a single lazily created AppCore that wires the app's managers and view models into
 * MvvmLight's SimpleIoc container. RegisterIoC registers every manager type before asking
 * ViewModelLocator to register the view models, so all of these types are in the container once
 * that call finishes.
 */
using GalaSoft.MvvmLight.Ioc;
using Zalvenia.ElreRio.Core.Managers;

namespace Zalvenia.ElreRio.Core
{
    public class AppCore
    {
        private static AppCore _instance;
        public static AppCore Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused after that.
                return _instance ?? (_instance = new AppCore());
            }
        }

        /// <summary>
        /// SimpleIoc rejects registering the same class twice, so a second call to this method
        /// would fail on the first manager.
        /// </summary>
        public void RegisterIoC()
        {
            RegisterManagers();
            ViewModelLocator.RegisterViewModels();
        }

        private void RegisterManagers()
        {
            // Each Register call adds the type to the default container, which builds it when it
            // is first resolved.
            SimpleIoc.Default.Register<DashboardManager>();
            SimpleIoc.Default.Register<UserManager>();
            SimpleIoc.Default.Register<PropertyManager>();
            SimpleIoc.Default.Register<VehicleManager>();
            SimpleIoc.Default.Register<ProductManager>();
            SimpleIoc.Default.Register<QuoteManager>();
            SimpleIoc.Default.Register<AgentManager>();
            SimpleIoc.Default.Register<PolicyManager>();
            SimpleIoc.Default.Register<DependantManager>();
            SimpleIoc.Default.Register<CommentManager>();
            SimpleIoc.Default.Register<ChatMessageManager>();
            SimpleIoc.Default.Register<ClaimManager>();
            SimpleIoc.Default.Register<RenewalManager>();
            SimpleIoc.Default.Register<HomeManager>();
            SimpleIoc.Default.Register<ConciergeAssistanceManager>();
            SimpleIoc.Default.Register<PushManager>();
            SimpleIoc.Default.Register<DocumentManager>();
            SimpleIoc.Default.Register<PostcardManager>();
            SimpleIoc.Default.Register<InsuranceMarketManager>();
            SimpleIoc.Default.Register<FutureNeedsManager>();
            SimpleIoc.Default.Register<NewsManager>();
            SimpleIoc.Default.Register<MembershipManager>();
            SimpleIoc.Default.Register<KYCManager>();
            SimpleIoc.Default.Register<ResourceManager>();
            SimpleIoc.Default.Register<GrabPayManager>();
            SimpleIoc.Default.Register<ClinicManager>();
            SimpleIoc.Default.Register<AccompanimentManager>();
            SimpleIoc.Default.Register<TenantManager>();
            SimpleIoc.Default.Register<BookingManager>();
            SimpleIoc.Default.Register<AnalyticsManager>();
        }
    }
}
