/*
 * Turns the time left before an expiry date into a short English countdown, counting 365-day years
 * and 30-day months and dropping fractions.
 */
using System;

namespace Dorveza.iOS.Helpers
{
    public static class DateTimeUtil
    {
        public static string ConvertToExpiryText(DateTime expiryDate)
        {
            var diff = expiryDate.Subtract(DateTime.Now);
            var diffInDays = diff.TotalDays;
            // For 400 days: 1 year, 1 month, 5 days. No branch below matches that, so the last
            // line prints all three parts.
            var year = Math.Truncate(diffInDays / 365);
            var month = Math.Truncate((diffInDays % 365) / 30);
            var day = Math.Truncate((diffInDays % 365) % 30);
            if (diffInDays < 365 && year <= 0 && month > 0)
            {
                return string.Format("{0} Month(s) {1} Day(s) Left", month, day);
            }
            // 395 days gives 1 year, 1 month, 0 days and ends here.
            if (diffInDays > 365 && month >= 0 && day <= 0)
            {
                return string.Format("{0} Year(s) {1} Month(s) Left", year, month);
            }
            if (diffInDays < 30 && diffInDays > 0)
            {
                return string.Format("{0} Day(s) Left", day);
            }
            if (diffInDays >= 365 && month <= 0 && day <= 0)
            {
                return string.Format("{0} Year Left", year);
            }
            // A past date gives negative parts, so every earlier check fails.
            if (diffInDays <= 0)
            {
                return string.Format("Expired");
            }
            return string.Format("{0} Year(s) {1} Month(s) {2} Day(s) Left", year, month, day);
        }
    }
}
