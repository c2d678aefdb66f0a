/*
 * Turns a formatted amount, a note and a chosen merchant agent into a GrabPay charge. LoadData
 * parses the amount into hundredths, adds a fee rounded up from the agent's percentage, and stores
 * the agent. PayWithGrab then sends these figures with a new transaction id. When the charge-init
 * URL comes back, it opens the BNPL web screen with the URL, agent id, transaction id and a
 * receipt object. LoadData must run first, because PayWithGrab reads Agent and the computed
 * totals.
 */
using System;
using System.Text.RegularExpressions;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services.DTOs;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class BNPLViewModel : BaseViewModel
    {
        private double _fee;
        private double _amount;
        private string _note;
        public double TotalAmount { get; private set; }
        private AgentActiveBNPL _agent;
        private GrabPayManager _grabPayManager;
        private RelayCommand<string, string> _chargeInitCommand;
        private string _totalFee;
        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }
        public AgentActiveBNPL Agent
        {
            get { return _agent; }
            set
            {
                Set(() => Agent, ref _agent, value);
            }
        }

        public GrabPayManager GrabPayManager => _grabPayManager
                                                ?? (_grabPayManager = ServiceLocator.Current.GetInstance<GrabPayManager>());

        /// <summary>
        /// Built on first use. Its delegate casts the double amounts to int, which loses nothing
        /// because LoadData keeps them whole.
        /// </summary>
        private RelayCommand<string, string> ChargeInitCommand
        {
            get
            {
                return _chargeInitCommand
                    ?? (_chargeInitCommand = new RelayCommand<string, string>(txId =>
                    {
                        return GrabPayManager.GrabPayChargeInit(txId, (int)_amount, (int)_fee, (int)TotalAmount, Note, Agent, "", null);
                    }));
            }
        }

        public string TotalFee
        {
            get => _totalFee;
            set => Set(() => TotalFee, ref _totalFee, value);
        }

        public void PayWithGrab()
        {
            // Takes the first 27 characters of the GUID's hyphenated 36-character form. The same
            // id goes to the charge init and on to the web screen.
            var txID = Guid.NewGuid().ToString().Substring(0, 27);
            ChargeInitCommand.ExecuteAsync(txID, this, (initUrl) =>
            {
                var result = new GrabPayResult()
                {
                    Invoice = (_amount / 100).ToString("F2"),
                    Fee = _totalFee,
                    Amount = TotalAmount,
                    AgentName = Agent.Name,
                    AgentRefId = Agent.RefNumber
                };
                Navigator.NavigateTo((int)ScreenKey.BNPLWeb, new Tuple<string, string, string, GrabPayResult>(initUrl, Agent.AgentId, txID, result));
            });
        }
        protected override void InitCommands()
        {
            base.InitCommands();
        }

        public void LoadData(Tuple<string, string, AgentActiveBNPL> items)
        {
            // Strips commas, dots, whitespace, plus signs and the letters S, G and D, so "SGD
            // 1,234.50" becomes "123450", a value in hundredths. The input therefore needs exactly
            // two decimals.
            var rgx = new Regex("[,.SGD \\s+]");
            _amount = int.Parse(rgx.Replace(items.Item1, ""));
            // The fee is rounded up to a whole hundredth. With 1250 and Percentage 3, 37.5 becomes
            // 38, giving TotalAmount 1288 and TotalFee "0.38".
            _fee = Math.Ceiling(_amount * items.Item3.Percentage / 100);
            var _feeAmountPrint = _fee / 100;
            TotalAmount = _amount + _fee;
            TotalFee = $"{_feeAmountPrint:F2}";
            Agent = items.Item3;
        }
    }
}
