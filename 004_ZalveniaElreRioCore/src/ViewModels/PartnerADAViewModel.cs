/*
 * Exposes a fixed login page address for the screen bound to it.
 */
using Dorveza.Core.ViewModels;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class PartnerADAViewModel : BaseViewModel
    {
        public string Url => "https://webapp.your.md/login";
    }
}
