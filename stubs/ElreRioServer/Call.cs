// Stand-in for the app's mobile API: one request as a route handler sees it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace ElreRio.Server
{
    /// <summary>
    /// The query string, form fields and JSON body of a request in one object (names in any
    /// case), its file parts, and the signed-in user, if any.
    /// </summary>
    public class Call
    {
        #region Fields

        private string _token;

        private IHeaderDictionary _headers;

        #endregion

        #region Properties

        public Store Store { get; }

        public JObject In { get; } = new JObject();

        public List<(string Name, byte[] Data, string ContentType)> Files { get; } = new List<(string, byte[], string)>();

        public JObject User { get; private set; }

        public string UserId => Store.Text(User, "UserId");

        /// <summary>
        /// The server's own address, as the caller reached it.
        /// </summary>
        public string BaseUrl { get; private set; }

        #endregion

        private Call(Store store)
        {
            Store = store;
        }

        public static async Task<Call> Read(HttpContext context, Store store)
        {
            var call = new Call(store);
            var request = context.Request;
            call.BaseUrl = $"{request.Scheme}://{request.Host}";
            foreach (var pair in request.RouteValues)
            {
                call.In[pair.Key] = pair.Value?.ToString();
            }
            foreach (var pair in request.Query)
            {
                call.Put(pair.Key, pair.Value);
            }
            if (request.HasFormContentType)
            {
                var form = await request.ReadFormAsync();
                foreach (var pair in form)
                {
                    call.Put(pair.Key, pair.Value);
                }
                foreach (var file in form.Files)
                {
                    using (var data = new MemoryStream())
                    {
                        await file.CopyToAsync(data);
                        call.Files.Add((file.Name, data.ToArray(), file.ContentType));
                    }
                }
            }
            else if (request.ContentType?.Contains("json") == true)
            {
                using (var reader = new StreamReader(request.Body))
                {
                    var text = await reader.ReadToEndAsync();
                    call.In.Merge(string.IsNullOrWhiteSpace(text) ? null : JToken.Parse(text) as JObject);
                }
            }
            call._headers = request.Headers;
            var header = request.Headers.Authorization.ToString();
            call._token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
            return call;
        }

        /// <summary>
        /// Finds the user of the bearer token (null when none or unknown); called under the lock.
        /// </summary>
        public JObject Authenticate()
        {
            return User = _token != null && Store.Tokens.TryGetValue(_token, out var userId) ? Store.Find("Users", "UserId", userId) : null;
        }

        #region Reading the input

        public string Str(string name)
        {
            return Store.Text(In, name);
        }

        public int Int(string name, int fallback = 0)
        {
            return int.TryParse(Str(name), out var value) ? value : fallback;
        }

        /// <summary>
        /// A value sent once or repeated, as a list.
        /// </summary>
        public List<string> List(string name)
        {
            var value = In.GetValue(name, StringComparison.OrdinalIgnoreCase);
            return value is JArray items ? items.Select(x => x.ToString()).ToList() : value == null ? new List<string>() : new List<string> { Str(name) };
        }

        /// <summary>
        /// The JSON object sent under a name (the whole input when absent).
        /// </summary>
        public JObject Obj(string name)
        {
            return In.GetValue(name, StringComparison.OrdinalIgnoreCase) as JObject ?? In;
        }

        /// <summary>
        /// A request header's value (null when it was not sent).
        /// </summary>
        public string Header(string name)
        {
            return _headers.TryGetValue(name, out var value) ? value.ToString() : null;
        }

        /// <summary>
        /// A value that must be there, or a 400 naming it.
        /// </summary>
        public string Need(string name, string errorCode = null)
        {
            var value = Str(name);
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ApiError(400, errorCode, $"The {name} field is required.");
            }
            return value;
        }

        #endregion

        #region The caller's records

        /// <summary>
        /// The records of a set that belong to the caller.
        /// </summary>
        public IEnumerable<JObject> Mine(string set)
        {
            return Store.Set(set).Where(x => Store.Text(x, "OwnerId") == UserId);
        }

        /// <summary>
        /// The caller's record whose key holds the id, or a 404.
        /// </summary>
        public JObject MineById(string set, string key, string id)
        {
            return Mine(set).FirstOrDefault(x => string.Equals(Store.Text(x, key), id, StringComparison.OrdinalIgnoreCase))
                ?? throw new ApiError(404, null, $"No {set} record has the id '{id}'.");
        }

        #endregion

        private void Put(string name, Microsoft.Extensions.Primitives.StringValues values)
        {
            In[name] = values.Count > 1 ? new JArray(values.ToArray()) : (JToken)values.ToString();
        }
    }
}
