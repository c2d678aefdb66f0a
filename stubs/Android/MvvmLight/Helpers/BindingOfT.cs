// Stands in for MVVM Light's GalaSoft.MvvmLight.Helpers.Binding<TSource, TTarget> (monoandroid
// build only): follows PropertyChanged along the source path (() => ViewModel.Title listens to
// each INotifyPropertyChanged object on the way, and rewires when an object on it is replaced),
// copies the value to the target property when one is given, and runs the WhenSourceChanges
// actions, at once and on every change.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;

namespace GalaSoft.MvvmLight.Helpers
{
    public class Binding<TSource, TTarget> : Binding
    {
        private readonly Func<object> _root;
        private readonly MemberInfo[] _path;
        private readonly Action<TTarget> _setTarget;
        private readonly List<(INotifyPropertyChanged Source, PropertyChangedEventHandler Handler)> _listeners = new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
        private readonly TSource _fallbackValue;
        private readonly TSource _targetNullValue;
        private Action _onSourceChanged;
        private bool _detached;

        internal Binding(Expression<Func<TSource>> sourcePropertyExpression, Expression<Func<TTarget>> targetPropertyExpression, TSource fallbackValue = default, TSource targetNullValue = default)
        {
            _fallbackValue = fallbackValue;
            _targetNullValue = targetNullValue;
            var members = new List<MemberInfo>();
            var expression = sourcePropertyExpression.Body;
            while (expression is MemberExpression member && member.Expression != null)
            {
                members.Insert(0, member.Member);
                expression = member.Expression;
            }

            _path = members.ToArray();
            var root = Expression.Lambda<Func<object>>(Expression.Convert(expression, typeof(object))).Compile();
            _root = root;
            _setTarget = targetPropertyExpression == null ? null : Setter(targetPropertyExpression);
            Listen();
            Update();
        }

        /// <summary>
        /// The source's current value: the fallback value when an object on the path is null, the
        /// target-null value when the value itself is.
        /// </summary>
        public TSource Value
        {
            get
            {
                if (_path.Length > 0 && Evaluate(_path.Length - 1) == null)
                {
                    return _fallbackValue;
                }

                var value = Evaluate(_path.Length);
                return value == null ? _targetNullValue : (TSource)value;
            }
        }

        public Binding<TSource, TTarget> WhenSourceChanges(Action callback)
        {
            _onSourceChanged += callback;
            callback();
            return this;
        }

        public override void Detach()
        {
            _detached = true;
            Unlisten();
        }

        private void Update()
        {
            // A value of a type the target can't take (a list bound to an array) is left to the
            // WhenSourceChanges action, which the callers write for that.
            var value = Value;
            if (value is TTarget || value == null || value is IConvertible || typeof(TTarget) == typeof(string))
            {
                _setTarget?.Invoke(Convert(value));
            }

            _onSourceChanged?.Invoke();
        }

        private object Evaluate(int depth)
        {
            var current = _root();
            for (var i = 0; i < depth && current != null; i++)
            {
                current = Get(_path[i], current);
            }

            return current;
        }

        /// <summary>
        /// Listens to each INotifyPropertyChanged object on the path for the next member's name.
        /// </summary>
        private void Listen()
        {
            var current = _root();
            for (var i = 0; i < _path.Length && current != null; i++)
            {
                if (current is INotifyPropertyChanged notifier)
                {
                    var name = _path[i].Name;
                    var last = i == _path.Length - 1;
                    PropertyChangedEventHandler handler = (sender, e) =>
                    {
                        if (_detached || !(string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name))
                        {
                            return;
                        }

                        if (!last)
                        {
                            Unlisten();
                            Listen();
                        }

                        Update();
                    };
                    notifier.PropertyChanged += handler;
                    _listeners.Add((notifier, handler));
                }

                current = Get(_path[i], current);
            }
        }

        private void Unlisten()
        {
            foreach (var (source, handler) in _listeners)
            {
                source.PropertyChanged -= handler;
            }

            _listeners.Clear();
        }

        private static object Get(MemberInfo member, object target) => member is PropertyInfo property ? property.GetValue(target) : ((FieldInfo)member).GetValue(target);

        private static TTarget Convert(TSource value)
        {
            if (value is TTarget same)
            {
                return same;
            }

            if (value == null)
            {
                return default;
            }

            if (typeof(TTarget) == typeof(string))
            {
                return (TTarget)(object)System.Convert.ToString(value, CultureInfo.CurrentCulture);
            }

            return (TTarget)System.Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(TTarget)) ?? typeof(TTarget), CultureInfo.CurrentCulture);
        }

        private static Action<TTarget> Setter(Expression<Func<TTarget>> targetPropertyExpression)
        {
            var member = (MemberExpression)targetPropertyExpression.Body;
            var owner = Expression.Lambda<Func<object>>(Expression.Convert(member.Expression, typeof(object))).Compile();
            return value =>
            {
                var target = owner();
                if (target == null)
                {
                    return;
                }

                if (member.Member is PropertyInfo property)
                {
                    property.SetValue(target, value);
                }
                else
                {
                    ((FieldInfo)member.Member).SetValue(target, value);
                }
            };
        }
    }
}
