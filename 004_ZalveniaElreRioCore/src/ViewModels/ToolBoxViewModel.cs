using System.Collections.Generic;
using Dorveza.Core.Definition;
using Dorveza.Core.Models;
using GalaSoft.MvvmLight.Ioc;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    /// <summary>
    /// Builds the toolbox grid and sub-tabs from branding configuration; each entry appears only
    /// when its feature code is enabled.
    /// </summary>
    public class ToolBoxViewModel : HomeViewModel
    {
        private IBrandingConfigs _configs;

        /// <summary>
        /// Resolved lazily from the IoC container on first use, so the container must be set up
        /// before any grid or tab items are built.
        /// </summary>
        public IBrandingConfigs Configs => _configs ??
                                                 (_configs = SimpleIoc.Default.GetInstance<IBrandingConfigs>());

        public List<SubTabItem> SubTabItems { get; set; }

        /// <summary>
        /// Set by the view; when left null, the feature "302" tile does nothing on tap.
        /// </summary>
        public System.Action OpenCallDialog { get; set; }

        /// <summary>
        /// Set by the view; when null, features "309" to "311" configured for an external browser
        /// open nothing.
        /// </summary>
        public System.Action<string> OpenMobileBrowser { get; set; }

        /// <summary>
        /// Tile order follows the order of the checks below, not the numeric order of the feature
        /// codes ("308" comes before "307").
        /// </summary>
        public List<GridItem> GetToolBoxGridItems()
        {
            var result = new List<GridItem>();
            if (Configs.IsFeatureEnabled("302"))
            {
                // Features["302"] is indexed directly, so an enabled feature with no entry in
                // Features throws here; only "309" to "311" and "314" fall back to a default name.
                result.Add(new GridItem
                {
                    Title = Configs.Features["302"].Name,
                    Icon = "ic_conceirge",
                    IconUrl = Configs.GetLogoUrl("302"),
                    OnClick = () => { OpenCallDialog?.Invoke(); }
                });
            }

            if (Configs.IsFeatureEnabled("312"))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features["312"].Name,
                    Icon = "icon_mypartnercontacts",
                    IconUrl = Configs.GetLogoUrl("312"),
                    OnClick = () => Navigator.NavigateTo((int)ScreenKey.Partners, true)
                });
            }

            if (Configs.IsFeatureEnabled("303"))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features["303"].Name,
                    Icon = "ic_roadside",
                    IconUrl = Configs.GetLogoUrl("303"),
                    OnClick = () =>
                    {
                        // Only "303", "304" and "309" to "311" go through tracking, each under its
                        // own feature code; the other tiles navigate without it.
                        ExecuteActionWithTracking(() =>
                        {
                            Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, Configs.GetExternalWebLink("303"));
                        }, "303");
                    }
                });
            }

            if (Configs.IsFeatureEnabled("304"))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features["304"].Name,
                    Icon = "ic_weather",
                    IconUrl = Configs.GetLogoUrl("304"),
                    OnClick = () =>
                    {
                        ExecuteActionWithTracking(() =>
                        {
                            Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, Configs.GetExternalWebLink("304"));
                        }, "304");
                    }
                });
            }

            if (Configs.IsFeatureEnabled("305"))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features["305"].Name,
                    Icon = "ic_safe",
                    IconUrl = Configs.GetLogoUrl("305"),
                    OnClick = () => Navigator.NavigateTo((int)ScreenKey.SafeDriverTracker)
                });
            }

            if (Configs.IsFeatureEnabled("306"))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features["306"].Name,
                    Icon = "ic_insurer_portal",
                    IconUrl = Configs.GetLogoUrl("306"),
                    OnClick = () => Navigator.NavigateTo((int)ScreenKey.Main, "SET_MY_INSURANCE_TAB")
                });
            }

            // Unlike "303" and "304", this web link opens in the in-app browser without tracking.
            if (Configs.IsFeatureEnabled("308"))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features["308"].Name,
                    Icon = "ic_haze_map",
                    IconUrl = Configs.GetLogoUrl("308"),
                    OnClick = () => { Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, Configs.GetExternalWebLink("308")); }
                });
            }

            if (Configs.IsFeatureEnabled("307"))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features["307"].Name,
                    Icon = "ic_toolbox",
                    IconUrl = Configs.GetLogoUrl("307"),
                    OnClick = () => Navigator.NavigateTo((int)ScreenKey.ToolBoxVehicleCheckUp)
                });
            }

            if (Configs.IsFeatureEnabled("314"))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features.GetNameOrDefault("314", "My Bookings"),
                    Icon = "ic_booking",
                    IconUrl = Configs.GetLogoUrl("314"),
                    OnClick = () => Navigator.NavigateTo((int)ScreenKey.MyBookings)
                });
            }

            if (Configs.IsFeatureEnabled("309"))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features.GetNameOrDefault("309", "Functionality 1"),
                    Icon = "ic_services_function",
                    IconUrl = Configs.GetLogoUrl("309"),
                    OnClick = () =>
                    {
                        ExecuteActionWithTracking(() =>
                        {
                            OpenWebsite("309");
                        }, "309");
                    }
                });
            }

            if (Configs.IsFeatureEnabled("310"))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features.GetNameOrDefault("310", "Functionality 2"),
                    Icon = "ic_services_function",
                    IconUrl = Configs.GetLogoUrl("310"),
                    OnClick = () =>
                    {
                        ExecuteActionWithTracking(() =>
                        {
                            OpenWebsite("310");
                        }, "310");
                    }
                });
            }

            if (Configs.IsFeatureEnabled("311"))
            {
                result.Add(new GridItem
                {
                    Title = Configs.Features.GetNameOrDefault("311", "Functionality 3"),
                    Icon = "ic_services_function",
                    IconUrl = Configs.GetLogoUrl("311"),
                    OnClick = () =>
                    {
                        ExecuteActionWithTracking(() =>
                        {
                            OpenWebsite("311");
                        }, "311");
                    }
                });
            }

            return result;
        }

        /// <summary>
        /// Chooses the in-app browser or the device browser from the feature's InAppBrowser flag;
        /// the link is read before the flag.
        /// </summary>
        private void OpenWebsite(string feature)
        {
            var link = Configs.GetExternalWebLink(feature);
            // Indexed directly, so a feature code missing from Features throws even though the
            // name lookup above has a default.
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
        /// Builds the sub-tabs and also stores them in SubTabItems, so that property only holds the
        /// result of the latest call.
        /// </summary>
        public List<SubTabItem> GetToolBoxTabItems()
        {
            var result = new List<SubTabItem>();

            // Enablement is checked under "302_" while the title comes from the "302" entry, so
            // the two keys are configured separately.
            if (Configs.IsFeatureEnabled("302_"))
            {
                result.Add(new SubTabItem
                {
                    Title = Configs.Features["302"].ParentMenuName,
                    ContentType = (int)ScreenKey.RoadsideAssistanceOthers
                });
            }

            if (Configs.IsFeatureEnabled("301"))
            {
                result.Add(new SubTabItem
                {
                    Title = Configs.Features["301"].Name,
                    ContentType = (int)ScreenKey.ExternalPage,
                    Parameters = new object[] {Configs.GetExternalWebLink("301")},
                    Feature = "301"
                });
            }

            SubTabItems = result;
            return result;
        }
    }
}
