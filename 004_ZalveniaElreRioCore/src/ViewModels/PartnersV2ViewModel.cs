/*
 * Builds the partner screen's sub-tab list from branding feature flags resolved through SimpleIoc.
 * Each tab is added only when its feature is enabled, in a fixed order: the partner info tab
 * first, then a medical benefits tab that opens the configured external link.
 */
using System.Collections.Generic;
using Dorveza.Core.Definition;
using Dorveza.Core.Models;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class PartnersV2ViewModel : BaseViewModel
    {
        private IBrandingConfigs _configs;
        public IBrandingConfigs Configs => _configs ?? (_configs = SimpleIoc.Default.GetInstance<IBrandingConfigs>());

        public List<SubTabItem> GetTabItems()
        {
            List<SubTabItem> tabItems = new List<SubTabItem>();

            if (this.Configs.IsFeatureEnabled("400_"))
            {
                tabItems.Add(new SubTabItem { Title = AppResources.ToolBoxTabItem1, ContentType = (int)ScreenKey.PartnerInfo });
            }
            if (this.Configs.IsFeatureEnabled(FeatureConstant.MedicalBenefits))
            {
                // Features is indexed with the same key the enabled check used, and the tab title
                // comes from that feature's configured Name.
                tabItems.Add(new SubTabItem { Title = this.Configs.Features[FeatureConstant.MedicalBenefits].Name, ContentType = (int)ScreenKey.ExternalPage, Parameters = new object[] { this.Configs.GetExternalWebLink(FeatureConstant.MedicalBenefits) } });
            }


            return tabItems;
        }
    }
}
