// Stands in for MVVM Light's GalaSoft.MvvmLight.Helpers.Extensions (monoandroid build only):
// SetBinding makes a one-way binding from a source path (to a target property when given);
// SetCommand runs a command on an event of a view and keeps the view enabled as the command can
// execute.
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using Android.Views;

namespace GalaSoft.MvvmLight.Helpers
{
    public static class BindingExtensions
    {
        public static Binding<TSource, TSource> SetBinding<TSource>(this object target, Expression<Func<TSource>> sourcePropertyExpression) => new Binding<TSource, TSource>(sourcePropertyExpression, null);

        public static Binding<TSource, TSource> SetBinding<TSource>(this object target, Expression<Func<TSource>> sourcePropertyExpression, TSource fallbackValue, TSource targetNullValue) => new Binding<TSource, TSource>(sourcePropertyExpression, null, fallbackValue, targetNullValue);

        public static Binding<TSource, TSource> SetBinding<TSource>(this object target, Expression<Func<TSource>> sourcePropertyExpression, Action whenSourceChanges) => target.SetBinding(sourcePropertyExpression).WhenSourceChanges(whenSourceChanges);

        public static Binding<TSource, TTarget> SetBinding<TSource, TTarget>(this object target, Expression<Func<TSource>> sourcePropertyExpression, Expression<Func<TTarget>> targetPropertyExpression) => new Binding<TSource, TTarget>(sourcePropertyExpression, targetPropertyExpression);

        public static void SetCommand(this object element, string eventName, ICommand command)
        {
            var info = element.GetType().GetEvent(eventName, BindingFlags.Public | BindingFlags.Instance)
                ?? throw new ArgumentException("Event not found: " + eventName, nameof(eventName));
            EventHandler handler = (sender, e) =>
            {
                if (command.CanExecute(null))
                {
                    command.Execute(null);
                }
            };
            info.AddEventHandler(element, handler);
            if (element is View view)
            {
                view.Enabled = command.CanExecute(null);
                command.CanExecuteChanged += (sender, e) => view.Enabled = command.CanExecute(null);
            }
        }
    }
}
