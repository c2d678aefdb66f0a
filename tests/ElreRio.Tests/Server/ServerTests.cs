using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Dorveza.Core.Services.RF;
using Dorveza.Core.Services.RF.Clients;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using Xunit;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.SignalR;

namespace ElreRio.Tests.Server
{
    /// <summary>
    /// The app's ServiceManager against the server stand-in, started in process on a free
    /// loopback port.
    /// </summary>
    public sealed class ServerTests : IServiceConfig, IDisposable
    {
        private readonly WebApplication _server = ElreRio.Server.Program.Start("--urls", "http://127.0.0.1:0");

        public ServerTests()
        {
            ServiceUrl = _server.Urls.First();
            if (SimpleIoc.Default.IsRegistered<IServiceConfig>())
            {
                SimpleIoc.Default.Unregister<IServiceConfig>();
            }
            SimpleIoc.Default.Register<IServiceConfig>(() => this);
        }

        public string ServiceUrl { get; }
        public string ServiceContentUrl => ServiceUrl;
        public string ServiceSignalRUrl => ServiceUrl;
        public int RequestTimeout => 10;
        public bool IsIgnoreCertificate => false;
        public ICertificateValidation CertificateValidation => null;

        public void Dispose()
        {
            SimpleIoc.Default.Unregister<IServiceConfig>();
            _server.StopAsync().GetAwaiter().GetResult();
        }

        private ServiceManager NewManager() => new ServiceManager(new ModernHttpClient { ServiceConfig = this }, null);

        private ServiceManager SignedUp(string name)
        {
            var manager = NewManager();
            manager.Register(name, name + "@mail.test", "Secret@123", "Secret@123", null);
            manager.Login(name, "Secret@123");
            return manager;
        }

        [Fact]
        public void SignUpThenSignInAndWrongPasswordIsRefused()
        {
            var manager = NewManager();
            manager.Register("ann", "ann@mail.test", "Secret@123", "Secret@123", null);

            var user = manager.Login("ann@mail.test", "Secret@123");

            Assert.False(string.IsNullOrEmpty(user.AccessToken));
            Assert.Equal("ann", manager.GetMyProfile().Username);
            var wrong = Assert.Throws<HttpStatusCodeException>(() => manager.Login("ann", "nope"));
            Assert.Equal("The user name or password is incorrect.", wrong.ErrorMessage);
            var twice = Assert.Throws<HttpStatusCodeException>(() => manager.Register("ann2", "ann@mail.test", "x", "x", null));
            Assert.Equal(Error.CUSTOMER_REGISTER_BY_EMAIL_ERROR, twice.ErrorCode);
        }

        [Fact]
        public void VehicleIsAddedEditedAndDeleted()
        {
            var manager = SignedUp("ben");

            var id = manager.AddVehicle(new Vehicle { PlateNumber = "SBA1B", VehicleMake = "Honda" });
            manager.UpdateVehicle(new Vehicle { VehicleId = id, PlateNumber = "SBA2C", VehicleMake = "Honda" });
            Assert.Equal("SBA2C", manager.GetVehicleList().Single().PlateNumber);
            manager.DeleteVehicle(id);

            Assert.Empty(manager.GetVehicleList());
            var bad = Assert.Throws<HttpStatusCodeException>(() => manager.AddVehicle(new Vehicle()));
            Assert.Equal(Error.VEHICLE_MODEL_STATE_ERROR, bad.ErrorCode);
        }

        [Fact]
        public async Task UploadedFileIsServedAtTheContentUrl()
        {
            var data = new byte[] { 137, 80, 78, 71, 1, 2, 3 };

            var id = SignedUp("cai").UploadFile("Chat", data);

            using var http = new HttpClient();
            Assert.Equal(data, await http.GetByteArrayAsync(ServiceManager.GetImageUrl(id)));
        }

