/*
 * Bare view model that adds only a private portal address constant to BaseViewModel.
 */
using Dorveza.Core.ViewModels;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class InsurancePortalViewModel : BaseViewModel
    {
        private const string InsurerPortalUrl = "https://www.portal.example/portal.html";
    }
}
