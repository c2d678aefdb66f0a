/*
 * Empty view model with no state or commands beyond its base class.
 */
using Dorveza.Core.ViewModels;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class DummyViewModel : BaseViewModel
    {
        public DummyViewModel()
        {
        }
    }
}
