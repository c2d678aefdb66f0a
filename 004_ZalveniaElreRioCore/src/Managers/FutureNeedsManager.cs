/*
 * Forwards reading and updating a FutureNeeds object to ServiceManager as is, with no checks,
 * caching or reshaping in between.
 */
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    internal class FutureNeedsManager : BaseManager
    {
        public FutureNeeds GetFutureNeeds()
        {
            return ServiceManager.GetFutureNeeds();
        }

        public void UpdateFutureNeeds(FutureNeeds futureNeeds)
        {
            ServiceManager.UpdateFutureNeeds(futureNeeds);
        }
    }
}
