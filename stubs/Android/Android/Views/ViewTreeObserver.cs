// Stands in for android.view.ViewTreeObserver: keeps its listeners; nothing is drawn, so no
// pre-draw pass calls them.
using System.Collections.Generic;

namespace Android.Views
{
    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        private readonly List<IOnPreDrawListener> _preDrawListeners = new List<IOnPreDrawListener>();

        public void AddOnPreDrawListener(IOnPreDrawListener listener) => _preDrawListeners.Add(listener);

        public void RemoveOnPreDrawListener(IOnPreDrawListener victim) => _preDrawListeners.Remove(victim);

        public interface IOnPreDrawListener
        {
            bool OnPreDraw();
        }
    }
}
