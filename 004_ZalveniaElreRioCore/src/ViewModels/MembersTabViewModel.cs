/*
 * Declares an empty view model that adds nothing beyond what BaseViewModel provides.
 */
using Dorveza.Core.ViewModels;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MembersTabViewModel : BaseViewModel
    {
    }
}