        /// <summary>
        /// The connection as BaseSignalRHub makes it, with the app's subscriber and handlers.
        /// </summary>
        [Fact]
        public async Task AgentMessageReachesTheAppHandlerOverSignalR()
        {
            var customer = SignedUp("dee");
            var customerId = customer.GetMyProfile().UserId;
            var agent = NewManager();
            agent.Login("agent.lim", "Agent@1234");
            var handler = new SignalRActionsHandler();
            var received = new TaskCompletionSource<ChatMessage>();
            handler.Register("CustomerNewMessageReceived", message => received.TrySetResult((ChatMessage)message));
            using var connection = new HubConnection(ServiceSignalRUrl, new Dictionary<string, string> { { "userId", customerId } });
            new SignalREventSubscriber().Subscribe(connection.CreateHubProxy("ChatHub"), handler);
            await connection.Start();

            agent.AddChatMessage(customerId, "Your renewal is ready", null, false);

            Assert.Same(received.Task, await Task.WhenAny(received.Task, Task.Delay(10000)));
            Assert.Equal("Your renewal is ready", received.Task.Result.Content);
            Assert.True(received.Task.Result.IsCreatedByAgent);
            Assert.Single(customer.GetChatMessagesByAgent(DateTime.UtcNow, agent.GetMyProfile().UserId, 10, 0));
        }

        /// <summary>
        /// Sign-up by phone as the app sends it (an empty referral code); sign-in before the code
        /// is confirmed is answered with the user id that the app opens the confirmation with;
        /// once confirmed, the number signs in and the new customer's card reads.
        /// </summary>
        [Fact]
        public void UnconfirmedPhoneSignInGivesTheUserIdToConfirm()
        {
            var manager = NewManager();
            var registered = manager.RegisterByPhone("eve", "6591234567", "Secret@123", "Secret@123", string.Empty);

            var unconfirmed = Assert.Throws<HttpStatusCodeException>(() => manager.Login("+6591234567", "Secret@123"));
            var error = JObject.Parse(unconfirmed.ErrorData);
            Assert.Equal("phone_number_not_confirm", (string)error["error"]);
            Assert.Equal(registered.UserId, (string)error["error_uri"]);
            manager.ConfirmUserRegistrationSuccess(registered.UserId);
            Assert.Equal(registered.UserId, manager.Login("+6591234567", "Secret@123").UserId);
            Assert.Equal(registered.UserId, manager.GetMembership(registered.UserId).CustomerId);
        }

        /// <summary>
        /// The card as MembershipCardViewModelV2 reads it: active (no RequiredData) once the
        /// profile, KYC and planner are complete, as the seeded customer's are; a new customer's
        /// lists the modules with the missing ones false.
        /// </summary>
        [Fact]
        public void CardListsRequiredDataOnlyWhileSomethingIsMissing()
        {
            var demo = NewManager();
            demo.Login("demo", "Demo@1234");
            var newcomer = SignedUp("fay");

            Assert.Null(demo.GetMembership(demo.GetMyProfile().UserId).RequiredData);
            Assert.False(newcomer.GetMembership(newcomer.GetMyProfile().UserId).RequiredData.Property.Status);
        }

        /// <summary>
        /// GrabPay as BindingGrabPayFragment and PayNowViewModel use it: the binding page sends the
        /// web view on to the app's callback with the code, and once the code is saved the
        /// customer's own GrabPay id is charged; the charge stays unpaid.
        /// </summary>
        [Fact]
        public async Task GrabPayBindingPageGivesTheCodeAndTheBoundWalletIsCharged()
        {
            var manager = NewManager();
            manager.Login("demo", "Demo@1234");
            using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

            var callback = (await http.GetAsync(manager.BindingGrabPay(manager.GetGrabPayId()))).Headers.Location?.ToString();
            Assert.StartsWith("https://access.insurer-portal.example/Portal/GrabPay/Callback?code=", callback);
            Assert.True(manager.SaveGrabPayCode(callback.Substring(callback.IndexOf("code=", StringComparison.Ordinal) + 5)));
            var charge = manager.PayWithGrabPay(manager.CheckGrabPayBindingStatus().CustomerId, 1000, 27, 1027, null, null);

            Assert.Equal(0, charge.Code);
            Assert.Equal("unpaid", charge.Status);
        }

