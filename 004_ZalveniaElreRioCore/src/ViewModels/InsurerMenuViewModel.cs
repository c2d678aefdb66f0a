/*
 * Builds the insurer menu as a list of grid tiles and performs the navigation each tile triggers.
 * GetItems asks the branding configuration which features are enabled. For each enabled feature it
 * adds a tile whose title and logo come from that configuration and whose click handler either
 * navigates to an app screen or opens an external link. Link tiles go through OpenWebsite, wrapped
 * in ExecuteActionWithTracking keyed by the feature name. OpenWebsite picks either an in-app page
 * or the view-supplied OpenMobileBrowser callback, per feature.
 */
using System;
using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Dorveza.Core.Definition;
using Dorveza.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using GalaSoft.MvvmLight.Views;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class InsurerMenuViewModel : BaseWithAnalyticsViewModel
    {
        private IBrandingConfigs _configs;
        /// <summary>
        /// Resolved from the service locator on first access and cached for the lifetime of this
        /// view model.
        /// </summary>
        public IBrandingConfigs Configs
        {
            get
            {
                return _configs ?? (_configs = ServiceLocator.Current.GetInstance<IBrandingConfigs>());
            }
        }

        /// <summary>
        /// Set by the view. OpenWebsite calls it for features whose InAppBrowser flag is false, and
        /// the link is silently dropped if it is still null.
        /// </summary>
        public Action<string> OpenMobileBrowser { get; set; }

        /// <summary>
        /// Each navigation method resolves INavigator from the service locator on every call,
        /// rather than using the base Navigator property that OpenWebsite uses.
        /// </summary>
        public void NavigateToInsurerPortals()
        {
            // Opens the insurer-portals link on the external-page screen without checking the
            // InAppBrowser flag that OpenWebsite consults.
            ServiceLocator.Current.GetInstance<INavigator>().NavigateTo((int)ScreenKey.ExternalPage, Configs.GetExternalWebLink(FeatureConstant.InsurerPortals));
        }

        public void NavigateInsuranceContainer()
        {
            ServiceLocator.Current.GetInstance<INavigator>().NavigateTo((int)ScreenKey.InsuranceContainer);
        }

        public void NavigateToContactAdvisors()
        {
            // Passes true as the navigation parameter to the AddAgent screen.
            ServiceLocator.Current.GetInstance<INavigator>().NavigateTo((int)ScreenKey.AddAgent, true);
        }

        public void NavigateToMyPolicies()
        {
            ServiceLocator.Current.GetInstance<INavigator>().NavigateTo((int)ScreenKey.MyPolicies);
        }

        public void NavigateToAddPolicy()
        {
            ServiceLocator.Current.GetInstance<INavigator>().NavigateTo((int)ScreenKey.AddPolicyContainer);
        }

        public void NavigateToDownloadReport()
        {
            ServiceLocator.Current.GetInstance<INavigator>().NavigateTo((int)ScreenKey.FFFReport);
        }

        public void NavigateToFastPlanner()
        {
            ServiceLocator.Current.GetInstance<INavigator>().NavigateTo((int)ScreenKey.MyPlanner);
        }
        
        /// <summary>
        /// Tiles appear in the order of the checks below, and disabled features are left out, so a
        /// configuration with every feature disabled yields an empty list. Each enabled feature is
        /// looked up again in Features for its display name, so every feature that passes
        /// IsFeatureEnabled must also be present there.
        /// </summary>
        public List<GridItem> GetItems()
        {
            var itemList = new List<GridItem>();
            if (Configs.IsFeatureEnabled(FeatureConstant.MyPolicies))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.MyPolicies].Name,
                    Icon = "ic_insurance",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.MyPolicies),
                    OnClick = NavigateToMyPolicies
                });
            }
            if (Configs.IsFeatureEnabled(FeatureConstant.AddPolicy))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.AddPolicy].Name,
                    Icon = "ic_add_policy",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.AddPolicy),
                    OnClick = NavigateToAddPolicy
                });
            }
            if (Configs.IsFeatureEnabled(FeatureConstant.InsurerPortals))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.InsurerPortals].Name,
                    Icon = "ic_insurer_portal",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.InsurerPortals),
                    OnClick = NavigateToInsurerPortals
                });
            }
            if (Configs.IsFeatureEnabled(FeatureConstant.FastPlanner))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.FastPlanner].Name,
                    Icon = "ic_portfolio",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.FastPlanner),
                    OnClick = NavigateToFastPlanner
                });
            }
            if (Configs.IsFeatureEnabled(FeatureConstant.MyReports))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.MyReports].Name,
                    Icon = "ic_download_report",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.MyReports),
                    OnClick = NavigateToDownloadReport
                });
            }

            // Gated on QuotationRenewClaims but titled from the IQuote feature's ParentMenuName,
            // so IQuote must exist in Features whenever this flag is on. The tile opens the
            // insurance container screen.
            if (Configs.IsFeatureEnabled(FeatureConstant.QuotationRenewClaims))
            {
                itemList.Add(new GridItem() { Title = Configs.Features[FeatureConstant.IQuote].ParentMenuName,
                     Icon = "ic_robot_advisors", 
                     IconUrl = Configs.GetLogoUrl(FeatureConstant.QuotationRenewClaims), 
                     OnClick = NavigateInsuranceContainer });
            }

            // The three MyInsuranceFunction tiles share one icon and differ only in the feature
            // key. That key is used both to find the link in OpenWebsite and as the tracking name.
            if (Configs.IsFeatureEnabled(FeatureConstant.MyInsuranceFunction1))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.MyInsuranceFunction1].Name,
                    Icon = "ic_insurance",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.MyInsuranceFunction1),
                    OnClick = () =>
                    {
                        ExecuteActionWithTracking(() => OpenWebsite(FeatureConstant.MyInsuranceFunction1), FeatureConstant.MyInsuranceFunction1);
                    }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.MyInsuranceFunction2))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.MyInsuranceFunction2].Name,
                    Icon = "ic_insurance",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.MyInsuranceFunction2),
                    OnClick = () =>
                    {
                        ExecuteActionWithTracking(() => OpenWebsite(FeatureConstant.MyInsuranceFunction2), FeatureConstant.MyInsuranceFunction2);
                    }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.MyInsuranceFunction3))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.MyInsuranceFunction3].Name,
                    Icon = "ic_insurance",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.MyInsuranceFunction3),
                    OnClick = () =>
                    {
                        ExecuteActionWithTracking(() => OpenWebsite(FeatureConstant.MyInsuranceFunction3), FeatureConstant.MyInsuranceFunction3);
                    }
                });
            }

            return itemList;
        }

        /// <summary>
        /// The link comes from GetExternalWebLink. Features marked InAppBrowser open on the
        /// external-page screen with false as the extra argument; all others are handed to
        /// OpenMobileBrowser.
        /// </summary>
        private void OpenWebsite(string feature)
        {
            var url = Configs.GetExternalWebLink(feature);
            if (Configs.Features[feature].InAppBrowser)
            {
                base.Navigator.NavigateTo((int)ScreenKey.ExternalPage, url, false);
                return;
            }
            OpenMobileBrowser?.Invoke(url);
        }
    }
}
