// Stand-in for the app's mobile API: its ChatHub, spoken over ASP.NET SignalR 2's protocol far
// enough for Microsoft.AspNet.SignalR.Client (negotiate, connect, start, send, abort, with
// server-sent events or long polling).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.WebUtilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ElreRio.Server
{
    /// <summary>
    /// The hub under /signalr. A connection belongs to the user named by the "userId" query value
    /// the app sends; <see cref="Push"/> calls a client method on every connection of a user, and
    /// a hub method the app invokes runs the handler in <see cref="Methods"/>.
    /// </summary>
    public class ChatHub
    {
        #region Fields

        private const string HubName = "ChatHub";

        private readonly ConcurrentDictionary<string, (string UserId, Channel<JObject> Messages)> _connections = new ConcurrentDictionary<string, (string, Channel<JObject>)>();

        private long _messageId;

        #endregion

        /// <summary>
        /// Hub methods by name: each gets the caller's user id and the arguments, and gives the result.
        /// </summary>
        public Dictionary<string, Func<string, JArray, JToken>> Methods { get; } = new Dictionary<string, Func<string, JArray, JToken>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Calls a client method of the hub on every open connection of the user.
        /// </summary>
        public void Push(string userId, string method, params object[] args)
        {
            var invocation = new JObject { ["H"] = HubName, ["M"] = method, ["A"] = JArray.FromObject(args) };
            foreach (var connection in _connections.Values.Where(x => string.Equals(x.UserId, userId, StringComparison.OrdinalIgnoreCase)))
            {
                connection.Messages.Writer.TryWrite(invocation);
            }
        }

        public void Map(IEndpointRouteBuilder app)
        {
            var group = app.MapGroup("/signalr");
            group.MapGet("/negotiate", (HttpRequest request) =>
            {
                var id = Store.NewId();
                _connections[id] = (request.Query["userId"].ToString(), Channel.CreateUnbounded<JObject>());
                return Json(new JObject
                {
                    ["Url"] = "/signalr",
                    ["ConnectionToken"] = id,
                    ["ConnectionId"] = id,
                    ["KeepAliveTimeout"] = null,
                    ["DisconnectTimeout"] = 30.0,
                    ["ConnectionTimeout"] = 110.0,
                    ["TryWebSockets"] = false,
                    ["ProtocolVersion"] = request.Query["clientProtocol"].ToString(),
                    ["TransportConnectTimeout"] = 5.0,
                    ["LongPollDelay"] = 0.0,
                });
            });
            group.MapMethods("/connect", new[] { "GET", "POST" }, Connect);
            group.MapMethods("/reconnect", new[] { "GET", "POST" }, Connect);
            group.MapGet("/start", () => Json(new JObject { ["Response"] = "started" }));
            group.MapGet("/ping", () => Json(new JObject { ["Response"] = "pong" }));
            group.MapPost("/poll", async (HttpContext context) =>
            {
                var messages = Connection(context.Request).Messages.Reader;
                using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(context.RequestAborted))
                {
                    timeout.CancelAfter(TimeSpan.FromSeconds(20));
                    try
                    {
                        await messages.WaitToReadAsync(timeout.Token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }
                var batch = new List<JObject>();
                while (messages.TryRead(out var message))
                {
                    batch.Add(message);
                }
                return Json(Envelope(batch.ToArray()));
            });
            group.MapPost("/send", async (HttpRequest request) =>
            {
                var userId = Connection(request).UserId;
                // The client posts "data=..." url-encoded, but with no content type.
                var form = QueryHelpers.ParseQuery(await new StreamReader(request.Body).ReadToEndAsync());
                var invocation = JObject.Parse(form["data"].ToString());
                var reply = new JObject { ["I"] = invocation["I"] };
                var method = (string)invocation["M"];
                try
                {
                    if (!Methods.TryGetValue(method, out var handler))
                    {
                        throw new InvalidOperationException($"'{method}' method could not be resolved.");
                    }
                    reply["R"] = handler(userId, invocation["A"] as JArray ?? new JArray());
                }
                catch (Exception ex)
                {
                    reply["E"] = ex.Message;
                }
                return Json(reply);
            });
            group.MapPost("/abort", (HttpRequest request) =>
            {
                if (_connections.TryRemove(request.Query["connectionToken"].ToString(), out var connection))
                {
                    connection.Messages.Writer.TryComplete();
                }
            });
        }

        #region Private methods

        /// <summary>
        /// Long polling answers the init message at once; server-sent events keep the reply open
        /// and write each message as it comes.
        /// </summary>
        private async Task Connect(HttpContext context)
        {
            var messages = Connection(context.Request).Messages.Reader;
            var init = Envelope();
            init["S"] = 1;
            if (context.Request.Query["transport"] != "serverSentEvents")
            {
                context.Response.ContentType = "application/json";
                await context.Response.WriteAsync(init.ToString(Formatting.None));
                return;
            }

            context.Response.ContentType = "text/event-stream";
            await context.Response.WriteAsync("data: initialized\n\n");
            try
            {
                for (var next = init; next != null; next = await messages.WaitToReadAsync(context.RequestAborted) && messages.TryRead(out var message) ? Envelope(message) : null)
                {
                    await context.Response.WriteAsync("data: " + next.ToString(Formatting.None) + "\n\n");
                    await context.Response.Body.FlushAsync();
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        private (string UserId, Channel<JObject> Messages) Connection(HttpRequest request)
        {
            if (!_connections.TryGetValue(request.Query["connectionToken"].ToString(), out var connection))
            {
                throw new BadHttpRequestException("Unknown connection.", StatusCodes.Status400BadRequest);
            }
            return connection;
        }

        private JObject Envelope(params JObject[] messages)
        {
            return new JObject { ["C"] = Interlocked.Increment(ref _messageId).ToString(), ["M"] = new JArray(messages) };
        }

        private static IResult Json(JObject body)
        {
            return Results.Content(body.ToString(Formatting.None), "application/json");
        }

        #endregion
    }
}
