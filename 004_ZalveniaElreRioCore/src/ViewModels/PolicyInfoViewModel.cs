using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using System;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class PolicyInfoViewModel : InsuranceItemViewModel<Policy>
	{
		#region Properties -> Public

		/// <summary>
		/// Text for the expiry date.
		/// </summary>
		public string ExpiredText { get; private set; }

		/// <summary>
		/// Percentage-value of the progress bar (0->1).
		/// </summary>
		public float ProgressRatio { get; private set; }

		/// <summary>
		/// Text for the remaining days till expiry date.
		/// </summary>
		public string ProgressText { get; private set; }

		#endregion

		#region Methods -> Protected
		/// <summary>
		/// Get date format by default.
		/// </summary>
		private const string DateFormat = "dd MMM yyyy";
		protected override void LoadData(Policy model)
		{
			base.LoadData(model);
			ExpiredText = $"{AppResources.LabelExpiredOn} {model.ExpiryDate.ToString(DateFormat)}";
			// "- -" is shown when the policy has no product category.
			Name = !string.IsNullOrEmpty(model.ProductCategory) ? model.ProductCategory : "- -";
			Type = AppResources.Policy;
			AgentId = model.AgentId;
			AgentName = GetAgentName(model.AgentFirstname, model.AgentLastname);
			AgentCompany = model.AgentCompanyName ?? AppResources.Unknown;
			AgentAvatarUrl = model.AgentAvatarUrl;
			// Fraction of the term still remaining. Example: a 365-day policy with 73 days left
			// gives 0.2. A start date equal to the expiry date divides by zero.
			var progress = (float)(model.ExpiryDate.Subtract(DateTime.Now).TotalDays / model.ExpiryDate.Subtract(model.StartDate).TotalDays);
			// After expiry the fraction is negative, so it is clamped to 0.
			ProgressRatio = progress >= 0 ? progress : 0;
			ProgressText = DateTimeHelper.ConvertToExpiryText(model.ExpiryDate);
		}

		#endregion
	}
}
