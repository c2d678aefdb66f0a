/*
 * Implements the core's dialog interface with Android alert dialogs and a progress dialog over
 * BaseActivity.Instance. Every message and confirmation overload goes through Show, which builds
 * the dialog on the UI thread and returns a task that Close completes. The overloads only choose
 * default button texts and turn the bool answer into their own callbacks. The loading dialog is
 * one shared instance kept in _loadingDialog.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Widget;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Implementations
{
    /// <summary>
    /// Message, confirmation and loading dialogs over the current activity, shown on the UI
    /// thread. Each task ends when the user closes the dialog, true for the confirming button.
    /// </summary>
    public class DialogService : IDialogServiceEx
    {
        /// <summary>
        /// Null when no loading dialog is shown; read and written only inside RunOnUiThread
        /// actions.
        /// </summary>
        private Dialog _loadingDialog;

        public Task ShowError(string message, string title, string buttonText, Action afterHideCallback)
        {
            // A null button text falls back to the OK resource, and the callback ignores which
            // button closed the dialog.
            return Show(message, title, buttonText ?? AppResources.ButtonOK, null, isYes => afterHideCallback?.Invoke());
        }

        public Task ShowError(Exception error, string title, string buttonText, Action afterHideCallback)
        {
            // A null exception gives a null message rather than throwing here.
            return ShowError(error?.Message, title, buttonText, afterHideCallback);
        }

        public Task ShowMessage(string message, string title)
        {
            return Show(message, title, AppResources.ButtonOK, null, null);
        }

        public Task ShowMessage(string message, string title, string buttonText, Action afterHideCallback)
        {
            return Show(message, title, buttonText ?? AppResources.ButtonOK, null, isYes => afterHideCallback?.Invoke());
        }

        public Task<bool> ShowMessage(string message, string title, string buttonConfirmText, string buttonCancelText, Action<bool> afterHideCallback)
        {
            // Both texts get defaults, so this overload always shows two buttons.
            return Show(message, title, buttonConfirmText ?? AppResources.ButtonOK, buttonCancelText ?? AppResources.ButtonCancel, afterHideCallback);
        }

        public Task ShowMessageBox(string message, string title)
        {
            return ShowMessage(message, title);
        }

        public Task<bool> ShowConfirmDialog(string message, string title, string buttonConfirmText, string buttonCancelText, Action positiveAction, Action negativeAction = null)
        {
            // Texts pass through as given: with a null cancel text there is one button, and
            // negativeAction can then never run.
            return Show(message, title, buttonConfirmText, buttonCancelText, isYes =>
            {
                if (isYes)
                {
                    positiveAction?.Invoke();
                }
                else
                {
                    negativeAction?.Invoke();
                }
            });
        }

        public Task<bool> ShowConfirmDialog(string message, string title, string buttonOKText, Action buttonAction)
        {
            // The only button is the positive one, so the returned task ends with true.
            return Show(message, title, buttonOKText, null, isYes => buttonAction?.Invoke());
        }

        public void ShowLoading(string title = null, Action onCompleted = null)
        {
            var activity = BaseActivity.Instance;
            activity.RunOnUiThread(() =>
            {
                // A call while a dialog is already shown keeps that dialog and still runs
                // onCompleted.
                if (_loadingDialog == null)
                {
                    _loadingDialog = new Dialog(activity);
                    _loadingDialog.SetContentView(new ProgressBar(activity));
                    // Back presses do not close it, so it stays until HideLoading.
                    _loadingDialog.SetCancelable(false);
                    _loadingDialog.Show();
                }

                onCompleted?.Invoke();
            });
        }

        public void HideLoading(Action onCompleted = null)
        {
            BaseActivity.Instance.RunOnUiThread(() =>
            {
                // With no dialog shown, this only clears the field and runs onCompleted.
                _loadingDialog?.Dismiss();
                _loadingDialog = null;
                onCompleted?.Invoke();
            });
        }

        /// <summary>
        /// With no cancel text the dialog has one button; it closes only through its buttons.
        /// </summary>
        private static Task<bool> Show(string message, string title, string confirmText, string cancelText, Action<bool> afterHideCallback)
        {
            // The task is returned at once and completes later, when a button is pressed.
            var result = new TaskCompletionSource<bool>();
            var activity = BaseActivity.Instance;
            activity.RunOnUiThread(() =>
            {
                var builder = new AlertDialog.Builder(activity)
                    .SetTitle(title)
                    .SetMessage(message)
                    .SetPositiveButton(confirmText, (sender, e) => Close(result, true, afterHideCallback));
                if (cancelText != null)
                {
                    builder.SetNegativeButton(cancelText, (sender, e) => Close(result, false, afterHideCallback));
                }

                // Back presses and outside taps do not close it, so the task ends only through a
                // button.
                builder.SetCancelable(false);
                builder.Show();
            });
            return result.Task;
        }

        private static void Close(TaskCompletionSource<bool> result, bool isYes, Action<bool> afterHideCallback)
        {
            // TrySetResult succeeds only once, so the callback runs at most once per dialog even
            // if a second button event arrives.
            if (result.TrySetResult(isYes))
            {
                afterHideCallback?.Invoke(isYes);
            }
        }
    }
}
