/*
 * Runs ServiceManager calls against a LoopbackServer and checks the paths, query strings, bodies
 * and headers they produce, along with how replies and errors come back. Connect resets the shared
 * SimpleIoc.Default container and registers the server as IServiceConfig before it builds the
 * manager. Code that resolves the configuration from the container therefore gets the same server
 * as the client, and no registration carries over from an earlier test.
 */
using System.Collections.Generic;
using Dorveza.Core.Services.RF;
using Dorveza.Core.Services.RF.Clients;
using GalaSoft.MvvmLight.Ioc;
using Xunit;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services;

namespace ElreRio.Tests.Services
{
    public class ServiceManagerTests
    {
        private static ServiceManager Connect(LoopbackServer server)
        {
            SimpleIoc.Default.Reset();
            SimpleIoc.Default.Register<IServiceConfig>(() => server);
            return new ServiceManager(new ModernHttpClient { ServiceConfig = server }, null);
        }

        [Fact]
        public void SignInTokenGoesWithAQueryCallWhoseListIsRepaired()
        {
            using var server = new LoopbackServer { Reply = "{\"UserId\":\"u1\",\"AccessToken\":\"abc\",\"TokenType\":\"Bearer\"}" };
            var services = Connect(server);

            // Login posts a form-encoded body to /token; the AccessToken it returns is later sent
            // as the Bearer header of the search call.
            Assert.Equal("abc", services.Login("ann", "pw").AccessToken);
            Assert.Equal("/token", server.Url.AbsolutePath);
            Assert.Equal("grant_type=password&username=ann&password=pw", server.Body);

            // The server answers every request with the current Reply, so it is changed before the
            // next call.
            server.Reply = "[{\"AgentId\":\"g1\",\"AvatarId\":\"av1\"}]";
            var agents = services.SearchAgents("bob", 20, 40);

            Assert.Equal("/api/Agents/Search?searchText=bob&take=20&skip=40", server.Url.PathAndQuery);
            Assert.Equal("Bearer abc", server.Authorization);
            // The avatar URL is built from the service URL, the api/File path with the AvatarId,
            // and thumbnail=true.
            Assert.Equal(server.ServiceUrl + "api/File/av1?thumbnail=true", agents[0].AvatarUrl);
        }

        [Fact]
        public void VehicleUpdateSendsJsonAndReturnsTheServersId()
        {
            using var server = new LoopbackServer { Reply = "[{\"Data\":\"v1\"}]" };
            var services = Connect(server);

            var id = services.UpdateVehicle(new Vehicle { VehicleId = "v1", VehicleModel = "Civic", NCD = 20 });

            Assert.Equal("v1", id);
            Assert.Equal("PUT", server.Method);
            // VehicleModel is expected under the name Model, and the null PlateNumber is written
            // into the body rather than left out.
            Assert.Contains("\"VehicleId\":\"v1\",\"PlateNumber\":null,\"Model\":\"Civic\"", server.Body);
            Assert.Contains("\"NCDPercent\":20", server.Body);
        }

        [Fact]
        public void ClaimAttachmentsGoAsPngPartsNamedClaim()
        {
            using var server = new LoopbackServer { Reply = "[\"f1\"]" };
            var services = Connect(server);

            var ids = services.UploadClaimAttachment("C1", new List<byte[]> { new byte[] { 1, 2 } });

            Assert.Equal(new[] { "f1" }, ids);
            Assert.Equal("/api/Claims/Attachments?claimCode=C1", server.Url.PathAndQuery);
            Assert.Contains("Content-Type: image/png\r\nContent-Disposition: form-data; name=Claim; filename=Claim0.png", server.Body);
        }

        [Fact]
        public void RefusedCallReachesCallerWithTheServersMessage()
        {
            using var server = new LoopbackServer { Status = 404, Reply = "{\"ErrorCode\":\"-30001\",\"Message\":\"Agent does not exist\"}" };
            var services = Connect(server);

            // The 404 reply carries a JSON error whose Message and ErrorCode are expected on the
            // thrown exception.
            var error = Assert.Throws<HttpStatusCodeException>(() => services.AddAgentRelationship("R9"));

            Assert.Equal("Agent does not exist", error.Message);
            Assert.Equal("-30001", error.ErrorCode);
        }
    }
}
