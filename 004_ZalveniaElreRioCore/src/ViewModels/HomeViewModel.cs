/*
 * Gives the home screen two contact actions: one opens WhatsApp towards a concierge number, the
 * other hands a phone number to the navigator.
 */
using Dorveza.Core.Definition;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class HomeViewModel : BaseWithAnalyticsViewModel
    {
        private readonly IWhatsAppService whatsAppService;

        public HomeViewModel() : base()
        {
            whatsAppService = ServiceLocator.Current.GetInstance<IWhatsAppService>();
        }

        public void OpenWhatsApp()
        {
            var brandingConfig = ServiceLocator.Current.GetInstance<IBrandingConfigs>();
            // The number is the branding configs' ContactConcierge entry when one exists,
            // otherwise the fixed fallback. If no WhatsApp service was resolved, nothing is sent.
            whatsAppService?.Send(new WhatsAppDataModel() { PhoneNumber = brandingConfig.HasConfig("ContactConcierge") ? brandingConfig.OtherConfigs["ContactConcierge"] : "+65 55501234" });
        }

        public void Call(string phoneNumber)
        {
            // A null or empty number is ignored, so no navigation happens.
            if (!string.IsNullOrEmpty(phoneNumber))
            {
                Navigator.NavigateExternal(phoneNumber);
            }
        }
    }

    
}
