/*
 * Drives the signed-in Android app through AppHost. The scenario tests sign in as the seeded
 * customer, find views by their shown text, tap them, press Back and check what the topmost window
 * shows, and each ends by finishing every activity and pumping the queue. The last test asks the
 * app's navigator for every screen key it binds, except those in _excluded, and passes parameters
 * built from the customer's server data. It gathers each screen's exception into one report
 * instead of stopping at the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Droid.Views.Navigator;
using Microsoft.Practices.ServiceLocation;
using Xunit;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels.Models.SignIn;
using Zalvenia.ElreRio.Droid.Views.InputFields;

namespace ElreRio.Tests.Droid
{
    public class ScreenTests
    {
        /// <summary>
        /// Built per test, so each test starts from a fresh install and must sign in itself.
        /// </summary>
        private readonly AppHost _app = new AppHost();

        /// <summary>
        /// Runs the load on a pool thread and blocks for its result. An exception from the load
        /// comes out wrapped in an AggregateException.
        /// </summary>
        private static T Get<T>(Func<T> load) => Task.Run(load).Result;

        /// <summary>
        /// Resolves from the app's own locator, so these are the managers the running app uses.
        /// </summary>
        private static M Manager<M>() => ServiceLocator.Current.GetInstance<M>();

        /// <summary>
        /// What the screens' callers pass, built from the seeded customer's data; a sub-tab page
        /// gets its container's Parameters. Screens not named get null.
        /// </summary>
        private static Dictionary<ScreenKey, Func<object>> Parameters()
        {
            // These loads run once, when Parameters is called, and each takes the first item of
            // its list. The seeded data must therefore have at least one of each. An empty list
            // makes First throw outside the per-screen catch, which fails the whole test.
            var policy = Get(() => Manager<PolicyManager>().GetMyPoliciesFromServer().First());
            var quote = Get(() => Manager<QuoteManager>().GetMyQuotesFromServer().First());
            var renewal = Get(() => Manager<RenewalManager>().GetRenewalDetail(Manager<RenewalManager>().GetMyRenewalsFromServer().First().RenewalId));
            var service = Get(() => Manager<ConciergeAssistanceManager>().GetConciergeAndAssistanceFromServer().First());
            var agents = Get(() => Manager<AgentManager>().SyncAgentsData());
            var category = Get(() => Manager<ProductManager>().GetProductCategoriesFromServer().First());
            var claim = Get(() => Manager<ClaimManager>().GetClaimDetail(Manager<ClaimManager>().GetMyClaimsFromServer().First().ClaimId));
            var url = System.Environment.GetEnvironmentVariable("ELRERIO_SERVICE_URL");
            // The values are functions, so the entries that call Get inside them load only when
            // their screen is reached. A failing load there is recorded against that screen.
            return new Dictionary<ScreenKey, Func<object>>
            {
                [ScreenKey.Main] = () => "SET_MY_INSURANCE_TAB",
                [ScreenKey.AgentPolicyDetail] = () => policy,
                [ScreenKey.CreateClaim] = () => policy,
                [ScreenKey.PolicyEdit] = () => policy,
                [ScreenKey.PolicyDetails] = () => new object[] { policy },
                [ScreenKey.PolicyBenefits] = () => new object[] { policy },
                [ScreenKey.PolicyComments] = () => new object[] { policy },
                [ScreenKey.AgentQuoteDetail] = () => Get(() => Manager<QuoteManager>().GetQuoteDetail(quote.QuoteId)),
                [ScreenKey.QuoteDetails] = () => new object[] { quote },
                [ScreenKey.QuoteComments] = () => new object[] { quote },
                [ScreenKey.AgentRenewalDetails] = () => renewal,
                [ScreenKey.RenewalDetails] = () => new object[] { renewal },
                [ScreenKey.RenewalBenefits] = () => new object[] { renewal },
                [ScreenKey.RenewalComments] = () => new object[] { renewal },
                [ScreenKey.ServiceDetails] = () => service,
                [ScreenKey.ServiceDetailsForm] = () => new Tuple<ConciergeAndAssistance, int>(service, 1),
                [ScreenKey.MyServicesComment] = () => new object[] { service },
                [ScreenKey.SumAssured] = () => new object[] { new List<ProductCategory> { category }, new List<Policy> { policy } },
                [ScreenKey.ProductCategoryStatistic] = () => new object[] { category, new List<Policy> { policy } },
                [ScreenKey.AgentDetails] = () => agents.First(),
                [ScreenKey.QuoteRequestCreate] = () => category,
                [ScreenKey.QAVehicleEdit] = () => Get(() => Manager<VehicleManager>().GetVehicleListFromServer().First()),
                [ScreenKey.QADependantEdit] = () => Get(() => Manager<DependantManager>().GetDependantListFromServer().First()),
                [ScreenKey.KYCMyFinancials] = () => Get(() => Manager<FutureNeedsManager>().GetFutureNeeds()),
                [ScreenKey.KYCMyHealth] = () => Get(() => Manager<FutureNeedsManager>().GetFutureNeeds()),
                [ScreenKey.NewsPromotionDetails] = () => Get(() => Manager<HomeManager>().GetNewsPromotionDetails("n1")),
                [ScreenKey.MyBookingDetails] = () => "b1",
                [ScreenKey.MyDocumentView] = () => "doc1",
                [ScreenKey.ExternalPage] = () => url,
                [ScreenKey.ExternalHeaderPage] = () => url,
                [ScreenKey.AgentClaimDetails] = () => claim,
                [ScreenKey.EditClaim] = () => new Tuple<Claim, IClaimScreen>(claim, null),
                [ScreenKey.ClaimDetails] = () => new object[] { claim },
                [ScreenKey.ClaimComments] = () => new object[] { claim },
                [ScreenKey.PhoneNumberConfirmation] = () => new object[] { new UsernameModel(), "c1" },
                [ScreenKey.PhoneNumberConfirmationContainer] = () => new object[] { new UsernameModel(), "c1" },
                [ScreenKey.InsuranceMarket] = () => new object[] { "token", url, "ag1" },
                [ScreenKey.PayNow] = () => new Tuple<string, string>("100", "premium"),
            };
        }

        /// <summary>
        /// Screens left out for now, each for a fault that is not yet mended.
        /// </summary>
        private static readonly ScreenKey[] _excluded =
        {
            ScreenKey.Offers, // its second and third tabs' keys (LoyaltyProgram, LoyaltyProgramWinners) name screens the project has no fragment for
        };

        private void SignIn()
        {
            _app.View("SkipButton").PerformClick();
            _app.Pump(() => _app.View("input_email") != null);
            ((TextView)_app.View("input_email")).Text = "demo";
            ((TextView)_app.View("input_password")).Text = "Demo@1234";
            _app.View("button_sign_in").PerformClick();
            _app.Pump(() => _app.Screen == ScreenKey.Main);
            // The second Pump has no condition, so it lets queued work finish after the main
            // screen is set, before anything is tapped.
            _app.Pump();
        }

        /// <summary>
        /// Searches depth-first for the first visible view whose text equals the given text
        /// exactly. A view that is not visible hides its whole subtree, and a view that is neither
        /// a matching TextView nor a group yields null.
        /// </summary>
        private static View Shown(View view, string text) => view.Visibility != ViewStates.Visible ? null
            : (view as TextView)?.Text == text ? view
            : Enumerable.Range(0, (view as ViewGroup)?.ChildCount ?? 0).Select(i => Shown(((ViewGroup)view).GetChildAt(i), text)).FirstOrDefault(v => v != null);

        /// <summary>
        /// Taps the shown text as a finger would: the nearest view that handles the click takes it.
        /// </summary>
        private void Tap(string text)
        {
            // Starts at the topmost window and climbs from the matched view through its parents
            // until one's PerformClick returns true. If the text is not shown, the loop starts
            // from null and throws.
            for (var view = Shown(_app.Thread.Windows.Last(), text); !view.PerformClick(); view = (View)view.Parent)
            {
            }

            _app.Pump();
        }

        [Fact]
        public void ADetailsScreenOpenedAgainShowsTheItemTappedNow()
        {
            SignIn();
            Tap("My services");

            Tap("24-hour roadside assistance");
            _app.Thread.Back();
            _app.Pump();
            Tap("Travel concierge");

            // The number belongs to the second service, so finding it shows the details screen was
            // refilled for the item tapped now.
            Assert.NotNull(Shown(_app.Thread.Windows.Last(), "+6565550102"));
            _app.Thread.Activities.ToList().ForEach(a => a.Finish());
            _app.Pump();
        }

        [Fact]
        public void BackFromAScreenOpenedInATabReturnsToTheTabsFirstScreen()
        {
            SignIn();
            Tap("Lifestyle");

            Tap("Find a Doctor");
            _app.Thread.Back();
            _app.Pump();

            // After Back, the tab's first screen, with its Find a Doctor entry, must be shown
            // again.
            Assert.NotNull(Shown(_app.Thread.Windows.Last(), "Find a Doctor"));
            _app.Thread.Activities.ToList().ForEach(a => a.Finish());
            _app.Pump();
        }

        [Fact]
        public void AScreenLeftComesBackWithItsTabsAndOnePoppedOpensAgainEmpty()
        {
            SignIn();
            Tap("🔔");
            _app.Thread.Back();
            _app.Pump();
            Tap("Wellnex helpline");
            Assert.NotNull(Shown(_app.Thread.Windows.Last(), "Call"));
            _app.Thread.Back();

            Tap("Membership Cards");
            Tap("My Profile");
            Tap("My Vehicles");
            _app.View("addNewVehicle").PerformClick();
            _app.Pump();
            // Text is typed into the new vehicle form, and the form is then left with Back.
            Plate().Text = "SGX9999Z";
            _app.Thread.Back();
            _app.Pump();
            _app.View("addNewVehicle").PerformClick();
            _app.Pump();

            // Opening the form again must show an empty plate, so the screen popped by Back kept
            // none of its input.
            Assert.Equal(string.Empty, Plate().Text);
            _app.Thread.Activities.ToList().ForEach(a => a.Finish());
            _app.Pump();
        }

        [Fact]
        public void APropertyOpenedForEditShowsItsOwnType()
        {
            SignIn();
            // The property is added through the server before any screen opens, so My Property
            // lists it under its address.
            Get(() => Manager<PropertyManager>().AddProperty(new Property { Type = "Landed house", Address1 = "Bukit Timah Road", PostCode = "259760", Country = "Singapore", Financing = "Loan" }));
            Tap("Membership Cards");
            Tap("My Profile");
            Tap("My Property");
            Tap("Bukit Timah Road");

            // The edit screen's type spinner must hold the added property's own type.
            Assert.Equal("Landed house", ((SpinnerInputField)_app.View("fragment_property_details_propertyTypeSpinner")).Value);
            _app.Thread.Activities.ToList().ForEach(a => a.Finish());
            _app.Pump();
        }

        /// <summary>
        /// The id names the plate field's outer view; the EditText is the first one found below it
        /// in Tree's order.
        /// </summary>
        private EditText Plate() => Tree(_app.View("fragment_vehicle_details_plateNumberInput")).OfType<EditText>().First();

        /// <summary>
        /// Lists the view first, then each child's subtree in order, with hidden views included.
        /// </summary>
        private static IEnumerable<View> Tree(View view) => new[] { view }.Concat(Enumerable.Range(0, (view as ViewGroup)?.ChildCount ?? 0).SelectMany(i => Tree(((ViewGroup)view).GetChildAt(i))));

        [Fact]
        public void EveryBoundScreenOpensForTheSignedInCustomer()
        {
            SignIn();

            var parameters = Parameters();
            var navigator = (Navigator)ServiceLocator.Current.GetInstance<INavigator>();
            var failures = new List<string>();
            // Distinct drops the repeats GetValues returns when two enum names share a value. Only
            // keys the navigator binds and that are not excluded are tried.
            foreach (var key in Enum.GetValues(typeof(ScreenKey)).Cast<ScreenKey>().Distinct().Where(k => navigator.ContainsKey((int)k) && !_excluded.Contains(k)))
            {
                try
                {
                    // The parameter function runs inside the try, so a failing load counts as this
                    // screen's failure. Screens without an entry get null.
                    navigator.NavigateTo((int)key, parameters.TryGetValue(key, out var parameter) ? parameter() : null, true);
                    // Runs five rounds of queued UI work, 20 ms apart, so what the navigation
                    // queued runs while this key is current. Any exception that work throws
                    // reaches this catch.
                    for (var i = 0; i < 5; i++)
                    {
                        Looper.MainLooper.RunPending();
                        System.Threading.Thread.Sleep(20);
                    }
                }
                catch (Exception e)
                {
                    // Each failure line gives the key, the exception's type and message, and the
                    // first stack line from the app's or library's namespaces, or nothing when no
                    // line matches.
                    failures.Add(key + ": " + e.GetType().Name + ": " + e.Message + " @ " + e.StackTrace?.Split('\n').FirstOrDefault(l => l.Contains("Zalvenia") || l.Contains("Dorveza"))?.Trim());
                }
            }

            // The app closes, so that what its screens started ends here, not in the next test.
            _app.Thread.Activities.ToList().ForEach(a => a.Finish());
            _app.Pump();
            // Every screen is tried before the assertion, so one run reports all failing screens.
            Assert.True(failures.Count == 0, failures.Count + " screens fail:\n" + string.Join("\n", failures));
        }
    }
}
