using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// The customer's vehicles, kept locally as the server last listed them.
    /// </summary>
    public class VehicleManager : BaseManager
    {
        public List<Vehicle> GetVehicleListFromServer()
        {
            return ReplaceLocal(ServiceManager.GetVehicleList());
        }

        public List<Vehicle> GetVehicleListFromLocal()
        {
            return GetLocal<Vehicle>();
        }

        public string AddVehicle(Vehicle vehicle)
        {
            return ServiceManager.AddVehicle(vehicle);
        }

        public string UpdateVehicle(Vehicle vehicle)
        {
            return ServiceManager.UpdateVehicle(vehicle);
        }

        /// <summary>
        /// The stored copy goes only after the server confirms; a failure throws and keeps it.
        /// </summary>
        public void DeleteVehicle(string vehicleId)
        {
            ServiceManager.DeleteVehicle(vehicleId);
            Repository.DeleteList(GetLocal<Vehicle>(v => v.VehicleId == vehicleId));
        }
    }
}
