/*
 * Base for insurance detail screens. A lazily created command opens a URL on the external header
 * page. A helper builds a resource key to look up a localized premium type label, and another
 * parses a JSON array into question-and-answer items.
 */
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.ViewModels;

using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public abstract class InsuranceItemDetailsViewModel : BaseViewModel
	{
		#region Commands

		private RelayCommand<string> _viewDocumentCommand;
		public RelayCommand<string> ViewDocumentCommand => _viewDocumentCommand ?? (_viewDocumentCommand =
			new RelayCommand<string>(url =>
			{
				Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, url);
			}));
        #endregion

        #region Methods

        public string GetLocalizedPremiumTypeValue(Definition.Enums.PremiumType type)
		{
			// The key is the prefix joined to the enum member's name, so a member named X looks up
			// the resource "PremiumTypeX".
			return AppResourcesUtils.GetPropertyValue(PremiumTypePrefix + type.ToString(), null);
		}

        private const string PremiumTypePrefix = "PremiumType";

        public IEnumerable<QA> GenerateQuestions(string json)
        {
            // The JSON must be an array of QA objects; the JSON text null gives a null result
            // rather than an empty list.
            return JsonConvert.DeserializeObject<List<QA>>(json);
        }
        #endregion
    }
}
