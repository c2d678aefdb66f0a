using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// The customer's properties. The list read from the server is kept locally; adds, edits and
    /// deletes go to the server, and the next list read brings the store up to date.
    /// </summary>
    public class PropertyManager : BaseManager
    {
        public List<Property> GetPropertyListFromServer()
        {
            return ReplaceLocal(ServiceManager.GetPropertyList());
        }

        public List<Property> GetPropertyListFromLocal()
        {
            return GetLocal<Property>();
        }

        public List<string> GetPropertyType()
        {
            return ServiceManager.GetPropertyTypeList();
        }

        public string AddProperty(Property property)
        {
            return ServiceManager.CreateProperty(property);
        }

        public string UpdateProperty(Property property)
        {
            return ServiceManager.UpdateProperty(property);
        }

        /// <summary>
        /// The stored copy goes only after the server confirms; a failure throws and keeps it.
        /// </summary>
        public void DeleteProperty(string propertyId)
        {
            ServiceManager.DeleteProperty(propertyId);
            Repository.DeleteList(GetLocal<Property>(p => p.PropertyId == propertyId));
        }
    }
}
