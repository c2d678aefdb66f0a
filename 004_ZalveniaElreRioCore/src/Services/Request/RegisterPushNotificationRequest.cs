namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// The body PushManager posts to the push service's device/register endpoint, as JSON.
    /// </summary>
    public class RegisterPushNotificationRequest
    {
        public string DeviceId { get; set; }

        public string RegistrationId { get; set; }
    }
}
