using System.Collections.ObjectModel;
using Dorveza.Core.Interfaces.Views;

namespace Dorveza.Core.ViewModels
{
    /// <summary>
    /// What a screen's header shows: its title and right-side menu buttons. The left button goes
    /// back.
    /// </summary>
    public class HeaderViewModel : BaseViewModel
    {
        private string _title;
        private ObservableCollection<IMenuButton> _rightButtons;

        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }

        /// <summary>
        /// Replacing the collection rebuilds the header's menu.
        /// </summary>
        public ObservableCollection<IMenuButton> RightButtons
        {
            get => _rightButtons;
            set => Set(ref _rightButtons, value);
        }

        public virtual void OnLeftButtonClicked(object parameter)
        {
            Navigator.GoBack();
        }
    }
}
