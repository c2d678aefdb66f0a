/*
 * Setup prepares a navigator; Decorate applies configuration to a screen.
 */
namespace Dorveza.Core.Interfaces.Views
{
    public interface INavigationConfig
    {
        void Setup(INavigator nav);

        void Decorate(IScreen screen);
    }
}
