/*
 * Hosts the sign-in and sign-up screens as child fragments in one container and shows only one of
 * them at a time. LoadData picks the first screen from its argument, and header item clicks switch
 * screens after that. Each child fragment is created and added once, the first time its screen is
 * requested, and is then reused. Switching changes each child's View.Visibility instead of
 * replacing fragments, so each child keeps its state. The header click handler is attached in
 * RegisterEvents and detached in UnregisterEvents.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Android.Support.V7.App;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Support.V4.View;
using Zalvenia.ElreRio.Core.Resources;
using Dorveza.Droid.Helpers;
using Android.Support.Design.Widget;
using Zalvenia.ElreRio.Core.ViewModels;
using Android.Graphics.Drawables;
using Android.Support.V4.App;
using Zalvenia.ElreRio.Droid.Views.Headers;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AccountFragment : BaseFragmentWithDynamicHeader<Views.HeaderViews.AccountHeader>
    {
        /// <summary>
        /// Null until the sign-in screen is first shown, then kept and reused.
        /// </summary>
        private SignInFragment _signInFragment;
        /// <summary>
        /// Null until the sign-up screen is first shown; this TabFragment navigates inside this
        /// fragment's container.
        /// </summary>
        private TabFragment _signUpNavigationFragment;

        protected override int LayoutResource => Resource.Layout.fragment_account;

        protected override void RegisterEvents()
        {
            HeaderView.OnItemButtonClicked += OnHeaderViewItemButtonClicked;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitViews();
        }

        protected override void LoadData(object arg)
        {
            if (arg != null)
            {
                // A bare ScreenKey passes no registration type, so an existing SignInFragment
                // keeps the RegistrationType it already has.
                if (arg is ScreenKey key)
                {
                    ShowScreen(key);
                    HeaderView.SetCurrentItem(key);
                }
                else if (arg is object[] args)
                {
                    // Missing or wrongly typed array entries fall back to sign-in by email, so an
                    // empty array still shows a screen.
                    ScreenKey screenKey = ScreenKey.SignIn;
                    // For example, an array holding only ScreenKey.SignUp gives screenKey SignUp
                    // and regType Email.
                    if (args.Length > 0 && args[0] is ScreenKey key1)
                    {
                        screenKey = key1;
                    }

                    RegistrationType regType = RegistrationType.Email;
                    if (args.Length > 1 && args[1] is RegistrationType type)
                    {
                        regType = type;
                    }

                    // A registration type is always passed here, so the sign-in fragment's
                    // RegistrationType is overwritten even when it fell back to Email.
                    ShowScreen(screenKey, regType);
                    HeaderView.SetCurrentItem(screenKey);
                }
            }
            else
            {
                // With no argument the header's current item is left unchanged.
                ShowScreen(ScreenKey.SignIn);
            }

        }

        /// <summary>
        /// Header clicks pass no registration type, so sign-in keeps its last RegistrationType.
        /// </summary>
        private void OnHeaderViewItemButtonClicked(object sender, ScreenKey e)
        {
            ShowScreen(e);
        }

        protected override void UnregisterEvents()
        {
            HeaderView.OnItemButtonClicked -= OnHeaderViewItemButtonClicked;
        }

        private void InitViews()
        {

        }

        private void ShowScreen(ScreenKey key, RegistrationType? registrationType = null)
        {
            switch (key)
            {
                case ScreenKey.SignIn:
                    if (_signInFragment == null)
                    {
                        _signInFragment = new SignInFragment();
                        AddFragment(_signInFragment);
                    }

                    if (registrationType.HasValue)
                    {
                        _signInFragment.RegistrationType = registrationType.Value;
                    }
                    // The View is null while the added fragment's view has not been created,
                    // because Commit only schedules the transaction, so no visibility is set in
                    // that case.
                    if (_signInFragment.View != null)
                        _signInFragment.View.Visibility = ViewStates.Visible;
                    if (_signUpNavigationFragment?.View != null)
                        _signUpNavigationFragment.View.Visibility = ViewStates.Gone;
                    break;

                case ScreenKey.SignUp:
                    // The TabFragment gets this fragment's navigator and key so it can navigate
                    // within this container. It navigates to SignUp with the Explore feature URL
                    // only once, when it is created.
                    if (_signUpNavigationFragment == null)
                    {
                        _signUpNavigationFragment = new TabFragment()
                        {
                            ContainerScreenNavigator = Navigator as Dorveza.Droid.Views.Navigator.Navigator,
                            ContainerScreenKey = Key,
                        };

                        AddFragment(_signUpNavigationFragment);

                        _signUpNavigationFragment.NavigateTo(ScreenKey.SignUp, App.Instance.Configs.Features[FeatureConstant.Explore].Url);
                    }

                    if (_signUpNavigationFragment.View != null)
                        _signUpNavigationFragment.View.Visibility = ViewStates.Visible;
                    if (_signInFragment != null && _signInFragment.View != null)
                        _signInFragment.View.Visibility = ViewStates.Gone;
            break;
            }
        }

        /// <summary>
        /// Both children go into the same container, so their visibility decides which one is seen.
        /// </summary>
        private void AddFragment(Android.Support.V4.App.Fragment fragment)
        {
            ChildFragmentManager.BeginTransaction().Add(Resource.Id.SignInFragmentContainer, fragment).Commit();
        }
    }
}
