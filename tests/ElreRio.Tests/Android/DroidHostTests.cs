/*
 * Tests that start HostActivity through an ActivityThread, then check the image picker dialog's
 * button visibility, the Navigator's fragment replacement and back-key handling, and HeaderView's
 * binding to its view model. Actions that show or swap views take effect only after
 * Looper.MainLooper.RunPending runs the queued main-thread work, so each test calls it before
 * asserting.
 */
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dorveza.Core.ViewModels;
using Dorveza.Droid;
using Dorveza.Droid.Views;
using Dorveza.Droid.Views.Navigator;
using Xunit;

namespace ElreRio.Tests.Android
{
    /// <summary>
    /// 002's screens on the Android stand-in, in an activity started as the device starts one.
    /// </summary>
    public class DroidHostTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts its own thread and
        /// activity, with no fragments or windows left over from another test.
        /// </summary>
        private readonly ActivityThread _thread = ActivityThread.Start(new Application(), typeof(HostActivity));

        private HostActivity Activity => (HostActivity)_thread.TopActivity;

        [Fact]
        public void ImagePickerShowsItsLayoutWithoutTheDocumentButtonUnlessAsked()
        {
            new ImagePickerDialog { HasDocument = false }.PickImage((content, kind) => { });
            // Without this, the dialog's window would not yet be in Windows when it is inspected.
            Looper.MainLooper.RunPending();

            // The dialog is the most recently opened window, so it is the last one.
            var dialog = _thread.Windows.Last();
            Assert.Equal(ViewStates.Visible, dialog.FindViewById(Resource.Id.imagePickerTakePhotoButton).Visibility);
            Assert.Equal(ViewStates.Gone, dialog.FindViewById(Resource.Id.imagePickerChooseDocumentButton).Visibility);
        }

        [Fact]
        public void NavigatorShowsReplacesAndGoesBackOnTheBackKey()
        {
            var navigator = new Navigator();
            navigator.Initialize(Activity, Activity.SupportFragmentManager, HostActivity.ContainerId);
            navigator.Configure(Keys.First, typeof(FirstScreen));
            navigator.Configure(Keys.Second, typeof(SecondScreen));
            var container = Activity.FindViewById<FrameLayout>(HostActivity.ContainerId);

            navigator.NavigateTo((int)Keys.First);
            Looper.MainLooper.RunPending();
            var first = (FirstScreen)Activity.SupportFragmentManager.Fragments.Single();
            // The second argument reaches SecondScreen.LoadData; Single() below then shows the
            // first screen was replaced rather than kept beside it.
            navigator.NavigateTo((int)Keys.Second, "policy 7");
            Looper.MainLooper.RunPending();
            var second = (SecondScreen)Activity.SupportFragmentManager.Fragments.Single();
            Assert.Equal("policy 7", second.Loaded);
            Assert.Same(second.RootView, container.GetChildAt(0));

            // The first Back pops the second screen, restores the first into the container and
            // calls its OnNavigateBack.
            _thread.Back();
            Looper.MainLooper.RunPending();
            Assert.Same(first, Activity.SupportFragmentManager.Fragments.Single());
            Assert.Same(first.RootView, container.GetChildAt(0));
            Assert.True(first.CameBack);

            // With one screen left, Back finishes the activity; no RunPending is needed before
            // TopActivity reads null.
            _thread.Back();
            Assert.Null(_thread.TopActivity);
        }

        [Fact]
        public void HeaderTitleFollowsItsViewModel()
        {
            var viewModel = new HeaderViewModel { Title = "Claims" };
            var header = new HeaderView(Activity) { ViewModel = viewModel };
            Assert.Equal("Claims", header.Title);

            // The header reflects the change without being refreshed, so it follows the view
            // model's property changes.
            viewModel.Title = "Claim 12";
            Assert.Equal("Claim 12", header.Title);
        }

        private enum Keys
        {
            First = 1,
            Second = 2
        }

        public class HostActivity : BaseActivity
        {
            /// <summary>
            /// The same id serves both the navigator's fragment container and the test's
            /// FindViewById lookup.
            /// </summary>
            public const int ContainerId = 0x7e000001;

            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                Instance = this;
                SetContentView(new FrameLayout(this) { Id = ContainerId });
            }
        }

        public class FirstScreen : BaseFragment
        {
            public bool CameBack { get; private set; }

            /// <summary>
            /// Any existing layout will do; the tests only check where the root view lands in the
            /// container.
            /// </summary>
            protected override int LayoutResource => Resource.Layout.ImagePickerDialog;

            protected override void OnNavigateBack() => CameBack = true;
        }

        public class SecondScreen : BaseFragment
        {
            public object Loaded { get; private set; }

            protected override int LayoutResource => Resource.Layout.ImageViewer;

            protected override void LoadData(object arg) => Loaded = arg;
        }
    }
}
