/*
 * Drives the Android app from a fresh install through AppHost. The first start shows the guide,
 * and Skip leads to sign-in. The seeded customer then reaches the main tabs, the last tab fills
 * its container on the first tap, and a push without title or body leaves the main screen in
 * place.
 */
using System.Collections.Generic;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Xunit;
using Zalvenia.ElreRio.Core;

namespace ElreRio.Tests.Droid
{
    public class AppStartTests
    {
        /// <summary>
        /// xUnit builds the class anew for each test, so each test launches the app again as a
        /// fresh install.
        /// </summary>
        private readonly AppHost _app = new AppHost();

        [Fact]
        public void TheFirstStartShowsTheGuideAndSkipOpensTheSignIn()
        {
            Assert.Equal(ScreenKey.FirstInstruction, _app.Screen);
            Assert.Equal(ViewStates.Visible, _app.View("NextButton").Visibility);

            // PerformClick returns true only when a click listener took the click.
            Assert.True(_app.View("SkipButton").PerformClick());
            _app.Pump(() => _app.Screen == ScreenKey.Account);

            Assert.Equal(ScreenKey.Account, _app.Screen);
            Assert.NotNull(_app.View("button_sign_in"));
        }

        [Fact]
        public void TheSeededCustomerSignsInToTheMainTabs()
        {
            _app.View("SkipButton").PerformClick();
            _app.Pump(() => _app.View("input_email") != null);

            ((TextView)_app.View("input_email")).Text = "demo";
            ((TextView)_app.View("input_password")).Text = "Demo@1234";
            _app.View("button_sign_in").PerformClick();
            _app.Pump(() => _app.Screen == ScreenKey.Main);

            Assert.Equal(ScreenKey.Main, _app.Screen);
        }

        [Fact]
        public void ATabShowsItsScreenOnTheFirstTap()
        {
            // Reuses the sign-in test as setup, which leaves the main tabs shown.
            TheSeededCustomerSignsInToTheMainTabs();
            var tabs = (TabLayout)_app.View("tlMainTab");

            tabs.GetTabAt(tabs.TabCount - 1).Select();
            _app.Pump();

            // The tab's container is looked up at the tab's own index in the content frame. Its
            // view_container must already have children.
            var container = (ViewGroup)((ViewGroup)_app.View("flContent")).GetChildAt(tabs.TabCount - 1);
            Assert.Equal(ViewStates.Visible, container.Visibility);
            Assert.True(((ViewGroup)container.FindViewById(Zalvenia.ElreRio.Droid.Resource.Id.view_container)).ChildCount > 0);
        }

        [Fact]
        public void APushWithoutTitleOrBodyLeavesTheAppOnItsScreen()
        {
            TheSeededCustomerSignsInToTheMainTabs();

            _app.Thread.Push(new Dictionary<string, string> { ["NotificationType"] = "Other", ["TotalCount"] = "2" });
            _app.Pump();

            Assert.Equal(ScreenKey.Main, _app.Screen);
        }
    }
}
