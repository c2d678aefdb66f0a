/*
 * Exposes a fixed tele-consultation page address for the screen bound to it.
 */
using Dorveza.Core.ViewModels;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class TeleConsultationViewModel : BaseViewModel
    {
        public string Url => "https://www.sata.com.sg/tele-consultation/";
    }
}
