/*
 * Extends the MVVM Light dialog service with a loading indicator and with confirm dialogs that
 * return a task of bool and run the given actions.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Views;

namespace Dorveza.Core.Interfaces.Views
{
    public interface IDialogServiceEx : IDialogService
    {
        void ShowLoading(string title = null, Action onCompleted = null);

        void HideLoading(Action onCompleted = null);

        Task<bool> ShowConfirmDialog(string message, string title, string buttonConfirmText, string buttonCancelText,
            Action positiveAction, Action negativeAction = null);

        /// <summary>
        /// Single-button variant with one action.
        /// </summary>
        Task<bool> ShowConfirmDialog(string message, string title, string buttonOKText, Action buttonAction);
			
    }
}
