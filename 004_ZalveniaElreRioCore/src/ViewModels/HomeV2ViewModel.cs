/*
 * Builds the sub-tab list for a home screen from branding configuration fetched through the
 * SimpleIoc container. Each tab is added only when its feature is enabled, opens an external page,
 * and takes its title from the feature's configured name.
 */
using System.Collections.Generic;
using Dorveza.Core.Definition;
using Dorveza.Core.Models;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using Zalvenia.ElreRio.Core.Definition;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class HomeV2ViewModel : BaseViewModel
    {
        #region Private Variables

        private const bool _visible = false;
        private IBrandingConfigs _configs = null;

        #endregion

        #region Public Properties

        public IBrandingConfigs Configs
        {
            get
            {
                // Resolved from SimpleIoc on first read and cached, so later reads return the same
                // instance; IBrandingConfigs must be registered in the container before the first
                // read.
                if (_configs == null)
                    _configs = SimpleIoc.Default.GetInstance<IBrandingConfigs>();
                return _configs;
            }
        }

        #endregion

        #region Public Methods

        public List<SubTabItem> GetTabItems()
        {
            var tabItems = new List<SubTabItem>();

            // The link prefers a "PartnerLifeStyle" config entry when one exists and otherwise
            // falls back to the feature's own external link; it is passed as the page's single
            // parameter.
            if (Configs.IsFeatureEnabled(FeatureConstant.PartnersAndBenefits))
                tabItems.Add(new SubTabItem
                {
                    Title = Configs.Features[FeatureConstant.PartnersAndBenefits].Name,
                    ContentType = (int)ScreenKey.ExternalPage,
                    Parameters = new object[] {Configs.HasConfig("PartnerLifeStyle")
                    ? Configs.GetExternalWebLink("PartnerLifeStyle")
                    : Configs.GetExternalWebLink(FeatureConstant.PartnersAndBenefits)}
                });

            if (Configs.IsFeatureEnabled(FeatureConstant.Community) && _visible)
                tabItems.Add(new SubTabItem
                {
                    Title = Configs.Features[FeatureConstant.Community].Name,
                    ContentType = (int)ScreenKey.ExternalPage,
                    Parameters = new object[] {Configs.HasConfig("PartnerMotor") 
                    ? Configs.GetExternalWebLink("PartnerMotor")
                    : Configs.GetExternalWebLink(FeatureConstant.Community)}
                });

            return tabItems;
        }

        #endregion
    }
}
