using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Support.V4.App;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Droid.Definition.Attributes;
using Dorveza.Droid.Helpers;
using Fragment = Android.Support.V4.App.Fragment;

namespace Dorveza.Droid.Views.Navigator
{
    /// <summary>
    /// Shows screens (fragments that are IScreen) by key in one container of a FragmentManager,
    /// and keeps their back stack. The key-to-type table and the configuration are the app's, so
    /// every navigator (a tab's too) shares them. As a fragment transaction on Android's back
    /// stack, a screen left for another stays detached under it, losing only its view, and comes
    /// back with its state and child screens; a screen popped or replaced without an entry is
    /// destroyed, and the next navigation to its key makes a new one. A [BackStackIgnore] screen
    /// that the back stack holds is not stacked again: navigating to it drops it and the screens
    /// above it. A [BackStackRoot] screen clears the back stack.
    /// </summary>
    public class Navigator : INavigator
    {
        private static readonly Dictionary<int, Type> _screenTypes = new Dictionary<int, Type>();
        private static INavigationConfig _configuration;

        private readonly List<IScreen> _backStack = new List<IScreen>();
        private FragmentManager _fragmentManager;
        private int _containerId;
        private IScreen _current;

        public int CurrentPageKey => _current?.Key ?? -1;

        public INavigationConfig Configuration
        {
            get => _configuration;
            set => _configuration = value;
        }

        /// <summary>
        /// There is a screen to go back to, and this navigator's screen is still shown (a tab's
        /// navigator outlives its tab).
        /// </summary>
        public bool CanGoBack => _backStack.Count > 0 && (_current as Fragment)?.IsAdded == true;

        /// <summary>
        /// The activity whose screens this navigator shows.
        /// </summary>
        internal Activity Activity { get; private set; }

        public void Initialize(Activity activity, FragmentManager fragmentManager, int containerId)
        {
            Activity = activity;
            _fragmentManager = fragmentManager;
            _containerId = containerId;
        }

        public void Configure(Enum key, Type screenType) => _screenTypes[Convert.ToInt32(key)] = screenType;

        public Type ScreenTypeOf(int key) => _screenTypes.TryGetValue(key, out var type) ? type : null;

        public bool ContainsKey(int key) => _screenTypes.ContainsKey(key);

        public void NavigateTo(int pageKey, bool createNewInstance = false) => NavigateTo(pageKey, null, createNewInstance);

        public void NavigateTo(int pageKey, object parameter, bool createNewInstance = false)
        {
            var type = ScreenTypeOf(pageKey) ?? throw new ArgumentException("No screen is configured for key " + pageKey, nameof(pageKey));
            if (_current != null && _current.Key == pageKey && !createNewInstance)
            {
                if (_current.ShouldBeRefreshed(parameter))
                {
                    _current.NavigationParameter = parameter;
                    _current.OnRefreshScreen(parameter);
                }

                return;
            }

            var screen = Create(type, parameter);
            if (createNewInstance)
            {
                screen.IsCreatedAsANewInstance = true;
            }

            screen.Key = pageKey;
            screen.NavigationParameter = parameter;
            screen.IsRoot = type.GetCustomAttribute<BackStackRootAttribute>() != null;
            screen.Navigator = this;
            Configuration?.Decorate(screen);
            var transaction = _fragmentManager.BeginTransaction();
            var kept = type.GetCustomAttribute<BackStackIgnoreAttribute>() == null ? -1 : _backStack.FindIndex(s => s.Key == pageKey);
            if (screen.IsRoot || kept >= 0)
            {
                Drop(transaction, screen.IsRoot ? 0 : kept);
            }
            else if (_current != null)
            {
                transaction.Detach((Fragment)_current);
                _backStack.Add(_current);
            }

            Show(transaction.Replace(_containerId, (Fragment)screen, pageKey.ToString()), screen, FragmentTransit.FragmentOpen);
        }

        public void GoBack()
        {
            if (_backStack.Count > 0)
            {
                GoBackTo(_backStack.Count - 1);
            }
        }

        /// <summary>
        /// Goes back to the screen with the key, dropping those above it; when the back stack
        /// lacks it, navigates to it with an empty back stack.
        /// </summary>
        public void GoBack(int pageKey)
        {
            var index = _backStack.FindLastIndex(s => s.Key == pageKey);
            if (index < 0)
            {
                Invalidate();
                NavigateTo(pageKey);
            }
            else
            {
                GoBackTo(index);
            }
        }

        /// <summary>
        /// Forgets the back stack, whose screens are destroyed, and the current screen, so the
        /// next navigation makes new ones; what is shown stays until then.
        /// </summary>
        public void Invalidate()
        {
            var transaction = _fragmentManager.BeginTransaction();
            Drop(transaction, 0);
            transaction.CommitAllowingStateLoss();
            _current = null;
        }

        /// <summary>
        /// The phone's app for the address opens it: the browser a web address, the dialer a phone
        /// number (the view models hand it bare, with no scheme).
        /// </summary>
        public void NavigateExternal(string url)
        {
            var uri = Android.Net.Uri.Parse(url);
            var intent = new Android.Content.Intent(Android.Content.Intent.ActionView, uri.Scheme == null ? Android.Net.Uri.Parse("tel:" + url) : uri);
            BaseActivity.Instance.StartActivity(intent);
        }

        /// <summary>
        /// A screen whose constructor takes the parameter (an object[] spread over its
        /// arguments) gets it there; any other is made with its parameterless constructor.
        /// </summary>
        private static IScreen Create(Type type, object parameter)
        {
            var args = parameter as object[] ?? new[] { parameter };
            var constructor = parameter == null ? null : type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(c => c.GetParameters().Length == args.Length
                    && c.GetParameters().Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(ok => ok));
            return (IScreen)(constructor?.Invoke(args) ?? Activator.CreateInstance(type, true));
        }

        /// <summary>
        /// Shows the back stack's screen at the index again, destroying the screens above it;
        /// it and the screens inside it hear that they came back.
        /// </summary>
        private void GoBackTo(int index)
        {
            var previous = _backStack[index];
            var transaction = _fragmentManager.BeginTransaction();
            Drop(transaction, index + 1);
            _backStack.RemoveAt(index);
            MarkNavigateBack((Fragment)previous);
            Show(transaction.Remove((Fragment)_current).Attach((Fragment)previous), previous, FragmentTransit.FragmentClose);
        }

        private static void MarkNavigateBack(Fragment fragment)
        {
            if (fragment is IScreen screen)
            {
                screen.IsNavigateBack = true;
            }

            foreach (var child in fragment.ChildFragmentManager.Fragments)
            {
                MarkNavigateBack(child);
            }
        }

        /// <summary>
        /// Removes the back stack's screens from the index up.
        /// </summary>
        private void Drop(FragmentTransaction transaction, int index)
        {
            foreach (var screen in _backStack.Skip(index))
            {
                transaction.Remove((Fragment)screen);
            }

            _backStack.RemoveRange(index, _backStack.Count - index);
        }

        private void Show(FragmentTransaction transaction, IScreen screen, FragmentTransit transit)
        {
            _current = screen;
            SystemBackHandler.Instance.Activate(this);
            transaction.SetTransition((int)transit).CommitAllowingStateLoss();
        }
    }
}
