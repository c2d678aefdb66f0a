/*
 * Builds the toolbox screen's grid of feature shortcuts and its sub-tab list from the branding
 * configuration. Each feature that IsFeatureEnabled reports as on adds one entry, in the fixed
 * order of the checks. Grid items carry OnClick delegates that navigate, or that call the
 * OpenCallDialog and OpenMobileBrowser actions the view supplies. Several of them are wrapped in
 * ExecuteActionWithTracking with their feature key. Configs is taken from SimpleIoc.Default on
 * first use and then cached.
 */
using System.Collections.Generic;
using Dorveza.Core.Definition;
using Dorveza.Core.Models;
using GalaSoft.MvvmLight.Ioc;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ToolBoxViewModel : HomeViewModel
    {
        private IBrandingConfigs _configs;

        /// <summary>
        /// Resolved on first access and cached in the field.
        /// </summary>
        public IBrandingConfigs Configs => _configs ??
                                                 (_configs = SimpleIoc.Default.GetInstance<IBrandingConfigs>());

        /// <summary>
        /// Assigned by GetToolBoxTabItems each time it runs.
        /// </summary>
        public List<SubTabItem> SubTabItems { get; set; }

        /// <summary>
        /// Set by the view and invoked by the concierge tile. When it is unset, tapping that tile
        /// does nothing.
        /// </summary>
        public System.Action OpenCallDialog { get; set; }

        /// <summary>
        /// Set by the view, and receives the link when a function's InAppBrowser flag is off. When
        /// it is unset, the link is not opened.
        /// </summary>
        public System.Action<string> OpenMobileBrowser { get; set; }

        public List<GridItem> GetToolBoxGridItems()
        {
            // Example: with only RainTracker and MyBookings enabled, the list holds two items, the
            // rain tile and then the bookings tile. With no feature on, an empty list is returned.
            var result = new List<GridItem>();
            // Each block reads the feature entry from Configs.Features by the key it just checked.
            // Icon holds a fixed resource name and IconUrl the logo URL from GetLogoUrl.
            if (Configs.IsFeatureEnabled(FeatureConstant.FreeConcierge))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.FreeConcierge].Name,
                    Icon = "ic_conceirge",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.FreeConcierge),
                    OnClick = () => { OpenCallDialog?.Invoke(); }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.ServiceMyPartnerContacts))
            {
                // The partners screen is opened with true as its parameter.
                result.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.ServiceMyPartnerContacts].Name,
                    Icon = "icon_mypartnercontacts",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.ServiceMyPartnerContacts),
                    OnClick = () => Navigator.NavigateTo((int)ScreenKey.Partners, true)
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.RoadsideAssistance))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.RoadsideAssistance].Name,
                    Icon = "ic_roadside",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.RoadsideAssistance),
                    OnClick = () =>
                    {
                        // Navigation runs inside ExecuteActionWithTracking, tagged with the
                        // feature key. The link is looked up when the tile is tapped, not when the
                        // grid is built.
                        ExecuteActionWithTracking(() =>
                        {
                            Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, Configs.GetExternalWebLink(FeatureConstant.RoadsideAssistance));
                        }, FeatureConstant.RoadsideAssistance);
                    }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.RainTracker))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.RainTracker].Name,
                    Icon = "ic_weather",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.RainTracker),
                    OnClick = () =>
                    {
                        ExecuteActionWithTracking(() =>
                        {
                            Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, Configs.GetExternalWebLink(FeatureConstant.RainTracker));
                        }, FeatureConstant.RainTracker);
                    }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.DocumentDepository))
            {
                // The document depository tile opens the SafeDriverTracker screen.
                result.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.DocumentDepository].Name,
                    Icon = "ic_safe",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.DocumentDepository),
                    OnClick = () => Navigator.NavigateTo((int)ScreenKey.SafeDriverTracker)
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.InsuranceWallet))
            {
                // Goes to Main with the SET_MY_INSURANCE_TAB parameter instead of opening a screen
                // of its own.
                result.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.InsuranceWallet].Name,
                    Icon = "ic_insurer_portal",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.InsuranceWallet),
                    OnClick = () => Navigator.NavigateTo((int)ScreenKey.Main, "SET_MY_INSURANCE_TAB")
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.HazeTracker))
            {
                // Opens its link directly, without the tracking wrapper that the roadside and rain
                // tiles use.
                result.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.HazeTracker].Name,
                    Icon = "ic_haze_map",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.HazeTracker),
                    OnClick = () => { Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, Configs.GetExternalWebLink(FeatureConstant.HazeTracker)); }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.NewsTracker))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.NewsTracker].Name,
                    Icon = "ic_toolbox",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.NewsTracker),
                    OnClick = () => Navigator.NavigateTo((int)ScreenKey.ToolBoxVehicleCheckUp)
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.MyBookings))
            {
                // From here on, titles come from GetNameOrDefault with a literal second argument,
                // whereas the tiles above index Features directly.
                result.Add(new GridItem
                {
                    Title = Configs.Features.GetNameOrDefault(FeatureConstant.MyBookings, "My Bookings"),
                    Icon = "ic_booking",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.MyBookings),
                    OnClick = () => Navigator.NavigateTo((int)ScreenKey.MyBookings)
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.AccessFunction1))
            {
                // The three access-function tiles differ only by key and default title. Each opens
                // its link through OpenWebsite inside the tracking wrapper.
                result.Add(new GridItem
                {
                    Title = Configs.Features.GetNameOrDefault(FeatureConstant.AccessFunction1, "Functionality 1"),
                    Icon = "ic_services_function",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.AccessFunction1),
                    OnClick = () =>
                    {
                        ExecuteActionWithTracking(() =>
                        {
                            OpenWebsite(FeatureConstant.AccessFunction1);
                        }, FeatureConstant.AccessFunction1);
                    }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.AccessFunction2))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features.GetNameOrDefault(FeatureConstant.AccessFunction2, "Functionality 2"),
                    Icon = "ic_services_function",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.AccessFunction2),
                    OnClick = () =>
                    {
                        ExecuteActionWithTracking(() =>
                        {
                            OpenWebsite(FeatureConstant.AccessFunction2);
                        }, FeatureConstant.AccessFunction2);
                    }
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.AccessFunction3))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features.GetNameOrDefault(FeatureConstant.AccessFunction3, "Functionality 3"),
                    Icon = "ic_services_function",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.AccessFunction3),
                    OnClick = () =>
                    {
                        ExecuteActionWithTracking(() =>
                        {
                            OpenWebsite(FeatureConstant.AccessFunction3);
                        }, FeatureConstant.AccessFunction3);
                    }
                });
            }

            return result;
        }

        /// <summary>
        /// Reads the link and the InAppBrowser flag for the feature. When the flag is true the link
        /// is shown in the in-app ExternalHeaderPage, and when false it is handed to
        /// OpenMobileBrowser.
        /// </summary>
        private void OpenWebsite(string feature)
        {
            var link = Configs.GetExternalWebLink(feature);
            if (Configs.Features[feature].InAppBrowser)
            {
                Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, link);
            }
            else
            {
                OpenMobileBrowser?.Invoke(link);
            }
        }

        /// <summary>
        /// Builds at most two sub-tabs in fixed order, and stores the list in SubTabItems before
        /// returning it.
        /// </summary>
        public List<SubTabItem> GetToolBoxTabItems()
        {
            var result = new List<SubTabItem>();

            // Gated on this literal key, while the title is read from the FreeConcierge feature's
            // ParentMenuName.
            if (Configs.IsFeatureEnabled("302_"))
            {
                result.Add(new SubTabItem
                {
                    Title = Configs.Features[FeatureConstant.FreeConcierge].ParentMenuName,
                    ContentType = (int)ScreenKey.RoadsideAssistanceOthers
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.ConciergeServices))
            {
                // The external page receives the ConciergeServices link as its single parameter,
                // and Feature records the key on the tab.
                result.Add(new SubTabItem
                {
                    Title = Configs.Features[FeatureConstant.ConciergeServices].Name,
                    ContentType = (int)ScreenKey.ExternalPage,
                    Parameters = new object[] {Configs.GetExternalWebLink(FeatureConstant.ConciergeServices)},
                    Feature = FeatureConstant.ConciergeServices
                });
            }

            SubTabItems = result;
            return result;
        }
    }
}
