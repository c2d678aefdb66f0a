/*
 * Backs an insurance home screen: it turns user taps into screen navigation and builds the grid of
 * feature tiles the view shows. InitCommands wraps each destination in a RelayCommand, and the
 * public Navigate methods just execute the matching command. GetQuickBuyAgents loads agents
 * through a lazily resolved AgentManager and returns them by callback. The view can then pass that
 * result to GetItems, which uses it to decide whether the IBuy tile appears. Which tiles appear
 * depends on the branding feature switches.
 */
using System.Collections.Generic;
using System.Linq;
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyInsuranceContainerViewModel : BaseViewModel
    {
        /// <summary>
        /// Resolved once in the constructor. Most commands use this field, but the manager and CPF
        /// commands go through the inherited Navigator property instead.
        /// </summary>
        private INavigator _navigator;

        private RelayCommand _navigateToBenefitScreenCommand;
        private RelayCommand _navigateToMyQuoteScreenCommand;
        private RelayCommand _navigateToIBuyScreenCommand;
        private RelayCommand _navigateToIQuoteScreenCommand;
        private RelayCommand _navigateToSearchScreenCommand;
        private RelayCommand _navigateToDashboardScreenCommand;
        private RelayCommand _navigateToPoliciesScreenCommand;
        private RelayCommand _navigateToRenewalsScreenCommand;
        private RelayCommand _navigateToClaimsScreenCommand;
        private RelayCommand _navigateToMyManagerCommand;
        private RelayCommand _navigateToMyCPFCommand;
        private RelayCommand _navigateToAddPolicy;

        /// <summary>
        /// Unlike the navigation commands, this one produces a value, the quick-buy agent list,
        /// which ExecuteAsync later hands to a callback.
        /// </summary>
        private RelayCommandEx<IEnumerable<Agent>> _getQuickBuyAgentsCommands;

        private AgentManager _agentManager;
        /// <summary>
        /// Resolved from the service locator on first use only, so creating this view model does
        /// not require an AgentManager until quick-buy agents are actually requested.
        /// </summary>
        private AgentManager AgentManager => _agentManager ?? (_agentManager = ServiceLocator.Current.GetInstance<AgentManager>());

        public MyInsuranceContainerViewModel()
        {
            _navigator = ServiceLocator.Current.GetInstance<INavigator>();
        }

        /// <summary>
        /// Every public navigation method and GetQuickBuyAgents calls Execute on a field assigned
        /// here, so this must have run before any of them is called, or the field is still null.
        /// </summary>
        protected override void InitCommands()
        {
            base.InitCommands();

            _navigateToBenefitScreenCommand = new RelayCommand(() => { _navigator.NavigateTo((int)ScreenKey.MyBenefits); });
            _navigateToMyQuoteScreenCommand = new RelayCommand(() => { _navigator.NavigateTo((int)ScreenKey.MyQuotesContainer); });
            _navigateToIBuyScreenCommand = new RelayCommand(() => { _navigator.NavigateTo((int)ScreenKey.IBuyContainer); });
            _navigateToIQuoteScreenCommand = new RelayCommand(() => { _navigator.NavigateTo((int)ScreenKey.IQuoteContainer); });
            // The search tile does not open an in-app screen. It reuses the external-header web
            // screen with a fixed address and a false flag, the same screen and flag the CPF view
            // model uses.
            _navigateToSearchScreenCommand = new RelayCommand(() => { _navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, "https://insurancemarket.sg/articles/", false); });
            _navigateToDashboardScreenCommand = new RelayCommand(() => { _navigator.NavigateTo((int)ScreenKey.DashboardContainer); });
            _navigateToPoliciesScreenCommand = new RelayCommand(() => { _navigator.NavigateTo((int)ScreenKey.MyPoliciesContainer); });
            _navigateToRenewalsScreenCommand = new RelayCommand(() => { _navigator.NavigateTo((int)ScreenKey.MyRenewalsContainer); });
            _navigateToClaimsScreenCommand = new RelayCommand(() => { _navigator.NavigateTo((int)ScreenKey.MyClaimsContainer); });
            _getQuickBuyAgentsCommands = new RelayCommandEx<IEnumerable<Agent>>(() => { return AgentManager.GetQuickBuyAgents(); });
            // This is the only destination called with two extra arguments, true and false.
            _navigateToMyManagerCommand = new RelayCommand(() => { Navigator.NavigateTo((int)ScreenKey.ProfileContainer, true, false); });
            _navigateToMyCPFCommand = new RelayCommand(() => { Navigator.NavigateTo((int)ScreenKey.MyCPF); });
            _navigateToAddPolicy = new RelayCommand(() => { _navigator.NavigateTo((int)ScreenKey.AddPolicyContainer);});
        }

        public void NavigateToBenefitScreen()
        {
            _navigateToBenefitScreenCommand.Execute(null);
        }

        public void NavigateToDashboardScreen()
        {
            _navigateToDashboardScreenCommand.Execute(null);
        }

        public void NavigateToPoliciesScreen()
        {
            _navigateToPoliciesScreenCommand.Execute(null);
        }

        public void NavigateToRenewalsScreen()
        {
            _navigateToRenewalsScreenCommand.Execute(null);
        }

        public void NavigateToClaimsScreen()
        {
            _navigateToClaimsScreenCommand.Execute(null);
        }

        public void NavigateToQuotesScreen()
        {
            _navigateToMyQuoteScreenCommand.Execute(null);
        }

        public void NavigateToIBuyScreen()
        {
            _navigateToIBuyScreenCommand.Execute(null);
        }

        public void NavigateToIQuoteScreen()
        {
            _navigateToIQuoteScreenCommand.Execute(null);
        }

        public void NavigateToSearchScreen()
        {
            _navigateToSearchScreenCommand.Execute(null);
        }

        public void NavigateToManagerScreen()
        {
            _navigateToMyManagerCommand.Execute(null);
        }

        public void GetQuickBuyAgents(System.Action<IEnumerable<Agent>> callback)
        {
            // The command is run through ExecuteAsync with this view model as the first argument.
            // Its result is forwarded unchanged to the caller's callback.
            _getQuickBuyAgentsCommands.ExecuteAsync(this, obj => { callback(obj); }, null, true);
        }

        public void NavigateToMyCPFScreen()
        {
            _navigateToMyCPFCommand.Execute(null);
        }
        public void NavigateToAddPolicyScreen() {
            _navigateToAddPolicy.Execute(null);
        }

        /// <summary>
        /// Builds tiles in a fixed order: IQuote, MyQuote, IRenew, MyClaims, IBuy. Each tile is
        /// added only when its feature is enabled. For example, with only MyQuote and IBuy enabled
        /// and an empty agent list, the result holds a single MyQuote tile. The branding configs
        /// are fetched from SimpleIoc on every call.
        /// </summary>
        public List<GridItem> GetItems(IEnumerable<Agent> quickBuyAgents)
        {
            IBrandingConfigs _configs = SimpleIoc.Default.GetInstance<IBrandingConfigs>();
            List<GridItem> items = new List<GridItem>();

            // Features is indexed with a key only after IsFeatureEnabled has returned true for
            // that same key. Each tile's OnClick is bound to one of the public navigate methods.
            if (_configs.IsFeatureEnabled(FeatureConstant.IQuote))
                items.Add(new GridItem
                {
                    Title = _configs.Features[FeatureConstant.IQuote].Name,
                    Icon = "ic_calculator_stroke",
                    IconUrl = _configs.GetLogoUrl(FeatureConstant.IQuote),
                    OnClick = NavigateToIQuoteScreen
                });

            if (_configs.IsFeatureEnabled(FeatureConstant.MyQuote))
                items.Add(new GridItem
                {
                    Title = _configs.Features[FeatureConstant.MyQuote].Name,
                    Icon = "ic_book",
                    IconUrl = _configs.GetLogoUrl(FeatureConstant.MyQuote),
                    OnClick = NavigateToQuotesScreen
                });

            if (_configs.IsFeatureEnabled(FeatureConstant.IRenew))
                items.Add(new GridItem
                {
                    Title = _configs.Features[FeatureConstant.IRenew].Name,
                    Icon = "ic_rouned_arrow",
                    IconUrl = _configs.GetLogoUrl(FeatureConstant.IRenew),
                    OnClick = NavigateToRenewalsScreen
                });

            if (_configs.IsFeatureEnabled(FeatureConstant.MyClaims))
                items.Add(new GridItem
                {
                    Title = _configs.Features[FeatureConstant.MyClaims].Name,
                    Icon = "ic_outline",
                    IconUrl = _configs.GetLogoUrl(FeatureConstant.MyClaims),
                    OnClick = NavigateToClaimsScreen
                });

            // IBuy also needs at least one quick-buy agent. The null test runs first and
            // short-circuits, so Any is never called on a null sequence.
            if (_configs.IsFeatureEnabled(FeatureConstant.IBuy) && quickBuyAgents != null && quickBuyAgents.Any())
                items.Add(new GridItem
                {
                    Title = _configs.Features[FeatureConstant.IBuy].Name,
                    Icon = "ic_shopping_cart_stroke",
                    IconUrl = _configs.GetLogoUrl(FeatureConstant.IBuy),
                    OnClick = NavigateToIBuyScreen
                });

            // The result can be an empty list when no feature is enabled, but it is never null.
            return items;
        }
    }
}
