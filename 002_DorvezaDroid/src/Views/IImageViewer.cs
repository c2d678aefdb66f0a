/*
 * Android image viewer contract: the core viewer over ImageViewer.Model plus a settable menu item
 * adapter.
 */
using Dorveza.Core.Interfaces.Views;

using static Dorveza.Droid.Views.ImageViewer;

namespace Dorveza.Droid.Views
{
    public interface IImageViewer : Dorveza.Core.Interfaces.Views.IImageViewer<Model>
    {
        MenuItemAdapter MenuAdapter { get; set; }
    }
}
