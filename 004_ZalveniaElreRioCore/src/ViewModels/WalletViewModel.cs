/*
 * Shows the GrabPay wallet balance and lets the user disconnect the account. UnbindGrabPayCommand
 * opens a confirmation dialog. On confirmation, OnHandleConfirmDialog unbinds on the server. Only
 * on success does it clear the shared user's GrabPay fields, save them locally and return to the
 * membership card. RequestWalletBalance calls the manager synchronously on the calling thread.
 */
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class WalletViewModel : BaseViewModel
    {
        private GrabPayManager _grabPayManager;
        public GrabPayManager GrabPayManager => _grabPayManager ?? (_grabPayManager = ServiceLocator.Current.GetInstance<GrabPayManager>());

        private string _walletBalance;
        public string WalletBalance
        {
            get => _walletBalance;
            set => Set(ref _walletBalance, value);
        }

        private RelayCommand _unbindGrabPayCommand;

        public RelayCommand UnbindGrabPayCommand => _unbindGrabPayCommand ?? (_unbindGrabPayCommand = new RelayCommand(() =>
        {
            DialogService.ShowMessage("Do you want to disconnect your GrabPay account?", "", "Disconnect", "Cancel", OnHandleConfirmDialog);
        }));

        private void OnHandleConfirmDialog(bool isConfirmed)
        {
            var user = AppData.Instance.User;
            // Declining does nothing; the user object is read but left unchanged.
            if (isConfirmed)
            {
                if (GrabPayManager.UnbindingGrabPay(user.GrabPayCustomerId))
                {
                    // The link flag is cleared along with the binding fields, and the change is
                    // saved locally before leaving the screen.
                    user.IsGrabPayBound = false;
                    user.IsGrabpayLinked = false;
                    user.GrabPayCustomerId = string.Empty;
                    AppData.Instance.UpdateUserLocal(user);
                    Navigator.GoBack((int)ScreenKey.MembershipCard);
                }
                else
                {
                    DialogService.ShowMessage("Something went wrong. We could not disconnect with your GrabPay. Close the app. Make sure you are connected to a Wi-Fi or mobile network and try again.", "", "Close", null);
                }
            }
        }

        public void RequestWalletBalance()
        {
            var balance = GrabPayManager.GetGrabPayWalletBalance();
            // The balance arrives in cents, so 1284 is shown as "SGD 12.84".
            WalletBalance = $"SGD {string.Format("{0:F2}", (float)balance / 100)}";    
        }
    }
}
