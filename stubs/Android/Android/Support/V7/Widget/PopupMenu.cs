// Stands in for the support library's PopupMenu: a menu anchored to a view, shown until an item
// is picked or it is dismissed.
using Android.Content;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public class PopupMenu : Java.Lang.Object
    {
        private IOnMenuItemClickListener _onMenuItemClickListener;
        private IOnDismissListener _onDismissListener;

        public PopupMenu(Context context, View anchor)
        {
            Anchor = anchor;
            Menu = new Menu(context);
        }

        internal View Anchor { get; }

        internal bool IsShowing { get; private set; }

        public IMenu Menu { get; }

        public void SetOnMenuItemClickListener(IOnMenuItemClickListener listener) => _onMenuItemClickListener = listener;

        public void SetOnDismissListener(IOnDismissListener listener) => _onDismissListener = listener;

        /// <summary>
        /// Only marks the menu as showing; nothing is displayed, whereas the library opens a popup
        /// anchored to the view.
        /// </summary>
        public void Show() => IsShowing = true;

        public void Dismiss()
        {
            if (IsShowing)
            {
                IsShowing = false;
                _onDismissListener?.OnDismiss(this);
            }
        }

        public interface IOnMenuItemClickListener
        {
            bool OnMenuItemClick(IMenuItem item);
        }

        public interface IOnDismissListener
        {
            void OnDismiss(PopupMenu menu);
        }
    }
}
