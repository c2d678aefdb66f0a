// Stand-in for the app's mobile API, which can't be had: an in-memory ASP.NET Core server that
// answers every call ServiceManager makes, from a store first filled by seed.json. Run it with
// `dotnet run --project stubs/ElreRioServer -- --urls http://127.0.0.1:5080`.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ElreRio.Server
{
    /// <summary>
    /// The routes, one group per part of the API. Each handler gets the <see cref="Call"/> under
    /// the store's lock and gives back what goes in the reply body (null for none).
    /// </summary>
    public class Program
    {
        #region Fields

        private readonly WebApplication _app;
        private readonly Store _store = Store.FromSeed();
        private readonly ChatHub _hub = new ChatHub();

        /// <summary>
        /// An edit sets what was sent, nulls included.
        /// </summary>
        private static readonly JsonMergeSettings _replace = new JsonMergeSettings { MergeNullValueHandling = MergeNullValueHandling.Merge };

        /// <summary>
        /// Where Grab sends the customer back after binding, as registered for the app:
        /// BindingGrabPayFragment waits for this address and reads the code from it.
        /// </summary>
        private const string GrabPayCallback = "https://access.insurer-portal.example/Portal/GrabPay/Callback";

        /// <summary>
        /// Where Grab sends the customer back after a pay-later checkout, as registered for the
        /// app: BNPLWebFragment waits for this address and reads the code from it.
        /// </summary>
        private const string GrabPayCheckoutCallback = "https://access.portal.example/App/GrabPay/Callback";

        #endregion

        public static void Main(string[] args)
        {
            Start(args).WaitForShutdown();
        }

        /// <summary>
        /// Builds the server, starts it and gives it back; its Urls hold the bound addresses (a
        /// test passes --urls http://127.0.0.1:0 for a free port).
        /// </summary>
        public static WebApplication Start(params string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
            var app = new Program(builder.Build())._app;
            app.Start();
            return app;
        }

        private Program(WebApplication app)
        {
            _app = app;
            _hub.Map(app);
            MapAccount();
            MapCustomer();
            MapAgents();
            MapPolicies();
            MapClaims();
            MapFiles();
            MapChat();
            MapNews();
            MapDocuments();
            MapPayments();
            MapClinics();
            MapTenant();
        }

        #region Account

        private void MapAccount()
        {
            On("POST token", call => call.Str("grant_type") == "refresh_token" ? RefreshToken(call) : SignIn(call), true);
            // Refreshing by GET is also answered here, whereas an OAuth token endpoint takes
            // requests only by POST; the GET and POST routes both end in RefreshToken.
            On("GET token", RefreshToken, true);
            On("POST api/Account/Register", call =>
            {
                Register(call, call.Need("Email"));
                return null;
            }, true);
            On("POST api/Account/RegisterByPhone", call =>
            {
                var user = Register(call, null, call.Need("PhoneNumber"));
                user["Confirmed"] = false;
                return new JObject { ["UserId"] = user["UserId"], ["Code"] = SendCode(user) };
            }, true);
            On("POST api/Account/ResendConfirmationCode", call => SendCode(_store.Find("Users", "UserId", call.Str("id")) ?? throw NotFound("user", call.Str("id"))), true);
            On("POST api/Account/ConfirmRegistration", call => (_store.Find("Users", "UserId", call.Str("id")) ?? throw NotFound("user", call.Str("id")))["Confirmed"] = true, true);
            On("POST api/Account/FacebookLogin", call =>
            {
                var user = Redeem("Facebook", call.Str("facebookAccessToken"));
                return new JArray(new JObject { ["Data"] = new JObject { ["AccessToken"] = Tokens(user)["AccessToken"], ["TokenType"] = "bearer" } });
            }, true);
            On("POST api/Account/SingPassLogin", call => Tokens(Redeem("SingPass", call.Str("Code"))), true);
            On("POST api/Account/SingPassLoginWithPassword", call =>
            {
                // The SingPass identity is joined to the account whose password is given.
                var user = CheckPassword(call.Str("Username"), call.Str("Password"));
                Redeem("SingPass", call.Str("Code"));
                return Tokens(user);
            }, true);
            // What SingPass and Facebook would do on their side: sign the user in and issue a code.
            On("POST api/StandIn/{provider}/Code", call =>
            {
                var code = NewCode() + NewCode();
                _store.Codes[call.Str("provider") + ":" + code] = Store.Text(CheckPassword(call.Str("username"), call.Str("password")), "UserId");
                return code;
            }, true);
            // SingPass's QR page: once a code is issued, a scan sends the page on to the app's
            // callback with the code and a state, as SingPass does.
            OnPage("SingPass/QR", call =>
            {
                // Any SingPass code not yet redeemed sends the page on at once, with no scan. The
                // state in the redirect is a new id each time, and nothing is read from this
                // page's own query. An OpenID Connect provider instead returns the state from the
                // client's request unchanged.
                var code = _store.Codes.Keys.FirstOrDefault(x => x.StartsWith("SingPass:", StringComparison.Ordinal))?.Substring(9);
                return code == null
                    ? Html("Singpass", "<p>Scan this QR code with the Singpass app to log in.</p>")
                    : Results.Redirect($"{BaseUrl(call)}/api/SingPass/CallBack?code={code}&state={Store.NewId()}");
            });
            OnPage("api/SingPass/CallBack", call => Html("Singpass", "<p>Logging you in.</p>"));
            On("POST api/Account/ChangePassword", call =>
            {
                if (call.Str("OldPassword") != Store.Text(call.User, "Password"))
                {
                    throw new ApiError(400, null, "Incorrect password.");
                }
                if (call.Need("NewPassword") != call.Str("ConfirmPassword"))
                {
                    throw new ApiError(400, null, "The new password and confirmation password do not match.");
                }
                call.User["Password"] = call.Str("NewPassword");
                return null;
            });
            On("POST api/Account/ForgotPassword", call =>
            {
                var user = _store.Find("Users", "Email", call.Need("email")) ?? throw NotFound("user", call.Str("email"));
                user["ResetToken"] = Store.NewId();
                return Item(null, $"{BaseUrl(call)}/Account/ResetPassword?token={user["ResetToken"]}");
            }, true);
            OnPage("Account/ForgotPassword", call => Html("Forgot password",
                "<form method=\"post\" action=\"/api/Account/ForgotPassword\"><label>Email <input type=\"email\" name=\"email\"></label> <button type=\"submit\">Send reset link</button></form>"));
            On("DELETE api/Account", call =>
            {
                _store.Set("Users").Remove(call.User);
                foreach (var token in _store.Tokens.Where(x => x.Value == call.UserId).ToList())
                {
                    _store.Tokens.Remove(token.Key);
                }
                return null;
            });
            On("POST api/Account/NotificationToken", call =>
            {
                _store.Set("DeviceTokens").RemoveAll(x => Store.Text(x, "DeviceToken") == call.Str("OldToken"));
                Add(call, "DeviceTokens", "Id", new JObject { ["DeviceToken"] = call.Need("DeviceToken"), ["DeviceType"] = call.Str("DeviceType") });
                return true;
            });
            On("POST api/Account/NotificationDeleteToken", call => _store.Set("DeviceTokens").RemoveAll(x => Store.Text(x, "DeviceToken") == call.Str("DeviceToken")) > 0);
        }

        private object SignIn(Call call)
        {
            var user = FindUser(call.Str("username"));
            if (user == null || Store.Text(user, "Password") != call.Str("password"))
            {
                // As an OAuth password grant answers: 400 invalid_grant, which the app shows as a message.
                throw new ApiError(400, null, null, new JObject { ["error"] = "invalid_grant", ["error_description"] = "The user name or password is incorrect." });
            }
            if (user.Value<bool?>("Confirmed") == false)
            {
                // The app opens the phone number confirmation for the user id in error_uri.
                throw new ApiError(400, null, null, new JObject { ["error"] = "phone_number_not_confirm", ["error_description"] = "The phone number is not confirmed.", ["error_uri"] = user["UserId"] });
            }
            return Tokens(user);
        }

        private JObject CheckPassword(string username, string password)
        {
            var user = FindUser(username);
            return user != null && Store.Text(user, "Password") == password ? user : throw new ApiError(400, null, "The user name or password is incorrect.");
        }

        /// <summary>
        /// The user with this user name, email or phone number (the app signs in by phone as "+"
        /// with the dial code and number, and registers the number without the "+").
        /// </summary>
        private JObject FindUser(string name)
        {
            return _store.Find("Users", "Username", name) ?? _store.Find("Users", "Email", name)
                ?? _store.Set("Users").FirstOrDefault(x => name != null && Store.Text(x, "PhoneNumber")?.TrimStart('+') == name.TrimStart('+'));
        }

        private object RefreshToken(Call call)
        {
            // An unknown or already used refresh token is answered here with 401, whereas an OAuth
            // token endpoint answers invalid_grant with 400 Bad Request. Each refresh token is
            // removed when it is used, so a second refresh with the same token gets this 401.
            if (!_store.RefreshTokens.Remove(call.Str("refresh_token") ?? string.Empty, out var userId))
            {
                throw new ApiError(401, null, null, new JObject { ["error"] = "invalid_grant", ["error_description"] = "The refresh token is invalid." });
            }
            return Tokens(_store.Find("Users", "UserId", userId));
        }

        /// <summary>
        /// A new confirmation code for the user's phone; the SMS that would carry it is written to
        /// the server's output.
        /// </summary>
        private static string SendCode(JObject user)
        {
            var code = NewCode();
            user["ConfirmationCode"] = code;
            Console.WriteLine($"SMS to {user["PhoneNumber"]}: your ElreRio confirmation code is {code}");
            return code;
        }

        /// <summary>
        /// The user a code issued by the SingPass or Facebook stand-in signs in; a code is good once.
        /// </summary>
        private JObject Redeem(string provider, string code)
        {
            if (!_store.Codes.Remove(provider + ":" + code, out var userId))
            {
                throw new ApiError(400, null, $"This {provider} code was not issued or was already used.");
            }
            return _store.Find("Users", "UserId", userId);
        }

        /// <summary>
        /// The user as the app reads it, with a new access and refresh token.
        /// </summary>
        private JObject Tokens(JObject user)
        {
            var view = UserView(user);
            view["AccessToken"] = Store.NewId();
            view["RefreshToken"] = Store.NewId();
            view["TokenType"] = "bearer";
            _store.Tokens[(string)view["AccessToken"]] = Store.Text(user, "UserId");
            _store.RefreshTokens[(string)view["RefreshToken"]] = Store.Text(user, "UserId");
            return view;
        }

        private JObject UserView(JObject user)
        {
            var view = (JObject)user.DeepClone();
            foreach (var secret in new[] { "Password", "ConfirmationCode", "ResetToken", "GrabPayBindCode" })
            {
                view.Remove(secret);
            }
            var userId = Store.Text(user, "UserId");
            view["NumberOfAgent"] = _store.Set("Relationships").Count(x => Store.Text(x, "OwnerId") == userId);
            view["NumberOfInsurance"] = _store.Set("Policies").Count(x => Store.Text(x, "OwnerId") == userId);
            return view;
        }

        /// <summary>
        /// A new customer with the call's user name and password; the name, email and phone number
        /// must be free. A referral code links the agent who gave it.
        /// </summary>
        private JObject Register(Call call, string email, string phoneNumber = null)
        {
            var password = call.Need("Password");
            if (password != call.Str("ConfirmPassword"))
            {
                throw new ApiError(400, null, "The password and confirmation password do not match.");
            }
            var username = call.Str("Username") ?? email ?? phoneNumber;
            if (_store.Find("Users", "Username", username) != null || _store.Find("Users", "Email", email) != null || _store.Find("Users", "PhoneNumber", phoneNumber) != null)
            {
                throw new ApiError(400, "-10003", "This user is already registered.");
            }
            var agent = string.IsNullOrEmpty(call.Str("RefNumber")) ? null : _store.Find("Agents", "RefNumber", call.Str("RefNumber")) ?? throw new ApiError(400, "-30001", "No agent has this referral code.");
            var user = new JObject
            {
                ["UserId"] = Store.NewId(),
                ["Username"] = username,
                ["Email"] = email,
                ["PhoneNumber"] = phoneNumber,
                ["Password"] = password,
                ["Role"] = "Customer",
                ["RegisterDate"] = DateTime.UtcNow,
            };
            _store.Set("Users").Add(user);
            if (agent != null)
            {
                _store.Set("Relationships").Add(new JObject { ["OwnerId"] = user["UserId"], ["AgentId"] = agent["AgentId"] });
            }
            return user;
        }

        #endregion

        #region Customer

        private void MapCustomer()
        {
            On("GET api/Customer/Profile", call => new JArray(UserView(call.User)));
            On("POST api/Customer/Profile", call =>
            {
                var email = call.Str("Email");
                if (email != null && _store.Set("Users").Any(x => x != call.User && string.Equals(Store.Text(x, "Email"), email, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new ApiError(400, "-10003", "This email is used by another user.");
                }
                foreach (var field in call.In.Properties().Where(x => !new[] { "UserId", "Username", "Password", "Role" }.Contains(x.Name, StringComparer.OrdinalIgnoreCase)))
                {
                    call.User[field.Name] = field.Value;
                }
                return Item(call.UserId);
            });
            On("POST api/Customer/Avatar", call =>
            {
                call.User["AvatarId"] = SaveFiles(call).FirstOrDefault() ?? throw new ApiError(400, null, "No file was sent.");
                return null;
            });
            Belongings("Vehicles", "VehicleId", "VehicleId", "vehicleId", "PlateNumber", "-70005");
            Belongings("Properties", "Id", "HouseId", "houseId", "PropertyType", null);
            Belongings("Dependants", "DependantId", "DependantId", "dependantId", "FirstName", null);
            On("GET api/Customer/PropertyTypes", call => _store.Set("PropertyTypes").Select(x => Store.Text(x, "Name")));
            On("GET api/Customer/Accompaniment", call => Data(call.Mine("Accompaniments").FirstOrDefault()));
            On("POST api/Customer/Accompaniment", call => SaveAccompaniment(call, false));
            On("PUT api/Customer/Accompaniment", call => SaveAccompaniment(call, true));
            On("DELETE api/Customer/Accompaniment", call => _store.Set("Accompaniments").RemoveAll(x => Store.Text(x, "OwnerId") == call.UserId) > 0 ? null : throw NotFound("accompaniment", null));
            On("GET api/Customer/Dashboard/Portfolio", call => new JArray(new JObject
            {
                ["ListProductSummary"] = Summary(call.Mine("Policies")),
                // The policy that expires next, the dashboard's next renewal.
                ["Policy"] = List(call.Mine("Policies").Where(x => (DateTime?)x["ExpiryDateUTC"] >= DateTime.UtcNow).OrderBy(x => (DateTime?)x["ExpiryDateUTC"]).Take(1)).FirstOrDefault(),
            }));
            On("GET api/Customer/Dashboard/Beneficiaries", call => new JArray(call.Mine("Dependants").Select(dependant =>
            {
                var policies = call.Mine("Policies").Where(p => p["Beneficiaries"]?.Any(b => Store.Text((JObject)b, "DependantId") == Store.Text(dependant, "DependantId")) == true).ToList();
                return new JObject { ["Title"] = $"{dependant["FirstName"]} {dependant["LastName"]}", ["Beneficiary"] = dependant, ["NumberOfPolicy"] = policies.Count, ["ProductCategoryStatistics"] = Summary(policies) };
            })));
            // The customer's own entry: the app names it by the role Other / Applicant.
            On("GET api/Customer/Dashboard/BAP", call => new JArray(new JObject { ["Title"] = $"{call.User["FirstName"]} {call.User["LastName"]}", ["Beneficiary"] = new JObject { ["FirstName"] = call.User["FirstName"], ["LastName"] = call.User["LastName"], ["RelationshipRole"] = "Other", ["OtherRelationshipRole"] = "Applicant" }, ["NumberOfPolicy"] = call.Mine("Policies").Count(), ["ProductCategoryStatistics"] = Summary(call.Mine("Policies")) }));
            foreach (var kind in new[] { "FutureNeeds", "RiskProfile", "Coverage", "NeedAssessment" })
            {
                On("POST api/Customer/" + kind, call =>
                {
                    var answer = call.Mine("Answers").FirstOrDefault(x => Store.Text(x, "Kind") == kind) ?? Add(call, "Answers", "Id", new JObject { ["Kind"] = kind });
                    answer["Data"] = call.In["Data"] ?? call.In["Questions"];
                    if (call.In["Health"] is JObject health)
                    {
                        // The need assessment's health answers are kept in FutureNeeds' Health, where NeedAssessmentViewModel reads them.
                        var needs = call.Mine("Answers").FirstOrDefault(x => Store.Text(x, "Kind") == "FutureNeeds") ?? Add(call, "Answers", "Id", new JObject { ["Kind"] = "FutureNeeds", ["Data"] = new JObject() });
                        var kept = needs["Data"]["Health"] as JObject ?? new JObject();
                        kept.Merge(health);
                        needs["Data"]["Health"] = kept;
                    }
                    return null;
                });
            }
            On("GET api/Customer/FutureNeeds", call => Data(Answers(call.UserId, "FutureNeeds")));
            foreach (var kind in new[] { "RiskProfile", "Coverage", "NeedAssessment" })
            {
                // Saved answers, else the questions as the back office set them.
                On("GET api/Customer/" + kind, call => new JArray(new JObject { ["Questions"] = Answers(call.Str("id") ?? call.UserId, kind) ?? new JArray(_store.Set("Questions").Where(x => Store.Text(x, "Kind") == kind)) }));
            }
            On("GET api/Customer/MembershipCard", call => Data(Membership(call.Str("id") ?? call.UserId)));
            On("GET api/Customer/MembershipCardAgent", call => Data(Membership(call.Str("id") ?? call.UserId)));
            On("GET api/Customer/CheckMyPlanner", call => Data(Membership(call.Str("id") ?? call.UserId)));
            On("GET api/Customer/Address", call => new JArray(_store.Set("Addresses").Where(x => Store.Text(x, "PostCode") == call.Str("id")).Select(x => new JObject { ["Data"] = x })));
            On("GET api/Customer/Nationalities", call => Data(new JArray(_store.Set("Nationalities"))));
            On("POST api/Customer/SendReport", call =>
            {
                Add(call, "Reports", "Id", new JObject { ["AgentIds"] = new JArray(call.List("Ids")), ["Email"] = call.User["Email"] });
                return Data(call.User["Email"]);
            });
        }

        /// <summary>
        /// GET lists the caller's records, POST adds one (its id comes back), PUT edits the one the
        /// sent id names, DELETE removes the one the query names. A record without its required
        /// field gets a 400 with the given code.
        /// </summary>
        private void Belongings(string set, string idKey, string sentIdKey, string deleteKey, string required, string errorCode)
        {
            var path = "api/Customer/" + set;
            On("GET " + path, call => List(call.Mine(set)));
            On("POST " + path, call => Item(Store.Text(Add(call, set, idKey, Sent(call, sentIdKey, required, errorCode)), idKey)));
            On("PUT " + path, call =>
            {
                var record = call.MineById(set, idKey, call.Need(sentIdKey));
                record.Merge(Sent(call, sentIdKey, required, errorCode), _replace);
                return Item(Store.Text(record, idKey));
            });
            On("DELETE " + path, call => Remove(call, set, idKey, call.Need(deleteKey)));
        }

        private static JObject Sent(Call call, string sentIdKey, string required, string errorCode)
        {
            call.Need(required, errorCode);
            var record = (JObject)call.In.DeepClone();
            record.Remove(sentIdKey);
            return record;
        }

        private object SaveAccompaniment(Call call, bool edit)
        {
            var record = call.Mine("Accompaniments").FirstOrDefault();
            if (edit != (record != null))
            {
                throw edit ? NotFound("accompaniment", null) : new ApiError(400, null, "An accompaniment is already recorded.");
            }
            record = record ?? Add(call, "Accompaniments", "Id", new JObject());
            var id = record["Id"];
            record.Merge(call.Obj("Data"), _replace);
            record["Id"] = id;
            return Store.Text(record, "Id");
        }

        private JToken Answers(string userId, string kind)
        {
            return _store.Set("Answers").FirstOrDefault(x => Store.Text(x, "OwnerId") == userId && Store.Text(x, "Kind") == kind)?["Data"];
        }

        private static JArray Summary(IEnumerable<JObject> policies)
        {
            return new JArray(policies.GroupBy(x => Store.Text(x, "ProductCategory")).Select(x => new JObject { ["ProductCategory"] = x.Key, ["NumberOfPolicy"] = x.Count() }));
        }

        /// <summary>
        /// The membership card of a customer: who they are, their dependants, and which parts of
        /// their planner they have filled.
        /// </summary>
        private JObject Membership(string userId)
        {
            var user = _store.Find("Users", "UserId", userId) ?? throw NotFound("user", userId);
            var dependants = _store.Set("Dependants").Where(x => Store.Text(x, "OwnerId") == userId).ToList();
            JObject Status(string module, bool done) => new JObject { ["Module"] = module, ["Status"] = done };
            var required = new JObject
            {
                ["PersonalDetail"] = Status("PersonalDetail", user["FirstName"] != null && user["DOB"] != null),
                ["Need"] = Status("Need", Answers(userId, "NeedAssessment") != null),
                ["Lifestyle"] = Status("Lifestyle", Answers(userId, "Coverage") != null),
                ["Property"] = Status("Property", _store.Set("Properties").Any(x => Store.Text(x, "OwnerId") == userId)),
                ["RiskProfile"] = Status("RiskProfile", Answers(userId, "RiskProfile") != null),
                ["Saving"] = Status("Saving", Answers(userId, "FutureNeeds")?["savings"] != null),
                ["RetirementPlaning"] = Status("RetirementPlaning", Answers(userId, "FutureNeeds")?["retirement"] != null),
                ["MyProject"] = Status("MyProject", Answers(userId, "FutureNeeds")?["bigInvestmentPlan"] != null),
                ["IncomeProtection"] = Status("IncomeProtection", Answers(userId, "FutureNeeds")?["incomeProtection"] != null),
            };
            return new JObject
            {
                ["CustomerId"] = userId,
                ["QRCode"] = userId,
                ["MemberSince"] = user["RegisterDate"],
                ["MemberNumber"] = user["MemberNumber"] ?? userId.ToUpperInvariant(),
                ["CustomerInfor"] = new JObject
                {
                    ["FirstName"] = user["FirstName"],
                    ["LastName"] = user["LastName"],
                    // A new customer has no birth date or gender yet: the card has the defaults.
                    ["DOB"] = user.Value<DateTime?>("DOB") ?? default,
                    ["AvatarId"] = user["AvatarId"],
                    ["Gender"] = user.Value<bool?>("Gender") ?? false,
                    ["DependantInfos"] = new JArray(dependants),
                },
                ["DependentCard"] = new JObject { ["Total"] = dependants.Count, ["Cards"] = new JArray() },
                // Every module with its status while one is missing; none once all are done (an
                // active card).
                ["RequiredData"] = required.Properties().All(x => x.Value.Value<bool>("Status")) ? null : required,
            };
        }

        #endregion

        #region Agents

        private void MapAgents()
        {
            On("GET api/Agents/Mine", call => new JArray(MyAgents(call).Select(x => AgentView(call, x))));
            On("GET api/Agents/Details", call => new JArray(AgentView(call, FindAgent(call.Str("id")) ?? throw new ApiError(404, "-30001", "The agent does not exist."))));
            On("GET api/Agents/Search", call => new JArray(Page(call, SearchAgents(call.Str("searchText"))).Select(x => AgentView(call, (JObject)x))));
            On("GET api/Agents/SearchActiveBNPL", call => Page(call, SearchAgents(call.Str("searchText")).Where(x => x.Value<bool>("ActiveBnpl"))).Select(x => new JObject
            {
                ["AgentId"] = x["AgentId"],
                ["UserId"] = x["UserId"],
                ["RefNumber"] = x["RefNumber"],
                ["Name"] = $"{x["FirstName"]} {x["LastName"]}",
                ["UserName"] = _store.Find("Users", "UserId", Store.Text(x, "UserId"))?["Username"],
                ["Percentage"] = x["Percentage"],
            }));
            On("GET api/Agents/Suggestions", call => Page(call, SearchAgents(call.Str("searchText"))).Select(x => $"{x["FirstName"]} {x["LastName"]}"));
            On("POST api/Agents/Relationship", call =>
            {
                var agent = _store.Find("Agents", "RefNumber", call.Str("agentRefNumber")) ?? throw new ApiError(400, "-30001", "The agent does not exist.");
                if (MyAgents(call).Contains(agent))
                {
                    return Item("false");
                }
                Add(call, "Relationships", "Id", new JObject { ["AgentId"] = agent["AgentId"], ["PartnerRefNumber"] = call.Str("partnerRefNumber"), ["AddType"] = call.Int("addType") });
                return Item("true");
            });
            On("DELETE api/Agents/Relationship", call => _store.Set("Relationships").RemoveAll(x => Store.Text(x, "OwnerId") == call.UserId
                && Store.Text(x, "AgentId") == Store.Text(_store.Find("Agents", "RefNumber", call.Str("agentRefNumber")), "AgentId")) > 0);
            On("POST api/Agents/Refer", call => Store.Text(Add(call, "Referrals", "Id", new JObject
            {
                ["Name"] = call.Need("Name"),
                ["PhoneNumber"] = call.Str("PhoneNumber"),
                ["Email"] = call.Str("Email"),
                ["ReasonForReferral"] = call.Str("ReasonForReferral"),
            }), "Id"));
            On("GET api/Agents/Policies", call => List(call.Mine("Policies").Where(x => Store.Text(x, "AgentId") == call.Str("id"))));
            On("GET api/Agents/Quotes", call => List(call.Mine("Quotes").Where(x => Store.Text(x, "AgentId") == call.Str("id"))));
            On("GET api/Agents/Claims", call => List(call.Mine("Claims").Where(x => Store.Text(x, "AgentId") == call.Str("agentId"))));
            On("GET api/Agents/Renewals", call => List(call.Mine("Renewals").Where(x => Store.Text(x, "AgentId") == call.Str("agentId"))));
            On("GET api/InsuranceMarket/Agents", call => new JArray(_store.Set("Agents").Where(x => x.Value<bool>("QuickBuy")).Select(x => AgentView(call, x))));
            // Each market category's address (IMUrl, kept as a path on this server) is answered
            // with the server's address.
            On("GET api/InsuranceMarket/Products", call => _store.Set("ProductCategories").Where(x => x.Value<bool>("InsuranceMarket")).Select(x =>
            {
                var view = (JObject)x.DeepClone();
                view["IMUrl"] = BaseUrl(call) + Store.Text(x, "IMUrl");
                return view;
            }));
            On("GET api/InsuranceMarket/Token", call => Store.Text(Add(call, "MarketTokens", "Id", new JObject
            {
                ["AgentId"] = Store.Text(FindAgent(call.Str("id")) ?? throw new ApiError(400, "-30001", "The agent does not exist."), "AgentId"),
                ["ProductCategoryId"] = call.Need("relatedId"),
            }), "Id"));
            // The market's page for a category, which the app's web view opens with the market
            // token (access-token: the customer it was issued to) and the agent (agent-id).
            OnPage("InsuranceMarket/{productId}", call =>
            {
                var category = _store.Find("ProductCategories", "ProductId", call.Str("productId"));
                var token = _store.Find("MarketTokens", "Id", call.Header("access-token"));
                var customer = token == null ? null : _store.Find("Users", "UserId", Store.Text(token, "OwnerId"));
                var agent = FindAgent(call.Header("agent-id"));
                if (category == null || agent == null)
                {
                    return Results.NotFound();
                }
                return customer == null ? Results.Unauthorized() : Html($"{category["Name"]} insurance market for {customer["FirstName"]} {customer["LastName"]} with {agent["FirstName"]} {agent["LastName"]}",
                    $"<p>{WebUtility.HtmlEncode($"Plans of {agent["CompanyName"]}, offered by your agent.")}</p>");
            });
        }

        private JObject FindAgent(string id)
        {
            return _store.Find("Agents", "AgentId", id) ?? _store.Find("Agents", "UserId", id);
        }

        private List<JObject> MyAgents(Call call)
        {
            return call.Mine("Relationships").Select(x => _store.Find("Agents", "AgentId", Store.Text(x, "AgentId"))).Where(x => x != null).ToList();
        }

        private IEnumerable<JObject> SearchAgents(string text)
        {
            return _store.Set("Agents").Where(x => string.IsNullOrEmpty(text)
                || new[] { "FirstName", "LastName", "CompanyName", "RefNumber" }.Any(key => Store.Text(x, key)?.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                || $"{x["FirstName"]} {x["LastName"]}".IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private JObject AgentView(Call call, JObject agent)
        {
            var view = (JObject)agent.DeepClone();
            view["IsLinkedToCurrentCustomer"] = MyAgents(call).Contains(agent);
            view["NoOfProduct"] = call.Mine("Policies").Count(x => Store.Text(x, "AgentId") == Store.Text(agent, "AgentId"));
            return view;
        }

        #endregion

        #region Policies, products, quotes

        private void MapPolicies()
        {
            On("GET api/Policies", call => List(call.Mine("Policies")));
            On("GET api/Policies/Details", call => List(new[] { call.MineById("Policies", "Id", call.Str("id")) }));
            On("GET api/Policies/ByCode", call => List(new[] { call.MineById("Policies", "Code", call.Str("id")) }));
            On("POST api/Policies", call =>
            {
                var policy = call.Obj("Policy");
                var agentId = call.List("AgentIds").FirstOrDefault();
                policy["Id"] = Store.NewId();
                policy["Code"] = "POL-" + (_store.Set("Policies").Count + 1).ToString("D5");
                policy["AgentId"] = agentId == null ? null : FindAgent(agentId)?["AgentId"] ?? throw new ApiError(400, "-30001", "The agent does not exist.");
                policy["AttachmentIds"] = new JArray(call.List("AttachmentIds"));
                // The app sends no questions, benefits, sums assured or documents for a policy it adds:
                // it is kept with empty lists, as p2.
                policy["Content"] = Store.Text(policy, "Content") ?? "[]";
                foreach (var list in new[] { "Benefits", "SumAssureds", "Documents" })
                {
                    policy[list] = policy[list] as JArray ?? new JArray();
                }
                // With no insurer record, the insurer is the name typed as "Agent Company Name" (AddPolicyFragment).
                policy["Insurer"] = Store.Text(policy, "Insurer") ?? Store.Text(policy, "AgentCompanyName");
                // A product type picked from the category's list comes as its id (AddPolicyFragment):
                // the policy takes the type's name and its category.
                var type = _store.Find("ProductTypes", "Id", Store.Text(policy, "ProductType"));
                if (type != null)
                {
                    var category = _store.Find("ProductCategories", "ProductId", Store.Text(type, "CategoryId"));
                    policy["ProductType"] = type["Name"];
                    policy["ProductId"] = category["ProductId"];
                    policy["ProductCategory"] = category["Name"];
                }
                Add(call, "Policies", "Id", policy);
                return true;
            });
            On("PUT api/Policies", call =>
            {
                call.MineById("Policies", "Id", Store.Text(call.Obj("Data"), "PolicyId"))["AdditionalDescription"] = call.Obj("Data")["AdditionalDescription"];
                return null;
            });
            On("DELETE api/Policies", call => Remove(call, "Policies", "Id", call.Str("id")));
            On("GET api/Products", call => _store.Set("ProductCategories").OrderBy(x => x.Value<int>("OrderNumber")));
            On("GET api/Products/Search", call => _store.Set("ProductCategories").Where(x => Store.Text(x, "Name").IndexOf(call.Str("productName") ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0)
                .Take(call.Int("pageSize", int.MaxValue) > 0 ? call.Int("pageSize", int.MaxValue) : int.MaxValue));
            // AddPolicyViewModel asks by the category's name and " Insurance" ("Motor Insurance").
            On("GET api/Products/Types", call => _store.Set("ProductTypes").Where(x => Store.Text(x, "CategoryId") == Store.Text(_store.Set("ProductCategories").FirstOrDefault(c => Store.Text(c, "Name") + " Insurance" == call.Str("id")), "ProductId")));
            On("GET api/Products/PremiumTypes", call => _store.Set("PremiumTypes").Select(x => x.Value<int>("Value")));
            On("GET api/Products/QAs", call => _store.Set("QAs").Where(x => Store.Text(x, "ProductId") == call.Str("productId")));
            On("GET api/Quotes", call => List(call.Mine("Quotes")));
            On("GET api/Quotes/Details", call => List(new[] { call.MineById("Quotes", "Id", call.Str("id")) }));
            On("POST api/Quotes/Accept", call => SetStatus(call, "Quotes", "id", 2));
            On("POST api/Quotes/Decline", call => SetStatus(call, "Quotes", "id", 3));
            On("DELETE api/Quotes", call => Remove(call, "Quotes", "Id", call.Str("id")));
            On("GET api/QuoteRequests", call => List(call.Mine("QuoteRequests")));
            On("GET api/QuoteRequests/Details", call => call.MineById("QuoteRequests", "Id", call.Str("id")));
            On("POST api/QuoteRequests", call =>
            {
                var product = _store.Find("ProductCategories", "ProductId", call.Need("ProductId")) ?? throw NotFound("product", call.Str("ProductId"));
                Add(call, "QuoteRequests", "Id", QuoteRequest(call, new JObject
                {
                    ["ProductId"] = product["ProductId"],
                    ["ProductName"] = call.Str("ProductName") ?? Store.Text(product, "Name"),
                    ["ProductCategory"] = product["Name"],
                    ["IsQuoteRequest"] = true,
                    ["Code"] = "QR-" + (_store.Set("QuoteRequests").Count + 1).ToString("D5"),
                    ["CreatedAtUTC"] = DateTime.UtcNow,
                }));
                return true;
            });
            On("PUT api/QuoteRequests", call => QuoteRequest(call, call.MineById("QuoteRequests", "Id", call.Need("QuoteRequestId"))) != null);
            On("DELETE api/QuoteRequests", call => Remove(call, "QuoteRequests", "Id", call.Str("id")));
            On("GET api/Renewals", call => List(call.Mine("Renewals")));
            On("GET api/Renewals/Details", call => List(new[] { call.MineById("Renewals", "Id", call.Str("renewalId")) }));
            On("POST api/Renewals/Renew", call => SetStatus(call, "Renewals", "renewalId", 3));
            On("POST api/Renewals/Decline", call => SetStatus(call, "Renewals", "renewalId", 4));
            On("DELETE api/Renewals", call => Remove(call, "Renewals", "Id", call.Str("id")));
        }

        /// <summary>
        /// Fills a quote request from what the call sent: the agents it goes to, the answers, the note.
        /// </summary>
        private JObject QuoteRequest(Call call, JObject record)
        {
            var agentIds = call.List("AgentIds");
            if (agentIds.Count == 0 || agentIds.Any(x => FindAgent(x) == null))
            {
                throw new ApiError(400, "-30001", "The agent does not exist.");
            }
            record["SendedAgentIds"] = new JArray(agentIds);
            record["ContentJson"] = (call.In.GetValue("QuestionAndAnswers", StringComparison.OrdinalIgnoreCase) ?? new JArray()).ToString(Formatting.None);
            record["Note"] = record["Content"] = call.Str("Note");
            return record;
        }

        /// <summary>
        /// Moves a pending quote or renewal of the caller to the status, as modified now; one
        /// already answered is refused.
        /// </summary>
        private bool SetStatus(Call call, string set, string idKey, int status)
        {
            var record = call.MineById(set, "Id", call.Str(idKey));
            if (record.Value<int>("Status") > 1)
            {
                throw new ApiError(400, null, "This has already been answered.");
            }
            record["Status"] = status;
            record["ModifiedAtUTC"] = DateTime.UtcNow;
            return true;
        }

        #endregion

        #region Claims

        private void MapClaims()
        {
            On("GET api/Claims", call => List(call.Mine("Claims")));
            On("GET api/Claims/Details", call => List(new[] { call.MineById("Claims", "Id", call.Str("claimId")) }));
            On("POST api/Claims", call => Store.Text(FillClaim(call, Add(call, "Claims", "Id", new JObject
            {
                ["Code"] = "CL-" + (_store.Set("Claims").Count + 1).ToString("D5"),
                ["Status"] = 0,
                ["SubmitedDateUTC"] = DateTime.UtcNow,
                ["ImageIds"] = new JArray(),
            })), "Code"));
            On("PUT api/Claims", call => Store.Text(FillClaim(call, call.MineById("Claims", "Code", call.Need("ClaimId"))), "Code"));
            On("DELETE api/Claims", call => Remove(call, "Claims", "Code", call.Str("id")));
            On("POST api/Claims/Attachments", call =>
            {
                var claim = call.MineById("Claims", "Code", call.Str("claimCode"));
                var ids = SaveFiles(call);
                ((JArray)claim["ImageIds"]).Merge(new JArray(ids));
                return ids;
            });
        }

        /// <summary>
        /// Takes the claim's fields and files from the call; the policy it names (on an edit, the
        /// stored one when none is sent) must be the caller's.
        /// </summary>
        private JObject FillClaim(Call call, JObject claim)
        {
            var code = call.Str("PolicyCode") ?? Store.Text(claim, "PolicyCode");
            var policy = call.Mine("Policies").FirstOrDefault(x => Store.Text(x, "Code") == code)
                ?? throw new ApiError(400, null, $"The policy '{code}' is not one of yours.");
            foreach (var key in new[] { "ProductCategory", "ProductName", "AgentId" })
            {
                claim[key] = policy[key];
            }
            claim["PolicyCode"] = policy["Code"];
            claim["CompanyPolicyNumber"] = call.Str("CompanyPolicyNumber") ?? Store.Text(policy, "CompanyPolicyNumber");
            claim["Amount"] = double.TryParse(call.Str("Amount"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var amount) && amount >= 0
                ? amount : throw new ApiError(400, null, "The amount is not valid.");
            claim["DateOfAccident"] = call.In["DateOfAccident"];
            claim["ClientNote"] = call.Str("ClientNote");
            claim["ModifiedDateUTC"] = DateTime.UtcNow;
            ((JArray)claim["ImageIds"]).Merge(new JArray(SaveFiles(call)));
            return claim;
        }

        #endregion

        #region Files

        private void MapFiles()
        {
            On("POST api/File", call => SaveFiles(call).FirstOrDefault() ?? throw new ApiError(400, null, "No file was sent."));
            On("POST api/Chat/Files", call => SaveFiles(call).FirstOrDefault() ?? throw new ApiError(400, null, "No file was sent."));
            _app.MapGet("/api/File/{id}", (string id) =>
            {
                lock (_store)
                {
                    return _store.Files.TryGetValue(id, out var file) ? Results.File(file.Data, file.ContentType) : Results.NotFound();
                }
            });
        }

        /// <summary>
        /// Keeps the call's file parts and gives their new ids.
        /// </summary>
        private List<string> SaveFiles(Call call)
        {
            return call.Files.Select(file =>
            {
                var id = Store.NewId();
                _store.Files[id] = (file.Data, file.ContentType ?? "application/octet-stream");
                return id;
            }).ToList();
        }

        #endregion

        #region Comments and chat

        private void MapChat()
        {
            On("GET api/Comments", call => Page(call, Since(call, "startDateTime", _store.Set("Comments").Where(x => Store.Text(x, "PostType") == call.Str("postType") && Store.Text(x, "PostId") == call.Str("postId")), "CreatedAtUTC")));
            On("POST api/Comments", AddComment);
            On("POST api/Comments/Files", AddComment);
            On("POST api/Comments/Delete", call =>
            {
                _store.Set("Comments").RemoveAll(x => Store.Text(x, "CreatedBy") == call.UserId && call.List("Ids").Contains(Store.Text(x, "Id")));
                return null;
            });
            On("GET api/Services", call => _store.Set("Services").Where(x => x.Value<int>("Status") == 0));
            On("GET api/Services/Details", call => new JArray(_store.Find("Services", "Id", call.Str("serviceId")) ?? throw NotFound("service", call.Str("serviceId"))));
            On("GET api/Services/ByComment", call => new JArray(_store.Find("Services", "Id", Store.Text(_store.Find("Comments", "Id", call.Str("id")), "MyServicesId")) ?? throw NotFound("service comment", call.Str("id"))));
            On("POST api/Services/CallMeBack", call => Store.Text(Add(call, "CallBacks", "Id", new JObject
            {
                ["ServiceId"] = (_store.Find("Services", "Id", call.Str("ConciergeAndAssistanceId")) ?? throw NotFound("service", call.Str("ConciergeAndAssistanceId")))["Id"],
                ["PhoneNumber"] = call.User["PhoneNumber"],
            }), "Id"));
            On("GET api/Services/Comments", call => Page(call, Since(call, "startDate", _store.Set("Comments").Where(x => Store.Text(x, "MyServicesId") == call.Str("id") && Store.Text(x, "CreatedBy") == call.UserId), "CreatedAtUTC")));
            On("POST api/Services/Comments", call =>
            {
                // An image comment has no text.
                var attachment = SaveFiles(call).FirstOrDefault();
                return Store.Text(Add(call, "Comments", "Id", new JObject
                {
                    ["MyServicesId"] = (_store.Find("Services", "Id", call.Str("ServiceId")) ?? throw NotFound("service", call.Str("ServiceId")))["Id"],
                    ["Content"] = attachment == null ? call.Need("Content") : call.Str("Content") ?? string.Empty,
                    ["AttachmentId"] = attachment,
                    ["CreatedBy"] = call.UserId,
                    ["CreatedAtUTC"] = DateTime.UtcNow,
                }), "Id");
            });
            On("GET api/Chat", call => Page(call, Since(call, "startDateTime", Conversation(call.UserId, call.Str("agentIdentityId")), "CreatedDatetimeUTC")));
            On("POST api/Chat", call =>
            {
                // Either side may write: an agent's message goes to the customer named by AgentId
                // and is pushed to the app over the hub.
                var byAgent = Store.Text(call.User, "Role") == "Agent";
                var other = call.Need("AgentId");
                if (byAgent ? _store.Find("Users", "UserId", other) == null : _store.Find("Agents", "UserId", other) == null)
                {
                    throw new ApiError(400, "-30001", byAgent ? "The customer does not exist." : "The agent does not exist.");
                }
                var fileId = call.Str("FileId");
                var message = Add(call, "ChatMessages", "Id", new JObject
                {
                    ["AgentIdentityId"] = byAgent ? call.UserId : other,
                    ["CustomerIdentityId"] = byAgent ? other : call.UserId,
                    ["Content"] = call.Str("Content") ?? string.Empty,
                    ["FileId"] = fileId,
                    ["IsFile"] = call.Str("IsFile") == "true",
                    ["IsCreatedByAgent"] = byAgent,
                    ["CreatedDatetimeUTC"] = DateTime.UtcNow,
                    ["ModifiedDatetimeUTC"] = DateTime.UtcNow,
                });
                if (byAgent)
                {
                    _hub.Push(other, "CustomerNewMessageReceived", message);
                }
                return message;
            });
            On("POST api/Chat/Delete", call =>
            {
                var ids = call.List("Ids");
                _store.Set("ChatMessages").RemoveAll(x => ids.Contains(Store.Text(x, "Id")) && Conversation(call.UserId, call.Str("id")).Contains(x));
                return null;
            });
            _hub.Methods["CustomerSendMessage"] = (userId, args) =>
            {
                // The message is already stored through api/Chat; the hub hands it on to the agent.
                _hub.Push(Store.Text(args.FirstOrDefault() as JObject, "AgentIdentityId"), "CustomerSendMessage", args.FirstOrDefault());
                return null;
            };
        }

        private object AddComment(Call call)
        {
            var attachment = SaveFiles(call).FirstOrDefault();
            var comment = Add(call, "Comments", "Id", new JObject
            {
                ["PostType"] = call.Need("PostType"),
                ["PostId"] = call.Need("PostId"),
                ["Content"] = call.Str("Content") ?? string.Empty,
                ["AttachmentId"] = attachment,
                ["IsFile"] = attachment != null,
                ["CreatedBy"] = call.UserId,
                ["IsCreatedByAgent"] = Store.Text(call.User, "Role") == "Agent",
                ["CreatedAtUTC"] = DateTime.UtcNow,
            });
            return Item(Store.Text(comment, "Id"));
        }

        private IEnumerable<JObject> Conversation(string userId, string otherId)
        {
            return _store.Set("ChatMessages").Where(x => new[] { Store.Text(x, "AgentIdentityId"), Store.Text(x, "CustomerIdentityId") }.OrderBy(id => id).SequenceEqual(new[] { userId, otherId }.OrderBy(id => id)));
        }

        #endregion

        #region News and notifications

        private void MapNews()
        {
            On("GET api/News", call => News(call, OfTypeAndCategory(call)));
            // A favourite is a post pinned (Status) with AddFavorite, as NewsDetailsViewModel sends it.
            On("GET api/News/Favorites", call => News(call, OfTypeAndCategory(call).Where(x => new[] { "Status", "AddFavorite" }.All(key => Pin(call, x)?.Value<bool>(key) == true))));
            On("GET api/News/Posts", call => News(call, Visible(call).Where(x => Store.Text(x, "CreatedBy") == call.Str("id"))));
            On("GET api/News/Details", call => News(call, Visible(call).Where(x => Store.Text(x, "Id") == call.Str("newsId"))));
            On("DELETE api/News", call =>
            {
                Add(call, "HiddenNews", "Id", new JObject { ["NewsId"] = NewsItem(call, call.Str("id"))["Id"] });
                return null;
            });
            On("POST api/News/Interest", call =>
            {
                var news = NewsItem(call, call.Str("id"));
                if (news["MaximumInterested"]?.Type == JTokenType.Integer && Interested(news) >= news.Value<int>("MaximumInterested"))
                {
                    throw new ApiError(400, null, "No more places are left.");
                }
                if (!call.Mine("Interests").Any(x => Store.Text(x, "NewsId") == Store.Text(news, "Id")))
                {
                    Add(call, "Interests", "Id", new JObject { ["NewsId"] = news["Id"] });
                }
                return null;
            });
            // A customer may show interest once a profile has a name and an agent to hear of it.
            On("GET api/News/CanInterest", call =>
            {
                var userId = call.Str("id") ?? call.UserId;
                var user = _store.Find("Users", "UserId", userId);
                return Data(new JObject { ["Condition"] = user?["FirstName"] != null && _store.Set("Relationships").Any(x => Store.Text(x, "OwnerId") == userId) });
            });
            On("POST api/News/Pin", call =>
            {
                var sent = call.Obj("Data");
                var news = NewsItem(call, Store.Text(sent, "NewsId"));
                var pin = Pin(call, news) ?? Add(call, "Pins", "Id", new JObject { ["NewsId"] = news["Id"] });
                pin["Status"] = sent["Status"];
                pin["AddFavorite"] = sent["AddFavorite"];
                return null;
            });
            On("POST api/News/View", call =>
            {
                var news = NewsItem(call, call.Str("id"));
                news["Views"] = news.Value<int>("Views") + 1;
                return null;
            });
            On("POST api/News/Posts", call =>
            {
                var sent = call.Obj("Data");
                var post = Add(call, "News", "Id", new JObject
                {
                    ["Type"] = 4,
                    ["Title"] = Store.Text(sent, "Title") ?? throw new ApiError(400, null, "The Title field is required."),
                    ["Description"] = sent["Description"],
                    ["CreatedBy"] = call.UserId,
                    // The app's NewsCreatedByType: ByAgent 0, ByAdmin 1.
                    ["CreatedByType"] = Store.Text(call.User, "Role") == "Agent" ? 0 : 1,
                    ["Commentable"] = true,
                    ["ModifiedDate"] = DateTime.UtcNow,
                });
                return News(call, new[] { post }).First();
            });
            On("PUT api/News/Posts", call =>
            {
                var sent = call.Obj("Data");
                var post = MyPost(call, Store.Text(sent, "Id"));
                post["Title"] = sent["Title"] ?? post["Title"];
                post["Description"] = sent["Description"];
                post["ModifiedDate"] = DateTime.UtcNow;
                return News(call, new[] { post }).First();
            });
            On("DELETE api/News/Posts", call => _store.Set("News").Remove(MyPost(call, call.Str("id"))));
            On("POST api/News/Comments", call =>
            {
                var sent = call.Obj("Data");
                return Store.Text(Add(call, "NewsComments", "Id", new JObject
                {
                    ["NewsPostId"] = NewsItem(call, Store.Text(sent, "NewsId"))["Id"],
                    ["Content"] = Store.Text(sent, "Content") ?? throw new ApiError(400, null, "The Content field is required."),
                    ["CreatedByFullName"] = $"{call.User["FirstName"]} {call.User["LastName"]}".Trim(),
                    ["AvatarId"] = call.User["AvatarId"],
                    ["CreatedUtc"] = DateTime.UtcNow,
                }), "Id");
            });
            On("GET api/News/Comments", call => Page(call, _store.Set("NewsComments").Where(x => Store.Text(x, "NewsPostId") == call.Str("id")).OrderByDescending(x => (DateTime?)x["CreatedUtc"])));
            On("GET api/Postcards", call => _store.Find("Postcards", "Id", call.Str("id")) ?? throw NotFound("postcard", call.Str("id")));
            On("GET api/Postcards/ScheduledEmail", call => _store.Find("ScheduledEmails", "Id", call.Str("id")) ?? throw NotFound("scheduled email", call.Str("id")));
            On("GET api/Notifications", call => Page(call, call.Mine("Notifications").OrderByDescending(x => (DateTime?)x["CreatedOnUtc"])));
            On("GET api/Notifications/UnreadCount", call => call.Mine("Notifications").Count(x => x.Value<int>("Status") < 2));
            On("POST api/Notifications/Read", call =>
            {
                var read = Notifications(call, call.List("Ids"));
                read.ForEach(x => x["Status"] = 2);
                return read.Count > 0;
            });
            On("POST api/Notifications/Viewed", call =>
            {
                foreach (var notification in call.Mine("Notifications").Where(x => x.Value<int>("Status") < 2))
                {
                    notification["Status"] = 3;
                }
                return null;
            });
            On("POST api/Notifications/Delete", call =>
            {
                Notifications(call, call.List("Ids")).ForEach(x => _store.Set("Notifications").Remove(x));
                return null;
            });
        }

        private List<JObject> Notifications(Call call, List<string> ids)
        {
            return call.Mine("Notifications").Where(x => ids.Contains(Store.Text(x, "Id"))).ToList();
        }

        private IEnumerable<JObject> Visible(Call call)
        {
            var hidden = call.Mine("HiddenNews").Select(x => Store.Text(x, "NewsId")).ToList();
            return _store.Set("News").Where(x => !hidden.Contains(Store.Text(x, "Id")));
        }

        /// <summary>
        /// The visible news of the type and category asked for; -1 (or none) means all.
        /// </summary>
        private IEnumerable<JObject> OfTypeAndCategory(Call call)
        {
            return Visible(call).Where(x => new[] { "type", "category" }.All(key => (call.Str(key) ?? "-1") == "-1" || Store.Text(x, key) == call.Str(key)));
        }

        private JObject NewsItem(Call call, string id)
        {
            return Visible(call).FirstOrDefault(x => Store.Text(x, "Id") == id) ?? throw NotFound("news", id);
        }

        private JObject MyPost(Call call, string id)
        {
            var post = NewsItem(call, id);
            return Store.Text(post, "CreatedBy") == call.UserId ? post : throw new ApiError(403, null, "Only its writer may change a post.");
        }

        private JObject Pin(Call call, JObject news)
        {
            return call.Mine("Pins").FirstOrDefault(x => Store.Text(x, "NewsId") == Store.Text(news, "Id"));
        }

        private int Interested(JObject news)
        {
            return _store.Set("Interests").Count(x => Store.Text(x, "NewsId") == Store.Text(news, "Id"));
        }

        /// <summary>
        /// News as the caller sees them, newest first: their interest, pin, likes and comments
        /// counted, each a News publication (PublicationType 1) with its writer's name.
        /// </summary>
        private JArray News(Call call, IEnumerable<JObject> news)
        {
            return new JArray(Page(call, Since(call, "startDate", news, "ModifiedDate")).Select(x =>
            {
                var view = (JObject)x.DeepClone();
                view["InterestStatus"] = call.Mine("Interests").Any(i => Store.Text(i, "NewsId") == Store.Text(x, "Id")) ? 1 : 0;
                view["InterestedCount"] = Interested(x);
                view["Pinned"] = Pin(call, x)?.Value<bool>("Status") == true;
                view["NumberOfComments"] = _store.Set("NewsComments").Count(c => Store.Text(c, "NewsPostId") == Store.Text(x, "Id"));
                view["PostType"] = 1;
                var writer = _store.Find("Users", "UserId", Store.Text(x, "CreatedBy"));
                view["CreatedByName"] = writer == null ? null : $"{writer["FirstName"]} {writer["LastName"]}";
                return view;
            }));
        }

        #endregion

        #region Documents

        private void MapDocuments()
        {
            On("GET api/Documents", call => List(call.Mine("Documents")));
            On("GET api/Documents/Details", call => List(new[] { call.MineById("Documents", "Id", call.Str("id")) }));
            On("POST api/Documents", call => Store.Text(FillDocument(call, Add(call, "Documents", "Id", new JObject { ["Files"] = new JArray() })), "Id"));
            On("PUT api/Documents", call =>
            {
                FillDocument(call, call.MineById("Documents", "Id", call.Need("DocumentId")));
                return null;
            });
            On("DELETE api/Documents", call => Remove(call, "Documents", "Id", call.Str("id")));
        }

        private JObject FillDocument(Call call, JObject document)
        {
            document["Title"] = call.Need("Title");
            foreach (var key in new[] { "Type", "Number", "Subtitle", "Notes" })
            {
                document[key] = call.Str(key);
            }
            document["AgentIdentityUserIds"] = new JArray(call.List("AgentIdentityUserIds"));
            foreach (var (file, id) in call.Files.Zip(SaveFiles(call)))
            {
                ((JArray)document["Files"]).Add(new JObject { ["FileId"] = id, ["FileType"] = file.ContentType, ["FileName"] = file.Name });
            }
            return document;
        }

        #endregion

        #region GrabPay and BNPL

        /// <summary>
        /// A stand-in wallet: binding takes the code it issued, and a charge stays unpaid, since no
        /// payment provider stands behind it.
        /// </summary>
        private void MapPayments()
        {
            On("POST api/GrabPay/Binding", call =>
            {
                call.User["GrabPayBindCode"] = NewCode();
                return Data(new JObject { ["code"] = call.User["GrabPayBindCode"], ["url"] = $"{BaseUrl(call)}/GrabPay/Authorize?code={call.User["GrabPayBindCode"]}" });
            });
            // Grab's side of the binding: the customer agrees on this page, and Grab sends the
            // browser on to the callback registered for the app, with the code.
            OnPage("GrabPay/Authorize", call => _store.Find("Users", "GrabPayBindCode", call.Str("code")) == null
                ? Results.NotFound()
                : Results.Redirect($"{GrabPayCallback}?code={call.Str("code")}"));
            On("POST api/GrabPay/Code", call =>
            {
                var bound = call.Str("id") != null && call.Str("id") == Store.Text(call.User, "GrabPayBindCode");
                if (bound)
                {
                    call.User["IsGrabPayBound"] = call.User["IsGrabpayLinked"] = true;
                    call.User["GrabPayCustomerId"] = Store.NewId();
                    call.User.Remove("GrabPayBindCode");
                }
                return Data(new JObject { ["code"] = bound ? 0 : 1, ["description"] = bound ? "Bound." : "This code was not issued." });
            });
            On("GET api/GrabPay/Status", call => Data(new JObject { ["bindStatus"] = Bound(call), ["linkStatus"] = Bound(call), ["partnerTxID"] = call.User["GrabPayCustomerId"] }));
            On("GET api/GrabPay/Id", call => Data(call.User["GrabPayCustomerId"]));
            On("POST api/GrabPay/Unbind", call =>
            {
                var bound = Bound(call) && call.Str("id") == Store.Text(call.User, "GrabPayCustomerId");
                if (bound)
                {
                    call.User["IsGrabPayBound"] = call.User["IsGrabpayLinked"] = false;
                    call.User.Remove("GrabPayCustomerId");
                }
                return Data(new JObject { ["code"] = bound ? 0 : 1, ["description"] = bound ? "Unbound." : "No such binding." });
            });
            On("GET api/GrabPay/Balance", call => Data(Bound(call)
                ? new JObject { ["code"] = 0, ["balance"] = call.User.Value<int>("GrabPayBalance") - call.Mine("Payments").Where(x => Store.Text(x, "Status") == "paid").Sum(x => x.Value<int>("TotalAmount")) }
                : new JObject { ["code"] = 1 }));
            On("POST api/GrabPay/Charge", call =>
            {
                // The app names the wallet to charge by the customer's GrabPay id.
                if (!Bound(call) || call.Str("PartnerId") != Store.Text(call.User, "GrabPayCustomerId"))
                {
                    throw new ApiError(400, null, "No GrabPay wallet is bound.");
                }
                var payment = Charge(call, null);
                return Data(new JObject { ["code"] = 0, ["txID"] = payment["Id"], ["status"] = payment["Status"], ["description"] = payment["Description"], ["referraltransaction"] = payment["Id"] });
            });
            On("POST api/GrabPay/ChargeInit", call =>
            {
                var agentId = call.Str("PartnerId") == null ? null : FindAgent(call.Str("PartnerId"))?["AgentId"] ?? throw new ApiError(400, "-30001", "The agent does not exist.");
                var payment = Charge(call, agentId);
                payment["TxId"] = call.Str("TxId");
                return $"{BaseUrl(call)}/GrabPay/Pay?txId={payment["Id"]}";
            });
            // Grab's checkout page: the customer pays there, and Grab sends the browser on to the
            // callback registered for the app, with a code that completes this charge.
            OnPage("GrabPay/Pay", call =>
            {
                var payment = _store.Find("Payments", "Id", call.Str("txId"));
                if (payment == null)
                {
                    return Results.NotFound();
                }
                // A page loaded again for the same charge gives the same code.
                payment["Code"] = Store.Text(payment, "Code") ?? NewCode();
                return Results.Redirect($"{GrabPayCheckoutCallback}?code={payment["Code"]}");
            });
            // The app names the charge by its own transaction id; a code the checkout did not
            // issue fails.
            On("POST api/GrabPay/Complete", call =>
            {
                var payment = call.MineById("Payments", "TxId", call.Str("transactionId"));
                var issued = call.Str("code") != null && call.Str("code") == Store.Text(payment, "Code");
                return new JObject { ["Status"] = issued ? payment["Status"] : "failed", ["Referraltransaction"] = payment["Id"] };
            });
            On("POST api/GrabPay/SendEmail", call =>
            {
                Add(call, "Emails", "Id", new JObject { ["To"] = call.User["Email"], ["Subject"] = "GrabPay" });
                return null;
            });
        }

        private static bool Bound(Call call)
        {
            return call.User.Value<bool?>("IsGrabPayBound") == true;
        }

        /// <summary>
        /// Stores an unpaid charge of the call's amount and fee for the agent (null for none).
        /// </summary>
        private JObject Charge(Call call, JToken agentId)
        {
            if (call.Int("TotalAmount") <= 0 || call.Int("TotalAmount") != call.Int("Amount") + call.Int("Fee"))
            {
                throw new ApiError(400, null, "The total must be the amount and the fee, above zero.");
            }
            return Add(call, "Payments", "Id", new JObject
            {
                ["AgentId"] = agentId,
                ["Amount"] = call.Int("Amount"),
                ["Fee"] = call.Int("Fee"),
                ["TotalAmount"] = call.Int("TotalAmount"),
                ["Description"] = call.Str("Description"),
                ["Status"] = "unpaid",
            });
        }

        #endregion

        #region Clinics

        private void MapClinics()
        {
            On("GET api/Clinics/Suggestions", call =>
            {
                var clinics = Clinics(call).ToList();
                return Data(new JObject { ["Total"] = clinics.Count, ["FullertonNames"] = new JArray(clinics.Select((x, i) => new JObject { ["Ord"] = i + 1, ["Name"] = x["ProviderName"], ["Specialty"] = x["Specialty"] })) });
            });
            On("GET api/Clinics/ByRadius", call =>
            {
                var clinics = Clinics(call).ToList();
                // The app asks for the first page as page 1.
                return Data(new JObject { ["Total"] = clinics.Count, ["FullertonAddress"] = new JArray(clinics.Skip((call.Int("pageIndex") - 1) * 10).Take(10)) });
            });
            On("GET api/Clinics/TopNearby", call =>
            {
                var clinics = Clinics(call).ToList();
                return Data(new JObject { ["Total"] = clinics.Count, ["FullertonAddress"] = new JArray(clinics.Take(5)) });
            });
            On("GET api/Clinics/Types", call => Data(new JArray(_store.Set("Clinics").Select(x => Store.Text(x, "Type")).Distinct())));
            On("GET api/Clinics/Specialities", call => Data(new JArray(_store.Set("Clinics").Select(x => Store.Text(x, "Specialty")).Distinct())));
            On("GET api/Clinics/Locations", call => Data(new JArray(_store.Set("Clinics").Select(x => new JObject { ["Id"] = x["Id"], ["Latitude"] = x["Latitude"], ["Longitude"] = x["Longitude"] }))));
            On("GET api/Clinics/Details", call =>
            {
                var clinic = (JObject)(_store.Find("Clinics", "Id", call.Str("id")) ?? throw NotFound("clinic", call.Str("id"))).DeepClone();
                var ratings = _store.Set("Ratings").Where(x => Store.Text(x, "ClinicId") == call.Str("id")).ToList();
                clinic["Comments"] = new JArray(ratings);
                clinic["Satisfaction"] = ratings.Count == 0 ? 0 : (int)Math.Round(ratings.Average(x => x.Value<int>("SatisfactionScore")));
                clinic["WaitingTime"] = ratings.Count == 0 ? 0 : (int)Math.Round(ratings.Average(x => x.Value<int>("TimeScore")));
                return Data(clinic);
            });
            On("POST api/Clinics/CheckIn", call =>
            {
                var clinic = _store.Find("Clinics", "Id", call.Str("BraririoId"));
                var current = CurrentCheckIn(call);
                // As ClinicViewModel allows: a new check-in replaces the current one, unless that is at the same clinic on the same UTC day.
                if (clinic == null || current != null && Store.Text(current, "FullertonId") == Store.Text(clinic, "Id") && current.Value<DateTime>("CheckInTime").Date == DateTime.UtcNow.Date)
                {
                    return new JObject { ["IsSuccess"] = false, ["Id"] = current?["Id"] };
                }
                if (current != null)
                {
                    current["Active"] = false;
                }
                var checkIn = Add(call, "CheckIns", "Id", new JObject
                {
                    ["FullertonId"] = clinic["Id"],
                    ["UserId"] = call.UserId,
                    ["ClinicName"] = clinic["ProviderName"],
                    ["FullertonAddress"] = clinic["FullAddress"],
                    ["CheckInTime"] = DateTime.UtcNow,
                    ["Active"] = true,
                });
                return new JObject { ["IsSuccess"] = true, ["Id"] = checkIn["Id"], ["SessionId"] = Store.NewId(), ["BraririoId"] = clinic["Id"], ["ClinicName"] = clinic["ProviderName"], ["ClinicAddress"] = clinic["FullAddress"], ["CheckInTime"] = checkIn["CheckInTime"] };
            });
            On("GET api/Clinics/CheckIn", call => CurrentCheckIn(call));
            On("POST api/Clinics/PreCheckIn", call =>
            {
                call.User["LastLocation"] = new JObject { ["lat"] = call.In["lat"], ["lon"] = call.In["lon"] };
                return null;
            });
            On("POST api/Clinics/Checkout", call =>
            {
                var current = CurrentCheckIn(call);
                var done = current != null && Store.Text(current, "Id") == call.Str("id");
                if (done)
                {
                    current["Active"] = false;
                }
                return Data(done);
            });
            On("POST api/Clinics/Rating", call =>
            {
                var clinic = _store.Find("Clinics", "Id", call.Str("BraririoId")) ?? throw NotFound("clinic", call.Str("BraririoId"));
                Add(call, "Ratings", "Id", new JObject
                {
                    ["ClinicId"] = clinic["Id"],
                    ["SatisfactionScore"] = Math.Clamp(call.Int("SatisfactionScore"), 0, 5),
                    ["TimeScore"] = Math.Clamp(call.Int("TimeScore"), 0, 5),
                    ["Comment"] = call.Str("Comment"),
                    ["CreatedBy"] = $"{call.User["FirstName"]} {call.User["LastName"]}".Trim(),
                });
                return Data(_store.Set("Ratings").Count(x => Store.Text(x, "ClinicId") == Store.Text(clinic, "Id")));
            });
        }

        private JObject CurrentCheckIn(Call call)
        {
            return call.Mine("CheckIns").FirstOrDefault(x => x.Value<bool>("Active"));
        }

        /// <summary>
        /// Clinics matching the name and speciality ("all" for any), nearest to lat/lon first (when given).
        /// </summary>
        private IEnumerable<JObject> Clinics(Call call)
        {
            double.TryParse(call.Str("lat"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var lat);
            double.TryParse(call.Str("lon"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var lon);
            bool Has(JObject clinic, string key, string text) => string.IsNullOrEmpty(text) || Store.Text(clinic, key)?.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
            var speciality = call.Str("speciality") == "all" ? null : call.Str("speciality");
            return _store.Set("Clinics").Where(x => Has(x, "ProviderName", call.Str("name")) && Has(x, "Specialty", speciality))
                .OrderBy(x => Math.Pow(x.Value<double>("Latitude") - lat, 2) + Math.Pow(x.Value<double>("Longitude") - lon, 2))
                .Select((x, i) =>
                {
                    var view = (JObject)x.DeepClone();
                    view["Ord"] = i + 1;
                    return view;
                });
        }

        #endregion

        #region Tenant, bookings, analytics

        private void MapTenant()
        {
            // The app asks for its tenant and that tenant's configuration before anyone signs in.
            On("GET api/Tenant/Info", call => Store.Text(Tenant(null), "Key"), true);
            On("GET api/Tenant/Configs", call => Linked(call, Tenant(call.Str("id"))["Configs"]), true);
            // The tenant's own web pages, which its features link to.
            OnPage("Pages/{path}", call =>
            {
                var page = _store.Find("Pages", "Path", call.Str("path"));
                return page == null ? Results.NotFound() : Html(Store.Text(page, "Title"), $"<p>{WebUtility.HtmlEncode(Store.Text(page, "Text"))}</p>");
            });
            On("GET api/Tenant/ReferralMessage", call => Data(new JObject { ["ReferralMessage"] = Tenant(null)["ReferralMessage"] }));
            On("GET api/Bookings", call => Page(call, call.Mine("Bookings").Where(x => call.Str("id") == null || Store.Text(x, "OrganizerUserId") == Store.Text(FindAgent(call.Str("id")), "UserId")).OrderBy(x => (DateTime?)x["WhenFrom"])));
            On("GET api/Bookings/Details", call => call.MineById("Bookings", "Id", call.Str("id")));
            On("POST api/Bookings/Status", call =>
            {
                call.MineById("Bookings", "Id", call.Str("id"))["Status"] = call.Need("status");
                return true;
            });
            On("DELETE api/Bookings", call => Remove(call, "Bookings", "Id", call.Str("id")));
            On("POST api/Analytics/Track", call =>
            {
                Add(call, "Analytics", "Id", new JObject { ["FeatureId"] = Store.Text(call.Obj("Data"), "FeatureId") ?? throw new ApiError(400, null, "The FeatureId field is required."), ["At"] = DateTime.UtcNow });
                return true;
            });
        }

        /// <summary>
        /// The configuration as the app reads it: a feature link kept as a path on this server
        /// is made absolute with the server's address.
        /// </summary>
        private static JToken Linked(Call call, JToken configs)
        {
            var view = configs.DeepClone();
            foreach (var url in view.SelectTokens("Features.*.Url").Where(x => x.ToString().StartsWith("/", StringComparison.Ordinal)).ToList())
            {
                url.Replace(BaseUrl(call) + url);
            }
            return view;
        }

        /// <summary>
        /// The tenant with the key, or the first one when no key is given.
        /// </summary>
        private JObject Tenant(string key)
        {
            return (key == null ? _store.Set("Tenants").FirstOrDefault() : _store.Find("Tenants", "Key", key)) ?? throw NotFound("tenant", key);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Adds a record of the caller's to a set under a new id and gives it back.
        /// </summary>
        private JObject Add(Call call, string set, string idKey, JObject record)
        {
            record[idKey] = Store.NewId();
            record["OwnerId"] = call.UserId;
            _store.Set(set).Add(record);
            return record;
        }

        /// <summary>
        /// Removes the caller's record whose key holds the id (404 when there is none).
        /// </summary>
        private static bool Remove(Call call, string set, string key, string id)
        {
            return call.Store.Set(set).Remove(call.MineById(set, key, id));
        }

        /// <summary>
        /// Records as the app reads them: each with its agent's name, company and avatar, and its
        /// insurer's name.
        /// </summary>
        private JArray List(IEnumerable<JObject> records)
        {
            return new JArray(records.Select(record =>
            {
                var view = (JObject)record.DeepClone();
                var agent = _store.Find("Agents", "AgentId", Store.Text(record, "AgentId"));
                if (agent != null)
                {
                    view["Agent"] = agent;
                    view["AgentFirstname"] = agent["FirstName"];
                    view["AgentLastname"] = agent["LastName"];
                    view["AgentName"] = $"{agent["FirstName"]} {agent["LastName"]}";
                    view["AgentCompanyName"] = agent["CompanyName"];
                    view["AgentAvatarId"] = agent["AvatarId"];
                }
                var insurer = _store.Find("Insurers", "Id", Store.Text(record, "InsurerId"));
                if (insurer != null)
                {
                    view["Insurer"] = view["CompanyName"] = insurer["Name"];
                }
                return view;
            }));
        }

        /// <summary>
        /// Skip and take from the query (take 0 means all).
        /// </summary>
        private static IEnumerable<JObject> Page(Call call, IEnumerable<JObject> records)
        {
            var take = call.Int("take");
            return records.Skip(call.Int("skip")).Take(take > 0 ? take : int.MaxValue);
        }

        /// <summary>
        /// Records no newer than the query's start date (paging back from it), newest first.
        /// </summary>
        private static IEnumerable<JObject> Since(Call call, string name, IEnumerable<JObject> records, string dateKey)
        {
            var until = call.In[name]?.Type == JTokenType.Date ? (DateTime?)call.In[name] : DateTime.TryParse(call.Str(name), null, System.Globalization.DateTimeStyles.AdjustToUniversal, out var date) ? date : (DateTime?)null;
            return records.Where(x => until == null || until.Value == default || (DateTime?)x[dateKey] <= until.Value.ToUniversalTime().AddSeconds(1)).OrderByDescending(x => (DateTime?)x[dateKey]);
        }

        private static JArray Item(string data, string redirectLink = null)
        {
            return new JArray(new JObject { ["Data"] = data, ["RedirectLink"] = redirectLink });
        }

        private static JObject Data(JToken data)
        {
            return new JObject { ["Data"] = data };
        }

        private static ApiError NotFound(string what, string id)
        {
            return new ApiError(404, null, $"No {what} has the id '{id}'.");
        }

        private static string NewCode()
        {
            return Random.Shared.Next(100000, 1000000).ToString();
        }

        private static string BaseUrl(Call call)
        {
            return call.BaseUrl;
        }

        /// <summary>
        /// A plain web page with the title as its heading and the body's HTML under it.
        /// </summary>
        private static IResult Html(string title, string body)
        {
            var heading = WebUtility.HtmlEncode(title);
            return Results.Content($"<!DOCTYPE html><html><head><title>{heading}</title></head><body><h1>{heading}</h1>{body}</body></html>", "text/html");
        }

        #endregion

        #region Routing

        /// <summary>
        /// Maps "METHOD path" to a handler; unless anonymous, a call without a valid token gets 401.
        /// </summary>
        private void On(string route, Func<Call, object> handler, bool anonymous = false)
        {
            var parts = route.Split(' ');
            _app.MapMethods("/" + parts[1], new[] { parts[0] }, async (HttpContext context) =>
            {
                var call = await Call.Read(context, _store);
                try
                {
                    string body;
                    lock (_store)
                    {
                        if (call.Authenticate() == null && !anonymous)
                        {
                            // This 401 carries a JSON body but no WWW-Authenticate header, which
                            // HTTP requires on a 401 response. A client that reads the challenge
                            // from that header finds none here.
                            throw new ApiError(401, null, "Authorization has been denied for this request.");
                        }
                        var result = handler(call);
                        body = result == null ? null : JToken.FromObject(result).ToString(Formatting.None);
                    }
                    return body == null ? Results.Ok() : Results.Content(body, "application/json");
                }
                catch (ApiError ex)
                {
                    return Results.Content(ex.Body.ToString(Formatting.None), "application/json", null, ex.Status);
                }
            });
        }

        /// <summary>
        /// Maps a web page that a browser or the app's web view loads with GET; the handler, under
        /// the store's lock, gives the page or a redirect.
        /// </summary>
        private void OnPage(string path, Func<Call, IResult> handler)
        {
            _app.MapGet("/" + path, async (HttpContext context) =>
            {
                var call = await Call.Read(context, _store);
                lock (_store)
                {
                    return handler(call);
                }
            });
        }

        #endregion
    }
}
