using System;

namespace Dorveza.Core.Helpers
{
    /// <summary>
    /// A parameterless relay command whose delegate returns a value, so ExecuteAsync can hand the
    /// result to its callback. The base command wraps the same delegate and discards the result.
    /// </summary>
    public class RelayCommandEx<TResult> : GalaSoft.MvvmLight.Command.RelayCommand
    {
        readonly Func<TResult> _execute;

        public RelayCommandEx(Func<TResult> execute)
            : this(execute, null)
        {
        }

        public RelayCommandEx(Func<TResult> execute, Func<bool> canExecute)
            : base(() => execute(), canExecute, true)
        {
            _execute = execute ?? throw new ArgumentNullException("execute");
        }

        /// <summary>
        /// Returns default(TResult) when CanExecute is false.
        /// </summary>
        public new TResult Execute(object parameter)
        {
            return CanExecute(parameter) ? _execute() : default(TResult);
        }
    }
}
