/*
 * Gets an insurance market token for an agent and a product category by passing both ids to the
 * service layer.
 */
using Zalvenia.ElreRio.Core.Services.Request;

namespace Zalvenia.ElreRio.Core.Managers
{
    public class InsuranceMarketManager : BaseManager
    {
        public string GetInsuranceMarketToken(string agentId, string productCategoryId)
        {
            return ServiceManager.GetInsuranceMarketToken(agentId, productCategoryId);
        }
    }
}
