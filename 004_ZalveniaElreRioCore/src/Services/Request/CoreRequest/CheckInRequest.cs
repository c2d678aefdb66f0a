using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request.CoreRequest
{
    /// <summary>
    /// Checks in at a clinic, with the user's and the clinic's positions; url-encoded form.
    /// </summary>
    public class CheckInRequest : BaseRequest
    {
        [RequestParam(PropertyName = "BraririoId")]
        public string BraririoId { get; set; }

        [RequestParam(PropertyName = "MyLocationLat")]
        public float MyLocationLat { get; set; }

        [RequestParam(PropertyName = "MyLocationLong")]
        public float MyLocationLong { get; set; }

        [RequestParam(PropertyName = "ClinicLocationLat")]
        public float ClinicLocationLat { get; set; }

        [RequestParam(PropertyName = "ClinicLocationLong")]
        public float ClinicLocationLong { get; set; }
    }
}
