/*
 * Exposes a settable navigator so implementers can move between pages.
 */
using GalaSoft.MvvmLight.Views;

namespace Dorveza.Core.Interfaces.Views
{
    public interface ICanNavigate
    {
        INavigator Navigator { get; set;}
    }
}