        /// <summary>
        /// Pay later as BNPLViewModel and BNPLWebFragment run it: the checkout page sends the web
        /// view on to the app's callback with a code, and the app completes the charge it names by
        /// its own transaction id; the charge stays unpaid.
        /// </summary>
        [Fact]
        public async Task PayLaterCheckoutGivesTheCodeThatCompletesTheAppsTransaction()
        {
            var manager = NewManager();
            manager.Login("demo", "Demo@1234");
            using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

            var checkout = manager.GrabPayChargeInit("tx-1", 2500, 63, 2563, null, new AgentActiveBNPL { AgentId = "ag1" });
            var callback = (await http.GetAsync(checkout)).Headers.Location?.ToString();
            Assert.StartsWith("https://access.portal.example/App/GrabPay/Callback?code=", callback);
            var complete = manager.GrabPayComplete("ag1", null, "tx-1", callback.Substring(callback.IndexOf("code=", StringComparison.Ordinal) + 5));

            Assert.Equal("unpaid", complete.Status);
        }

        /// <summary>
        /// An image comment on a service as MyServicesCommentViewModel sends it: the picture and
        /// no text.
        /// </summary>
        [Fact]
        public void ServiceImageCommentIsKeptWithItsPicture()
        {
            var manager = SignedUp("gil");

            manager.AddMyServicesComment(new Comment { MyServicesId = "s1", Content = string.Empty, ImageData = new byte[] { 137, 80, 78, 71 } });

            Assert.True(manager.GetMyServicesCommentList("s1", DateTime.UtcNow.AddMinutes(1), 15, 0).Single().IsFile);
        }

        /// <summary>
        /// An agent's bookings as AgentListViewHolder asks for them, by the agent's AgentId; and a
        /// post pinned then unpinned as NewsDetailsViewModel sends it (its state with AddFavorite)
        /// comes into the favourites and goes out again.
        /// </summary>
        [Fact]
        public void AgentBookingsGoByAgentIdAndUnpinnedPostLeavesFavourites()
        {
            var manager = NewManager();
            manager.Login("demo", "Demo@1234");

            Assert.Equal("b1", manager.GetBookings(20, 0, "ag1").Single().BookingId);
            Assert.Empty(manager.GetBookings(20, 0, "ag2"));
            manager.PinNews(new PinNews { NewsId = "n1", Status = true, SendNotify = true, AddFavorite = true });
            Assert.Equal("n1", manager.GetNewFavoriteList(DateTime.UtcNow, 99, 0, null, null).Single().NewPromotionId);
            manager.PinNews(new PinNews { NewsId = "n1", Status = false, SendNotify = true, AddFavorite = true });
            Assert.Empty(manager.GetNewFavoriteList(DateTime.UtcNow, 99, 0, null, null));
        }

        /// <summary>
        /// A check-in as ClinicViewModel allows it: one at another clinic replaces the current
        /// one, one at the same clinic the same day is refused; and the health answers sent with
        /// the need assessment come back in FutureNeeds' Health, where NeedAssessmentViewModel reads them.
        /// </summary>
        [Fact]
        public void CheckInAtAnotherClinicReplacesAndNeedAssessmentHealthIsInFutureNeeds()
        {
            var manager = SignedUp("hal");

            Assert.True(manager.CheckInClinic("cl2", 1.3f, 103.8f, 1.3f, 103.8f).IsSuccess);
            Assert.True(manager.CheckInClinic("cl1", 1.3f, 103.8f, 1.3f, 103.8f).IsSuccess);
            Assert.False(manager.CheckInClinic("cl1", 1.3f, 103.8f, 1.3f, 103.8f).IsSuccess);
            Assert.Equal("cl1", manager.GetCurrentCheckIn().FullertonId);
            manager.UpdateNeedAssessment(manager.GetNeedAssessment(null), new NeedAssessmentHealth { MedicalCheckUp = 60, Accident = 20 });

            Assert.Equal(60, manager.GetFutureNeeds().Health.MedicalCheckUp);
            Assert.Equal(20, manager.GetFutureNeeds().Health.Accident);
        }

        [Fact]
        public void CallWithoutTokenIsUnauthorised()
        {
            var error = Assert.Throws<HttpStatusCodeException>(() => NewManager().GetMyPolicies());

            Assert.Equal(HttpStatusCode.Unauthorized, error.StatusCode);
        }
    }
}
