using System;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.Helpers
{
	/// <summary>
	/// Dates as the lists show them: time left before an expiry, and time since a post or event.
	/// </summary>
	public static class DateTimeHelper
	{
		/// <summary>
		/// The time left until expiry, in whole months or, under a month, in days ("3 months",
		/// "12 days"); "expired" once the date has passed.
		/// </summary>
		public static string ConvertToExpiryText (this DateTime expiryDate)
		{
			var today = DateTime.Today;
			var expiry = expiryDate.Date;
			if (expiry < today) {
				return "expired";
			}
			var months = (expiry.Year - today.Year) * 12 + expiry.Month - today.Month;
			if (expiry.Day < today.Day) {
				months--;
			}
			if (months > 0) {
				return months == 1 ? "1 month" : $"{months} months";
			}
			var days = (int)(expiry - today).TotalDays;
			return days == 1 ? "1 day" : $"{days} days";
		}

		/// <summary>
		/// "Expiring in" and the time left, or "Expired on" and the date once it has passed.
		/// </summary>
		public static string CalculateExpiredTime (this DateTime expiryDate)
		{
			if (expiryDate.Date < DateTime.Today) {
				return $"{AppResources.LabelExpiredOn} {expiryDate:dd MMM yyyy}";
			}
			return $"{AppResources.LabelExpiringIn} {expiryDate.ConvertToExpiryText ()}";
		}

		/// <summary>
		/// How long ago a UTC time was ("just now", "5 minutes ago", "3 days ago"); the date itself
		/// after a week. A local time is compared with the local clock.
		/// </summary>
		public static string TimeAgo (this DateTime dateTime)
		{
			var now = dateTime.Kind == DateTimeKind.Local ? DateTime.Now : DateTime.UtcNow;
			var elapsed = now - dateTime;
			if (elapsed.TotalMinutes < 1) {
				return "just now";
			}
			if (elapsed.TotalHours < 1) {
				return Ago ((int)elapsed.TotalMinutes, "minute");
			}
			if (elapsed.TotalDays < 1) {
				return Ago ((int)elapsed.TotalHours, "hour");
			}
			if (elapsed.TotalDays < 7) {
				return Ago ((int)elapsed.TotalDays, "day");
			}
			return dateTime.ToString ("dd MMM yyyy");
		}

		private static string Ago (int count, string unit)
		{
			return count == 1 ? $"1 {unit} ago" : $"{count} {unit}s ago";
		}
	}
}
