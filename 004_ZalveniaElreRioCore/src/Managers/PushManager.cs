/*
 * Registers the device for push notifications with the backend. RegisterServiceIfNeeded calls
 * token registration only when a device token exists and the current user has an access token.
 * CallRegisterService instead builds a JSON body, with spaces stripped from both ids, and posts it
 * to the device/register endpoint through the shared HttpClient from AppData.
 */
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Services.Request;
using Zalvenia.ElreRio.Core.Definition.Enums;

namespace Zalvenia.ElreRio.Core.Managers
{
    public class PushManager : BaseManager
    {
        private IServiceConfig _serviceConfig;
        private UserManager _userManager;

        /// <summary>
        /// Both dependencies are resolved from the service locator on first use and then cached in
        /// their fields.
        /// </summary>
        private IServiceConfig ServiceConfig => _serviceConfig ?? (_serviceConfig = ServiceLocator.Current.GetInstance<IServiceConfig>());

        private UserManager UserManager => _userManager ?? (_userManager = ServiceLocator.Current.GetInstance<UserManager>());

        public bool RegisterService(string oldToken, string deviceToken, DeviceType deviceType)
        {
            var result = ServiceManager.NotificationToken(oldToken, deviceToken, deviceType);
            return result;
        }

        public bool RegisterServiceIfNeeded(string oldToken, string deviceToken, DeviceType deviceType)
        {
            // The && chain short-circuits, so no service call is made without a device token and a
            // current user whose access token is not empty.
            return !string.IsNullOrEmpty(deviceToken)
                && !string.IsNullOrEmpty(UserManager.CurrentUser?.AccessToken)
                && RegisterService(oldToken, deviceToken, deviceType);
        }


        public bool NotificationDeletetoken(string devicetoken)
        {
            var result = ServiceManager.NotificationDeleteToken(devicetoken);
            return result;
        }


        public async Task CallRegisterService(string registrationId, string deviceId)
        {
            // A null or empty registration id ends the call without sending anything.
            if(string.IsNullOrEmpty(registrationId)){
                return;
            }
            var model = new RegisterPushNotificationRequest();
            model.DeviceId = deviceId.Replace(" ", string.Empty);
            model.RegistrationId = registrationId.Replace(" ", string.Empty);
            string result = JsonConvert.SerializeObject(model);
            // Any exception from sending the request or reading the reply is caught and dropped,
            // so the returned task completes either way.
            try
            {
                var httpClient = AppData.Instance.HttpClient;
                // ServiceUrl is a format string, and its placeholder receives the endpoint path.
                var hrm2 = new HttpRequestMessage(HttpMethod.Post, string.Format(ServiceConfig.ServiceUrl, "device/register"));
                hrm2.Headers.Add("auth-key", "YOUR_AUTH_KEY");
                hrm2.Content = new StringContent(result, Encoding.UTF8, "application/json");
                var response = await httpClient.SendAsync(hrm2);
                var s = await response.Content.ReadAsStringAsync();

                if (response != null)
                {
                    s.Contains("success");
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
}
