/*
 * Request body for updating a vehicle, sent raw with JSON property names that match the C# names.
 * UpdateVehicle fills every field from a Vehicle model, mapping VehicleModel to Model, VehicleMake
 * to Make and NCD to NCDPercent.
 */
using Newtonsoft.Json;
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Services.DTOs;
using System;

namespace Zalvenia.ElreRio.Core.Services
{
	public class UpdateVehicleRequest : BaseRequest
    {
        [JsonProperty("VehicleId")]
        public string VehicleId { get; set; }
    
        [JsonProperty("PlateNumber")]
        public string PlateNumber { get; set; }

        [JsonProperty("Model")]
        public string Model { get; set; }

        /// <summary>
        /// The nullable dates and NCDPercent serialize as null when they are not set.
        /// </summary>
        [JsonProperty("RegistrationDate")]
        public DateTime? RegistrationDate { get; set; }

        [JsonProperty("Make")]
        public string Make { get; set; }

        [JsonProperty("ManufactureDate")]
        public DateTime? ManufactureDate { get; set; }

        [JsonProperty("EngineNumber")]
        public string EngineNumber { get; set; }

        [JsonProperty("NCDPercent")]
        public int? NCDPercent { get; set; }

        [JsonProperty("LicensingDate")]
        public DateTime? LicensingDate { get; set; } 

        [JsonProperty("Status")]
        public VehicleStatus Status { get; set; } 

        /// <summary>
        /// The body is sent as raw content rather than as form fields.
        /// </summary>
        public override RequestBodyType BodyType => RequestBodyType.Raw;
    
        /// <summary>
        /// Overwrites all ten properties, copying nulls as well, so values set earlier are
        /// replaced.
        /// </summary>
        public void UpdateVehicle(Vehicle vehicle)
        {
            VehicleId = vehicle.VehicleId;
            PlateNumber = vehicle.PlateNumber;
            Model = vehicle.VehicleModel;
            RegistrationDate = vehicle.RegistrationDate;
            Make = vehicle.VehicleMake;
            ManufactureDate = vehicle.ManufactureDate;
            EngineNumber = vehicle.EngineNumber;
            NCDPercent = vehicle.NCD;
            LicensingDate = vehicle.LicensingDate;
            Status = vehicle.Status;
        }
    }
}
