/*
 * Supplies the quick-access tabs and the nearby-clinic list behind them. While its messages are
 * registered, a broadcast carrying a location and clinics stores the location and refills Clinics.
 * CheckIn then uses that stored location to record a clinic check-in and keep its id in AppData.
 * It also holds MissingFields and DependentsCount for IMembershipInfoObservable, which a profile
 * container can write through that interface. GetTabItems passes this instance to the clinic and
 * profile widgets.
 */
using Dorveza.Core;
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Core.Models;
using Dorveza.Core.Services.RF;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.Services.DTOs;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class QuickAccessViewModel : BaseViewModel, IMembershipInfoObservable
    {
        #region Definitions

        private SmartCollection<ClinicInfo> _clinics = new SmartCollection<ClinicInfo>();
        /// <summary>
        /// Set only by the membership-card message. The check-in command reads its coordinates, so
        /// that message must arrive before CheckIn is called.
        /// </summary>
        private Xamarin.Essentials.Location CurrentLocation;

        #endregion

        #region Manager

        private ClinicManager _clinicManager;
        public ClinicManager ClinicManager => _clinicManager ?? (_clinicManager = ServiceLocator.Current.GetInstance<ClinicManager>());

        #endregion

        #region Models

        private Membership membership;
        public Membership Membership
        {
            get { return membership; }
            set { Set(ref membership, value); }
        }

        private Dictionary<string, bool> missingFields;
        public Dictionary<string, bool> MissingFields
        {
            get { return missingFields; }
            set { Set(ref missingFields, value); }
        }

        private Dictionary<string, bool> _myPlannerMissingFields;
        public Dictionary<string, bool> MyPlannerMissingFields
        {
            get
            {
                return _myPlannerMissingFields;
            }
            set { Set(ref _myPlannerMissingFields, value); }
        }

        /// <summary>
        /// A plain property, so unlike the maps above it raises no change notification when
        /// written.
        /// </summary>
        public int DependentsCount { get; set; }

        public SmartCollection<ClinicInfo> Clinics
        {
            get { return _clinics; }
            set { Set(ref _clinics, value); }
        }

        #endregion

        public override void RegisterMessages()
        {
            base.RegisterMessages();
            // The handler is bound to this key and tuple type, and UnregisterMessages must pass
            // the same pair to remove it.
            Messenger.Default.Register<(Xamarin.Essentials.Location location, IEnumerable<ClinicInfo> clinicInfos)>(this, "ASSIGN_CLINICS_FROM_MEMBERSHIPCARD", AssignDataFromMembershipCard);
        }

        public override void UnregisterMessages()
        {
            base.UnregisterMessages();
            Messenger.Default.Unregister<(Xamarin.Essentials.Location location, IEnumerable<ClinicInfo> clinicInfos)>(this, "ASSIGN_CLINICS_FROM_MEMBERSHIPCARD", AssignDataFromMembershipCard);
        }

        private void AssignDataFromMembershipCard((Xamarin.Essentials.Location location, IEnumerable<ClinicInfo> clinicInfos) data)
        {
            CurrentLocation = data.location;
            SetData(data.clinicInfos);
        }

        public void SetData(IEnumerable<ClinicInfo> data)
        {
            // Runs under the base class lock so that concurrent deliveries do not interleave. Null
            // data swaps in a new empty collection through the setter. Other data refills the
            // existing collection in place, which keeps the same instance, so the change
            // notification is raised by hand.
            lock (_locker)
            {
                if (data == null)
                {
                    Clinics = new SmartCollection<ClinicInfo>();
                    return;
                }
                Clinics?.Reset(data);
                RaisePropertyChanged("Clinics");
            }
        }

        #region Functions

        public void ShowDependantsCard(ClinicInfo clinicInfo)
        {
            Messenger.Default.Send(clinicInfo, "SHOW_DEPENDANT_CARD");
        }

        private RelayCommand<ClinicInfo> _checkInNewClinicCommand;
        public RelayCommand<ClinicInfo> CheckInNewClinicCommand
        {
            get
            {
                return _checkInNewClinicCommand ?? (_checkInNewClinicCommand =
                new RelayCommand<ClinicInfo>((ClinicInfo clinicInfo) =>
                {
                    // The clinic is stored in AppData before the call, whether or not the check-in
                    // succeeds. The current location's coordinates are narrowed to float to match
                    // the clinic's.
                    AppData.Instance.ClinicInfo = clinicInfo;
                    var checkInResponse = ClinicManager.CheckInNewClinic(
                        clinicInfo.Id,
                        (float)CurrentLocation.Latitude,
                        (float)CurrentLocation.Longitude,
                        clinicInfo.Latitude,
                        clinicInfo.Longitude);
                    if (checkInResponse.IsSuccess)
                    {
                        // The response's Id is kept when present; otherwise its SessionId is used.
                        AppData.Instance.CheckInId = checkInResponse.Id == null ? checkInResponse.SessionId : checkInResponse.Id;
                    }
                }));
            }
        }
        public void CheckIn(ClinicInfo clinicInfo)
        {
            CheckInNewClinicCommand.ExecuteAsync(clinicInfo, this);
        }
        #endregion

        /// <summary>
        /// Builds up to three tabs in a fixed order, each only when its feature is enabled. The
        /// clinics and profile widgets receive this view model as their parameter, and the feeds
        /// tab gets none.
        /// </summary>
        public List<SubTabItem> GetTabItems()
        {
            var configs = SimpleIoc.Default.GetInstance<IBrandingConfigs>();
            var tabItems = new List<SubTabItem>();
            if (configs.IsFeatureEnabled(FeatureConstant.MembershipCard))
            {
                tabItems.Add(new SubTabItem
                {
                    Title = configs.Features[FeatureConstant.MembershipCard].Name,
                    ContentType = (int)ScreenKey.WidgetNearbyClinics,
                    Parameters = new object[] { this },
                });
            }

            if (configs.IsFeatureEnabled(FeatureConstant.MyProfile))
            {
                tabItems.Add(new SubTabItem
                {
                    Title = configs.Features[FeatureConstant.MyProfile].Name,
                    ContentType = (int)ScreenKey.WidgetKYCPanel,
                    Parameters = new object[] { this },
                });
            }
            if (configs.IsFeatureEnabled(FeatureConstant.MyInsurance))
            {
                tabItems.Add(new SubTabItem
                {
                    Title = configs.Features[FeatureConstant.MyInsurance].Name,
                    ContentType = (int)ScreenKey.WidgetTandingFeeds,
                });
            }
            return tabItems;
        }
    }
}
