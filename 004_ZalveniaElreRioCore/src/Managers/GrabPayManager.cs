/*
 * Wraps the GrabPay service calls for binding, charging, balance and unbinding. It also holds two
 * flags that record where a binding flow began, and ClearBindingFromStatus resets both together.
 * Most methods forward to ServiceManager unchanged. The balance lookup maps a missing result to
 * zero. The binding-status check writes the result into the current user held by AppData and saves
 * that user locally.
 */
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services.DTOs;
using Zalvenia.ElreRio.Core.Services.Response;
using Xamarin.Essentials;

namespace Zalvenia.ElreRio.Core.Managers
{
    public class GrabPayManager : BaseManager
    {
        public bool BindingFromPartner { set; get; }

        public bool BindingFromWallet { set; get; }

        public void ClearBindingFromStatus()
        {
            BindingFromPartner = false;
            BindingFromWallet = false;
        }

        internal string BindingGrabPay(string userId)
        {
            return ServiceManager.BindingGrabPay(userId);
        }

        internal string GetGrabPayId()
        {
            return ServiceManager.GetGrabPayId();
        }

        internal GrabPayComplete GrabPayComplete(string agentId, string sessionId, string transactionId, string code)
        {
            return ServiceManager.GrabPayComplete(agentId, sessionId, transactionId, code);
        }

        internal bool SaveGrabPayCode(string code)
        {
            return ServiceManager.SaveGrabPayCode(code);
        }

        /// <summary>
        /// A null response and a null Balance both yield 0; otherwise the service value is returned
        /// as it is.
        /// </summary>
        internal int GetGrabPayWalletBalance()
        {
            var balance = ServiceManager.GetGrabPayWalletBalance();
            if (balance != null)
            {
                if(balance.Balance.HasValue){
                    return balance.Balance.Value;
                }
            }
            return 0;
        }

        /// <summary>
        /// Amount, fee and total are sent separately, and nothing here checks the total against
        /// amount plus fee.
        /// </summary>
        internal GrabPayChargeInfo PayWithGrabPay(string partnerId, int amount, int fee, int totalAmount, string description = null, string sessionId = null)
        {
            return ServiceManager.PayWithGrabPay(partnerId, amount, fee, totalAmount, description, sessionId);
        }
        
        internal string GrabPayChargeInit(string txId, int amount, int fee, int totalAmount, string note, AgentActiveBNPL agent, string deviceID = "", Location location = null)
        {
            return ServiceManager.GrabPayChargeInit(txId, amount, fee, totalAmount, note, agent, deviceID, location);         
        }
        
        internal void CheckGrabPayBindingStatus()
        { 
            var grabPayBindingStatus = ServiceManager.CheckGrabPayBindingStatus();
            var user = AppData.Instance.User;
            // With no status response, the user is marked unbound and unlinked and the customer id
            // is set to empty, so no earlier values are kept.
            if(grabPayBindingStatus != null){
                user.IsGrabPayBound = grabPayBindingStatus.BindStatusSuccess;
                user.IsGrabpayLinked = grabPayBindingStatus.LinkStatusSuccess;
                user.GrabPayCustomerId = grabPayBindingStatus.CustomerId;
            } else {
                user.IsGrabPayBound = false;
                user.IsGrabpayLinked = false;
                user.GrabPayCustomerId = string.Empty;
            }
            // The user is saved locally in both branches, so the stored copy always reflects this
            // check.
            AppData.Instance.UpdateUserLocal(user);
        }
        
        internal bool UnbindingGrabPay(string id)
        {
            // A null or empty id returns false without calling the service, because &&
            // short-circuits.
            return (string.IsNullOrEmpty(id) == false) && ServiceManager.UnbindingGrabPay(id);
        }

        internal void SendEmailGrapPay()
        {
            ServiceManager.SendEmailGrabPay();
        }
    }
}
