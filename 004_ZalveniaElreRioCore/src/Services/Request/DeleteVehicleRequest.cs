/*
 * Deletes one vehicle, whose id goes in the query string as vehicleId.
 */
using Dorveza.Core.Services.RF;
using Newtonsoft.Json;
using System;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class DeleteVehicleRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "vehicleId")]
        public string VehicleId { get; set; }
    }
}
