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
    /// every navigator (a tab's too) shares them. A screen is reused for its key unless a new
    /// instance is asked for or it is NoCache; navigating to a [BackStackIgnore] screen keeps no
    /// back stack entry for it, and a [BackStackRoot] screen clears the back stack.
    /// </summary>
    public class Navigator : INavigator
    {
        private static readonly Dictionary<int, Type> _screenTypes = new Dictionary<int, Type>();
        private static INavigationConfig _configuration;

        private readonly Dictionary<int, IScreen> _screens = new Dictionary<int, IScreen>();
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

            // A kept screen that took another parameter through its constructor cannot show this one.
            var constructor = ConstructorFor(type, parameter);
            if (createNewInstance || !_screens.TryGetValue(pageKey, out var screen)
                || (constructor != null && !Equals(screen.NavigationParameter, parameter)))
            {
                screen = (IScreen)(constructor?.Invoke(parameter as object[] ?? new[] { parameter }) ?? Activator.CreateInstance(type, true));
                if (createNewInstance)
                {
                    screen.IsCreatedAsANewInstance = true;
                }
            }

            screen.Key = pageKey;
            screen.NavigationParameter = parameter;
            screen.IsNavigateBack = false;
            screen.IsRoot = type.GetCustomAttribute<BackStackRootAttribute>() != null;
            screen.Navigator = this;
            if (!screen.NoCache)
            {
                _screens[pageKey] = screen;
            }

            Configuration?.Decorate(screen);
            _backStack.Remove(screen);
            if (screen.IsRoot)
            {
                _backStack.Clear();
            }
            else if (_current != null && type.GetCustomAttribute<BackStackIgnoreAttribute>() == null)
            {
                _backStack.Add(_current);
            }

            Show(screen, FragmentTransit.FragmentOpen);
        }

        public void GoBack()
        {
            if (_backStack.Count == 0)
            {
                return;
            }

            var previous = _backStack[_backStack.Count - 1];
            _backStack.RemoveAt(_backStack.Count - 1);
            previous.IsNavigateBack = true;
            Show(previous, FragmentTransit.FragmentClose);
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
                _backStack.Clear();
                _current = null;
                NavigateTo(pageKey);
                _backStack.Clear();
                return;
            }

            _backStack.RemoveRange(index + 1, _backStack.Count - index - 1);
            GoBack();
        }

        /// <summary>
        /// Forgets the kept screens, the back stack and the current screen, so the next
        /// navigation makes new ones; what is shown stays until then.
        /// </summary>
        public void Invalidate()
        {
            _screens.Clear();
            _backStack.Clear();
            _current = null;
        }

        /// <summary>
        /// The device's browser opens the address.
        /// </summary>
        public void NavigateExternal(string url)
        {
            var intent = new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(url));
            BaseActivity.Instance.StartActivity(intent);
        }

        /// <summary>
        /// The screen's constructor that takes the parameter (an object[] spread over its
        /// arguments), or null; a screen without one is made with its parameterless constructor.
        /// </summary>
        private static ConstructorInfo ConstructorFor(Type type, object parameter)
        {
            var args = parameter as object[] ?? new[] { parameter };
            return parameter == null ? null : type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(c => c.GetParameters().Length == args.Length
                    && c.GetParameters().Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(ok => ok));
        }

        private void Show(IScreen screen, FragmentTransit transit)
        {
            _current = screen;
            SystemBackHandler.Instance.Activate(this);
            _fragmentManager.BeginTransaction()
                .SetTransition((int)transit)
                .Replace(_containerId, (Fragment)screen, screen.Key.ToString())
                .CommitAllowingStateLoss();
        }
    }
}
