/*
 * Backs one agent row in an agent list, turning taps into navigation, WhatsApp messages, phone
 * calls and contact-sharing. The constructor resolves its services from the service locator and
 * reads three feature flags once, so later config changes do not reach an existing row. Callers
 * must set Agent before using most members, and must call UpdateURLBtnAndPublicationBtnPosition
 * before binding the two URL buttons and PublicationsBtnPosition. Contact sharing relies on
 * InitCommands having created the private select-contact command. That command asks for the
 * contacts permission before it opens the picker.
 */
using System;
using System.Threading.Tasks;
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.ServiceLocation;
using FeatureConstant = Zalvenia.ElreRio.Core.Definition.FeatureConstant;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Xamarin.Essentials;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class AgentListItemViewModel : BaseViewModel
    {
        private string _url1Name;

        private string _url2Name;

        private string _url1;

        private string _url2;

        private bool _url2Hidden;

        private bool _url1Hidden;

        private int _grabpayPosition;

        private IBrandingConfigs _configs;

        /// <summary>
        /// Resolved on first access and cached, so the constructor's flag reads all use the same
        /// instance.
        /// </summary>
        public IBrandingConfigs Configs => _configs ?? (_configs = ServiceLocator.Current.GetInstance<IBrandingConfigs>());

        /// <summary>
        /// Holds 1, 2 or 3, computed from the number of visible URL buttons in
        /// UpdateURLBtnAndPublicationBtnPosition.
        /// </summary>
        public int PublicationsBtnPosition { get; set; }

        /// <summary>
        /// Most command handlers dereference Agent without a null check, so it must be assigned
        /// before any of them run.
        /// </summary>
        public Agent Agent { get; set; }

        private RelayCommand _navigateToAgentDetailsForm;

        private RelayCommand _navigateToChattingCommand;

        private RelayCommand _navigateToMessageChattingCommand;

        private RelayCommand<string> _navigateToAgentBookingsCommand;

        private RelayCommand<Action<Contact>> _selectContactCommand;

        private RelayCommand<string> _callCommand;

        private readonly IWhatsAppService whatsAppService;

        private readonly IContactSelector contactSelector;

        private bool _membershipCardAvailable;

        public bool Url2Hidden => _url2Hidden;

        public bool Url1Hidden => _url1Hidden;

        public string Url1Name => _url1Name;

        public string Url2Name => _url2Name;

        private ClinicManager _clinicManager;

        public ClinicManager ClinicManager => _clinicManager ?? (_clinicManager = ServiceLocator.Current.GetInstance<ClinicManager>());

        private RelayCommandEx<CheckIn> _getCurrentCheckInCommand;

        /// <summary>
        /// Created once and wraps ClinicManager.GetCurrentCheckIn; ShowDialogBeforePayment consumes
        /// its result through a callback.
        /// </summary>
        public RelayCommandEx<CheckIn> GetCurrentCheckInCommand => _getCurrentCheckInCommand ?? (_getCurrentCheckInCommand =
                   new RelayCommandEx<CheckIn>(() => ClinicManager.GetCurrentCheckIn()));

        public RelayCommand NavigateToAgentDetailsCommand => _navigateToAgentDetailsForm ?? (_navigateToAgentDetailsForm = new RelayCommand(delegate
        {
            Navigator.NavigateTo((int)ScreenKey.AgentDetails, Agent);
        }));

        /// <summary>
        /// A null or empty number does nothing; any other string goes unchanged to the navigator's
        /// external handler.
        /// </summary>
        public RelayCommand<string> CallCommand => _callCommand ?? (_callCommand = new RelayCommand<string>(delegate (string numnber)
        {
            if (!string.IsNullOrEmpty(numnber))
            {
                Navigator.NavigateExternal(numnber);
            }
        }));

        public bool IsShowBookingButton { get; set; }

        private RelayCommand _openGrabPayCommand;

        public RelayCommand OpenGrabPayCommand => _openGrabPayCommand ?? (_openGrabPayCommand = new RelayCommand(NavigateToPayWithGrab));

        public AgentListItemViewModel()
        {
            whatsAppService = ServiceLocator.Current.GetInstance<IWhatsAppService>();
            contactSelector = ServiceLocator.Current.GetInstance<IContactSelector>();
            // These flags are snapshots taken at construction. _membershipCardAvailable gates
            // NavigateToAgentQuote, and the other two are exposed for binding.
            _membershipCardAvailable = Configs.IsFeatureEnabled(FeatureConstant.MembershipCard);
            ContactAvailable = Configs.IsFeatureEnabled(FeatureConstant.Community);
            IsShowBookingButton = Configs.IsFeatureEnabled(FeatureConstant.AgentListDisplayBookingButton);
        }

        /// <summary>
        /// Does nothing when the membership card feature is off.
        /// </summary>
        public void NavigateToAgentQuote()
        {
            if (_membershipCardAvailable)
            {
                Navigator.NavigateTo((int)ScreenKey.AgentProfileForm, Agent);
            }
        }

        public void NavigateToPublications()
        {
            Navigator.NavigateTo((int)ScreenKey.Publications, Agent.UserId);
        }

        private void NavigateToPayWithGrab()
        {
            // Builds the pay-later payload by copying four agent fields, instead of handing the
            // Agent object itself to the next screen.
            AgentActiveBNPL agent = new AgentActiveBNPL
            {
                AgentId = Agent.AgentId,
                UserId = Agent.UserId,
                Name = Agent.FullName,
                Percentage = Agent.Percentage
            };
            Navigator.NavigateTo((int)ScreenKey.PayLater, agent);
        }

        public RelayCommand NavigateToChattingCommand => _navigateToChattingCommand ?? (_navigateToChattingCommand =
                   new RelayCommand(delegate
                   {
                       // The null-conditional call means a missing WhatsApp service silently sends
                       // nothing.
                       whatsAppService?.Send(new WhatsAppDataModel
                       {
                           PhoneNumber = Agent.PhoneNumber
                       });
                   }));

        public RelayCommand NavigateToMessageChattingCommand => _navigateToMessageChattingCommand ?? (_navigateToMessageChattingCommand = new RelayCommand(delegate
        {
            Navigator.NavigateTo((int)ScreenKey.Chatting, Agent);
        }));

        /// <summary>
        /// Navigates with the agentId the caller passes in, not Agent.AgentId, so
        /// NavigateToAgentBookings controls which agent's bookings open.
        /// </summary>
        public RelayCommand<string> NavigateToAgentBookingsCommand => _navigateToAgentBookingsCommand ?? (_navigateToAgentBookingsCommand = new RelayCommand<string>(delegate (string agentId)
        {
            Navigator.NavigateTo((int)ScreenKey.MyBookings, agentId);
        }));

        public int GrabpayPosition => _grabpayPosition;

        public bool ContactAvailable { get; set; }

        protected override void InitCommands()
        {
            base.InitCommands();
            // Runs as an async delegate. If the permission is not granted it returns before the
            // picker opens, so onContactSelected is never invoked.
            _selectContactCommand = new RelayCommand<Action<Contact>>(async delegate (Action<Contact> onContactSelected)
            {
                if (await CheckAndRequestContactPermission() != PermissionStatus.Granted)
                {
                    return;
                }
                contactSelector?.SelectContact(onContactSelected);
            });
        }

        /// <summary>
        /// The callback runs only after a contact is picked. It builds a referral link and sends it
        /// to the chosen contact's number through WhatsApp.
        /// </summary>
        public void SelectAndShareContact()
        {
            _selectContactCommand.Execute(delegate (Contact contact)
            {
                IBrandingConfigs instance = SimpleIoc.Default.GetInstance<IBrandingConfigs>();
                // Uses the configured FastKyc link as a format template when one exists and the
                // built-in template otherwise. Agent.ReferenceNumber fills {0} and the signed-in
                // user's id fills {1}.
                string value = string.Format((instance.HasConfig("FastKyc") ? instance.GetExternalWebLink("FastKyc") : "https://member.portal.example/partner/home?referralCode={0}&customerUserId={1}"), Agent.ReferenceNumber, AppData.Instance.User.UserId);
                string message = "I joined the community of " + Agent.FullName + " from " + Agent.CompanyName + " to enjoy healthcare, lifestyle incentives and stay in touch with its membership program! Tap to join as well through this referral link: " + value;
                whatsAppService?.Send(new WhatsAppDataModel
                {
                    PhoneNumber = contact.PhoneNumber,
                    Message = message
                });
            });
        }

        /// <summary>
        /// Returns Granted at once. On iOS a Denied status is returned as is, without a new
        /// request. Every other status, including Denied on other platforms, leads to a request
        /// whose result is returned.
        /// </summary>
        public async Task<PermissionStatus> CheckAndRequestContactPermission()
        {
            PermissionStatus currentStatus = await Permissions.CheckStatusAsync<Permissions.ContactsRead>();
            if (currentStatus == PermissionStatus.Granted)
            {
                return currentStatus;
            }
            if (currentStatus == PermissionStatus.Denied && DeviceInfo.Platform == DevicePlatform.iOS)
            {
                return currentStatus;
            }
            currentStatus = await Permissions.RequestAsync<Permissions.ContactsRead>();
            return currentStatus;
        }

        public void OpenUrl1()
        {
            OpenUrl(_url1Name, _url1);
        }

        public void OpenUrl2()
        {
            OpenUrl(_url2Name, _url2);
        }

        /// <summary>
        /// Fetches the current check-in only when either the check-in id or the clinic info is
        /// missing. A null check-in leaves AppData unchanged. Otherwise the id is stored and the
        /// clinic detail is looked up by the check-in's FullertonId.
        /// </summary>
        private void ShowDialogBeforePayment()
        {
            if (AppData.Instance.CheckInId == null || AppData.Instance.ClinicInfo == null)
            {
                GetCurrentCheckInCommand.ExecuteAsync(delegate (CheckIn info)
                {
                    if (info != null)
                    {
                        AppData.Instance.CheckInId = info.Id;
                        ClinicInfo clinicDetail = ClinicManager.GetClinicDetail(info.FullertonId);
                        AppData.Instance.ClinicInfo = clinicDetail;
                    }
                });
            }
        }

        /// <summary>
        /// An empty or null URL shows a message naming the slot, such as "E-store URL is not
        /// configured", instead of navigating.
        /// </summary>
        private void OpenUrl(string name, string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, url);
            }
            else
            {
                base.DialogService.ShowMessage(name + " URL is not configured", string.Empty);
            }
        }

        public void NavigateToAgentBookings(string agentId)
        {
            NavigateToAgentBookingsCommand.Execute(agentId);
        }

        /// <summary>
        /// Fills the two URL slots from the agent. When a Calendy URL exists it takes slot 1 and
        /// the e-store takes slot 2. Otherwise the e-store moves to slot 1 and slot 2 is always
        /// hidden.
        /// </summary>
        public void UpdateURLBtnAndPublicationBtnPosition()
        {
            if (!string.IsNullOrEmpty(Agent.CalendyUrl))
            {
                _url1Name = "Calendy";
                _url1 = Agent.CalendyUrl;
                _url1Hidden = false;
                _url2Name = "E-store";
                _url2Hidden = string.IsNullOrEmpty(Agent.EStoreUrl);
                _url2 = Agent.EStoreUrl;
            }
            else
            {
                _url1Name = "E-store";
                _url1Hidden = string.IsNullOrEmpty(Agent.EStoreUrl);
                _url1 = Agent.EStoreUrl;
                _url2Name = "";
                _url2Hidden = true;
                _url2 = "";
            }
            // Worked cases: Calendy and e-store both set gives 3; only Calendy gives 2; only
            // e-store gives 2; neither gives 1, because slot 1 is hidden.
            PublicationsBtnPosition = (_url1Hidden ? 1 : (_url2Hidden ? 2 : 3));
        }
    }
}
