/*
 * Titled loading indicator; show and hide accept optional completion callbacks.
 */
using System;
namespace Dorveza.Core.Interfaces.Views
{
    public interface ILoading
    {
        string Title { get; set; }

        void Show(Action onCompleted = null);
        void Hide(Action onCompleted = null);
    }
}
