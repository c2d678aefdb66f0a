namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// Outcome of a finished GrabPay charge: Status ("success", "failed", ...) and the
    /// transaction reference.
    /// </summary>
    public class GrabPayComplete
    {
        public string Status { get; set; }

        public string Referraltransaction { get; set; }
    }
}
