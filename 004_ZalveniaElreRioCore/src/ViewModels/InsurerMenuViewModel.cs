using System;
using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Dorveza.Core.Definition;
using Dorveza.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using GalaSoft.MvvmLight.Views;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    /// <summary>
    /// Builds the menu grid from branding feature switches; each grid item appears only when its
    /// feature code is enabled in the branding configs.
    /// </summary>
    public class InsurerMenuViewModel : BaseWithAnalyticsViewModel
    {
        /// <summary>
        /// Filled on first use from the service locator, so the locator must be set up before
        /// Configs is first read.
        /// </summary>
        private IBrandingConfigs _configs;
        public IBrandingConfigs Configs
        {
            get
            {
                return _configs ?? (_configs = ServiceLocator.Current.GetInstance<IBrandingConfigs>());
            }
        }

        public Action<string> OpenMobileBrowser { get; set; }

        public void NavigateToInsurerPortals()
        {
            ServiceLocator.Current.GetInstance<INavigator>().NavigateTo((int)ScreenKey.ExternalPage, Configs.GetExternalWebLink("610"));
        }

        public void NavigateInsuranceContainer()
        {
            ServiceLocator.Current.GetInstance<INavigator>().NavigateTo((int)ScreenKey.InsuranceContainer);
        }

        public void NavigateToContactAdvisors()
        {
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
        /// Order of the checks below is the order of tiles in the grid; an empty list comes back
        /// when no feature is enabled.
        /// </summary>
        public List<GridItem> GetItems()
        {
            var itemList = new List<GridItem>();
            // Each enabled feature must also have an entry in Features, or the indexer lookup for
            // its name throws.
            if (Configs.IsFeatureEnabled("608"))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features["608"].Name,
                    Icon = "ic_insurance",
                    IconUrl = Configs.GetLogoUrl("608"),
                    OnClick = NavigateToMyPolicies
                });
            }
            if (Configs.IsFeatureEnabled("609"))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features["609"].Name,
                    Icon = "ic_add_policy",
                    IconUrl = Configs.GetLogoUrl("609"),
                    OnClick = NavigateToAddPolicy
                });
            }
            if (Configs.IsFeatureEnabled("610"))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features["610"].Name,
                    Icon = "ic_insurer_portal",
                    IconUrl = Configs.GetLogoUrl("610"),
                    OnClick = NavigateToInsurerPortals
                });
            }
            if (Configs.IsFeatureEnabled("611"))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features["611"].Name,
                    Icon = "ic_portfolio",
                    IconUrl = Configs.GetLogoUrl("611"),
                    OnClick = NavigateToFastPlanner
                });
            }
            if (Configs.IsFeatureEnabled("612"))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features["612"].Name,
                    Icon = "ic_download_report",
                    IconUrl = Configs.GetLogoUrl("612"),
                    OnClick = NavigateToDownloadReport
                });
            }

            // This tile is switched by "618" but takes its title from the ParentMenuName of "613",
            // so both entries must exist in Features.
            if (Configs.IsFeatureEnabled("618"))
            {
                itemList.Add(new GridItem() { Title = Configs.Features["613"].ParentMenuName,
                     Icon = "ic_robot_advisors", 
                     IconUrl = Configs.GetLogoUrl("618"), 
                     OnClick = NavigateInsuranceContainer });
            }

            // The web link tiles go through ExecuteActionWithTracking with the feature code, so
            // each click is tracked under that code.
            if (Configs.IsFeatureEnabled("621"))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features["621"].Name,
                    Icon = "ic_insurance",
                    IconUrl = Configs.GetLogoUrl("621"),
                    OnClick = () =>
                    {
                        ExecuteActionWithTracking(() => OpenWebsite("621"), "621");
                    }
                });
            }

            if (Configs.IsFeatureEnabled("622"))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features["622"].Name,
                    Icon = "ic_insurance",
                    IconUrl = Configs.GetLogoUrl("622"),
                    OnClick = () =>
                    {
                        ExecuteActionWithTracking(() => OpenWebsite("622"), "622");
                    }
                });
            }

            if (Configs.IsFeatureEnabled("623"))
            {
                itemList.Add(new GridItem
                {
                    Title = Configs.Features["623"].Name,
                    Icon = "ic_insurance",
                    IconUrl = Configs.GetLogoUrl("623"),
                    OnClick = () =>
                    {
                        ExecuteActionWithTracking(() => OpenWebsite("623"), "623");
                    }
                });
            }

            return itemList;
        }

        /// <summary>
        /// Opens the feature's external link in the in-app web view or in the device browser, as
        /// set by InAppBrowser.
        /// </summary>
        private void OpenWebsite(string feature)
        {
            var url = Configs.GetExternalWebLink(feature);
            if (Configs.Features[feature].InAppBrowser)
            {
                base.Navigator.NavigateTo((int)ScreenKey.ExternalPage, url, false);
                return;
            }
            // When no OpenMobileBrowser handler is assigned, this does nothing and the click has
            // no effect.
            OpenMobileBrowser?.Invoke(url);
        }
    }
}
