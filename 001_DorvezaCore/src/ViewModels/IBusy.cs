/*
 * Settable flag telling whether the implementing view model is busy.
 */
namespace Dorveza.Core.ViewModels
{
    public interface IBusy
    {
        bool IsBusy { get; set; }
    }
}
