/*
 * Financing options; implicit values give Loan 0 and FullyPaid 1.
 */
namespace Zalvenia.ElreRio.Core.Definition.Enums
{
    public enum Financing
    {
        Loan,
        FullyPaid,

    }
}
