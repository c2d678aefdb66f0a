using Zalvenia.ElreRio.Core.Definition.Enums;

namespace Zalvenia.ElreRio.Core.ViewModels.Models.PhoneNumberConfirmation
{
    /// <summary>
    /// The push token of this device, to register once signed in.
    /// </summary>
    public class NotificationTokenRegistrationModel
    {
        public string Token { get; set; }

        public DeviceType DeviceType { get; set; }
    }
}
