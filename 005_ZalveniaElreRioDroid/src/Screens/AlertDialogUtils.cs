using System;
using Android.App;
using Zalvenia.ElreRio.Core.Resources;
using Fragment = Android.Support.V4.App.Fragment;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Alerts that more than one screen shows.
    /// </summary>
    public static class AlertDialogUtils
    {
        /// <summary>
        /// Offers to contact the concierge by WhatsApp; the WhatsApp button runs openWhatsApp.
        /// </summary>
        public static AlertDialog CreateOpenByWhatsappAlert(Fragment fragment, Action openWhatsApp)
        {
            return new AlertDialog.Builder(fragment.Context)
                .SetMessage("Contact our concierge by WhatsApp?")
                .SetPositiveButton("Whatsapp", (sender, e) => openWhatsApp())
                .SetNegativeButton(AppResources.ButtonCancel, (sender, e) => { })
                .Create();
        }
    }
}
