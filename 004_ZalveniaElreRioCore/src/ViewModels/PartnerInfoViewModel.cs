/*
 * Exposes a fixed external web address for the partner information page.
 */
using Dorveza.Core.ViewModels;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class PartnerInfoViewModel : BaseViewModel
    {
        public string Url { get => "https://www.healthpartner.example/healthcareservices"; }
    }
}
