/*
 * Builds the sub-tab list for the offers area from the branding configuration. Each of three
 * features, checked in a fixed order, adds one tab when it is enabled, and every tab gets the same
 * parameters, NewsAndOffers with LifestyleInsurance. For example, with NewsAndOffers and MyPosts
 * enabled and FavoriteNews off, the result holds two tabs: the NewsList tab first, then the
 * LoyaltyProgramWinners tab. With no feature enabled, the list is empty.
 */
using System.Collections.Generic;
using Dorveza.Core.Definition;
using Dorveza.Core.Models;
using Dorveza.Core.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class OffersViewModel : BaseViewModel
    {
        private IBrandingConfigs _configs;
        /// <summary>
        /// Resolved from the service locator on first read and then cached.
        /// </summary>
        public IBrandingConfigs Configs => _configs ?? (_configs = ServiceLocator.Current.GetInstance<IBrandingConfigs>());

        public List<SubTabItem> GetTabItems()
        {
            var tabItems = new List<SubTabItem>();
           
            if (Configs.IsFeatureEnabled(FeatureConstant.NewsAndOffers))
            {
                tabItems.Add(new SubTabItem()
                {
                    Title = AppResources.OfftersTabOne,
                    ContentType = (int)ScreenKey.NewsList,
                    Parameters = new object[] { NewsType.NewsAndOffers, NewsCategory.LifestyleInsurance }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.FavoriteNews))
            {
                tabItems.Add(new SubTabItem()
                {
                    Title = AppResources.OfftersTabTwo,
                    ContentType = (int)ScreenKey.LoyaltyProgram,
                    Parameters = new object[] { NewsType.NewsAndOffers, NewsCategory.LifestyleInsurance }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.MyPosts))
            {
                // This tab's title comes from the configured name of the MyPosts feature rather
                // than from AppResources.
                tabItems.Add(new SubTabItem()
                {
                    Title = Configs.Features[FeatureConstant.MyPosts].Name,
                    ContentType = (int)ScreenKey.LoyaltyProgramWinners,
                    Parameters = new object[] { NewsType.NewsAndOffers, NewsCategory.LifestyleInsurance }
                });
            }
            
            return tabItems;
        }


    }
}
