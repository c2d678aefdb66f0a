/*
 * Menu button data: a title, a resource name and a callback action.
 */
using System;
namespace Dorveza.Core.Interfaces.Views
{
    public interface IMenuButton
    {
        string Title { get; set; }
        string ResourceName { get; set; }
        Action CallbackAction { get; set; }
    }
}
