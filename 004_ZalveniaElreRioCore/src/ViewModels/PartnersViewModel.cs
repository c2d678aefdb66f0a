/*
 * Builds the partner screen's grid of tiles and its contact actions from branding configuration
 * resolved through the ServiceLocator. GetGridItems checks each feature flag in a fixed order and
 * adds a tile only for an enabled feature, so tile order follows the code and a disabled feature
 * leaves no gap. A click on a tile navigates within the app, opens a configured web link in the
 * app or in the device browser, or calls a delegate the view assigns. Configs, ClinicManager and
 * WhatsAppService are resolved on first access and cached.
 */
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
    public class PartnersViewModel : BaseViewModel
    {
        #region Properties
        private IBrandingConfigs _configs;
        private ClinicManager _clinicManager;
        private Definition.Interfaces.IWhatsAppService _whatsAppService;

        /// <summary>
        /// Callbacks supplied by the view; a tile whose callback was never assigned does nothing
        /// when clicked.
        /// </summary>
        public Action ShowGrabBindingDialog { get; set; }
        public Action OpenCallDialog { get; set; }
        public Action<string> OpenMobileBrowser { get; set; }
        #endregion

        /// <summary>
        /// Each service is fetched from the ServiceLocator on first access and reused afterwards.
        /// </summary>
        public IBrandingConfigs Configs => _configs ?? (_configs = ServiceLocator.Current.GetInstance<IBrandingConfigs>());
        public ClinicManager ClinicManager => _clinicManager ?? (_clinicManager = ServiceLocator.Current.GetInstance<ClinicManager>());
        public Definition.Interfaces.IWhatsAppService WhatsAppService => _whatsAppService ?? (_whatsAppService = ServiceLocator.Current.GetInstance<Definition.Interfaces.IWhatsAppService>());

        public void OpenWhatsApp()
        {
            // The number comes from the ContactConcierge entry of OtherConfigs when that config
            // exists, otherwise from the hard-coded fallback.
            WhatsAppService?.Send(new WhatsAppDataModel
            {
                PhoneNumber = Configs.HasConfig("ContactConcierge") ? Configs.OtherConfigs["ContactConcierge"] : "+65 55501234"
            });
        }

        public void Call(string phoneNumber)
        {
            // A null or empty number is ignored; any other value is handed to
            // Navigator.NavigateExternal unchanged.
            if (!string.IsNullOrEmpty(phoneNumber))
                Navigator.NavigateExternal(phoneNumber);
        }

        public List<GridItem> GetGridItems()
        {
            // Returns an empty list when no feature is enabled, otherwise up to nine tiles in the
            // order of the checks below.
            List<GridItem> gridItems = new List<GridItem>();
            if (Configs.IsFeatureEnabled(FeatureConstant.FindAClinic))
            {
                // Titles are read from the Features indexer while the list is built, whereas the
                // click handlers read configuration only when invoked.
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features[FeatureConstant.FindAClinic].Name,
                    Icon = "ic_doctor",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.FindAClinic),
                    OnClick = () =>
                    {
                        // The link is looked up at click time, and the PartnerHealthFitness link
                        // wins over the feature's own link whenever that config exists.
                        Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage,
                            Configs.HasConfig("PartnerHealthFitness") ? Configs.GetExternalWebLink("PartnerHealthFitness") : Configs.GetExternalWebLink(FeatureConstant.FindAClinic));
                    }
                });
            }
            if (Configs.IsFeatureEnabled(FeatureConstant.MedicalCard))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features[FeatureConstant.MedicalCard].Name,
                    Icon = "ic_pin",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.MedicalCard),
                    OnClick = () =>
                    {
                        // Resolves the navigator from the ServiceLocator at click time instead of
                        // using the Navigator property.
                        ServiceLocator.Current.GetInstance<Dorveza.Core.Interfaces.Views.INavigator>().NavigateTo((int)ScreenKey.LocateClinics);
                    }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.ConsultationBooking))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features[FeatureConstant.ConsultationBooking].Name,
                    Icon = "ic_conceirge",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.ConsultationBooking),
                    OnClick = () =>
                    {
                        // Booking passes no link and hands off to the view's OpenCallDialog
                        // callback.
                        OpenCallDialog?.Invoke();
                    }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.CheckSymptoms))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features[FeatureConstant.CheckSymptoms].Name,
                    Icon = "ic_ada",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.CheckSymptoms),
                    OnClick = () =>
                    {
                        // The check-symptoms and vaccination tiles always open their link on the
                        // in-app external-header screen.
                        Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, Configs.GetExternalWebLink(FeatureConstant.CheckSymptoms));
                    }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.VaccinationHealthCert))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features[FeatureConstant.VaccinationHealthCert].Name,
                    Icon = "ic_covid_res",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.VaccinationHealthCert),
                    OnClick = () =>
                    {
                        Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, Configs.GetExternalWebLink(FeatureConstant.VaccinationHealthCert));
                    }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.TeleConsultation))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features[FeatureConstant.TeleConsultation].Name,
                    Icon = "ic_covid_res",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.TeleConsultation),
                    OnClick = () =>
                    {
                        // Always goes to the view's browser callback, whatever the feature's
                        // InAppBrowser setting.
                        OpenMobileBrowser?.Invoke(Configs.GetExternalWebLink(FeatureConstant.TeleConsultation));
                    }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.HealthFunction1))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features.GetNameOrDefault(FeatureConstant.HealthFunction1, "Functionality 1"),
                    Icon = "ic_health_function",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.HealthFunction1),
                    OnClick = () =>
                    {
                        OpenWebsite(FeatureConstant.HealthFunction1);
                    }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.HealthFunction2))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features.GetNameOrDefault(FeatureConstant.HealthFunction2, "Functionality 2"),
                    Icon = "ic_health_function",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.HealthFunction2),
                    OnClick = () =>
                    {
                        OpenWebsite(FeatureConstant.HealthFunction2);
                    }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.HealthFunction3))
            {
                gridItems.Add(new GridItem()
                {
                    Title = Configs.Features.GetNameOrDefault(FeatureConstant.HealthFunction3, "Functionality 3"),
                    Icon = "ic_health_function",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.HealthFunction3),
                    OnClick = () =>
                    {
                        OpenWebsite(FeatureConstant.HealthFunction3);
                    }
                });
            }
            return gridItems;
        }

        private void OpenWebsite(string feature)
        {
            // Shared by the three health-function tiles: the feature's InAppBrowser flag picks the
            // external-header screen inside the app; otherwise the URL goes to the view's
            // OpenMobileBrowser callback.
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
