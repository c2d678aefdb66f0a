using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// The customer's dependants, kept locally as the server last listed them.
    /// </summary>
    public class DependantManager : BaseManager
    {
        public List<Dependant> GetDependantListFromServer()
        {
            return ReplaceLocal(ServiceManager.GetDependantList());
        }

        public List<Dependant> GetDependantListFromLocal()
        {
            return GetLocal<Dependant>();
        }

        public string AddDependant(Dependant dependant)
        {
            return ServiceManager.AddDependant(dependant);
        }

        public string UpdateDependant(Dependant dependant)
        {
            return ServiceManager.UpdateDependant(dependant);
        }

        /// <summary>
        /// The stored copy goes only after the server confirms; a failure throws and keeps it.
        /// </summary>
        public void DeleteDependant(string dependantId)
        {
            ServiceManager.DeleteDependant(dependantId);
            Repository.DeleteList(GetLocal<Dependant>(d => d.DependantId == dependantId));
        }
    }
}
