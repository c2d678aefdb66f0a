using System;
using GalaSoft.MvvmLight;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.Interfaces.Views;

namespace Dorveza.Core.ViewModels
{
    /// <summary>
    /// Base of every screen's view model: commands are made at construction, messages are
    /// registered while the screen shows, and navigation and dialogs come from the service
    /// locator unless the view hands its own navigator in.
    /// </summary>
    public abstract class BaseViewModel : ViewModelBase, IBusy
    {
        #region Fields

        INavigator _navigator;
        IDialogServiceEx _dialogService;
        bool _isBusy;

        /// <summary>
        /// Guards the lists a view model refills from callbacks on other threads.
        /// </summary>
        protected readonly object _locker = new object();

        #endregion

        /// <summary>
        /// Raised when a request ends without new data to show (it failed or changed nothing), so
        /// the view can stop its refresh indicator.
        /// </summary>
        public event Action RequestingEnded;

        protected BaseViewModel()
        {
            InitCommands();
        }

        #region Properties

        public INavigator Navigator
        {
            get { return _navigator ?? (_navigator = ServiceLocator.Current.GetInstance<INavigator>()); }
            set { _navigator = value; }
        }

        public IDialogServiceEx DialogService
        {
            get { return _dialogService ?? (_dialogService = ServiceLocator.Current.GetInstance<IDialogServiceEx>()); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(ref _isBusy, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called once from the constructor, before the derived constructor's body runs.
        /// </summary>
        protected virtual void InitCommands()
        {
        }

        /// <summary>
        /// Called when the view starts showing this view model.
        /// </summary>
        public virtual void RegisterMessages()
        {
        }

        /// <summary>
        /// Called when the view stops showing this view model.
        /// </summary>
        public virtual void UnregisterMessages()
        {
            MessengerInstance.Unregister(this);
        }

        protected void OnRequestingEnded()
        {
            RequestingEnded?.Invoke();
        }

        #endregion
    }
}
