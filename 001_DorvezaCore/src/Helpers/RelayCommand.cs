/*
 * Wraps a value-returning function as an MvvmLight command. The base class runs it through a
 * lambda for plain ICommand use, and a WeakFunc copy lets Execute(object) hand the result back.
 * Execute returns default(TResult) when CanExecute is false or the function's target is no longer
 * alive.
 */
using System;

namespace Dorveza.Core.Helpers
{
    public class RelayCommand<TParam, TResult> : GalaSoft.MvvmLight.Command.RelayCommand<TParam>
    {
        readonly GalaSoft.MvvmLight.Helpers.WeakFunc<TParam, TResult> _execute;

        public RelayCommand(Func<TParam, TResult> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Func<TParam, TResult> execute, Func<TParam, bool> canExecute)
            : base(obj => execute(obj), canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = new GalaSoft.MvvmLight.Helpers.WeakFunc<TParam, TResult>(execute);
        }

        public TResult Execute(object parameter)
        {
            var p = parameter;

            if (CanExecute(p) && _execute != null && (_execute.IsStatic || _execute.IsAlive))
            {
                // A null parameter becomes default(TParam) rather than going through the cast.
                if (p == null)
                    return _execute.Execute(default(TParam));

                return _execute.Execute((TParam)p);
            }

            return default(TResult);
        }
    }
}
