using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request.CoreRequest
{
    /// <summary>
    /// Clinics near a position and/or matching a name and speciality; unset values are left out
    /// of the query.
    /// </summary>
    public class ClinicSearchRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "lat")]
        public double? Latitude { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "lon")]
        public double? Longitude { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "name")]
        public string Name { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "speciality")]
        public string Speciality { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "pageIndex")]
        public int? PageIndex { get; set; }
    }
}
