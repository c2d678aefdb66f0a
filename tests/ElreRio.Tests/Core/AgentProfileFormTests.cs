/*
 * Checks that the agent profile form offers only the joint communities whose agent reference is
 * not already held by a stored agent. CoreHost supplies the store, and an AgentManager is placed
 * in front of its locator.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using Xunit;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services.DTOs;
using Zalvenia.ElreRio.Core.ViewModels;

namespace ElreRio.Tests.Core
{
    public class AgentProfileFormTests
    {
        [Fact]
        public void OnlyCommunitiesWhoseAgentTheCustomerLacksAreOffered()
        {
            var host = new CoreHost((method, args) => null);
            host.Repository.Save(new Agent { UserId = "a1", ReferenceNumber = "R1" });
            var agents = new AgentManager();
            // The current locator is taken before the provider is replaced. Reading
            // ServiceLocator.Current inside the new lambda would reach that same lambda again
            // instead of CoreHost's locator.
            var inner = ServiceLocator.Current;
            ServiceLocator.SetLocatorProvider(() => new ServiceProviderLocator(t => t == typeof(AgentManager) ? agents : inner.GetInstance(t)));

            var offered = new AgentProfileFormViewModel().FilterCommunitied(new List<JointCommunity>
            {
                new JointCommunity { Name = "Known", AgentRefNumber = "R1" },
                new JointCommunity { Name = "New", AgentRefNumber = "R2" }
            });

            Assert.Equal(new[] { "New" }, offered.Select(c => c.Name));
        }
    }
}
