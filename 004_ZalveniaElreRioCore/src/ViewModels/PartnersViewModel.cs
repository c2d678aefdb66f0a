using Dorveza.Core.Definition;
using Dorveza.Core.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using System;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    /// <summary>
    /// Builds the partner services grid from branding configuration and handles the contact
    /// actions: WhatsApp, phone call and browser.
    /// </summary>
    public class PartnersViewModel : BaseViewModel
    {
        #region Properties
        private IBrandingConfigs _configs;
        private ClinicManager _clinicManager;
        private Definition.Interfaces.IWhatsAppService _whatsAppService;

        /// <summary>
        /// These callbacks are set by the platform view; each invocation is null-checked, so an
        /// unset callback does nothing.
        /// </summary>
        public Action ShowGrabBindingDialog { get; set; }
        public Action OpenCallDialog { get; set; }
        public Action<string> OpenMobileBrowser { get; set; }
        #endregion

        public IBrandingConfigs Configs => _configs ?? (_configs = ServiceLocator.Current.GetInstance<IBrandingConfigs>());
        public ClinicManager ClinicManager => _clinicManager ?? (_clinicManager = ServiceLocator.Current.GetInstance<ClinicManager>());
        public Definition.Interfaces.IWhatsAppService WhatsAppService => _whatsAppService ?? (_whatsAppService = ServiceLocator.Current.GetInstance<Definition.Interfaces.IWhatsAppService>());

        public void OpenWhatsApp()
        {
            // Uses the ContactConcierge config value when it exists, and the fixed number
            // otherwise.
            WhatsAppService?.Send(new WhatsAppDataModel
            {
                PhoneNumber = Configs.HasConfig("ContactConcierge") ? Configs.OtherConfigs["ContactConcierge"] : "+65 55501234"
            });
        }

        public void Call(string phoneNumber)
        {
            if (!string.IsNullOrEmpty(phoneNumber))
                Navigator.NavigateExternal(phoneNumber);
        }

        /// <summary>
        /// Adds one tile per enabled feature, in the fixed order below. A disabled feature gets no
        /// tile, so the list can be empty.
        /// </summary>
        public List<GridItem> GetGridItems()
        {
            List<GridItem> gridItems = new List<GridItem>();
            if (Configs.IsFeatureEnabled("402"))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features["402"].Name,
                    Icon = "ic_doctor",
                    IconUrl = Configs.GetLogoUrl("402"),
                    OnClick = () =>
                    {
                        // The PartnerHealthFitness link, when configured, takes precedence over
                        // the feature's own link.
                        Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage,
                            Configs.HasConfig("PartnerHealthFitness") ? Configs.GetExternalWebLink("PartnerHealthFitness") : Configs.GetExternalWebLink("402"));
                    }
                });
            }
            if (Configs.IsFeatureEnabled("403"))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features["403"].Name,
                    Icon = "ic_pin",
                    IconUrl = Configs.GetLogoUrl("403"),
                    OnClick = () =>
                    {
                        ServiceLocator.Current.GetInstance<Dorveza.Core.Interfaces.Views.INavigator>().NavigateTo((int)ScreenKey.LocateClinics);
                    }
                });
            }

            if (Configs.IsFeatureEnabled("404"))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features["404"].Name,
                    Icon = "ic_conceirge",
                    IconUrl = Configs.GetLogoUrl("404"),
                    OnClick = () =>
                    {
                        OpenCallDialog?.Invoke();
                    }
                });
            }

            if (Configs.IsFeatureEnabled("405"))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features["405"].Name,
                    Icon = "ic_ada",
                    IconUrl = Configs.GetLogoUrl("405"),
                    OnClick = () =>
                    {
                        Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, Configs.GetExternalWebLink("405"));
                    }
                });
            }

            if (Configs.IsFeatureEnabled("406"))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features["406"].Name,
                    Icon = "ic_covid_res",
                    IconUrl = Configs.GetLogoUrl("406"),
                    OnClick = () =>
                    {
                        Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, Configs.GetExternalWebLink("406"));
                    }
                });
            }

            if (Configs.IsFeatureEnabled("407"))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features["407"].Name,
                    Icon = "ic_covid_res",
                    IconUrl = Configs.GetLogoUrl("407"),
                    OnClick = () =>
                    {
                        OpenMobileBrowser?.Invoke(Configs.GetExternalWebLink("407"));
                    }
                });
            }

            if (Configs.IsFeatureEnabled("408"))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features.GetNameOrDefault("408", "Functionality 1"),
                    Icon = "ic_health_function",
                    IconUrl = Configs.GetLogoUrl("408"),
                    OnClick = () =>
                    {
                        OpenWebsite("408");
                    }
                });
            }

            if (Configs.IsFeatureEnabled("409"))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features.GetNameOrDefault("409", "Functionality 2"),
                    Icon = "ic_health_function",
                    IconUrl = Configs.GetLogoUrl("409"),
                    OnClick = () =>
                    {
                        OpenWebsite("409");
                    }
                });
            }

            if (Configs.IsFeatureEnabled("410"))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features.GetNameOrDefault("410", "Functionality 3"),
                    Icon = "ic_health_function",
                    IconUrl = Configs.GetLogoUrl("410"),
                    OnClick = () =>
                    {
                        OpenWebsite("410");
                    }
                });
            }
            return gridItems;
        }

        /// <summary>
        /// The feature's InAppBrowser flag chooses between the in-app web screen and the device
        /// browser.
        /// </summary>
        private void OpenWebsite(string feature)
        {
            var url = Configs.GetExternalWebLink(feature);

            if (Configs.Features[feature].InAppBrowser)
            {
                Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, url);
            }
            else
            {
                OpenMobileBrowser?.Invoke(url);
            }
        }
    }
}
