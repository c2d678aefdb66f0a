// Stand-in for the app's mobile API, which can't be had: an in-memory ASP.NET Core server that
// answers every call ServiceManager makes, from a store first filled by seed.json. Run it with
// `dotnet run --project stubs/ElreRioServer -- --urls http://127.0.0.1:5080`.
using System;
using System.Collections.Generic;
using System.Linq;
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
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = new Program(builder.Build())._app;
            app.Start();
            return app;
        }

        private Program(WebApplication app)
        {
            _app = app;
            _hub.Map(app);
            MapAccount();
            MapFiles();
            MapChat();
        }

        #region Account

        private void MapAccount()
        {
            On("POST token", call => call.Str("grant_type") == "refresh_token" ? RefreshToken(call) : SignIn(call), true);
            On("GET token", RefreshToken, true);
            On("POST api/Account/Register", call =>
            {
                Register(call, call.Need("Email"));
                return null;
            }, true);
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
        }

        private object SignIn(Call call)
        {
            var name = call.Str("username");
            var user = _store.Set("Users").FirstOrDefault(x => string.Equals(Store.Text(x, "Username"), name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Store.Text(x, "Email"), name, StringComparison.OrdinalIgnoreCase));
            if (user == null || Store.Text(user, "Password") != call.Str("password"))
            {
                throw new ApiError(401, null, "The user name or password is incorrect.", new JObject { ["error"] = "invalid_grant", ["error_description"] = "The user name or password is incorrect." });
            }
            return Tokens(user);
        }

        private object RefreshToken(Call call)
        {
            if (!_store.RefreshTokens.TryGetValue(call.Str("refresh_token") ?? string.Empty, out var userId))
            {
                throw new ApiError(401, null, "The refresh token is invalid.", new JObject { ["error"] = "invalid_grant", ["error_description"] = "The refresh token is invalid." });
            }
            _store.RefreshTokens.Remove(call.Str("refresh_token"));
            return Tokens(_store.Find("Users", "UserId", userId));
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

        private static JObject UserView(JObject user)
        {
            var view = (JObject)user.DeepClone();
            view.Remove("Password");
            return view;
        }

        /// <summary>
        /// A new customer with the call's user name and password; the email or phone number must be
        /// free.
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
            return user;
        }

        #endregion

        #region Files

        private void MapFiles()
        {
            On("POST api/File", call => SaveFiles(call).FirstOrDefault() ?? throw new ApiError(400, null, "No file was sent."));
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

        #region Chat

        private void MapChat()
        {
            _hub.Methods["CustomerSendMessage"] = (userId, args) =>
            {
                // The message is already stored through api/Chat; the hub hands it on to the agent.
                _hub.Push(Store.Text(args.FirstOrDefault() as JObject, "AgentIdentityId"), "CustomerSendMessage", args.FirstOrDefault());
                return null;
            };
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
                    object result;
                    lock (_store)
                    {
                        if (call.Authenticate() == null && !anonymous)
                        {
                            throw new ApiError(401, null, "Authorization has been denied for this request.");
                        }
                        result = handler(call);
                    }
                    return result == null ? Results.Ok() : Results.Content(JToken.FromObject(result).ToString(Formatting.None), "application/json");
                }
                catch (ApiError ex)
                {
                    return Results.Content(ex.Body.ToString(Formatting.None), "application/json", null, ex.Status);
                }
            });
        }

        #endregion
    }
}
