/*
 * Checks one account field per method: each tests the value against its rule, hands the failure
 * message from the app resources to the optional onFailed callback, and returns whether the value
 * passed, leaving callers to combine the results.
 */
using System;
using System.Text.RegularExpressions;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels.Models
{
    /// <summary>
    /// The checks the sign-in, sign-up and profile models share. Each reports its message through
    /// onFailed and returns false when the value fails.
    /// </summary>
    internal static class AccountValidation
    {
        /// <summary>
        /// Email matches this pattern ignoring case, so upper-case letters pass. \A and \Z make the
        /// whole input match, not just a part.
        /// </summary>
        private const string EmailPattern = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";

        /// <summary>
        /// One letter, seven digits, one letter: "A1234567B" passes, "A123456B" (six digits) fails.
        /// </summary>
        private const string NRICPattern = @"\A[a-zA-Z]\d{7}[a-zA-Z]\Z";

        internal static bool Required(string value, string fieldName, Action<string> onFailed)
        {
            // Whitespace alone counts as missing, so "   " fails.
            if (string.IsNullOrWhiteSpace(value))
            {
                onFailed?.Invoke(string.Format(AppResources.RequiredErrorTemplate, fieldName));
                return false;
            }
            return true;
        }

        internal static bool Email(string email, Action<string> onFailed)
        {
            // Null becomes an empty string, which never matches, so a null email gets the format
            // message rather than the required one.
            if (!Regex.IsMatch(email ?? string.Empty, EmailPattern, RegexOptions.IgnoreCase))
            {
                onFailed?.Invoke(AppResources.LabelEmailFormatInvalid);
                return false;
            }
            return true;
        }

        internal static bool NRIC(string nric, Action<string> onFailed)
        {
            if (!Regex.IsMatch(nric ?? string.Empty, NRICPattern))
            {
                onFailed?.Invoke(AppResources.IncorrectNRICFormat);
                return false;
            }
            return true;
        }

        internal static bool PasswordsMatch(string password, string confirmedPassword, Action<string> onFailed)
        {
            // This compares content exactly, case included; two nulls count as matching.
            if (password != confirmedPassword)
            {
                onFailed?.Invoke(AppResources.LabelPasswordNotMatch);
                return false;
            }
            return true;
        }
    }
}
