using GalaSoft.MvvmLight.Messaging;

namespace Zalvenia.ElreRio.Core
{
    /// <summary>
    /// Tells the list tabs that their data changed, so a tab that registers for the token reloads.
    /// </summary>
    public class DataManager
    {
        public const string RenewalCurrentPolicyTabToken = "UpdateRenewalCurrentPolicyTab";

        public const string RenewalPreviousPolicyTabToken = "UpdateRenewalPreviousPolicyTab";

        public void UpdateRenewalCurrentPolicyTab()
        {
            Messenger.Default.Send(new NotificationMessage(RenewalCurrentPolicyTabToken), RenewalCurrentPolicyTabToken);
        }

        public void UpdateRenewalPreviousPolicyTab()
        {
            Messenger.Default.Send(new NotificationMessage(RenewalPreviousPolicyTabToken), RenewalPreviousPolicyTabToken);
        }
    }
}
