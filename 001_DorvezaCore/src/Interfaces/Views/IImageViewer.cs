/*
 * Shows a sequence of models starting at a position; the close callbacks receive an int.
 */
using System;
using System.Collections.Generic;

namespace Dorveza.Core.Interfaces.Views
{
    public interface IImageViewer<TModel>
    {
        void Show(IEnumerable<TModel> models, int position = 0, Action<int> onClosed = null);

        void Hide(Action<int> onClosed = null);

        bool IsVisible { get; set; }
    }
}
