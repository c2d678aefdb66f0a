/*
 * Plain result record holding an invoice, a fee, an amount, a transaction reference and agent
 * details. Fee is text, while Amount is a double.
 */
namespace Zalvenia.ElreRio.Core.Models
{
    public class GrabPayResult
    {
        public string Invoice { get; set; }

        public string Fee { get; set; }

        public double Amount { get; set; }

        public string TransactionReference { get; set; }

        public string AgentName { get; set; }

        public string AgentRefId { get; set; }
    }
}
