/*
 * A navigable screen with an int key, flags for root, caching, back navigation and new instances,
 * and the parameter and animation it is shown with.
 */
using Dorveza.Core.Definition.Enums;

namespace Dorveza.Core.Interfaces.Views
{
    public interface IScreen : ICanNavigate
    {
        int Key { get; set; }

        bool IsRoot { get; set; }

        bool NoCache { get; set; }

        bool IsNavigateBack { get; set; }

        object NavigationParameter { get; set; }
		
        AnimationType AnimationType { get; set; }
		
        bool IsCreatedAsANewInstance { get; set; }
		
        bool ShouldBeRefreshed(object parameter);
		
        void OnRefreshScreen(object parameter);
    }
}
