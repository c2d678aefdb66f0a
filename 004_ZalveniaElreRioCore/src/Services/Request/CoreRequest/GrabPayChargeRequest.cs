using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request.CoreRequest
{
    /// <summary>
    /// A GrabPay charge for a partner (agent): amounts in cents, Amount being the charge plus the
    /// Fee. PayWithGrabPay fills SessionId, GrabPayChargeInit fills TxId, DeviceId and the
    /// position. JSON body.
    /// </summary>
    public class GrabPayChargeRequest : BaseRequest
    {
        [RequestParam(PropertyName = "PartnerId")]
        public string PartnerId { get; set; }

        [RequestParam(PropertyName = "TxId")]
        public string TxId { get; set; }

        [RequestParam(PropertyName = "SessionId")]
        public string SessionId { get; set; }

        [RequestParam(PropertyName = "Amount")]
        public int Amount { get; set; }

        [RequestParam(PropertyName = "Fee")]
        public int Fee { get; set; }

        [RequestParam(PropertyName = "TotalAmount")]
        public int TotalAmount { get; set; }

        [RequestParam(PropertyName = "Description")]
        public string Description { get; set; }

        [RequestParam(PropertyName = "DeviceId")]
        public string DeviceId { get; set; }

        [RequestParam(PropertyName = "Latitude")]
        public double? Latitude { get; set; }

        [RequestParam(PropertyName = "Longitude")]
        public double? Longitude { get; set; }

        public override RequestBodyType BodyType => RequestBodyType.Raw;
    }
}
