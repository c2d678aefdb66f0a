/*
 * Toolbar that mirrors a HeaderViewModel: assigning a view model binds its Title to the toolbar
 * title and rebuilds the right-side menu whenever RightButtons changes. Each MenuButton becomes a
 * menu item whose id equals its position in the list. Its callback is stored in
 * _menuItemClickCallbacks, so OnMenuItemClick can look it up by that id. The navigation icon click
 * is forwarded to the view model's left-button handler once Initialize has registered the
 * listener.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.ViewModels;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Helpers;

namespace Dorveza.Droid.Views
{
    public class HeaderView : Toolbar, View.IOnClickListener, IMenuItemOnMenuItemClickListener
    {
        public HeaderView(Context context) : base(context) { }

        public HeaderView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected HeaderViewModel _viewModel;

        public HeaderViewModel ViewModel
        {
            get { return _viewModel; }
            set { SetViewModel(value); }
        }

        protected readonly List<Binding> _bindings = new List<Binding>();

        /// <summary>
        /// Callbacks for the current menu items; its count also tells RemoveAllItems how many item
        /// ids to remove.
        /// </summary>
        protected readonly List<System.Action> _menuItemClickCallbacks = new List<System.Action>();

        public void Initialize()
        {
            SetNavigationOnClickListener(this);
        }

        protected void SetBindings()
        {
            this.SetBinding(() => ViewModel.Title).WhenSourceChanges(() => Title = ViewModel.Title).AttachTo(_bindings);
            this.SetBinding(() => ViewModel.RightButtons).WhenSourceChanges(() => {
                    RemoveAllItems();
                    // Cleared only after RemoveAllItems, which reads the callback count to know
                    // which ids to remove.
                    _menuItemClickCallbacks.Clear();
                    if (ViewModel.RightButtons == null)
                        return;

                    AddItems(ViewModel.RightButtons);
                }).AttachTo(_bindings);
        }

        private void AddItems(System.Collections.ObjectModel.ObservableCollection<IMenuButton> buttons)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                var button = ViewModel.RightButtons[i];
                // Entries that are null or of another IMenuButton type are skipped and get no menu
                // item.
                if (button != null && button is MenuButton)
                {
                    var castedItem = button as MenuButton;
                    // Item id and order both equal the list index, e.g. the third button gets id
                    // 2, which OnMenuItemClick later uses to find its callback.
                    var item = Menu.Add(0, i, i, castedItem.Title);

                    item.SetShowAsActionFlags(castedItem.ShowAsAction);

                    item.SetOnMenuItemClickListener(this);

                    // Looks up the icon by drawable name in the app package; GetIdentifier returns
                    // 0 when no drawable matches.
                    var imageResource = Resources.GetIdentifier(castedItem.ResourceName, "drawable", Context.PackageName);
                    item.SetIcon(imageResource);

                    if (castedItem.ActionViewId != null)
                    {
                        // With an action view, the item shows that layout, so the layout's click
                        // is wired to the callback directly.
                        MenuItemCompat.SetActionView(item, castedItem.ActionViewId.Value);
                        item.ActionView.Click += (sender, e) =>
                        {
                            castedItem.CallbackAction();
                        };
                    }

                    _menuItemClickCallbacks.Add(castedItem.CallbackAction);
                }
            }
        }

        private void RemoveAllItems()
        {

            for (int i = 0; i < _menuItemClickCallbacks.Count; i++)
            {
                if (Menu != null)
                {
                    // RemoveItem removes by item id, and the ids from AddItems run upward from 0,
                    // so removing ids 0 to count-1 clears the items added last time.
                    Menu.RemoveItem(i);
                }
            }
        }

        private void SetViewModel(HeaderViewModel viewModel)
        {
            if (viewModel != _viewModel)
            {
                _viewModel = viewModel;

                if (_viewModel != null)
                {
                    // Bindings are created as soon as a non-null view model is assigned; there is
                    // no separate binding step.
                    SetBindings();
                }
            }
        }

        public void OnClick(View v)
        {
            // Null is passed as the argument for the left button click.
            ViewModel.OnLeftButtonClicked(null);
        }

        public bool OnMenuItemClick(IMenuItem item)
        {
            _menuItemClickCallbacks[item.ItemId]?.Invoke();
            // Returning true marks the click as handled.
            return true;
        }
    }

    public class MenuButton : IMenuButton
    {
        public string ResourceName { get; set; }
        public string Title { get; set; }
        public Android.Views.ShowAsAction ShowAsAction { get; set; }
        public System.Action CallbackAction { get; set; }
        public int? ActionViewId { get; set; }
    }
}
