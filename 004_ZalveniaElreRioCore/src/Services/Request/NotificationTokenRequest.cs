using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Definition.Enums;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Registers this device for push notifications, replacing OldToken when there was one.
    /// </summary>
    public class NotificationTokenRequest : BaseRequest
    {
        [RequestParam(PropertyName = "OldToken")]
        public string OldToken { get; set; }

        [RequestParam(PropertyName = "DeviceToken")]
        public string DeviceToken { get; set; }

        [RequestParam(PropertyName = "DeviceType")]
        public DeviceType DeviceType { get; set; }
    }
}
