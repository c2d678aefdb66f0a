/*
 * Completes a GrabPay charge once the web payment screen returns an authorisation code.
 * FinishTransaction treats an empty code as a failure. Otherwise it sends the code, with AgentId,
 * the current check-in id and TransactionId, to GrabPayComplete and routes on the returned status.
 * AgentId, TransactionId and PayResult must be set before FinishTransaction runs, and PayResult is
 * updated and forwarded on success.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services.Response;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class BNPLWebViewModel : BaseViewModel
    {
        private string _note;
        public string AgentId { get; set; }
        public string TransactionId { get; set; }
        public GrabPayResult PayResult { get; set; }
        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }

        private GrabPayManager _grabPayManager;
        public GrabPayManager GrabPayManager => _grabPayManager
                                                ?? (_grabPayManager = ServiceLocator.Current.GetInstance<GrabPayManager>());

        private RelayCommand<string, GrabPayComplete> _grabCompleteCommand;
        private RelayCommand<string, GrabPayComplete> GrabCompleteCommand
        {
            get
            {
                return _grabCompleteCommand
                    ?? (_grabCompleteCommand = new RelayCommand<string, GrabPayComplete>(code =>
                                                                                             GrabPayManager.GrabPayComplete(AgentId, AppData.Instance.CheckInId, TransactionId, code)));
            }
        }

        public void FinishTransaction(string code)
        {
            // A null or empty code leaves the web screen and shows the failure message without
            // calling the server.
            if (string.IsNullOrEmpty(code))
            {
                Navigator.GoBack();
                DialogService.ShowMessage("Payment failed! Currently, we could not realise the transaction through GrabPay. Please try again later.", "");
                return;
            }

            GrabCompleteCommand.ExecuteAsync(code, rp =>
            {
                // Only the exact strings "success" and "failed" are handled. Any other status
                // leaves the user on this screen with no message.
                if (rp.Status == "success")
                {
                    // Copies the server's reference into PayResult before it is passed to the
                    // result screen.
                    PayResult.TransactionReference = rp.Referraltransaction;
                    Navigator.NavigateTo((int)ScreenKey.PayAgentResult, PayResult);
                }
                else if (rp.Status == "failed")
                {
                    Navigator.GoBack();
                    DialogService.ShowMessage("Payment failed! Currently, we could not realise the transaction through GrabPay. Please try again later.", "");
                }
            });
        }
    }
}
