using System;
using Dorveza.Core.Models;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A customer's vehicle. The JSON keys are those UpdateVehicleRequest sends (Model, Make,
    /// NCDPercent), so a vehicle reads back what was written.
    /// </summary>
    public class Vehicle : BaseAutoIncrease, IAnswerDetailsObject
    {
        public string VehicleId { get; set; }

        public string PlateNumber { get; set; }

        [JsonProperty("Model")]
        public string VehicleModel { get; set; }

        [JsonProperty("Make")]
        public string VehicleMake { get; set; }

        public DateTime? RegistrationDate { get; set; }

        public DateTime? ManufactureDate { get; set; }

        public string EngineNumber { get; set; }

        [JsonProperty("NCDPercent")]
        public int? NCD { get; set; }

        public DateTime? LicensingDate { get; set; }

        public VehicleStatus Status { get; set; }
    }
}
