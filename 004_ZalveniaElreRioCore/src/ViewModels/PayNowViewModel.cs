/*
 * Computes a GrabPay charge with a 2.7 percent fee and makes the charge after checking the wallet
 * balance. LoadData must run first: it parses the amount text into cents, rounds the fee up and
 * sets TotalAmount and the displayed fee. PayWithGrab fetches the balance asynchronously.
 * OnWalletBalanceReceived stops if the balance is short; otherwise it runs the charge command,
 * whose result HandlePaymentResult turns into the result screen or an error dialog. InitCommands
 * must create the balance command before PayWithGrab is called.
 */
using System;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using System.Text.RegularExpressions;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public partial class PayNowViewModel : BaseViewModel
    {
        private string _note;
        private double _fee;
        private double _amount;
        private const float FeePercent = 0.027f;
        private GrabPayManager _grabPayManager;
        public double TotalAmount { get; private set; }
        public GrabPayManager GrabPayManager => _grabPayManager ?? (_grabPayManager = ServiceLocator.Current.GetInstance<GrabPayManager>());

        /* commands */
        private RelayCommandEx<GrabPayChargeInfo> _payWithGrabCommand;
        private RelayCommandEx<GrabPayChargeInfo> PayWithGrabCommand => _payWithGrabCommand ?? (_payWithGrabCommand = new RelayCommandEx<GrabPayChargeInfo>(() =>
        {
            var user = AppData.Instance.User;
            // Values are cast to int; LoadData produces whole cents for all three, so the casts
            // drop no fraction.
            var paymentInfo = GrabPayManager.PayWithGrabPay(user.GrabPayCustomerId, (int)_amount, (int)_fee, (int)TotalAmount, _note, AppData.Instance.CheckInId);

            return paymentInfo;

        }));

        private string _totalFee;
        public string TotalFee
        {
            get => _totalFee;
            set => Set(ref _totalFee, value);
        }

        public void PayWithGrab()
        {
            _getWalletBalanceCommand.ExecuteAsync(this, OnWalletBalanceReceived);
        }

        private RelayCommandEx<int> _getWalletBalanceCommand;

        protected override void InitCommands()
        {
            base.InitCommands();

            _getWalletBalanceCommand = new RelayCommandEx<int>(() => GrabPayManager.GetGrabPayWalletBalance());

        }

        public void LoadData(Tuple<string, string> items)
        {
            // The character class removes commas, periods, the letters S, G and D, spaces, other
            // whitespace and plus signs. For "SGD 12.50" this leaves "1250", the amount in cents.
            // Any other leftover character, or nothing left at all, makes int.Parse throw
            // FormatException.
            var regexBreaker = new Regex("[,.SGD \\s+]");
            _amount = int.Parse(regexBreaker.Replace(items.Item1, ""));
            // An empty note becomes null, and a null Item2 also ends as null.
            _note = items.Item2 == "" ? null : items.Item2;
            // Example: 1250 cents times 0.027 is about 33.75, rounded up to 34 cents. TotalAmount
            // is then 1284 and TotalFee is "0.34".
            _fee = Math.Ceiling(_amount * FeePercent);
            var fee = _fee / 100;
            TotalAmount = _amount + _fee;
            TotalFee = string.Format("{0:F2}", fee);
        }

        private void HandlePaymentResult(GrabPayChargeInfo paymentInfo)
        {
            string invoice;
            // The invoice shows the amount before the fee in currency units, for example 1250
            // becomes "12.50".
            var intAmount = _amount / 100;
            invoice = intAmount.ToString("F2");

            // Codes 0 and 2 both open the result screen with the same parameters; any other code
            // shows the failure dialog.
            if(paymentInfo.Code == 0)
            {
                var screenParameter = new GrabPayResult { Invoice = invoice, Fee = _totalFee, Amount = TotalAmount, TransactionReference = paymentInfo.TransactionReference };
                Navigator.NavigateTo((int)ScreenKey.PaymentResult, screenParameter);
            }
            else if(paymentInfo.Code == 2)
            {
                var screenParameter = new GrabPayResult { Invoice = invoice, Fee = _totalFee, Amount = TotalAmount, TransactionReference = paymentInfo.TransactionReference };
                Navigator.NavigateTo((int)ScreenKey.PaymentResult, screenParameter);
            }
            else
            {
                DialogService.ShowMessage("Payment failed! We could not realise the transaction through GrabPay. Make sure you are connected to a Wi-Fi or mobile network and try again.", "");
            }
        }

        /// <summary>
        /// Charges only when the wallet holds the amount with its fee (both in cents).
        /// </summary>
        private void OnWalletBalanceReceived(int balance)
        {
            // Equal values pass: a balance of 1284 against a total of 1284 goes on to the charge.
            if (balance < TotalAmount)
            {
                DialogService.ShowMessage("Your GrabPay wallet balance is not enough for this payment. Please top up and try again.", "");
                return;
            }
            PayWithGrabCommand.ExecuteAsync(this, HandlePaymentResult);
        }
    }
}
