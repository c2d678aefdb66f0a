using System.Collections.Generic;
using System.Linq;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// The customer's policies, kept locally as the server last listed them; an agent's policies
    /// are the stored ones with that AgentId.
    /// </summary>
    public class PolicyManager : BaseManager
    {
        #region Lists

        public List<Policy> GetMyPoliciesFromServer()
        {
            return ReplaceLocal(ServiceManager.GetMyPolicies() ?? new List<Policy>());
        }

        public List<Policy> GetPoliciesFromLocal()
        {
            return GetLocal<Policy>();
        }

        public List<Policy> GetAgentPoliciesFromServer(string agentId)
        {
            var policies = ServiceManager.GetAgentPolicies(agentId) ?? new List<Policy>();
            policies.ForEach(p => p.AgentId = agentId);
            return ReplaceLocal(policies, p => p.AgentId == agentId);
        }

        public List<Policy> GetLocalAgentPolicies(string agentId)
        {
            return GetLocal<Policy>(p => p.AgentId == agentId);
        }

        public Policy GetPolicyDetail(string policyId)
        {
            return ServiceManager.GetPolicy(policyId);
        }

        #endregion

        #region Changes

        /// <summary>
        /// Uploads one attachment of a policy and returns the id the server gives the file.
        /// </summary>
        public string UploadImageFile(string fileModule, byte[] imageData, string fileType = "Image")
        {
            return ServiceManager.UploadFile(fileModule, imageData, fileType);
        }

        public bool AddPolicy(Policy policy, string[] agents, string[] attachments)
        {
            return ServiceManager.AddPolicy(policy, agents, attachments);
        }

        public void UpdatePolicy(PolicyEditationRecord record)
        {
            ServiceManager.UpdatePolicy(record);
        }

        /// <summary>
        /// The stored copy goes only after the server confirms; a failure throws and keeps it.
        /// </summary>
        public void DeletePolicy(string policyId)
        {
            ServiceManager.DeletePolicy(policyId);
            Repository.DeleteList(GetLocal<Policy>(p => p.PolicyId == policyId));
        }

        #endregion

        #region Lookups

        /// <summary>
        /// The product types of a category, found by the category's name.
        /// </summary>
        public List<ProductType> GetProductType(string categoryName)
        {
            return ServiceManager.GetProductTypes(categoryName);
        }

        /// <summary>
        /// The premium types the server offers, as id (the enum value) and localized name.
        /// </summary>
        public List<PremiumType> GetPremiumTypes()
        {
            return (ServiceManager.GetPremiumTypes() ?? new List<Definition.Enums.PremiumType>())
                .Select(type => new PremiumType { Id = (int)type, Name = ("PremiumType" + type).GetPropertyValue(type.ToString()) })
                .ToList();
        }

        #endregion
    }
}
