// Stands in for ExcelFinancialFunctions (Excel.FinancialFunctions, not served here).
namespace Excel.FinancialFunctions
{
    /// <summary>
    /// When in each period a payment falls.
    /// </summary>
    public enum PaymentDue
    {
        EndOfPeriod = 0,
        BeginningOfPeriod = 1
    }
}
