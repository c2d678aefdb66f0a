/*
 * View model for the insurance market screen; it adds nothing to BaseViewModel's behaviour.
 */
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Messaging;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class InsuranceMarketViewModel : BaseViewModel
	{
		public InsuranceMarketViewModel()
		{
		}
	}
}
