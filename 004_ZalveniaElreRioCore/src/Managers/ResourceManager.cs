/*
 * Looks up an AddressInfo for a postal code by handing it straight to ServiceManager, with no
 * input checks.
 */
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services.DTOs;

namespace Zalvenia.ElreRio.Core.Managers
{
    public class ResourceManager: BaseManager
    {
        public AddressInfo GetAddress(string postalCode)
        {
            return ServiceManager.GetAddress(postalCode);
        }
    }
}
