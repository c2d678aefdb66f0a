/*
 * Checks how ModernHttpClient turns request classes into HTTP, reading the request back from a
 * LoopbackServer. RequestParam attributes decide whether a property fills a path segment, the
 * query string, a body field or a file part, and BodyType selects a JSON or multipart body.
 * Replies are deserialized into the response type and passed through its RepairData before the
 * caller gets them. A 401 goes once through the refresh hook and is retried before the error
 * reaches the caller.
 */
using System;
using System.Collections.Generic;
using Dorveza.Core.Services.RF;
using Dorveza.Core.Services.RF.Clients;
using Newtonsoft.Json;
using Xunit;

namespace ElreRio.Tests.Services
{
    public class ModernHttpClientTests
    {
        public class Item
        {
            public string Name { get; set; }
        }

        public class ItemsResponse : BaseResponse<List<Item>>
        {
            /// <summary>
            /// Upper-cases each Name, so the GET test expects "A","B" from a reply of "a","b",
            /// which shows the hook runs on the deserialized list.
            /// </summary>
            public override void RepairData() => Content.ForEach(item => item.Name = item.Name.ToUpper());
        }

        public class FindRequest : BaseRequest
        {
            [RequestParam(Type = RequestParamType.Path, PropertyName = "kind")]
            public string Kind { get; set; }

            [RequestParam(Type = RequestParamType.QueryString, PropertyName = "tag")]
            public List<string> Tags { get; set; }

            /// <summary>
            /// Left null in the GET test, and the expected query has no skip, so null parameters
            /// are left out.
            /// </summary>
            [RequestParam(Type = RequestParamType.QueryString, PropertyName = "skip")]
            public string Skipped { get; set; }

            /// <summary>
            /// No Type is given here; in the GET test Take still shows up as take=5 in the query.
            /// </summary>
            [RequestParam(PropertyName = "take")]
            public int Take { get; set; }
        }

        public class SaveRequest : BaseRequest
        {
            [RequestParam(Type = RequestParamType.QueryString, PropertyName = "id")]
            public string Id { get; set; }

            [RequestParam(PropertyName = "Title")]
            public string Name { get; set; }

            /// <summary>
            /// Has no RequestParam, yet the raw-body test expects "Count":2, so plain properties
            /// are serialized under their JsonProperty name; Id, marked QueryString, appears only
            /// in the query.
            /// </summary>
            [JsonProperty("Count")]
            public int? Number { get; set; }

            public override RequestBodyType BodyType => RequestBodyType.Raw;
        }

        public class UploadRequest : BaseRequest
        {
            /// <summary>
            /// Files are named by their list index, so a null in the middle is skipped and leaves
            /// Claim0 and Claim2 with no Claim1.
            /// </summary>
            [RequestParam(Type = RequestParamType.File, PropertyName = "Claim", ContentType = "image/png")]
            public List<byte[]> Files { get; set; }

            [RequestParam(PropertyName = "Note")]
            public string Note { get; set; }

            public override RequestBodyType BodyType => RequestBodyType.FormData;
        }

        class RefreshingClient : ModernHttpClient
        {
            public int Refreshes;

            protected override bool HandleRefreshToken => true;

            /// <summary>
            /// Counts refreshes, swaps in a new token, then calls InvokeService again; the 401 test
            /// expects one refresh and two server calls, so the retried call is not refreshed a
            /// second time.
            /// </summary>
            protected override TResponse InvokeServiceWithRefreshToken<TRequest, TResponse>(TRequest modelRequest, ServiceMethod method = ServiceMethod.Post, string contentUrl = "")
            {
                Refreshes++;
                modelRequest.TokenAuthentication = "fresh";
                return InvokeService<TRequest, TResponse>(modelRequest, method, contentUrl);
            }
        }

        [Fact]
        public void GetFillsPathAndQueryAndReadsListThroughRepairData()
        {
            using var server = new LoopbackServer { Reply = "[{\"Name\":\"a\"},{\"Name\":\"b\"}]" };
            var client = new ModernHttpClient { ServiceConfig = server };

            // The expected URL shows "car s" escaped to car%20s in the path, each list item
            // repeated as its own tag parameter, and parameters in property order.
            var items = client.InvokeService<FindRequest, ItemsResponse, List<Item>>(
                new FindRequest { Kind = "car s", Tags = new List<string> { "x", "y" }, Take = 5, TokenAuthentication = "t0k" }, ServiceMethod.Get, "api/{kind}/find");

            Assert.Equal("GET", server.Method);
            Assert.Equal("/api/car%20s/find", server.Url.AbsolutePath);
            Assert.Equal("?tag=x&tag=y&take=5", server.Url.Query);
            Assert.Equal("Bearer t0k", server.Authorization);
            Assert.Equal(new[] { "A", "B" }, items.ConvertAll(item => item.Name));
        }

        [Fact]
        public void RawBodyIsJsonOfTheParametersUnderTheirNames()
        {
            using var server = new LoopbackServer();
            var client = new ModernHttpClient { ServiceConfig = server };

            client.InvokeService<SaveRequest, BaseResponse>(new SaveRequest { Id = "7", Name = "Car", Number = 2 }, ServiceMethod.Put, "api/items");

            Assert.Equal("PUT", server.Method);
            Assert.Equal("?id=7", server.Url.Query);
            Assert.StartsWith("application/json", server.ContentType);
            Assert.Equal("{\"Title\":\"Car\",\"Count\":2}", server.Body);
        }

        [Fact]
        public void MultipartSendsFieldsAndEachFileAsNamedTypedPart()
        {
            using var server = new LoopbackServer();
            var client = new ModernHttpClient { ServiceConfig = server };

            client.InvokeService<UploadRequest, BaseResponse>(new UploadRequest { Note = "dent", Files = new List<byte[]> { new byte[] { 65, 66 }, null, new byte[] { 67 } } }, ServiceMethod.Post, "api/upload");

            Assert.StartsWith("multipart/form-data", server.ContentType);
            Assert.Contains("name=Note\r\n\r\ndent", server.Body);
            // Splitting on the header and subtracting one counts its occurrences, giving 2 for the
            // two non-null files.
            Assert.Equal(2, server.Body.Split("Content-Type: image/png").Length - 1);
            Assert.Contains("name=Claim; filename=Claim0.png", server.Body);
            Assert.Contains("AB", server.Body);
            Assert.Contains("name=Claim; filename=Claim2.png", server.Body);
        }

        [Fact]
        public void UnauthorisedCallIsRefreshedOnceThenFails()
        {
            using var server = new LoopbackServer { Status = 401 };
            var client = new RefreshingClient { ServiceConfig = server };

            var error = Assert.Throws<HttpStatusCodeException>(() => client.InvokeService<FindRequest, ItemsResponse>(new FindRequest { TokenAuthentication = "old" }, ServiceMethod.Get, "api/x"));

            Assert.Equal(ErrorTypes.Unauthorized, error.ErrorType);
            Assert.Equal(1, client.Refreshes);
            Assert.Equal(2, server.Calls);
            // The server keeps the last request's header, which is the retry, so this shows the
            // refreshed token was sent.
            Assert.Equal("Bearer fresh", server.Authorization);
        }
    }
}
