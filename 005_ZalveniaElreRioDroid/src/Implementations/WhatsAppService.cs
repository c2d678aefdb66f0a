/*
 * Opens WhatsApp's send link for a phone number and message. It fires a VIEW intent at an http URL
 * built on api.whatsapp.com/send and lets Android choose the app that handles it. The context is
 * the application context taken from BaseActivity.Instance at construction.
 */
using Android.Content;
using Se.Url;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Uri = Android.Net.Uri;
using Dorveza.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Implementations
{
    class WhatsAppService : IWhatsAppService
    {
        private readonly Context context;

        private readonly string WhatsAppApiUrl = "http://api.whatsapp.com";

        public WhatsAppService()
        {
            context = BaseActivity.Instance.ApplicationContext;
        }

        public void Send(WhatsAppDataModel data)
        {
            var urlBuilder = new UrlBuilder(WhatsAppApiUrl)
                                .SetPath("send")
                                .SetQueryParam("phone", data.PhoneNumber.Replace("+", "").Replace(" ", ""))
                                .SetQueryParam("text", data.Message);
            var intent = new Intent(Intent.ActionView);
            // NewTask is needed to start an activity from an application context rather than from
            // an activity.
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            intent.SetData(Uri.Parse((string)urlBuilder));
            context.StartActivity(intent);
        }
    }
}
