/*
 * A view model with no members of its own; everything comes from BaseViewModel.
 */
using Dorveza.Core.ViewModels;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class TermConditionViewModel : BaseViewModel
    {
    }
}
