/*
 * Runs commands on the thread pool and reports the outcome on the caller's synchronization
 * context. Every ExecuteAsync overload starts the command with Task.Run and attaches two
 * continuations: a NotOnFaulted one that calls onCompleted (with the result where the command
 * returns one) and an OnlyOnFaulted one that calls HandleError. It then hands the task to Execute.
 * Both continuations use TaskScheduler.FromCurrentSynchronizationContext, which throws
 * InvalidOperationException on a thread without a synchronization context, so callers must be on
 * such a thread, such as the UI thread. The IBusy overloads set IsBusy to true first and back to
 * false in whichever continuation runs.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.Definition.Interfaces.Service;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.ViewModels;

namespace Dorveza.Core.Helpers
{
    public static class RelayCommandExtensions
    {
        #region Private fields

        /// <summary>
        /// Resolved from the service locator on first use through DialogService and cached for all
        /// later calls.
        /// </summary>
        static IDialogServiceEx _dialogService;

        static IDialogServiceEx DialogService
        {
            get
            {
                return _dialogService ?? (_dialogService = ServiceLocator.Current.GetInstance<IDialogServiceEx>());
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Strips AggregateException and TargetInvocationException layers recursively. For example,
        /// an AggregateException wrapping a TargetInvocationException wrapping an
        /// InvalidOperationException yields the InvalidOperationException. A wrapper with no inner
        /// exception yields null.
        /// </summary>
        static Exception GetInnerException(Exception ex)
        {
            if (ex is AggregateException || ex is TargetInvocationException)
                return GetInnerException(ex.InnerException);

            return ex;
        }

        static void HandleError(AggregateException exception, Action<Exception> onError, bool defaultErrorHandlerEnabled)
        {
            // The loading indicator is hidden before anything else, even when there is no inner
            // exception to report.
            DialogService?.HideLoading(null);

            var inner = GetInnerException(exception);

            // A null result from GetInnerException skips both callbacks, so the error is reported
            // to no one and only the loading indicator is hidden.
            if (inner != null)
            {
                // onError runs before the service error handler, and both get the unwrapped
                // exception.
                onError?.Invoke(inner);

                if (defaultErrorHandlerEnabled)
                    ServiceLocator.Current.GetInstance<IServiceErrorHandler>()?.OnServiceFailed(inner);
            }
        }

        /// <summary>
        /// Waits on the task on another pool thread and swallows the wrapped exception, so calling
        /// it never blocks or throws on the caller's thread.
        /// </summary>
        static void Execute(this Task task)
        {
            Task.Run(() =>
            {
                try
                {
                    // Wait rethrows a fault as AggregateException, which is caught just below;
                    // waiting also marks the exception as observed.
                    task.Wait();
                }
                catch (TargetInvocationException) { }
                catch (AggregateException) { }
            });
        }

        #endregion


        #region RelayCommand

        /// <summary>
        /// Runs a parameterless command; Execute receives null.
        /// </summary>
        public static void ExecuteAsync(this GalaSoft.MvvmLight.Command.RelayCommand command, Action onCompleted = null, Action<Exception> onError = null, bool defaultErrorHandlerEnabled = true)
        {
            var t = Task.Run(() =>
            {
                command.Execute(null);
            });

            // NotOnFaulted also lets this callback run if the task ends cancelled; only a fault
            // goes to HandleError.
            t.ContinueWith(arg =>
            {
                onCompleted?.Invoke();

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.NotOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            // Faulted tasks go only to this continuation; arg.Exception is the AggregateException
            // that HandleError unwraps.
            t.ContinueWith(arg =>
            {
                HandleError(arg.Exception, onError, defaultErrorHandlerEnabled);

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            Execute(t);
        }

        /// <summary>
        /// blockElement must not be null; IsBusy is set on the calling thread before the work is
        /// queued.
        /// </summary>
        public static void ExecuteAsync(this GalaSoft.MvvmLight.Command.RelayCommand command, IBusy blockElement, Action onCompleted = null, Action<Exception> onError = null, bool defaultErrorHandlerEnabled = true)
        {
            blockElement.IsBusy = true;

            var t = Task.Run(() =>
            {
                command.Execute(null);
            });

            t.ContinueWith(arg =>
            {
                // Busy state is cleared before onCompleted, so the callback sees the element free.
                blockElement.IsBusy = false;
                onCompleted?.Invoke();

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.NotOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            t.ContinueWith(arg =>
            {
                // IsBusy is reset before error handling, so the element is released even if
                // onError or the default handler throws.
                blockElement.IsBusy = false;

                HandleError(arg.Exception, onError, defaultErrorHandlerEnabled);

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            Execute(t);
        }


        /// <summary>
        /// param is passed unchanged, as object, to the command's Execute.
        /// </summary>
        public static void ExecuteAsync<T>(this GalaSoft.MvvmLight.Command.RelayCommand<T> command, object param, Action onCompleted = null, Action<Exception> onError = null, bool defaultErrorHandlerEnabled = true)
        {
            var t = Task.Run(() =>
            {
                command.Execute(param);
            });

            t.ContinueWith(arg =>
            {
                onCompleted?.Invoke();

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.NotOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            t.ContinueWith(arg =>
            {
                HandleError(arg.Exception, onError, defaultErrorHandlerEnabled);

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            Execute(t);
        }

        /// <summary>
        /// Combines the param pass-through with the busy handling of the IBusy overloads.
        /// </summary>
        public static void ExecuteAsync<T>(this GalaSoft.MvvmLight.Command.RelayCommand<T> command, object param, IBusy blockElement, Action onCompleted = null, Action<Exception> onError = null, bool defaultErrorHandlerEnabled = true)
        {
            blockElement.IsBusy = true;

            var t = Task.Run(() =>
            {
                command.Execute(param);
            });

            t.ContinueWith(arg =>
            {
                blockElement.IsBusy = false;
                onCompleted?.Invoke();

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.NotOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            t.ContinueWith(arg =>
            {
                blockElement.IsBusy = false;

                HandleError(arg.Exception, onError, defaultErrorHandlerEnabled);

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            Execute(t);
        }
        #endregion

        #region RelayCommandEx

        /// <summary>
        /// The return value of the command's Execute(null) becomes the task's result and goes to
        /// onCompleted.
        /// </summary>
        public static void ExecuteAsync<TResult>(this RelayCommandEx<TResult> command, Action<TResult> onCompleted = null, Action<Exception> onError = null, bool defaultErrorHandlerEnabled = true)
        {
            var t = Task.Run(() =>
            {
                return command.Execute(null);
            });

            t.ContinueWith(arg =>
            {
                onCompleted?.Invoke(arg.Result);

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.NotOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            t.ContinueWith(arg =>
            {
                HandleError(arg.Exception, onError, defaultErrorHandlerEnabled);

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            Execute(t);
        }

        /// <summary>
        /// blockElement is cleared in both continuations; onCompleted gets the command's return
        /// value.
        /// </summary>
        public static void ExecuteAsync<TResult>(this RelayCommandEx<TResult> command, IBusy blockElement, Action<TResult> onCompleted = null, Action<Exception> onError = null, bool defaultErrorHandlerEnabled = true)
        {
            blockElement.IsBusy = true;

            var t = Task.Run(() =>
            {
                return command.Execute(null);
            });

            t.ContinueWith(arg =>
            {
                blockElement.IsBusy = false;
                onCompleted?.Invoke(arg.Result);

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.NotOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            t.ContinueWith(arg =>
            {
                blockElement.IsBusy = false;

                HandleError(arg.Exception, onError, defaultErrorHandlerEnabled);

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            Execute(t);
        }

        #endregion

        #region WithParamRelayCommandEx


        /// <summary>
        /// Uses RelayCommand&lt;TParam, TResult&gt;.Execute. When CanExecute is false or the target
        /// is gone, the command is skipped and onCompleted receives default(TResult), not an error.
        /// </summary>
        public static void ExecuteAsync<TParam, TResult>(this RelayCommand<TParam, TResult> command, TParam param, Action<TResult> onCompleted = null, Action<Exception> onError = null, bool defaultErrorHandlerEnabled = true)
        {
            var t = Task.Run(() =>
            {
                return command.Execute(param);
            });

            t.ContinueWith(arg =>
            {
                onCompleted?.Invoke(arg.Result);

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.NotOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            t.ContinueWith(arg =>
            {
                HandleError(arg.Exception, onError, defaultErrorHandlerEnabled);

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            Execute(t);
        }

        /// <summary>
        /// Same as the overload above, with blockElement held busy from the call until either
        /// continuation runs.
        /// </summary>
        public static void ExecuteAsync<TParam, TResult>(this RelayCommand<TParam, TResult> command, TParam param, IBusy blockElement, Action<TResult> onCompleted = null, Action<Exception> onError = null, bool defaultErrorHandlerEnabled = true)
        {
            blockElement.IsBusy = true;

            var t = Task.Run(() =>
            {
                return command.Execute(param);
            });

            t.ContinueWith(arg =>
            {
                blockElement.IsBusy = false;
                onCompleted?.Invoke(arg.Result);

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.NotOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            t.ContinueWith(arg =>
            {
                blockElement.IsBusy = false;

                HandleError(arg.Exception, onError, defaultErrorHandlerEnabled);

            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            Execute(t);
        }
        #endregion
    }
}
