// Stands in for ExcelFinancialFunctions (Excel.FinancialFunctions, not served here): the
// spreadsheet PMT, PV and FV formulas.
using System;

namespace Excel.FinancialFunctions
{
    public static class Financial
    {
        /// <summary>
        /// The payment per period that takes a present value pv to a future value fv over nper
        /// periods at rate, with Excel's sign convention (money paid out is negative).
        /// </summary>
        public static double Pmt(double rate, double nper, double pv, double fv, PaymentDue typ)
        {
            if (nper == 0)
            {
                throw new ArgumentException("nper must not be 0", nameof(nper));
            }
            if (rate == 0)
            {
                return -(pv + fv) / nper;
            }
            var growth = Math.Pow(1 + rate, nper);
            var due = typ == PaymentDue.BeginningOfPeriod ? 1 + rate : 1;
            return -(fv + pv * growth) * rate / (due * (growth - 1));
        }

        /// <summary>
        /// The present value of nper payments of pmt followed by a final fv, at rate per period.
        /// </summary>
        public static double Pv(double rate, double nper, double pmt, double fv, PaymentDue typ)
        {
            if (rate == 0)
            {
                return -(fv + pmt * nper);
            }
            var growth = Math.Pow(1 + rate, nper);
            var due = typ == PaymentDue.BeginningOfPeriod ? 1 + rate : 1;
            return -(fv + pmt * due * (growth - 1) / rate) / growth;
        }

        /// <summary>
        /// The future value of pv plus nper payments of pmt, at rate per period.
        /// </summary>
        public static double Fv(double rate, double nper, double pmt, double pv, PaymentDue typ)
        {
            if (rate == 0)
            {
                return -(pv + pmt * nper);
            }
            var growth = Math.Pow(1 + rate, nper);
            var due = typ == PaymentDue.BeginningOfPeriod ? 1 + rate : 1;
            return -(pv * growth + pmt * due * (growth - 1) / rate);
        }
    }
}
